-- Workflow state tables of the platform stand-in (loaded after db/schema.sql).
-- WFPROC keeps the column names the program's own SQL reads (WFPWFID, WFPWPID, WFPNAME);
-- the other tables name their columns TABLE_FIELD.

-- A workflow: WFDEF_WFID is the id bills carry in their *_WFID column, WFDEF_WFVID the
-- business code the pages ask for (GetWFID("XLXSBJ_BJD")); WFDEF_QY = 'Y' when it is in use.
create table if not exists WFDEF (
    WFDEF_WFID   varchar(40) primary key,
    WFDEF_WFVID  varchar(40) not null,
    WFDEF_WFMC   varchar(100),
    WFDEF_QY     char(1) default 'Y'
);

-- Its steps, in WFPXH order. WFPBZSWID is the standard step code the program tests
-- ("0010", "0050", ...); WFPAWAITER the users a step goes to (comma list, or @param asked
-- of the page); WFPSTOP = 'Y' marks a closing step; WFPMDID the module that handles it.
-- The step 'ZZZZ' ends the flow.
create table if not exists WFPROC (
    WFPWFID    varchar(40) not null,
    WFPWPID    varchar(20) not null,
    WFPNAME    varchar(100),
    WFPBZSWID  varchar(20),
    WFPXH      int default 0,
    WFPAWAITER varchar(500),
    WFPSTOP    char(1) default 'N',
    WFPMDID    int default 0,
    primary key (WFPWFID, WFPWPID)
);

-- Named options of a step (GetWPOption: "生成PDF附件", "自动生成合同", ...).
create table if not exists WFPOPT (
    WFPOPT_WFID  varchar(40) not null,
    WFPOPT_WPID  varchar(20) not null,
    WFPOPT_NAME  varchar(100) not null,
    WFPOPT_VALUE varchar(500),
    primary key (WFPOPT_WFID, WFPOPT_WPID, WFPOPT_NAME)
);

-- One running bill: its step, awaiters (",u1,u2,"), handlers so far, creator and states
-- (WFSTATE '0' running, '9' finished; WPSTATE '0' open, '9' done, 'R' sent back).
create table if not exists WFINST (
    WFINST_WFID    varchar(40) not null,
    WFINST_WFINST  numeric(18,0) not null,
    WFINST_WPID    varchar(20),
    WFINST_AWAITER varchar(1000),
    WFINST_HANDLER varchar(1000),
    WFINST_CREATER varchar(20),
    WFINST_WFSTATE varchar(2) default '0',
    WFINST_WPSTATE varchar(2) default '0',
    WFINST_UMID    int default 0,
    WFINST_CJSJ    timestamp,
    primary key (WFINST_WFID, WFINST_WFINST)
);

-- Every action taken: from step, to step, who, what, opinion, when.
create table if not exists WFLOG (
    WFLOG_WFID     varchar(40) not null,
    WFLOG_WFINST   numeric(18,0) not null,
    WFLOG_XH       int not null,
    WFLOG_WPID     varchar(20),
    WFLOG_NEXTWPID varchar(20),
    WFLOG_ACTNAME  varchar(50),
    WFLOG_USERID   varchar(20),
    WFLOG_AWAITER  varchar(1000),
    WFLOG_OPINION  varchar(1000),
    WFLOG_AEND     timestamp,
    primary key (WFLOG_WFID, WFLOG_WFINST, WFLOG_XH)
);

-- A step's work item: when the bill reached the step (JSSJ), who was to handle it, and when
-- it left (WCSJ).
create table if not exists WFWORK (
    WFWORK_WFID    varchar(40) not null,
    WFWORK_WFINST  numeric(18,0) not null,
    WFWORK_XH      int not null,
    WFWORK_WPID    varchar(20),
    WFWORK_AWAITER varchar(1000),
    WFWORK_JSSJ    timestamp,
    WFWORK_WCSJ    timestamp,
    WFWORK_HANDLER varchar(20),
    primary key (WFWORK_WFID, WFWORK_WFINST, WFWORK_XH)
);

-- Documents and attachments: files in groups (a bill keeps its group id in *_DOCGRPID).
-- DOCFILE_ATTACH = 'Y' for attachments users see in the attachment list.
create sequence if not exists DOCGROUP_SEQ;
create sequence if not exists DOCFILE_SEQ;
create table if not exists DOCFILE (
    DOCFILE_FILEID   numeric(18,0) primary key,
    DOCFILE_GROUPID  numeric(18,0) not null,
    DOCFILE_FILENAME varchar(255),
    DOCFILE_FILESIZE bigint,
    DOCFILE_ATTACH   char(1) default 'Y',
    DOCFILE_CONTENT  bytea,
    DOCFILE_WHR      varchar(50),
    DOCFILE_WHSJ     timestamp
);
create index if not exists DOCFILE_GROUP on DOCFILE (DOCFILE_GROUPID);

-- The workflows the program starts. Each: a start step handled by whoever created the bill
-- ($CREATER), a review step for ADMIN (a seeded user), and the end step ZZZZ.
insert into WFDEF (WFDEF_WFID, WFDEF_WFVID, WFDEF_WFMC, WFDEF_QY) values
  ('XLXSBJ_BJD', 'XLXSBJ_BJD', '线缆销售报价单', 'Y'),
  ('XLXSBJYLZD', 'XLXSBJYLZD', '线缆标材用量制定申请', 'Y'),
  ('XLXSBJCLYL', 'XLXSBJCLYL', '线缆材料用量', 'Y'),
  ('XSHTDJ', 'XSHTDJ', '销售合同登记', 'Y'),
  ('XM_XMDJ', 'XM_XMDJ', '项目登记', 'Y'),
  ('KH_KHSQ', 'KH_KHSQ', '客户申请', 'Y')
on conflict do nothing;

insert into WFPROC (WFPWFID, WFPWPID, WFPNAME, WFPBZSWID, WFPXH, WFPAWAITER, WFPSTOP, WFPMDID) values
  ('XLXSBJ_BJD', '0010', '报价编制', '0010', 10, '$CREATER', 'N', 100860000),
  ('XLXSBJ_BJD', '0030', '报价审核', '0030', 30, 'ADMIN', 'N', 100860000),
  ('XLXSBJ_BJD', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0),
  ('XLXSBJYLZD', '0010', '制定要求', '0010', 10, '$CREATER', 'N', 100860064),
  ('XLXSBJYLZD', '0020', '制定驱动力', '0020', 20, 'ADMIN', 'N', 100860064),
  ('XLXSBJYLZD', '0030', '实时修订', '0030', 30, 'ADMIN', 'N', 100860064),
  ('XLXSBJYLZD', '0050', '材料驱动力', '0050', 50, 'ADMIN', 'N', 100860064),
  ('XLXSBJYLZD', '0060', '完成', '0060', 60, 'ADMIN', 'N', 100860064),
  ('XLXSBJYLZD', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0),
  ('XLXSBJCLYL', '0010', '用量编制', '0010', 10, '$CREATER', 'N', 0),
  ('XLXSBJCLYL', '0030', '用量审核', '0030', 30, 'ADMIN', 'N', 0),
  ('XLXSBJCLYL', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0),
  ('XSHTDJ', '0010', '合同登记', '0010', 10, '$CREATER', 'N', 0),
  ('XSHTDJ', '0030', '合同审核', '0030', 30, 'ADMIN', 'N', 0),
  ('XSHTDJ', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0),
  ('XM_XMDJ', '0010', '项目登记', '0010', 10, '$CREATER', 'N', 0),
  ('XM_XMDJ', '0030', '项目审核', '0030', 30, 'ADMIN', 'N', 0),
  ('XM_XMDJ', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0),
  ('KH_KHSQ', '0010', '客户申请', '0010', 10, '$CREATER', 'N', 0),
  ('KH_KHSQ', '0030', '客户审核', '0030', 30, 'ADMIN', 'N', 0),
  ('KH_KHSQ', 'ZZZZ', '结束', 'ZZZZ', 99, '', 'Y', 0)
on conflict do nothing;

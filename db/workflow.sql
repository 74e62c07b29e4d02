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

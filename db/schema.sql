-- Tables of the cable sales quotation program on PostgreSQL 15. Columns are named
-- TABLE_FIELD; types and lengths come from the entities' ColumnMap/DataMember attributes,
-- else from how the code's SQL uses the column. Primary keys are the entities' key fields
-- (with the fields their delete statements find a row by). No other constraints.

-- Platform: users, options, roles, named queries, messages.
create table sysuser (
  sysuser_userid varchar(20) primary key,
  sysuser_username varchar(50),
  sysuser_ryid varchar(20),
  sysuser_bmid varchar(20),
  sysuser_dbid varchar(20)
);

create table sysoption (
  sysoption_umid integer,
  sysoption_opid varchar(20),
  sysoption_value varchar(500),
  sysoption_name varchar(100),
  primary key (sysoption_umid, sysoption_opid)
);

create table role (
  roid varchar(20) primary key,
  roname varchar(50),
  rotybz varchar(1),
  rozyjs varchar(1)
);

create table userrole (
  uruserid varchar(20),
  urroleid varchar(20),
  primary key (uruserid, urroleid)
);

create table activemodule (
  amid integer primary key,
  amname varchar(100),
  amstdmd integer
);

create table namedquery (
  nqusrid varchar(20),
  nqmdid integer,
  nqclassname varchar(100),
  nqname varchar(100),
  nqcondition text,
  nqpublic varchar(1),
  nqdefault varchar(1),
  nqxh integer,
  primary key (nqusrid, nqmdid, nqclassname, nqname)
);

create table namedquerymx (
  nqclassname varchar(100),
  nqmdid integer,
  nqname varchar(100),
  roid varchar(20),
  primary key (nqclassname, nqmdid, nqname, roid)
);

create table codedefine (
  cdclass varchar(50),
  cdplatform varchar(1),
  cdxh integer,
  cdsql text,
  primary key (cdclass, cdplatform, cdxh)
);

-- Internal messages (mail between users).
create table affair (
  afid integer primary key,
  aftitle varchar(200),
  afcontent text,
  affolderid integer,
  affromtime timestamp,
  affromusrid varchar(20),
  afusrid varchar(20),
  afusrname varchar(50),
  aftousrid varchar(20),
  aftousers varchar(500),
  afcopyfor varchar(500)
);

-- Workflow steps; the workflow tables proper come from db/workflow.sql, loaded first.
create table if not exists wfproc (
  wfpwfid varchar(20),
  wfpwpid varchar(20),
  wfpname varchar(100),
  primary key (wfpwfid, wfpwpid)
);

create table if not exists wflog (
  wflog_aend varchar(100),
  wflog_aend_m varchar(100),
  wflog_max_aend varchar(100),
  wflog_wfid varchar(10),
  wflog_wfinst numeric(18,4)
);

create table if not exists wfwork (
  wfwork_jssj timestamp,
  wfwork_wfid varchar(10),
  wfwork_wfinst numeric(18,4),
  wfwork_wpid varchar(4)
);

-- Program tables.
create table bbdw (
  bbdw_dwid varchar(100),
  bbdw_kjdwid varchar(100)
);

create table bbys (
  bbys_formid varchar(100),
  bbys_nr bytea,
  bbys_qsbb varchar(100),
  bbys_sm varchar(100),
  bbys_umid integer,
  bbys_xh integer,
  bbys_yssj numeric(18,4)
);

create table bjcpxx (
  bjcpxx_dydjid varchar(40),
  bjcpxx_wj numeric(18,4),
  bjcpxx_xlbzid varchar(40),
  bjcpxx_xlggid varchar(60),
  bjcpxx_xlxhid varchar(40),
  bjcpxx_zxwqbs numeric(18,4)
);

create table bjcsycrz (
  bjcsycrz_bjdid varchar(40),
  bjcsycrz_czr varchar(100),
  bjcsycrz_czrgh varchar(100),
  bjcsycrz_czrid varchar(100),
  bjcsycrz_czsj timestamp,
  bjcsycrz_id varchar(100),
  bjcsycrz_xh integer,
  bjcsycrz_ycqk varchar(100)
);

create table bjd (
  bjd_bjdid varchar(40),
  bjd_bjdms varchar(100),
  bjd_bjlxid varchar(100),
  bjd_bjrq timestamp,
  bjd_bmid varchar(8),
  bjd_bz varchar(2000),
  bjd_bzfs varchar(100),
  bjd_docgrpid varchar(10),
  bjd_fax varchar(100),
  bjd_fjs numeric(18,4),
  bjd_fkfs varchar(100),
  bjd_hbid varchar(100),
  bjd_hl numeric(18,4),
  bjd_khid varchar(8),
  bjd_khmc varchar(100),
  bjd_lxr varchar(100),
  bjd_qrr varchar(100),
  bjd_qrrq timestamp,
  bjd_shdd varchar(100),
  bjd_sj varchar(20),
  bjd_tbid varchar(100),
  bjd_tel varchar(100),
  bjd_txy varchar(30),
  bjd_whr varchar(30),
  bjd_whrid varchar(10),
  bjd_whsj timestamp,
  bjd_wpid varchar(4),
  bjd_xdrq timestamp,
  bjd_xmid varchar(100),
  bjd_xmjc varchar(100),
  bjd_xmmc varchar(160),
  bjd_xsyfax varchar(100),
  bjd_ysfs varchar(100),
  bjd_zje numeric(18,4),
  bjd_zt varchar(100)
);

create table bjdclylbl (
  bjdclylbl_bbid varchar(100),
  bjdclylbl_bjdid varchar(40),
  bjdclylbl_dydjid varchar(40),
  bjdclylbl_xh integer,
  bjdclylbl_xlbzid varchar(40),
  bjdclylbl_xlggid varchar(60),
  bjdclylbl_xlxhid varchar(40),
  bjdclylbl_xlysid varchar(10),
  bjdclylbl_ylbl numeric(18,4),
  bjdclylbl_ylbl01 numeric(18,4),
  bjdclylbl_ylbl02 numeric(18,4),
  bjdclylbl_ylbl03 numeric(18,4),
  bjdclylbl_ylbl04 numeric(18,4),
  bjdclylbl_ylbl05 numeric(18,4),
  bjdclylbl_ylbl06 numeric(18,4),
  bjdclylbl_ylbl07 numeric(18,4),
  bjdclylbl_ylbl08 numeric(18,4),
  bjdclylbl_ylbl09 numeric(18,4),
  bjdclylbl_ylbl10 numeric(18,4),
  bjdclylbl_ylbl11 numeric(18,4),
  bjdclylbl_ylbl12 numeric(18,4),
  bjdclylbl_ylbl13 numeric(18,4),
  bjdclylbl_ylbl14 numeric(18,4),
  bjdclylbl_ylbl15 numeric(18,4),
  bjdclylbl_ylbl16 numeric(18,4),
  bjdclylbl_ylbl17 numeric(18,4),
  bjdclylbl_ylbl18 numeric(18,4),
  bjdclylbl_ylbl19 numeric(18,4),
  bjdclylbl_ylbl20 numeric(18,4),
  bjdclylbl_ylbl21 numeric(18,4),
  bjdclylbl_ylbl22 numeric(18,4),
  bjdclylbl_ylbl23 numeric(18,4),
  bjdclylbl_ylbl24 numeric(18,4),
  bjdclylbl_ylbl25 numeric(18,4),
  bjdclylbl_ylbl26 numeric(18,4),
  bjdclylbl_ylbl27 numeric(18,4),
  bjdclylbl_ylbl28 numeric(18,4),
  bjdclylbl_ylbl29 numeric(18,4),
  bjdclylbl_ylbl30 numeric(18,4),
  bjdclylbl_ylbl31 numeric(18,4),
  bjdclylbl_ylbl32 numeric(18,4),
  bjdclylbl_ylbl33 numeric(18,4),
  bjdclylbl_ylbl34 numeric(18,4),
  bjdclylbl_ylbl35 numeric(18,4),
  bjdclylbl_ylbl36 numeric(18,4),
  bjdclylbl_ylbl37 numeric(18,4),
  bjdclylbl_ylbl38 numeric(18,4),
  bjdclylbl_ylbl39 numeric(18,4),
  bjdclylbl_ylbl40 numeric(18,4),
  bjdclylbl_ylbl41 numeric(18,4),
  bjdclylbl_ylbl42 numeric(18,4),
  bjdclylbl_ylbl43 numeric(18,4),
  bjdclylbl_ylbl44 numeric(18,4),
  bjdclylbl_ylbl45 numeric(18,4),
  bjdclylbl_ylbl46 numeric(18,4),
  bjdclylbl_ylbl47 numeric(18,4),
  bjdclylbl_ylbl48 numeric(18,4),
  bjdclylbl_ylbl49 numeric(18,4),
  bjdclylbl_ylbl50 numeric(18,4),
  bjdclylbl_ylbl51 numeric(18,4),
  bjdclylbl_ylbl52 numeric(18,4),
  bjdclylbl_ylbl53 numeric(18,4),
  bjdclylbl_ylbl54 numeric(18,4),
  bjdclylbl_ylbl55 numeric(18,4),
  bjdclylbl_ylbl56 numeric(18,4),
  bjdclylbl_ylbl57 numeric(18,4),
  bjdclylbl_ylbl58 numeric(18,4),
  bjdclylbl_ylbl59 numeric(18,4),
  bjdclylbl_ylbl60 numeric(18,4),
  bjdclylbl_ylbl61 numeric(18,4),
  bjdclylbl_ylbl62 numeric(18,4),
  bjdclylbl_ylbl63 numeric(18,4),
  bjdclylbl_ylbl64 numeric(18,4),
  bjdclylbl_ylbl65 numeric(18,4),
  bjdclylbl_ylbl66 numeric(18,4),
  bjdclylbl_ylbl67 numeric(18,4),
  bjdclylbl_ylbl68 numeric(18,4),
  bjdclylbl_ylbl69 numeric(18,4),
  bjdclylbl_ylbl70 numeric(18,4),
  bjdclylbl_ylbl71 numeric(18,4),
  bjdclylbl_ylbl72 numeric(18,4),
  bjdclylbl_ylbl73 numeric(18,4),
  bjdclylbl_ylbl74 numeric(18,4),
  bjdclylbl_ylbl75 numeric(18,4),
  bjdclylbl_ylbl76 numeric(18,4),
  bjdclylbl_ylbl77 numeric(18,4),
  bjdclylbl_ylbl78 numeric(18,4),
  bjdclylbl_ylbl79 numeric(18,4),
  bjdclylbl_ylbl80 numeric(18,4)
);

create table bjdljxhdzb (
  bjdljxhdzb_bjdxlxhid varchar(40),
  bjdljxhdzb_clqdxlxhid varchar(100),
  bjdljxhdzb_dydjid varchar(40),
  bjdljxhdzb_ljjdz numeric(18,4)
);

create table bjdljzsbjrcblm (
  bjdljzsbjrcblm_bjdclcblmh varchar(100),
  bjdljzsbjrcblm_bjdid varchar(40),
  bjdljzsbjrcblm_xh integer
);

create table bjdmx (
  bjdmx_bjdid varchar(40),
  bjdmx_bjdxh integer,
  bjdmx_bjsl numeric(18,4),
  bjdmx_bjws varchar(100),
  bjdmx_bz varchar(2000),
  bjdmx_cb numeric(18,4),
  bjdmx_cbcg varchar(100),
  bjdmx_dzsc varchar(1),
  bjdmx_hsxs numeric(18,4),
  bjdmx_je numeric(18,4),
  bjdmx_jg numeric(18,4),
  bjdmx_jgbjg numeric(18,4),
  bjdmx_jldw varchar(8),
  bjdmx_khje numeric(18,4),
  bjdmx_khjg numeric(18,4),
  bjdmx_khwlid varchar(100),
  bjdmx_khwlmc varchar(100),
  bjdmx_pz varchar(100),
  bjdmx_wlid varchar(20),
  bjdmx_wlmcgg varchar(100),
  bjdmx_xlxsbjxssx varchar(100),
  bjdmx_zbdj numeric(18,4),
  bjdmx_zbje numeric(18,4),
  bjdmx_zbjsl numeric(18,4),
  bjdmx_zbsl numeric(18,4)
);

create table bm (
  bm_bmid varchar(8),
  bm_mc varchar(120),
  bm_mjbz varchar(100),
  bm_sydwid varchar(4),
  bm_tybz varchar(1)
);

create table bzgx (
  bzgx_bzgxid varchar(100),
  bzgx_mc varchar(120)
);

create table bzgycs (
  bzgycs_gycsid varchar(100),
  bzgycs_gycsmc varchar(100)
);

create table cgjs (
  cgjs_bmid varchar(8),
  cgjs_gysid varchar(100),
  cgjs_hbid varchar(100),
  cgjs_jsdid varchar(100),
  cgjs_lx varchar(100)
);

create table cgjsmx (
  cgjsmx_bbrkje numeric(18,4),
  cgjsmx_fpsl numeric(18,4),
  cgjsmx_hsxs numeric(18,4),
  cgjsmx_jsdid varchar(100),
  cgjsmx_kprq timestamp,
  cgjsmx_rksl numeric(18,4),
  cgjsmx_wlid varchar(20),
  cgjsmx_ybfpje numeric(18,4),
  cgjsmx_ybwsje numeric(18,4)
);

create table chjjjgb (
  chjjjgb_jgbbh varchar(100),
  chjjjgb_jgblx varchar(100),
  chjjjgb_jgbqh varchar(100),
  chjjjgb_jsrq timestamp,
  chjjjgb_ksrq timestamp
);

create table chjjjgbmx (
  chjjjgbmx_jgbbh varchar(100),
  chjjjgbmx_jgblx varchar(100),
  chjjjgbmx_jgbqh varchar(100),
  chjjjgbmx_jjpc varchar(100),
  chjjjgbmx_wlid varchar(20),
  chjjjgbmx_wljg numeric(18,4)
);

create table clyljsjg (
  clyljsjg_cpwlid varchar(100),
  clyljsjg_gcid varchar(4),
  clyljsjg_sl numeric(18,4),
  clyljsjg_wlid varchar(20)
);

create table clylzdfp (
  clylzdfp_bjdid varchar(40)
);

create table cpxl (
  cpxl_cpxlid varchar(100),
  cpxl_cpxlmc varchar(100)
);

create table cpxldzb (
  cpxldzb_cpmlid varchar(2),
  cpxldzb_cpxlid varchar(100)
);

create table fbsxtpz (
  fbsxtpz_wdxt varchar(100)
);

create table gc (
  gc_gcid varchar(4),
  gc_gcmc varchar(100),
  gc_tybz varchar(1)
);

create table gcxm (
  gcxm_actname varchar(100),
  gcxm_hl numeric(18,4),
  gcxm_jshb varchar(100),
  gcxm_khid varchar(8),
  gcxm_qyrq timestamp,
  gcxm_tybz varchar(1),
  gcxm_wfawaiter varchar(250),
  gcxm_wfhandler varchar(100),
  gcxm_wfid varchar(10),
  gcxm_wfinst numeric(18,4),
  gcxm_whr varchar(30),
  gcxm_whrid varchar(10),
  gcxm_whsj timestamp,
  gcxm_wpid varchar(4),
  gcxm_xmid varchar(100),
  gcxm_xmjc varchar(100),
  gcxm_xmmc varchar(160),
  gcxm_xmrq timestamp,
  gcxm_xsbm varchar(100),
  gcxm_xsy varchar(100),
  gcxm_ywlx varchar(100)
);

create table gs (
  gs_gsmc varchar(100),
  gs_sydwid varchar(4),
  gs_tybz varchar(1)
);

create table gys (
  gys_gysid varchar(100),
  gys_mc varchar(120)
);

create table hb (
  hb_bwb varchar(100),
  hb_hbid varchar(100),
  hb_hl numeric(18,4),
  hb_mc varchar(120)
);

create table ht (
  ht_actname varchar(100),
  ht_bgqbjdid varchar(100),
  ht_bjdid varchar(40),
  ht_bzfs varchar(100),
  ht_bzht varchar(100),
  ht_dabh varchar(100),
  ht_dfxht varchar(100),
  ht_djrq timestamp,
  ht_dlbmid varchar(100),
  ht_dlr varchar(100),
  ht_dlrgh varchar(100),
  ht_dlrid varchar(100),
  ht_dlrq timestamp,
  ht_docgrpid varchar(10),
  ht_fjs numeric(18,4),
  ht_fkfs varchar(100),
  ht_gd varchar(100),
  ht_gdrq timestamp,
  ht_htbdlx varchar(100),
  ht_htbg varchar(100),
  ht_htbh varchar(100),
  ht_htbz varchar(100),
  ht_htflbm varchar(100),
  ht_htje numeric(18,4),
  ht_htyf numeric(18,4),
  ht_hyid varchar(100),
  ht_jgbid varchar(10),
  ht_jjdid varchar(100),
  ht_jxzx varchar(100),
  ht_kgrq timestamp,
  ht_khhtbh varchar(100),
  ht_khide varchar(100),
  ht_khkhyh varchar(100),
  ht_khyh varchar(100),
  ht_khyhzh varchar(100),
  ht_kpdwid varchar(100),
  ht_lxdh varchar(100),
  ht_lxr varchar(100),
  ht_mc varchar(120),
  ht_scdl varchar(100),
  ht_shdd varchar(100),
  ht_sydwid varchar(4),
  ht_tbid varchar(100),
  ht_wfawaiter varchar(250),
  ht_wfhandler varchar(100),
  ht_wfid varchar(10),
  ht_wfinst numeric(18,4),
  ht_wgrq timestamp,
  ht_whr varchar(30),
  ht_whrid varchar(10),
  ht_whsj timestamp,
  ht_wpid varchar(4),
  ht_xbgxy varchar(100),
  ht_xkxh varchar(100),
  ht_xmmc varchar(160),
  ht_xsbmid varchar(8),
  ht_xshtflid varchar(100),
  ht_xszrr varchar(100),
  ht_xszrrgh varchar(100),
  ht_xszrrid varchar(100),
  ht_xzqhid varchar(10),
  ht_yhzh varchar(100),
  ht_ysfs varchar(100),
  ht_zbht varchar(100),
  ht_zhtbh varchar(100),
  ht_zxbmid varchar(100),
  ht_zxr varchar(100),
  ht_zxrgh varchar(100),
  ht_zxrid varchar(100)
);

create table htgd (
  htgd_bjdid varchar(40),
  htgd_htbh varchar(100),
  htgd_khide varchar(100),
  htgd_mc varchar(120)
);

create table htmx (
  htmx_bjdid varchar(40),
  htmx_bjdxh integer,
  htmx_bz varchar(2000),
  htmx_cb numeric(18,4),
  htmx_dzsc varchar(1),
  htmx_hsje numeric(18,4),
  htmx_hsjg numeric(18,4),
  htmx_hsxs numeric(18,4),
  htmx_htys varchar(100),
  htmx_jgbid varchar(10),
  htmx_jgbjg numeric(18,4),
  htmx_jjdid varchar(100),
  htmx_jldw varchar(8),
  htmx_jsbz varchar(100),
  htmx_khje numeric(18,4),
  htmx_khjg numeric(18,4),
  htmx_khjqzfs varchar(100),
  htmx_khwlid varchar(100),
  htmx_ksd numeric(18,4),
  htmx_lrr varchar(100),
  htmx_tzbl numeric(18,4),
  htmx_whr varchar(30),
  htmx_whrid varchar(10),
  htmx_whsj timestamp,
  htmx_wlid varchar(20),
  htmx_wsje numeric(18,4),
  htmx_wsjg numeric(18,4),
  htmx_xh numeric(18,4),
  htmx_xqsl numeric(18,4),
  htmx_yz varchar(100),
  htmx_zhtbh varchar(100),
  htmx_zzsl numeric(18,4)
);

create table idx (
  idx_id integer primary key
);

create table jgb (
  jgb_end varchar(100),
  jgb_hbid varchar(100),
  jgb_hsxs numeric(18,4),
  jgb_jg0 numeric(18,4),
  jgb_jgbid varchar(10),
  jgb_jldw varchar(8),
  jgb_jzjg numeric(18,4),
  jgb_qh varchar(100),
  jgb_start varchar(100),
  jgb_whr varchar(30),
  jgb_whrid varchar(10),
  jgb_whsj timestamp,
  jgb_wlid varchar(20)
);

create table jgbml (
  jgbml_hbid varchar(100),
  jgbml_jgbid varchar(10),
  jgbml_jgbmc varchar(60),
  jgbml_khid varchar(8),
  jgbml_qh varchar(100),
  jgbml_qyrq timestamp,
  jgbml_tybz varchar(1),
  jgbml_tyrq timestamp,
  jgbml_wfid varchar(10),
  jgbml_wfinst numeric(18,4),
  jgbml_whr varchar(30),
  jgbml_whrid varchar(10),
  jgbml_whsj timestamp,
  jgbml_wpid varchar(4),
  jgbml_zt varchar(100)
);

create table jgbxhdyml (
  jgbxhdyml_dydjid varchar(40),
  jgbxhdyml_hflx varchar(100),
  jgbxhdyml_hfywbh varchar(100),
  jgbxhdyml_jgbid varchar(10),
  jgbxhdyml_mxbh varchar(3),
  jgbxhdyml_whr varchar(30),
  jgbxhdyml_whrid varchar(10),
  jgbxhdyml_whsj timestamp,
  jgbxhdyml_xlxhid varchar(40)
);

create table jldwtd (
  jldwtd_hsxs numeric(18,4),
  jldwtd_jldw varchar(8),
  jldwtd_tdjldw varchar(100),
  jldwtd_wlid varchar(20)
);

create table jxsxx (
  jxsxx_gh varchar(10),
  jxsxx_khid varchar(8),
  jxsxx_tybz varchar(1),
  jxsxx_xsqyid varchar(250)
);

create table kchz (
  kchz_ckid varchar(100),
  kchz_fpsl numeric(18,4),
  kchz_kcsl numeric(18,4),
  kchz_wlid varchar(20)
);

create table kh (
  kh_fax varchar(100),
  kh_fl varchar(100),
  kh_hyid varchar(100),
  kh_khid varchar(8),
  kh_khsq varchar(100),
  kh_kpdwid varchar(100),
  kh_lxr varchar(100),
  kh_mc varchar(120),
  kh_tel varchar(100),
  kh_txy varchar(30),
  kh_tybz varchar(1),
  kh_yh varchar(100),
  kh_yhzh varchar(100),
  kh_ywmc varchar(100)
);

create table khdq (
  khdq_dqid varchar(100),
  khdq_dqmc varchar(100),
  khdq_mjbz varchar(100),
  khdq_xzqhid varchar(10)
);

create table khfl (
  khfl_flid varchar(100),
  khfl_flmc varchar(100)
);

create table khlxr (
  khlxr_bb varchar(100),
  khlxr_crmkhid varchar(100),
  khlxr_cw varchar(100),
  khlxr_lxrid varchar(100),
  khlxr_xm varchar(100),
  khlxr_yddh varchar(100),
  khlxr_yzf varchar(100)
);

create table khsq (
  khsq_abc varchar(100),
  khsq_actname varchar(100),
  khsq_bgsm varchar(100),
  khsq_bz varchar(2000),
  khsq_cbrs varchar(100),
  khsq_dj varchar(100),
  khsq_docgrpid varchar(10),
  khsq_dq varchar(250),
  khsq_dz varchar(100),
  khsq_email varchar(100),
  khsq_fax varchar(100),
  khsq_fjs numeric(18,4),
  khsq_fl varchar(100),
  khsq_frdb varchar(100),
  khsq_hbid varchar(100),
  khsq_hm varchar(100),
  khsq_hyid varchar(100),
  khsq_jc varchar(100),
  khsq_jgbid varchar(10),
  khsq_jyfw varchar(100),
  khsq_khdjid varchar(100),
  khsq_khid varchar(8),
  khsq_khlx varchar(100),
  khsq_khmc varchar(100),
  khsq_khqylx varchar(100),
  khsq_kpdwid varchar(100),
  khsq_lxr varchar(100),
  khsq_mgsid varchar(100),
  khsq_mobile varchar(100),
  khsq_scfs varchar(100),
  khsq_sh varchar(100),
  khsq_sjzb varchar(100),
  khsq_sqdh varchar(10),
  khsq_sqr varchar(10),
  khsq_sqrq timestamp,
  khsq_tel varchar(100),
  khsq_txy varchar(30),
  khsq_tyshxydm varchar(100),
  khsq_wfawaiter varchar(250),
  khsq_wfhandler varchar(100),
  khsq_wfid varchar(10),
  khsq_wfinst numeric(18,4),
  khsq_whr varchar(30),
  khsq_whrid varchar(10),
  khsq_whsj timestamp,
  khsq_wpid varchar(4),
  khsq_xslx varchar(100),
  khsq_yh varchar(100),
  khsq_yhzh varchar(100),
  khsq_yslt varchar(100),
  khsq_ysqx varchar(100),
  khsq_ywmc varchar(100),
  khsq_zcrq timestamp,
  khsq_zczb varchar(100),
  khsq_zip varchar(100),
  khsq_zjm varchar(8),
  khsq_zkfs varchar(100),
  khsq_zkl numeric(18,4)
);

create table khwl (
  khwl_khid varchar(8),
  khwl_khwlid varchar(100),
  khwl_wlid varchar(20)
);

create table khxx (
  khxx_crmkhid varchar(100),
  khxx_czhm varchar(100),
  khxx_dhqh varchar(100),
  khxx_dzyj varchar(100),
  khxx_flid varchar(100),
  khxx_fzr varchar(30),
  khxx_fzrgh varchar(100),
  khxx_fzrid varchar(100),
  khxx_lx varchar(100),
  khxx_mc varchar(120),
  khxx_sshy varchar(100),
  khxx_xzqh varchar(100),
  khxx_ykhid varchar(100),
  khxx_ywjs numeric(18,4),
  khxx_yzbm varchar(100),
  khxx_zjhm varchar(100)
);

create table kjdw (
  kjdw_kjdwid varchar(100),
  kjdw_qc varchar(100)
);

create table misproname (
  misproname_qyrq timestamp,
  misproname_tyrq timestamp,
  misproname_tzm varchar(100)
);

create table msgtakein (
  msgtakein_msgclass varchar(100),
  msgtakein_usrid varchar(100)
);

create table pl (
  pl_mc varchar(120),
  pl_piid varchar(100),
  pl_tybz varchar(1)
);

create table rlmzcy (
  rlmzcy_cydwid varchar(100)
);

create table rsryjbxx (
  rsryjbxx_gh varchar(10),
  rsryjbxx_pybm varchar(100),
  rsryjbxx_ryid varchar(10),
  rsryjbxx_rymc varchar(30),
  rsryjbxx_rzbm varchar(100),
  rsryjbxx_sydwid varchar(4),
  rsryjbxx_tybz varchar(1),
  rsryjbxx_user varchar(100)
);

create table sfpj (
  sfpj_pjlx varchar(2),
  sfpj_pjmc varchar(100),
  sfpj_tybz varchar(1)
);

create table so (
  so_bmid varchar(8),
  so_ddrq timestamp,
  so_htbh varchar(100),
  so_lxdh varchar(100),
  so_lxr varchar(100),
  so_soid varchar(100),
  so_txy varchar(30),
  so_wpid varchar(4),
  so_xsqyid varchar(250),
  so_zje numeric(18,4)
);

create table somx (
  somx_jldw varchar(8),
  somx_soid varchar(100),
  somx_soxh integer,
  somx_wlid varchar(20),
  somx_xqsl numeric(18,4)
);

create table sosktj (
  sosktj_hkje numeric(18,4),
  sosktj_htbh varchar(100)
);

create table soth (
  soth_htbh varchar(100),
  soth_thdid varchar(100),
  soth_wpid varchar(4),
  soth_zje numeric(18,4)
);

create table tbbjfk (
  tbbjfk_bjdh varchar(100),
  tbbjfk_bjdid varchar(40),
  tbbjfk_bz varchar(2000),
  tbbjfk_fkrq timestamp,
  tbbjfk_tbid varchar(100),
  tbbjfk_tbsid varchar(100),
  tbbjfk_whr varchar(30),
  tbbjfk_whrid varchar(10),
  tbbjfk_whsj timestamp
);

create table tbbjfkmx (
  tbbjfkmx_bjdh varchar(100),
  tbbjfkmx_bjdid varchar(40),
  tbbjfkmx_bjdxh integer,
  tbbjfkmx_tbsid varchar(100),
  tbbjfkmx_xh integer,
  tbbjfkmx_zb varchar(8),
  tbbjfkmx_zbdj numeric(18,4),
  tbbjfkmx_zbje numeric(18,4),
  tbbjfkmx_zbsl numeric(18,4)
);

create table tjyzjdkcb (
  tjyzjdkcb_dydjid varchar(20),
  tjyzjdkcb_jdz numeric(18,4),
  tjyzjdkcb_kchdydjid varchar(20),
  tjyzjdkcb_kchxlxhid varchar(40),
  tjyzjdkcb_kcqxlxhid varchar(40),
  tjyzjdkcb_whr varchar(30),
  tjyzjdkcb_whrid varchar(10),
  tjyzjdkcb_whsj timestamp,
  tjyzjdkcb_xxjgid varchar(30),
  tjyzjdkcb_yzid varchar(10),
  tjyzjdkcb_zxjmsx numeric(18,4),
  tjyzjdkcb_zxjmxx numeric(18,4),
  primary key (tjyzjdkcb_dydjid, tjyzjdkcb_kchdydjid, tjyzjdkcb_kchxlxhid, tjyzjdkcb_kcqxlxhid, tjyzjdkcb_xxjgid, tjyzjdkcb_yzid, tjyzjdkcb_zxjmsx, tjyzjdkcb_zxjmxx)
);

create table wdsl (
  wdsl_fzid varchar(100),
  wdsl_wjid varchar(100)
);

create table wdwj (
  wdwj_dx varchar(100),
  wdwj_kzm varchar(100),
  wdwj_mc varchar(120),
  wdwj_whr varchar(30),
  wdwj_whsj timestamp,
  wdwj_wjid varchar(100)
);

create table wl (
  wl_cl varchar(30),
  wl_cwjldw varchar(100),
  wl_gg varchar(80),
  wl_jldw varchar(8),
  wl_mc varchar(80),
  wl_piid varchar(100),
  wl_tybz varchar(1),
  wl_tz varchar(50),
  wl_wlid varchar(20),
  wl_wlxt varchar(100),
  wl_zzsl numeric(18,4)
);

create table wlsx (
  wlsx_sxxx varchar(100),
  wlsx_wlid varchar(20)
);

create table wxhygl (
  wxhygl_hyxm varchar(100),
  wxhygl_ssqy varchar(100),
  wxhygl_tybz varchar(1),
  wxhygl_wxhybh varchar(100)
);

create table xlbjpjdwzl (
  xlbjpjdwzl_bjcpjldw varchar(8),
  xlbjpjdwzl_dydjid varchar(40),
  xlbjpjdwzl_pjdwzl numeric(18,4),
  xlbjpjdwzl_whr varchar(30),
  xlbjpjdwzl_whrid varchar(10),
  xlbjpjdwzl_whsj timestamp,
  xlbjpjdwzl_xlbzid varchar(40),
  xlbjpjdwzl_xlggid varchar(40),
  xlbjpjdwzl_xlxhid varchar(40),
  primary key (xlbjpjdwzl_dydjid, xlbjpjdwzl_xlbzid, xlbjpjdwzl_xlggid, xlbjpjdwzl_xlxhid)
);

create table xlbmysmx (
  xlbmysmx_dhmc varchar(100),
  xlbmysmx_ysbm varchar(100),
  xlbmysmx_ysid varchar(100)
);

create table xlbz (
  xlbz_dzsc varchar(1),
  xlbz_px varchar(100),
  xlbz_whr varchar(30),
  xlbz_whrid varchar(10),
  xlbz_whsj timestamp,
  xlbz_xlbzid varchar(40),
  xlbz_xlbzlxmc varchar(100),
  xlbz_xlbzms varchar(100)
);

create table xlbzgykhdzb (
  xlbzgykhdzb_gykh varchar(100),
  xlbzgykhdzb_xlbzid varchar(40)
);

create table xlcpyt (
  xlcpyt_cpyt varchar(4),
  xlcpyt_cpytmc varchar(100),
  xlcpyt_whr varchar(30),
  xlcpyt_whrid varchar(10),
  xlcpyt_whsj timestamp,
  xlcpyt_xssx numeric(18,4)
);

create table xldtclb (
  xldtclb_dtclid varchar(10),
  xldtclb_wlid varchar(20),
  xldtclb_wlmc varchar(100),
  xldtclb_xlxtclid varchar(100)
);

create table xldtjmzhb (
  xldtjmzhb_dtjm1 numeric(18,4),
  xldtjmzhb_dtjm2 varchar(100),
  xldtjmzhb_dtjm3 varchar(100),
  xldtjmzhb_dtjm4 varchar(100),
  xldtjmzhb_dtjm5 varchar(100),
  xldtjmzhb_dtjm6 varchar(100),
  xldtjmzhb_dtjm7 varchar(100),
  xldtjmzhb_dtjmzhid varchar(100)
);

create table xldydjb (
  xldydjb_acdc varchar(100),
  xldydjb_dydjfl varchar(10),
  xldydjb_dydjid varchar(40),
  xldydjb_dyjldw varchar(8),
  xldydjb_tybz varchar(1),
  xldydjb_xh numeric(18,4),
  xldydjb_xxlxdy numeric(18,4),
  xldydjb_xxxxdy numeric(18,4)
);

create table xldzbz (
  xldzbz_dzscxm varchar(100),
  xldzbz_dzscyq varchar(100),
  xldzbz_mdid varchar(9),
  xldzbz_whr varchar(30),
  xldzbz_whrid varchar(10),
  xldzbz_whsj timestamp,
  xldzbz_xh numeric(18,4),
  xldzbz_xlbzid varchar(40),
  xldzbz_xlcpzlid varchar(100)
);

create table xlfzclb (
  xlfzclb_fzclid varchar(100),
  xlfzclb_wlid varchar(20),
  xlfzclb_wlmc varchar(100),
  xlfzclb_xlxtclid varchar(100)
);

create table xlggb (
  xlggb_dtjmzhid varchar(100),
  xlggb_ggzjm numeric(18,4),
  xlggb_ggzxs numeric(18,4),
  xlggb_xh numeric(18,4),
  xlggb_xlggdw varchar(10),
  xlggb_xlggid varchar(60),
  xlggb_xlggjdgz varchar(100),
  xlggb_xxjgid varchar(30)
);

create table xlgybom (
  xlgybom_gyflbm varchar(20),
  xlgybom_pssj timestamp,
  xlgybom_wlid varchar(20)
);

create table xlgyfl (
  xlgyfl_gclist varchar(100),
  xlgyfl_gyflbm varchar(20),
  xlgyfl_gyflmc varchar(100),
  xlgyfl_xtgyflbm varchar(100)
);

create table xlgykmxxx (
  xlgykmxxx_csz varchar(100),
  xlgykmxxx_gycsid varchar(100),
  xlgykmxxx_gykh varchar(100)
);

create table xlhtclb (
  xlhtclb_htclid varchar(100),
  xlhtclb_wlid varchar(20),
  xlhtclb_wlmc varchar(100),
  xlhtclb_xlxtclid varchar(100)
);

create table xljgczblm (
  xljgczblm_bjclid varchar(20),
  xljgczblm_bjrclcb varchar(100),
  xljgczblm_clqdl varchar(100),
  xljgczblm_czblmbh varchar(100),
  xljgczblm_czblmmc varchar(100),
  xljgczblm_hlmlx varchar(100),
  xljgczblm_jgczbbbid varchar(10),
  xljgczblm_jgczbid varchar(10),
  xljgczblm_whr varchar(30),
  xljgczblm_whrid varchar(10),
  xljgczblm_whsj timestamp,
  xljgczblm_xlclid varchar(100),
  xljgczblm_xlclzlid varchar(100),
  xljgczblm_zdlmlx varchar(100)
);

create table xljgczbml (
  xljgczbml_cpmlid varchar(2),
  xljgczbml_czbjldw varchar(1),
  xljgczbml_czblx varchar(100),
  xljgczbml_drsj timestamp,
  xljgczbml_dydjbn varchar(100),
  xljgczbml_excel varchar(100),
  xljgczbml_fzr varchar(30),
  xljgczbml_gghlx varchar(100),
  xljgczbml_gyflbm varchar(20),
  xljgczbml_jgczbbbid varchar(10),
  xljgczbml_jgczbid varchar(10),
  xljgczbml_jgczbmc varchar(100),
  xljgczbml_lmhhs numeric(18,4),
  xljgczbml_lmhhz numeric(18,4),
  xljgczbml_nrhhs numeric(18,4),
  xljgczbml_nrhhz varchar(100),
  xljgczbml_psclylzt varchar(100),
  xljgczbml_sheet varchar(100),
  xljgczbml_syxlxhid varchar(100),
  xljgczbml_whr varchar(30),
  xljgczbml_whrid varchar(10),
  xljgczbml_whsj timestamp,
  xljgczbml_xlbzbn varchar(100),
  xljgczbml_xlggdw varchar(10),
  xljgczbml_xlxhbn varchar(100),
  primary key (xljgczbml_jgczbid)
);

create table xljgczbnr (
  xljgczbnr_drhh numeric(18,4),
  xljgczbnr_jgczbbbid varchar(10),
  xljgczbnr_jgczbid varchar(10),
  xljgczbnr_lmnr varchar(100),
  xljgczbnr_lmnr01 varchar(250),
  xljgczbnr_lmnr02 varchar(250),
  xljgczbnr_lmnr03 varchar(250),
  xljgczbnr_lmnr04 varchar(250),
  xljgczbnr_lmnr05 varchar(250),
  xljgczbnr_lmnr06 varchar(250),
  xljgczbnr_lmnr07 varchar(250),
  xljgczbnr_lmnr08 varchar(250),
  xljgczbnr_lmnr09 varchar(250),
  xljgczbnr_lmnr10 varchar(250),
  xljgczbnr_lmnr11 varchar(250),
  xljgczbnr_lmnr12 varchar(250),
  xljgczbnr_lmnr13 varchar(250),
  xljgczbnr_lmnr14 varchar(250),
  xljgczbnr_lmnr15 varchar(250),
  xljgczbnr_lmnr16 varchar(250),
  xljgczbnr_lmnr17 varchar(250),
  xljgczbnr_lmnr18 varchar(250),
  xljgczbnr_lmnr19 varchar(250),
  xljgczbnr_lmnr20 varchar(250),
  xljgczbnr_lmnr21 varchar(250),
  xljgczbnr_lmnr22 varchar(250),
  xljgczbnr_lmnr23 varchar(250),
  xljgczbnr_lmnr24 varchar(250),
  xljgczbnr_lmnr25 varchar(250),
  xljgczbnr_lmnr26 varchar(250),
  xljgczbnr_lmnr27 varchar(250),
  xljgczbnr_lmnr28 varchar(250),
  xljgczbnr_lmnr29 varchar(250),
  xljgczbnr_lmnr30 varchar(250),
  xljgczbnr_lmnr31 varchar(250),
  xljgczbnr_lmnr32 varchar(250),
  xljgczbnr_lmnr33 varchar(250),
  xljgczbnr_lmnr34 varchar(250),
  xljgczbnr_lmnr35 varchar(250),
  xljgczbnr_lmnr36 varchar(250),
  xljgczbnr_lmnr37 varchar(250),
  xljgczbnr_lmnr38 varchar(250),
  xljgczbnr_lmnr39 varchar(250),
  xljgczbnr_lmnr40 varchar(250),
  xljgczbnr_lmnr41 varchar(250),
  xljgczbnr_lmnr42 varchar(250),
  xljgczbnr_lmnr43 varchar(250),
  xljgczbnr_lmnr44 varchar(250),
  xljgczbnr_lmnr45 varchar(250),
  xljgczbnr_lmnr46 varchar(250),
  xljgczbnr_lmnr47 varchar(250),
  xljgczbnr_lmnr48 varchar(250),
  xljgczbnr_lmnr49 varchar(250),
  xljgczbnr_lmnr50 varchar(250),
  xljgczbnr_lmnr51 varchar(250),
  xljgczbnr_lmnr52 varchar(250),
  xljgczbnr_lmnr53 varchar(250),
  xljgczbnr_lmnr54 varchar(250),
  xljgczbnr_lmnr55 varchar(250),
  xljgczbnr_lmnr56 varchar(250),
  xljgczbnr_lmnr57 varchar(250),
  xljgczbnr_lmnr58 varchar(250),
  xljgczbnr_lmnr59 varchar(250),
  xljgczbnr_lmnr60 varchar(250),
  xljgczbnr_lmnr61 varchar(250),
  xljgczbnr_lmnr62 varchar(250),
  xljgczbnr_lmnr63 varchar(250),
  xljgczbnr_lmnr64 varchar(250),
  xljgczbnr_lmnr65 varchar(250),
  xljgczbnr_lmnr66 varchar(250),
  xljgczbnr_lmnr67 varchar(250),
  xljgczbnr_lmnr68 varchar(250),
  xljgczbnr_lmnr69 varchar(250),
  xljgczbnr_lmnr70 varchar(250),
  xljgczbnr_lmnr71 varchar(250),
  xljgczbnr_lmnr72 varchar(250),
  xljgczbnr_lmnr73 varchar(250),
  xljgczbnr_lmnr74 varchar(250),
  xljgczbnr_lmnr75 varchar(250),
  xljgczbnr_lmnr76 varchar(250),
  xljgczbnr_lmnr77 varchar(250),
  xljgczbnr_lmnr78 varchar(250),
  xljgczbnr_lmnr79 varchar(250),
  xljgczbnr_lmnr80 varchar(250),
  xljgczbnr_lmnr81 varchar(250),
  xljgczbnr_lmnr82 varchar(250),
  xljgczbnr_lmnr83 varchar(250),
  xljgczbnr_lmnr84 varchar(250),
  xljgczbnr_lmnr85 varchar(250),
  xljgczbnr_lmnr86 varchar(250),
  xljgczbnr_lmnr87 varchar(250),
  xljgczbnr_lmnr88 varchar(250),
  xljgczbnr_lmnr89 varchar(250),
  xljgczbnr_lmnr90 varchar(250),
  xljgczbnr_lmnr91 varchar(250),
  xljgczbnr_lmnr92 varchar(250),
  xljgczbnr_lmnr93 varchar(250),
  xljgczbnr_lmnr94 varchar(250),
  xljgczbnr_lmnr95 varchar(250),
  xljgczbnr_lmnr96 varchar(250),
  xljgczbnr_lmnr97 varchar(250),
  xljgczbnr_lmnr98 varchar(250),
  xljgczbnr_lmnr99 varchar(250),
  xljgczbnr_whr varchar(30),
  xljgczbnr_whrid varchar(10),
  xljgczbnr_whsj timestamp,
  primary key (xljgczbnr_drhh, xljgczbnr_jgczbbbid, xljgczbnr_jgczbid)
);

create table xljxmx (
  xljxmx_xljxdh varchar(100),
  xljxmx_xljxdj varchar(100)
);

create table xljyclb (
  xljyclb_jyclid varchar(100),
  xljyclb_wlid varchar(20),
  xljyclb_wlmc varchar(100),
  xljyclb_xlxtclid varchar(100)
);

create table xlkzclb (
  xlkzclb_kzclid varchar(100),
  xlkzclb_wlid varchar(20),
  xlkzclb_wlmc varchar(100),
  xlkzclb_xlxtclid varchar(100)
);

create table xlpbclb (
  xlpbclb_pbclid varchar(100),
  xlpbclb_wlid varchar(20),
  xlpbclb_wlmc varchar(100),
  xlpbclb_xlxtclid varchar(100)
);

create table xlrbclb (
  xlrbclb_rbclid varchar(100),
  xlrbclb_wlid varchar(20),
  xlrbclb_wlmc varchar(100),
  xlrbclb_xlxtclid varchar(100)
);

create table xltcclb (
  xltcclb_tcclid varchar(100),
  xltcclb_wlid varchar(20),
  xltcclb_wlmc varchar(100),
  xltcclb_xlxtclid varchar(100)
);

create table xlwbbjdanxx (
  xlwbbjdanxx_anlx varchar(2),
  xlwbbjdanxx_anxx varchar(10),
  xlwbbjdanxx_whr varchar(30),
  xlwbbjdanxx_whrid varchar(10),
  xlwbbjdanxx_whsj timestamp,
  xlwbbjdanxx_xssx integer,
  primary key (xlwbbjdanxx_anlx, xlwbbjdanxx_anxx)
);

create table xlwbbjddydzb (
  xlwbbjddydzb_dydjid varchar(20),
  xlwbbjddydzb_wbdydjid varchar(20),
  xlwbbjddydzb_whr varchar(30),
  xlwbbjddydzb_whrid varchar(10),
  xlwbbjddydzb_whsj timestamp,
  primary key (xlwbbjddydzb_dydjid, xlwbbjddydzb_wbdydjid)
);

create table xlwbbjdlm (
  xlwbbjdlm_bjdid varchar(40),
  xlwbbjdlm_lmbh varchar(100),
  xlwbbjdlm_lmmc varchar(100),
  xlwbbjdlm_wbbjdid varchar(10),
  xlwbbjdlm_whr varchar(30),
  xlwbbjdlm_whrid varchar(10),
  xlwbbjdlm_whsj timestamp,
  xlwbbjdlm_zdlmlx varchar(100)
);

create table xlwbbjdml (
  xlwbbjdml_bjdid varchar(40),
  xlwbbjdml_drsj timestamp,
  xlwbbjdml_excel varchar(100),
  xlwbbjdml_fs numeric(18,4),
  xlwbbjdml_fsxh integer,
  xlwbbjdml_htbh varchar(100),
  xlwbbjdml_lmhhs varchar(100),
  xlwbbjdml_lmhhz varchar(100),
  xlwbbjdml_mlfzh varchar(100),
  xlwbbjdml_nrhhs varchar(100),
  xlwbbjdml_nrhhz varchar(100),
  xlwbbjdml_picname varchar(100),
  xlwbbjdml_sheet varchar(100),
  xlwbbjdml_sjly varchar(100),
  xlwbbjdml_wbbjdid varchar(10),
  xlwbbjdml_wbbjdmc varchar(100),
  xlwbbjdml_whr varchar(30),
  xlwbbjdml_whrid varchar(10),
  xlwbbjdml_whsj timestamp,
  xlwbbjdml_ycl varchar(100)
);

create table xlwbbjdmx (
  xlwbbjdmx_bjcp varchar(250),
  xlwbbjdmx_bjdid varchar(40),
  xlwbbjdmx_bjjexj numeric(18,4),
  xlwbbjdmx_bjsl numeric(18,4),
  xlwbbjdmx_bz varchar(2000),
  xlwbbjdmx_cpbj numeric(18,4),
  xlwbbjdmx_cpbjxj numeric(18,4),
  xlwbbjdmx_cpmlmc varchar(100),
  xlwbbjdmx_drhh numeric(18,4),
  xlwbbjdmx_dydjid varchar(40),
  xlwbbjdmx_fbh varchar(100),
  xlwbbjdmx_gwwlbm varchar(100),
  xlwbbjdmx_jldw varchar(8),
  xlwbbjdmx_jmbgs varchar(100),
  xlwbbjdmx_khwlid varchar(100),
  xlwbbjdmx_lsjgbbj numeric(18,4),
  xlwbbjdmx_pwqdid varchar(100),
  xlwbbjdmx_pwqdms varchar(100),
  xlwbbjdmx_pwqdwlmc varchar(100),
  xlwbbjdmx_wbbjdid varchar(10),
  xlwbbjdmx_wgcpbz varchar(100),
  xlwbbjdmx_whr varchar(30),
  xlwbbjdmx_whrid varchar(10),
  xlwbbjdmx_whsj timestamp,
  xlwbbjdmx_wlid varchar(20),
  xlwbbjdmx_xdbz varchar(100),
  xlwbbjdmx_xlbzid varchar(40),
  xlwbbjdmx_xlggid varchar(60),
  xlwbbjdmx_xlxhid varchar(40),
  xlwbbjdmx_xlysid varchar(10),
  xlwbbjdmx_yscp varchar(100),
  xlwbbjdmx_yxjg numeric(18,4),
  xlwbbjdmx_yz varchar(100),
  xlwbbjdmx_zhcpmlmc varchar(100)
);

create table xlwbbjdmxyzz (
  xlwbbjdmxyzz_bjdid varchar(40),
  xlwbbjdmxyzz_drhh numeric(18,4),
  xlwbbjdmxyzz_wbbjdid varchar(10),
  xlwbbjdmxyzz_yzz numeric(18,4),
  xlwbbjdmxyzz_yzz01 numeric(18,4),
  xlwbbjdmxyzz_yzz02 numeric(18,4),
  xlwbbjdmxyzz_yzz03 numeric(18,4),
  xlwbbjdmxyzz_yzz04 numeric(18,4),
  xlwbbjdmxyzz_yzz05 numeric(18,4),
  xlwbbjdmxyzz_yzz06 numeric(18,4),
  xlwbbjdmxyzz_yzz07 numeric(18,4),
  xlwbbjdmxyzz_yzz08 numeric(18,4),
  xlwbbjdmxyzz_yzz09 numeric(18,4),
  xlwbbjdmxyzz_yzz10 numeric(18,4),
  xlwbbjdmxyzz_yzz11 numeric(18,4),
  xlwbbjdmxyzz_yzz12 numeric(18,4),
  xlwbbjdmxyzz_yzz13 numeric(18,4),
  xlwbbjdmxyzz_yzz14 numeric(18,4),
  xlwbbjdmxyzz_yzz15 numeric(18,4),
  xlwbbjdmxyzz_yzz16 numeric(18,4),
  xlwbbjdmxyzz_yzz17 numeric(18,4),
  xlwbbjdmxyzz_yzz18 numeric(18,4),
  xlwbbjdmxyzz_yzz19 numeric(18,4),
  xlwbbjdmxyzz_yzz20 numeric(18,4)
);

create table xlwbbjdnr (
  xlwbbjdnr_bjdid varchar(20),
  xlwbbjdnr_drhh numeric(18,4),
  xlwbbjdnr_lmnr varchar(100),
  xlwbbjdnr_lmnr01 varchar(250),
  xlwbbjdnr_lmnr02 varchar(250),
  xlwbbjdnr_lmnr03 varchar(250),
  xlwbbjdnr_lmnr04 varchar(250),
  xlwbbjdnr_lmnr05 varchar(250),
  xlwbbjdnr_lmnr06 varchar(250),
  xlwbbjdnr_lmnr07 varchar(250),
  xlwbbjdnr_lmnr08 varchar(250),
  xlwbbjdnr_lmnr09 varchar(250),
  xlwbbjdnr_lmnr10 varchar(250),
  xlwbbjdnr_lmnr11 varchar(250),
  xlwbbjdnr_lmnr12 varchar(250),
  xlwbbjdnr_lmnr13 varchar(250),
  xlwbbjdnr_lmnr14 varchar(250),
  xlwbbjdnr_lmnr15 varchar(250),
  xlwbbjdnr_lmnr16 varchar(250),
  xlwbbjdnr_lmnr17 varchar(250),
  xlwbbjdnr_lmnr18 varchar(250),
  xlwbbjdnr_lmnr19 varchar(250),
  xlwbbjdnr_lmnr20 varchar(250),
  xlwbbjdnr_lmnr21 varchar(250),
  xlwbbjdnr_lmnr22 varchar(250),
  xlwbbjdnr_lmnr23 varchar(250),
  xlwbbjdnr_lmnr24 varchar(250),
  xlwbbjdnr_lmnr25 varchar(60),
  xlwbbjdnr_lmnr26 varchar(60),
  xlwbbjdnr_lmnr27 varchar(60),
  xlwbbjdnr_lmnr28 varchar(60),
  xlwbbjdnr_lmnr29 varchar(60),
  xlwbbjdnr_lmnr30 varchar(60),
  xlwbbjdnr_lmnr31 varchar(60),
  xlwbbjdnr_lmnr32 varchar(60),
  xlwbbjdnr_lmnr33 varchar(60),
  xlwbbjdnr_lmnr34 varchar(60),
  xlwbbjdnr_lmnr35 varchar(60),
  xlwbbjdnr_lmnr36 varchar(60),
  xlwbbjdnr_lmnr37 varchar(60),
  xlwbbjdnr_lmnr38 varchar(60),
  xlwbbjdnr_lmnr39 varchar(60),
  xlwbbjdnr_lmnr40 varchar(60),
  xlwbbjdnr_lmnr41 varchar(60),
  xlwbbjdnr_lmnr42 varchar(60),
  xlwbbjdnr_lmnr43 varchar(60),
  xlwbbjdnr_lmnr44 varchar(60),
  xlwbbjdnr_lmnr45 varchar(60),
  xlwbbjdnr_lmnr46 varchar(60),
  xlwbbjdnr_lmnr47 varchar(60),
  xlwbbjdnr_lmnr48 varchar(60),
  xlwbbjdnr_lmnr49 varchar(60),
  xlwbbjdnr_lmnr50 varchar(60),
  xlwbbjdnr_lmnr51 varchar(60),
  xlwbbjdnr_lmnr52 varchar(60),
  xlwbbjdnr_lmnr53 varchar(60),
  xlwbbjdnr_lmnr54 varchar(60),
  xlwbbjdnr_lmnr55 varchar(60),
  xlwbbjdnr_lmnr56 varchar(60),
  xlwbbjdnr_lmnr57 varchar(60),
  xlwbbjdnr_lmnr58 varchar(60),
  xlwbbjdnr_lmnr59 varchar(60),
  xlwbbjdnr_lmnr60 varchar(60),
  xlwbbjdnr_wbbjdid varchar(10),
  primary key (xlwbbjdnr_bjdid, xlwbbjdnr_drhh, xlwbbjdnr_wbbjdid)
);

create table xlwbbjdxhdzb (
  xlwbbjdxhdzb_wbxlxhid varchar(40),
  xlwbbjdxhdzb_whr varchar(30),
  xlwbbjdxhdzb_whrid varchar(10),
  xlwbbjdxhdzb_whsj timestamp,
  xlwbbjdxhdzb_xlxhid varchar(40),
  primary key (xlwbbjdxhdzb_wbxlxhid, xlwbbjdxhdzb_xlxhid)
);

create table xlwbbjdxhggdzb (
  xlwbbjdxhggdzb_dydjid varchar(20),
  xlwbbjdxhggdzb_wbdydjid varchar(20),
  xlwbbjdxhggdzb_wbxlggid varchar(60),
  xlwbbjdxhggdzb_wbxlxhid varchar(40),
  xlwbbjdxhggdzb_whr varchar(30),
  xlwbbjdxhggdzb_whrid varchar(10),
  xlwbbjdxhggdzb_whsj timestamp,
  xlwbbjdxhggdzb_xlggid varchar(60),
  xlwbbjdxhggdzb_xlxhid varchar(40),
  primary key (xlwbbjdxhggdzb_wbdydjid, xlwbbjdxhggdzb_wbxlggid, xlwbbjdxhggdzb_wbxlxhid)
);

create table xlwgcp (
  xlwgcp_dydjid varchar(40),
  xlwgcp_xlbzid varchar(40),
  xlwgcp_xlggid varchar(60),
  xlwgcp_xlxhid varchar(40)
);

create table xlwhclb (
  xlwhclb_whclid varchar(100),
  xlwhclb_wlid varchar(20),
  xlwhclb_wlmc varchar(100),
  xlwhclb_xlxtclid varchar(100)
);

create table xlxhb (
  xlxhb_cpyt varchar(4),
  xlxhb_dtclid varchar(10),
  xlxhb_fpclid varchar(100),
  xlxhb_kzclid varchar(100),
  xlxhb_nhtx varchar(100),
  xlxhb_pbclid varchar(100),
  xlxhb_qyrq timestamp,
  xlxhb_rdt varchar(100),
  xlxhb_tybz varchar(1),
  xlxhb_whclid varchar(100),
  xlxhb_whr varchar(30),
  xlxhb_whrid varchar(10),
  xlxhb_whsj timestamp,
  xlxhb_xlggjdgz varchar(100),
  xlxhb_xljbxhid varchar(40),
  xlxhb_xltxid varchar(20),
  xlxhb_xlxhbh varchar(100),
  xlxhb_xlxhid varchar(40),
  xlxhb_xlxhmc varchar(100)
);

create table xlxhcptxwh (
  xlxhcptxwh_whr varchar(30),
  xlxhcptxwh_whrid varchar(10),
  xlxhcptxwh_whsj timestamp,
  xlxhcptxwh_xlxhfjsx varchar(50),
  xlxhcptxwh_xlxhid varchar(40),
  primary key (xlxhcptxwh_xlxhfjsx, xlxhcptxwh_xlxhid)
);

create table xlxhdydj (
  xlxhdydj_acdc varchar(100),
  xlxhdydj_dydjid varchar(40),
  xlxhdydj_whr varchar(30),
  xlxhdydj_whrid varchar(10),
  xlxhdydj_whsj timestamp,
  xlxhdydj_xlxhid varchar(40)
);

create table xlxhgggxb (
  xlxhgggxb_bzgxid varchar(100),
  xlxhgggxb_drhh numeric(18,4),
  xlxhgggxb_gyfljsxh integer,
  xlxhgggxb_jgczbbbid varchar(10),
  xlxhgggxb_jgczbid varchar(10),
  xlxhgggxb_jgczbxh integer,
  xlxhgggxb_jsxh integer,
  xlxhgggxb_sfxxfs varchar(100),
  xlxhgggxb_xlclid varchar(100),
  xlxhgggxb_xlclzlid varchar(100),
  xlxhgggxb_xlcpzlid varchar(100),
  xlxhgggxb_xxfzh varchar(100),
  xlxhgggxb_zljsgs varchar(100)
);

create table xlxhggjsjgb (
  xlxhggjsjgb_bxwj varchar(100),
  xlxhggjsjgb_drhh numeric(18,4),
  xlxhggjsjgb_jgczbbbid varchar(10),
  xlxhggjsjgb_jgczbid varchar(10),
  xlxhggjsjgb_jgczbxh integer,
  xlxhggjsjgb_jsxh integer
);

create table xlxhjgczbml (
  xlxhjgczbml_dydjid varchar(40),
  xlxhjgczbml_jgczbid varchar(10),
  xlxhjgczbml_jgczbxh numeric(18,4),
  xlxhjgczbml_whr varchar(30),
  xlxhjgczbml_whrid varchar(10),
  xlxhjgczbml_whsj timestamp,
  xlxhjgczbml_xlbzbh varchar(100),
  xlxhjgczbml_xlbzid varchar(40),
  xlxhjgczbml_xlxhid varchar(40),
  xlxhjgczbml_xycxjs varchar(100)
);

create table xlxhjgczbnr (
  xlxhjgczbnr_bzfs varchar(100),
  xlxhjgczbnr_clflag varchar(100),
  xlxhjgczbnr_dc varchar(100),
  xlxhjgczbnr_drhh numeric(18,4),
  xlxhjgczbnr_jgczbbbid varchar(10),
  xlxhjgczbnr_jgczbid varchar(10),
  xlxhjgczbnr_jgczbxh integer,
  xlxhjgczbnr_xlggid varchar(60)
);

create table xlxhthgz (
  xlxhthgz_bz varchar(250),
  xlxhthgz_thh varchar(30),
  xlxhthgz_thq varchar(30),
  xlxhthgz_whr varchar(30),
  xlxhthgz_whrid varchar(10),
  xlxhthgz_whsj timestamp,
  xlxhthgz_xh numeric(18,4),
  primary key (xlxhthgz_bz, xlxhthgz_xh)
);

create table xlxlb (
  xlxlb_drbz varchar(100),
  xlxlb_dydjid varchar(40),
  xlxlb_qyrq timestamp,
  xlxlb_tybz varchar(1),
  xlxlb_whr varchar(30),
  xlxlb_whrid varchar(10),
  xlxlb_whsj timestamp,
  xlxlb_wj varchar(100),
  xlxlb_wlgg varchar(100),
  xlxlb_wlid varchar(20),
  xlxlb_wlmc varchar(100),
  xlxlb_xlbzid varchar(40),
  xlxlb_xlggid varchar(60),
  xlxlb_xlxhid varchar(40),
  xlxlb_xlysid varchar(10)
);

create table xlxsbjaiwd (
  xlxsbjaiwd_bjdid varchar(40)
);

create table xlxsbjaiwdjxrw (
  xlxsbjaiwdjxrw_bjdid varchar(40)
);

create table xlxsbjbztxs (
  xlxsbjbztxs_txs varchar(10),
  xlxsbjbztxs_whr varchar(30),
  xlxsbjbztxs_whrid varchar(10),
  xlxsbjbztxs_whsj timestamp,
  xlxsbjbztxs_xlbzid varchar(10),
  primary key (xlxsbjbztxs_xlbzid)
);

create table xlxsbjcl (
  xlxsbjcl_bjclid varchar(20),
  xlxsbjcl_bjclmc varchar(100),
  xlxsbjcl_bjhq varchar(1),
  xlxsbjcl_bjjz varchar(1),
  xlxsbjcl_bjrhq varchar(100),
  xlxsbjcl_bz varchar(250),
  xlxsbjcl_cgy varchar(30),
  xlxsbjcl_clhqfd varchar(1),
  xlxsbjcl_hqbdpl varchar(30),
  xlxsbjcl_jgybjclid varchar(20),
  xlxsbjcl_jlz varchar(1),
  xlxsbjcl_jtz varchar(1),
  xlxsbjcl_oldbjclid varchar(100),
  xlxsbjcl_qyrq timestamp,
  xlxsbjcl_sfqr varchar(1),
  xlxsbjcl_tybz varchar(1),
  xlxsbjcl_tyrq timestamp,
  xlxsbjcl_whr varchar(30),
  xlxsbjcl_whrid varchar(10),
  xlxsbjcl_whsj timestamp,
  xlxsbjcl_zcscid varchar(10),
  xlxsbjcl_zcscpz varchar(20),
  xlxsbjcl_zzsl numeric(18,4),
  primary key (xlxsbjcl_bjclid)
);

create table xlxsbjcldh (
  xlxsbjcldh_bjclid varchar(20),
  xlxsbjcldh_bz varchar(2000),
  xlxsbjcldh_whr varchar(30),
  xlxsbjcldh_whrid varchar(10),
  xlxsbjcldh_whsj timestamp,
  xlxsbjcldh_xlclid varchar(100),
  xlxsbjcldh_xlclzlid varchar(100)
);

create table xlxsbjclwl (
  xlxsbjclwl_bjclid varchar(20),
  xlxsbjclwl_bz varchar(250),
  xlxsbjclwl_jgywlid varchar(100),
  xlxsbjclwl_whr varchar(30),
  xlxsbjclwl_whrid varchar(10),
  xlxsbjclwl_whsj timestamp,
  xlxsbjclwl_wlid varchar(20),
  primary key (xlxsbjclwl_wlid)
);

create table xlxsbjcpjldw (
  xlxsbjcpjldw_jldw varchar(8),
  xlxsbjcpjldw_xljbxhid varchar(40)
);

create table xlxsbjcpmrbzdy (
  xlxsbjcpmrbzdy_dydjid varchar(20),
  xlxsbjcpmrbzdy_whr varchar(30),
  xlxsbjcpmrbzdy_whrid varchar(10),
  xlxsbjcpmrbzdy_whsj timestamp,
  xlxsbjcpmrbzdy_xlbzid varchar(10),
  xlxsbjcpmrbzdy_xlggid varchar(60),
  xlxsbjcpmrbzdy_xlxhid varchar(40),
  primary key (xlxsbjcpmrbzdy_xlggid, xlxsbjcpmrbzdy_xlxhid)
);

create table xlxsbjcpys (
  xlxsbjcpys_cpyt varchar(4),
  xlxsbjcpys_whr varchar(30),
  xlxsbjcpys_whrid varchar(10),
  xlxsbjcpys_whsj timestamp,
  xlxsbjcpys_xljbxhid varchar(40),
  xlxsbjcpys_xlysid varchar(10),
  xlxsbjcpys_xxjgid varchar(30),
  primary key (xlxsbjcpys_cpyt, xlxsbjcpys_xljbxhid, xlxsbjcpys_xxjgid)
);

create table xlxsbjd (
  xlxsbjd_actname varchar(100),
  xlxsbjd_bbysdocid varchar(100),
  xlxsbjd_bjdid varchar(20),
  xlxsbjd_bjflid varchar(8),
  xlxsbjd_bjjcl numeric(18,4),
  xlxsbjd_bjjsjd varchar(100),
  xlxsbjd_bjrq timestamp,
  xlxsbjd_bjsm varchar(100),
  xlxsbjd_bjsqdh varchar(100),
  xlxsbjd_bjzje numeric(18,4),
  xlxsbjd_bz varchar(250),
  xlxsbjd_clcbjcl numeric(18,4),
  xlxsbjd_clhqjgbid varchar(8),
  xlxsbjd_cpjjje numeric(18,4),
  xlxsbjd_cz varchar(100),
  xlxsbjd_czjsxy varchar(1),
  xlxsbjd_docgrpid varchar(10),
  xlxsbjd_dz varchar(100),
  xlxsbjd_fjs numeric(18,4),
  xlxsbjd_fkqxnr varchar(250),
  xlxsbjd_fkrq timestamp,
  xlxsbjd_fksm varchar(1000),
  xlxsbjd_fzbz varchar(100),
  xlxsbjd_gysid varchar(100),
  xlxsbjd_jgbbjljjcl numeric(18,4),
  xlxsbjd_jgbid varchar(8),
  xlxsbjd_jgdocgrpid varchar(100),
  xlxsbjd_jscqdocgrpid varchar(100),
  xlxsbjd_jzbjhs varchar(100),
  xlxsbjd_kh varchar(120),
  xlxsbjd_khdh varchar(100),
  xlxsbjd_khdhurl varchar(100),
  xlxsbjd_khid varchar(8),
  xlxsbjd_khlxr varchar(100),
  xlxsbjd_lbxsfjxx varchar(100),
  xlxsbjd_lj varchar(100),
  xlxsbjd_lrl numeric(18,4),
  xlxsbjd_lxdh varchar(100),
  xlxsbjd_pjlx varchar(2),
  xlxsbjd_pjzje numeric(18,4),
  xlxsbjd_qddocgrpid varchar(100),
  xlxsbjd_sqr varchar(10),
  xlxsbjd_sqrgh varchar(10),
  xlxsbjd_sqrid varchar(10),
  xlxsbjd_sqrq timestamp,
  xlxsbjd_sydwid varchar(4),
  xlxsbjd_tbdocgrpid varchar(100),
  xlxsbjd_tj varchar(100),
  xlxsbjd_tjbz varchar(100) default 'Y',
  xlxsbjd_tljtzrq timestamp,
  xlxsbjd_tljzd varchar(100),
  xlxsbjd_txy varchar(30),
  xlxsbjd_wfawaiter varchar(250),
  xlxsbjd_wfhandler varchar(100),
  xlxsbjd_wfid varchar(10),
  xlxsbjd_wfinst numeric(18,0),
  xlxsbjd_whr varchar(30),
  xlxsbjd_whrid varchar(10),
  xlxsbjd_whsj timestamp,
  xlxsbjd_wpid varchar(4),
  xlxsbjd_xmid varchar(100),
  xlxsbjd_xmmc varchar(160),
  xlxsbjd_xsbmid varchar(8),
  xlxsbjd_xsjlmc varchar(100),
  xlxsbjd_xsqyid varchar(250),
  xlxsbjd_xxdz varchar(100),
  xlxsbjd_xzqhid varchar(10),
  xlxsbjd_ybjdids varchar(100),
  xlxsbjd_ysfy numeric(18,4),
  xlxsbjd_ysjdid varchar(100),
  xlxsbjd_ywdh varchar(100),
  xlxsbjd_ywlx varchar(100),
  xlxsbjd_yzbsp varchar(100),
  xlxsbjd_zb varchar(8),
  xlxsbjd_zbdocgrpid varchar(100),
  xlxsbjd_zbje numeric(18,4),
  xlxsbjd_zbqkdocgrpid varchar(100),
  xlxsbjd_zbzt varchar(100),
  xlxsbjd_zdqrrgh varchar(100),
  xlxsbjd_zdqrsj timestamp,
  xlxsbjd_zdxjjcl numeric(18,4),
  xlxsbjd_zdxjzje numeric(18,4),
  xlxsbjd_zdzdlx varchar(30),
  xlxsbjd_zje numeric(18,4),
  xlxsbjd_zt varchar(100),
  xlxsbjd_zzl numeric(18,4),
  primary key (xlxsbjd_bjdid)
);

create table xlxsbjdbdmx (
  xlxsbjdbdmx_bdbjdid varchar(100),
  xlxsbjdbdmx_bdbz varchar(100),
  xlxsbjdbdmx_bdxh integer,
  xlxsbjdbdmx_bjdid varchar(40),
  xlxsbjdbdmx_clcbjcl numeric(18,4),
  xlxsbjdbdmx_cpbj numeric(18,4),
  xlxsbjdbdmx_jgbbjjcl numeric(18,4),
  xlxsbjdbdmx_xh integer
);

create table xlxsbjdclcb (
  xlxsbjdclcb_bjcp varchar(250),
  xlxsbjdclcb_bjdid varchar(40),
  xlxsbjdclcb_bjsl numeric(18,4),
  xlxsbjdclcb_bz varchar(2000),
  xlxsbjdclcb_cldj numeric(18,4),
  xlxsbjdclcb_cldj01 numeric(18,4),
  xlxsbjdclcb_cldj02 numeric(18,4),
  xlxsbjdclcb_cldj03 numeric(18,4),
  xlxsbjdclcb_cldj04 numeric(18,4),
  xlxsbjdclcb_cldj05 numeric(18,4),
  xlxsbjdclcb_cldj06 numeric(18,4),
  xlxsbjdclcb_cldj07 numeric(18,4),
  xlxsbjdclcb_cldj08 numeric(18,4),
  xlxsbjdclcb_cldj09 numeric(18,4),
  xlxsbjdclcb_cldj10 numeric(18,4),
  xlxsbjdclcb_cldj11 numeric(18,4),
  xlxsbjdclcb_cldj12 numeric(18,4),
  xlxsbjdclcb_cldj13 numeric(18,4),
  xlxsbjdclcb_cldj14 numeric(18,4),
  xlxsbjdclcb_cldj15 numeric(18,4),
  xlxsbjdclcb_cldj16 numeric(18,4),
  xlxsbjdclcb_cldj17 numeric(18,4),
  xlxsbjdclcb_cldj18 numeric(18,4),
  xlxsbjdclcb_cldj19 numeric(18,4),
  xlxsbjdclcb_cldj20 numeric(18,4),
  xlxsbjdclcb_cldj21 numeric(18,4),
  xlxsbjdclcb_cldj22 numeric(18,4),
  xlxsbjdclcb_cldj23 numeric(18,4),
  xlxsbjdclcb_cldj24 numeric(18,4),
  xlxsbjdclcb_cldj25 numeric(18,4),
  xlxsbjdclcb_cldj26 numeric(18,4),
  xlxsbjdclcb_cldj27 numeric(18,4),
  xlxsbjdclcb_cldj28 numeric(18,4),
  xlxsbjdclcb_cldj29 numeric(18,4),
  xlxsbjdclcb_cldj30 numeric(18,4),
  xlxsbjdclcb_cldj31 numeric(18,4),
  xlxsbjdclcb_cldj32 numeric(18,4),
  xlxsbjdclcb_cldj33 numeric(18,4),
  xlxsbjdclcb_cldj34 numeric(18,4),
  xlxsbjdclcb_cldj35 numeric(18,4),
  xlxsbjdclcb_cldj36 numeric(18,4),
  xlxsbjdclcb_cldj37 numeric(18,4),
  xlxsbjdclcb_cldj38 numeric(18,4),
  xlxsbjdclcb_cldj39 numeric(18,4),
  xlxsbjdclcb_cldj40 numeric(18,4),
  xlxsbjdclcb_cldj41 numeric(18,4),
  xlxsbjdclcb_cldj42 numeric(18,4),
  xlxsbjdclcb_cldj43 numeric(18,4),
  xlxsbjdclcb_cldj44 numeric(18,4),
  xlxsbjdclcb_cldj45 numeric(18,4),
  xlxsbjdclcb_cldj46 numeric(18,4),
  xlxsbjdclcb_cldj47 numeric(18,4),
  xlxsbjdclcb_cldj48 numeric(18,4),
  xlxsbjdclcb_cldj49 numeric(18,4),
  xlxsbjdclcb_cldj50 numeric(18,4),
  xlxsbjdclcb_cldj51 numeric(18,4),
  xlxsbjdclcb_cldj52 numeric(18,4),
  xlxsbjdclcb_cldj53 numeric(18,4),
  xlxsbjdclcb_cldj54 numeric(18,4),
  xlxsbjdclcb_cldj55 numeric(18,4),
  xlxsbjdclcb_cldj56 numeric(18,4),
  xlxsbjdclcb_cldj57 numeric(18,4),
  xlxsbjdclcb_cldj58 numeric(18,4),
  xlxsbjdclcb_cldj59 numeric(18,4),
  xlxsbjdclcb_cldj60 numeric(18,4),
  xlxsbjdclcb_cldj61 numeric(18,4),
  xlxsbjdclcb_cldj62 numeric(18,4),
  xlxsbjdclcb_cldj63 numeric(18,4),
  xlxsbjdclcb_cldj64 numeric(18,4),
  xlxsbjdclcb_cldj65 numeric(18,4),
  xlxsbjdclcb_cldj66 numeric(18,4),
  xlxsbjdclcb_cldj67 numeric(18,4),
  xlxsbjdclcb_cldj68 numeric(18,4),
  xlxsbjdclcb_cldj69 numeric(18,4),
  xlxsbjdclcb_cldj70 numeric(18,4),
  xlxsbjdclcb_cldj71 numeric(18,4),
  xlxsbjdclcb_cldj72 numeric(18,4),
  xlxsbjdclcb_cldj73 numeric(18,4),
  xlxsbjdclcb_cldj74 numeric(18,4),
  xlxsbjdclcb_cldj75 numeric(18,4),
  xlxsbjdclcb_cldj76 numeric(18,4),
  xlxsbjdclcb_cldj77 numeric(18,4),
  xlxsbjdclcb_cldj78 numeric(18,4),
  xlxsbjdclcb_cldj79 numeric(18,4),
  xlxsbjdclcb_cldj80 numeric(18,4),
  xlxsbjdclcb_clid varchar(100),
  xlxsbjdclcb_clid01 varchar(100),
  xlxsbjdclcb_clid02 varchar(100),
  xlxsbjdclcb_clid03 varchar(100),
  xlxsbjdclcb_clid04 varchar(100),
  xlxsbjdclcb_clid05 varchar(100),
  xlxsbjdclcb_clid06 varchar(100),
  xlxsbjdclcb_clid07 varchar(100),
  xlxsbjdclcb_clid08 varchar(100),
  xlxsbjdclcb_clid09 varchar(100),
  xlxsbjdclcb_clid10 varchar(100),
  xlxsbjdclcb_clid11 varchar(100),
  xlxsbjdclcb_clid12 varchar(100),
  xlxsbjdclcb_clid13 varchar(100),
  xlxsbjdclcb_clid14 varchar(100),
  xlxsbjdclcb_clid15 varchar(100),
  xlxsbjdclcb_clid16 varchar(100),
  xlxsbjdclcb_clid17 varchar(100),
  xlxsbjdclcb_clid18 varchar(100),
  xlxsbjdclcb_clid19 varchar(100),
  xlxsbjdclcb_clid20 varchar(100),
  xlxsbjdclcb_clid21 varchar(100),
  xlxsbjdclcb_clid22 varchar(100),
  xlxsbjdclcb_clid23 varchar(100),
  xlxsbjdclcb_clid24 varchar(100),
  xlxsbjdclcb_clid25 varchar(100),
  xlxsbjdclcb_clid26 varchar(100),
  xlxsbjdclcb_clid27 varchar(100),
  xlxsbjdclcb_clid28 varchar(100),
  xlxsbjdclcb_clid29 varchar(100),
  xlxsbjdclcb_clid30 varchar(100),
  xlxsbjdclcb_clid31 varchar(100),
  xlxsbjdclcb_clid32 varchar(100),
  xlxsbjdclcb_clid33 varchar(100),
  xlxsbjdclcb_clid34 varchar(100),
  xlxsbjdclcb_clid35 varchar(100),
  xlxsbjdclcb_clid36 varchar(100),
  xlxsbjdclcb_clid37 varchar(100),
  xlxsbjdclcb_clid38 varchar(100),
  xlxsbjdclcb_clid39 varchar(100),
  xlxsbjdclcb_clid40 varchar(100),
  xlxsbjdclcb_clid41 varchar(100),
  xlxsbjdclcb_clid42 varchar(100),
  xlxsbjdclcb_clid43 varchar(100),
  xlxsbjdclcb_clid44 varchar(100),
  xlxsbjdclcb_clid45 varchar(100),
  xlxsbjdclcb_clid46 varchar(100),
  xlxsbjdclcb_clid47 varchar(100),
  xlxsbjdclcb_clid48 varchar(100),
  xlxsbjdclcb_clid49 varchar(100),
  xlxsbjdclcb_clid50 varchar(100),
  xlxsbjdclcb_clid51 varchar(100),
  xlxsbjdclcb_clid52 varchar(100),
  xlxsbjdclcb_clid53 varchar(100),
  xlxsbjdclcb_clid54 varchar(100),
  xlxsbjdclcb_clid55 varchar(100),
  xlxsbjdclcb_clid56 varchar(100),
  xlxsbjdclcb_clid57 varchar(100),
  xlxsbjdclcb_clid58 varchar(100),
  xlxsbjdclcb_clid59 varchar(100),
  xlxsbjdclcb_clid60 varchar(100),
  xlxsbjdclcb_clid61 varchar(100),
  xlxsbjdclcb_clid62 varchar(100),
  xlxsbjdclcb_clid63 varchar(100),
  xlxsbjdclcb_clid64 varchar(100),
  xlxsbjdclcb_clid65 varchar(100),
  xlxsbjdclcb_clid66 varchar(100),
  xlxsbjdclcb_clid67 varchar(100),
  xlxsbjdclcb_clid68 varchar(100),
  xlxsbjdclcb_clid69 varchar(100),
  xlxsbjdclcb_clid70 varchar(100),
  xlxsbjdclcb_clid71 varchar(100),
  xlxsbjdclcb_clid72 varchar(100),
  xlxsbjdclcb_clid73 varchar(100),
  xlxsbjdclcb_clid74 varchar(100),
  xlxsbjdclcb_clid75 varchar(100),
  xlxsbjdclcb_clid76 varchar(100),
  xlxsbjdclcb_clid77 varchar(100),
  xlxsbjdclcb_clid78 varchar(100),
  xlxsbjdclcb_clid79 varchar(100),
  xlxsbjdclcb_clid80 varchar(100),
  xlxsbjdclcb_clsl numeric(18,4),
  xlxsbjdclcb_clsl01 numeric(18,4),
  xlxsbjdclcb_clsl02 numeric(18,4),
  xlxsbjdclcb_clsl03 numeric(18,4),
  xlxsbjdclcb_clsl04 numeric(18,4),
  xlxsbjdclcb_clsl05 numeric(18,4),
  xlxsbjdclcb_clsl06 numeric(18,4),
  xlxsbjdclcb_clsl07 numeric(18,4),
  xlxsbjdclcb_clsl08 numeric(18,4),
  xlxsbjdclcb_clsl09 numeric(18,4),
  xlxsbjdclcb_clsl10 numeric(18,4),
  xlxsbjdclcb_clsl11 numeric(18,4),
  xlxsbjdclcb_clsl12 numeric(18,4),
  xlxsbjdclcb_clsl13 numeric(18,4),
  xlxsbjdclcb_clsl14 numeric(18,4),
  xlxsbjdclcb_clsl15 numeric(18,4),
  xlxsbjdclcb_clsl16 numeric(18,4),
  xlxsbjdclcb_clsl17 numeric(18,4),
  xlxsbjdclcb_clsl18 numeric(18,4),
  xlxsbjdclcb_clsl19 numeric(18,4),
  xlxsbjdclcb_clsl20 numeric(18,4),
  xlxsbjdclcb_clsl21 numeric(18,4),
  xlxsbjdclcb_clsl22 numeric(18,4),
  xlxsbjdclcb_clsl23 numeric(18,4),
  xlxsbjdclcb_clsl24 numeric(18,4),
  xlxsbjdclcb_clsl25 numeric(18,4),
  xlxsbjdclcb_clsl26 numeric(18,4),
  xlxsbjdclcb_clsl27 numeric(18,4),
  xlxsbjdclcb_clsl28 numeric(18,4),
  xlxsbjdclcb_clsl29 numeric(18,4),
  xlxsbjdclcb_clsl30 numeric(18,4),
  xlxsbjdclcb_clsl31 numeric(18,4),
  xlxsbjdclcb_clsl32 numeric(18,4),
  xlxsbjdclcb_clsl33 numeric(18,4),
  xlxsbjdclcb_clsl34 numeric(18,4),
  xlxsbjdclcb_clsl35 numeric(18,4),
  xlxsbjdclcb_clsl36 numeric(18,4),
  xlxsbjdclcb_clsl37 numeric(18,4),
  xlxsbjdclcb_clsl38 numeric(18,4),
  xlxsbjdclcb_clsl39 numeric(18,4),
  xlxsbjdclcb_clsl40 numeric(18,4),
  xlxsbjdclcb_clsl41 numeric(18,4),
  xlxsbjdclcb_clsl42 numeric(18,4),
  xlxsbjdclcb_clsl43 numeric(18,4),
  xlxsbjdclcb_clsl44 numeric(18,4),
  xlxsbjdclcb_clsl45 numeric(18,4),
  xlxsbjdclcb_clsl46 numeric(18,4),
  xlxsbjdclcb_clsl47 numeric(18,4),
  xlxsbjdclcb_clsl48 numeric(18,4),
  xlxsbjdclcb_clsl49 numeric(18,4),
  xlxsbjdclcb_clsl50 numeric(18,4),
  xlxsbjdclcb_clsl51 numeric(18,4),
  xlxsbjdclcb_clsl52 numeric(18,4),
  xlxsbjdclcb_clsl53 numeric(18,4),
  xlxsbjdclcb_clsl54 numeric(18,4),
  xlxsbjdclcb_clsl55 numeric(18,4),
  xlxsbjdclcb_clsl56 numeric(18,4),
  xlxsbjdclcb_clsl57 numeric(18,4),
  xlxsbjdclcb_clsl58 numeric(18,4),
  xlxsbjdclcb_clsl59 numeric(18,4),
  xlxsbjdclcb_clsl60 numeric(18,4),
  xlxsbjdclcb_clsl61 numeric(18,4),
  xlxsbjdclcb_clsl62 numeric(18,4),
  xlxsbjdclcb_clsl63 numeric(18,4),
  xlxsbjdclcb_clsl64 numeric(18,4),
  xlxsbjdclcb_clsl65 numeric(18,4),
  xlxsbjdclcb_clsl66 numeric(18,4),
  xlxsbjdclcb_clsl67 numeric(18,4),
  xlxsbjdclcb_clsl68 numeric(18,4),
  xlxsbjdclcb_clsl69 numeric(18,4),
  xlxsbjdclcb_clsl70 numeric(18,4),
  xlxsbjdclcb_clsl71 numeric(18,4),
  xlxsbjdclcb_clsl72 numeric(18,4),
  xlxsbjdclcb_clsl73 numeric(18,4),
  xlxsbjdclcb_clsl74 numeric(18,4),
  xlxsbjdclcb_clsl75 numeric(18,4),
  xlxsbjdclcb_clsl76 numeric(18,4),
  xlxsbjdclcb_clsl77 numeric(18,4),
  xlxsbjdclcb_clsl78 numeric(18,4),
  xlxsbjdclcb_clsl79 numeric(18,4),
  xlxsbjdclcb_clsl80 numeric(18,4),
  xlxsbjdclcb_dydjid varchar(40),
  xlxsbjdclcb_hsjgbbj numeric(18,4),
  xlxsbjdclcb_hsjgbjj numeric(18,4),
  xlxsbjdclcb_jgbbjgxsj timestamp,
  xlxsbjdclcb_jldw varchar(8),
  xlxsbjdclcb_whr varchar(30),
  xlxsbjdclcb_whrid varchar(10),
  xlxsbjdclcb_whsj timestamp,
  xlxsbjdclcb_wsjgbbj numeric(18,4),
  xlxsbjdclcb_wsjgbjj numeric(18,4),
  xlxsbjdclcb_xh integer,
  xlxsbjdclcb_xlbzid varchar(40),
  xlxsbjdclcb_xlggid varchar(60),
  xlxsbjdclcb_xlxhid varchar(40),
  xlxsbjdclcb_xlysid varchar(10)
);

create table xlxsbjdclhq (
  xlxsbjdclhq_bjclid varchar(20),
  xlxsbjdclhq_bjdid varchar(40),
  xlxsbjdclhq_hsjg numeric(18,4),
  xlxsbjdclhq_hsjg1 numeric(18,4),
  xlxsbjdclhq_hsjgf numeric(18,4),
  xlxsbjdclhq_jgbl1 numeric(18,4),
  xlxsbjdclhq_jgybjclid1 varchar(20),
  xlxsbjdclhq_whr varchar(30),
  xlxsbjdclhq_whrid varchar(10),
  xlxsbjdclhq_whsj timestamp,
  xlxsbjdclhq_wsjg numeric(18,4),
  xlxsbjdclhq_wsjg1 numeric(18,4),
  xlxsbjdclhq_wsjgf numeric(18,4)
);

create table xlxsbjddr (
  xlxsbjddr_bjlm varchar(10),
  xlxsbjddr_bz varchar(250),
  xlxsbjddr_excellm varchar(30),
  xlxsbjddr_pzxh varchar(10),
  xlxsbjddr_whr varchar(30),
  xlxsbjddr_whrid varchar(10),
  xlxsbjddr_whsj timestamp,
  primary key (xlxsbjddr_excellm, xlxsbjddr_pzxh)
);

create table xlxsbjddrz (
  xlxsbjddrz_bz varchar(250),
  xlxsbjddrz_pzmc varchar(30),
  xlxsbjddrz_pzxh numeric(18,4),
  xlxsbjddrz_whr varchar(30),
  xlxsbjddrz_whrid varchar(10),
  xlxsbjddrz_whsj timestamp,
  primary key (xlxsbjddrz_pzxh)
);

create table xlxsbjdfkmx (
  xlxsbjdfkmx_bjdid varchar(40),
  xlxsbjdfkmx_whr varchar(30),
  xlxsbjdfkmx_whrid varchar(10),
  xlxsbjdfkmx_whsj timestamp,
  xlxsbjdfkmx_wlid varchar(20),
  xlxsbjdfkmx_xh integer
);

create table xlxsbjdgyjd (
  xlxsbjdgyjd_bjdid varchar(40),
  xlxsbjdgyjd_bjdxh integer,
  xlxsbjdgyjd_bz varchar(2000),
  xlxsbjdgyjd_ckdydjid varchar(100),
  xlxsbjdgyjd_ckxlbzid varchar(100),
  xlxsbjdgyjd_ckxlggid varchar(100),
  xlxsbjdgyjd_ckxlxhid varchar(100),
  xlxsbjdgyjd_dydjid varchar(40),
  xlxsbjdgyjd_jdgs varchar(100),
  xlxsbjdgyjd_jdz numeric(18,4),
  xlxsbjdgyjd_whr varchar(30),
  xlxsbjdgyjd_whrid varchar(10),
  xlxsbjdgyjd_whsj timestamp,
  xlxsbjdgyjd_xlbzid varchar(40),
  xlxsbjdgyjd_xlggid varchar(60),
  xlxsbjdgyjd_xlxhid varchar(40),
  xlxsbjdgyjd_zxgxbz varchar(100)
);

create table xlxsbjdjcxj4 (
  xlxsbjdjcxj4_bjdid varchar(40),
  xlxsbjdjcxj4_zdxjjclxj numeric(18,4),
  xlxsbjdjcxj4_zdxjjexj numeric(18,4)
);

create table xlxsbjdjjyz (
  xlxsbjdjjyz_bjdid varchar(40),
  xlxsbjdjjyz_xh integer,
  xlxsbjdjjyz_ysjdz varchar(100),
  xlxsbjdjjyz_yzz numeric(18,4),
  xlxsbjdjjyz_yzz01 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz02 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz03 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz04 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz05 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz06 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz07 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz08 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz09 numeric(18,4) default 0,
  xlxsbjdjjyz_yzz10 numeric(18,4) default 0
);

create table xlxsbjdmx (
  xlxsbjdmx_bjcp varchar(250),
  xlxsbjdmx_bjcpsd varchar(100),
  xlxsbjdmx_bjdhqclcb numeric(18,4),
  xlxsbjdmx_bjdhqclcbtz varchar(100),
  xlxsbjdmx_bjdid varchar(20),
  xlxsbjdmx_bjje numeric(18,4),
  xlxsbjdmx_bjjexj numeric(18,4),
  xlxsbjdmx_bjly varchar(10),
  xlxsbjdmx_bjsdbz varchar(100) default 'N',
  xlxsbjdmx_bjsl numeric(18,4),
  xlxsbjdmx_bjsxrqs varchar(100),
  xlxsbjdmx_bjsxrqz varchar(100),
  xlxsbjdmx_bjtjcz varchar(100),
  xlxsbjdmx_bjwcsj timestamp,
  xlxsbjdmx_bjws varchar(100),
  xlxsbjdmx_bjxjjj numeric(18,4),
  xlxsbjdmx_bjxjkd numeric(18,4),
  xlxsbjdmx_bz varchar(250),
  xlxsbjdmx_clcb numeric(18,4),
  xlxsbjdmx_clcbjcl numeric(18,4),
  xlxsbjdmx_clcbjclsdbz varchar(100),
  xlxsbjdmx_clzl numeric(18,4),
  xlxsbjdmx_cpbj numeric(18,4),
  xlxsbjdmx_cpbjxj numeric(18,4),
  xlxsbjdmx_cpmlmc varchar(100),
  xlxsbjdmx_drhh numeric(18,4),
  xlxsbjdmx_dydjid varchar(40),
  xlxsbjdmx_dzsc varchar(1),
  xlxsbjdmx_fbh varchar(100),
  xlxsbjdmx_gykh varchar(100),
  xlxsbjdmx_jcl numeric(18,4),
  xlxsbjdmx_jgbbj numeric(18,4),
  xlxsbjdmx_jgbbjgxsj timestamp,
  xlxsbjdmx_jgbbjjce numeric(18,4),
  xlxsbjdmx_jgbbjjcl numeric(18,4),
  xlxsbjdmx_jgbbjljjcl numeric(18,4),
  xlxsbjdmx_jgbbjtz varchar(100),
  xlxsbjdmx_jgbjj numeric(18,4),
  xlxsbjdmx_jgfbz varchar(100) default 'N',
  xlxsbjdmx_jldw varchar(8),
  xlxsbjdmx_jmbgs varchar(100),
  xlxsbjdmx_jsjg numeric(18,4),
  xlxsbjdmx_jsjjcl numeric(18,4),
  xlxsbjdmx_jsjje numeric(18,4),
  xlxsbjdmx_jsycbz varchar(100),
  xlxsbjdmx_khwlid varchar(100),
  xlxsbjdmx_lsjgbbj numeric(18,4) default 0,
  xlxsbjdmx_lzl numeric(18,4),
  xlxsbjdmx_pjje numeric(18,4),
  xlxsbjdmx_pwqdid varchar(100),
  xlxsbjdmx_pwqdms varchar(100),
  xlxsbjdmx_pwqdwlmc varchar(100),
  xlxsbjdmx_tzbjje numeric(18,4) default 0,
  xlxsbjdmx_tzcpbj numeric(18,4) default 0,
  xlxsbjdmx_tzl numeric(18,4),
  xlxsbjdmx_tzqbjje numeric(18,4),
  xlxsbjdmx_tzqcpbj numeric(18,4),
  xlxsbjdmx_tzqzdxj numeric(18,4),
  xlxsbjdmx_tzzdxj numeric(18,4),
  xlxsbjdmx_wbbjdid varchar(10),
  xlxsbjdmx_wgcpbz varchar(100),
  xlxsbjdmx_whr varchar(30),
  xlxsbjdmx_whrid varchar(10),
  xlxsbjdmx_whsj timestamp,
  xlxsbjdmx_wlid varchar(20),
  xlxsbjdmx_wlzdr varchar(100),
  xlxsbjdmx_wlzdrgh varchar(100),
  xlxsbjdmx_wlzdsj timestamp,
  xlxsbjdmx_xdxlbzid varchar(10),
  xlxsbjdmx_xdxlxhid varchar(100),
  xlxsbjdmx_xh integer,
  xlxsbjdmx_xlbzid varchar(10),
  xlxsbjdmx_xlggid varchar(60),
  xlxsbjdmx_xlxhid varchar(40),
  xlxsbjdmx_xlysid varchar(10),
  xlxsbjdmx_xssx numeric(18,4),
  xlxsbjdmx_yscp varchar(100),
  xlxsbjdmx_ywdh varchar(100),
  xlxsbjdmx_ywlx varchar(100),
  xlxsbjdmx_ywxh integer,
  xlxsbjdmx_yxjg numeric(18,4),
  xlxsbjdmx_yxjjcl numeric(18,4),
  xlxsbjdmx_yz varchar(100),
  xlxsbjdmx_zb varchar(8),
  xlxsbjdmx_zbje numeric(18,4),
  xlxsbjdmx_zblr varchar(100),
  xlxsbjdmx_zbsl numeric(18,4),
  xlxsbjdmx_zdxj numeric(18,4),
  xlxsbjdmx_zdxjbjdid varchar(100),
  xlxsbjdmx_zdxjbjdxh integer,
  xlxsbjdmx_zdxjjcl numeric(18,4),
  xlxsbjdmx_zdxjje numeric(18,4),
  xlxsbjdmx_zdxjzje numeric(18,4),
  xlxsbjdmx_zhcpmlmc varchar(100),
  xlxsbjdmx_zxbz varchar(100),
  primary key (xlxsbjdmx_bjdid, xlxsbjdmx_xh)
);

create table xlxsbjdmxfd (
  xlxsbjdmxfd_bjdid varchar(40),
  xlxsbjdmxfd_bjdxh integer,
  xlxsbjdmxfd_pjppqk varchar(100),
  xlxsbjdmxfd_pjzje numeric(18,4),
  xlxsbjdmxfd_pjzpz numeric(18,4),
  xlxsbjdmxfd_whr varchar(30),
  xlxsbjdmxfd_whrid varchar(10),
  xlxsbjdmxfd_whsj timestamp,
  xlxsbjdmxfd_xlfdyq varchar(100),
  xlxsbjdmxfd_xlwj numeric(18,4),
  xlxsbjdmxfd_zxwqbs numeric(18,4)
);

create table xlxsbjdmxzp (
  xlxsbjdmxzp_bjdid varchar(40),
  xlxsbjdmxzp_bjdxh integer,
  xlxsbjdmxzp_dc varchar(100),
  xlxsbjdmxzp_ds numeric,
  xlxsbjdmxzp_pjcz varchar(30),
  xlxsbjdmxzp_pjhs varchar(100),
  xlxsbjdmxzp_pjje numeric(18,4),
  xlxsbjdmxzp_pjjg numeric(18,4),
  xlxsbjdmxzp_pjkd numeric(18,4),
  xlxsbjdmxzp_pjnj numeric(18,4),
  xlxsbjdmxzp_pjpz varchar(100),
  xlxsbjdmxzp_pjwj numeric(18,4),
  xlxsbjdmxzp_pjzpz varchar(100),
  xlxsbjdmxzp_whr varchar(30),
  xlxsbjdmxzp_whrid varchar(10),
  xlxsbjdmxzp_whsj timestamp,
  xlxsbjdmxzp_ysfl numeric(18,4),
  xlxsbjdmxzp_zpxh integer
);

create table xlxsbjdqyfb (
  xlxsbjdqyfb_whr varchar(30),
  xlxsbjdqyfb_whrid varchar(10),
  xlxsbjdqyfb_whsj timestamp,
  xlxsbjdqyfb_xzqhid varchar(10),
  xlxsbjdqyfb_yfdj numeric(18,4),
  xlxsbjdqyfb_yfjzqh varchar(10),
  xlxsbjdqyfb_ysfl numeric(18,4),
  primary key (xlxsbjdqyfb_xzqhid, xlxsbjdqyfb_yfjzqh)
);

create table xlxsbjdqyfb4 (
  xlxsbjdqyfb4_whr varchar(30),
  xlxsbjdqyfb4_whrid varchar(10),
  xlxsbjdqyfb4_whsj timestamp,
  xlxsbjdqyfb4_xzqhid varchar(10),
  xlxsbjdqyfb4_yfjjqh varchar(10),
  xlxsbjdqyfb4_ysfl numeric(18,4)
);

create table xlxsbjdqyfb4sy1 (
  xlxsbjdqyfb4sy1_bz varchar(250),
  xlxsbjdqyfb4sy1_cpmlid varchar(2),
  xlxsbjdqyfb4sy1_whr varchar(30),
  xlxsbjdqyfb4sy1_whrid varchar(10),
  xlxsbjdqyfb4sy1_whsj timestamp,
  primary key (xlxsbjdqyfb4sy1_cpmlid)
);

create table xlxsbjdqyfzb (
  xlxsbjdqyfzb_dqyfxx numeric(18,4),
  xlxsbjdqyfzb_lcpbl numeric(18,4),
  xlxsbjdqyfzb_tcpbl numeric(18,4),
  xlxsbjdqyfzb_whr varchar(30),
  xlxsbjdqyfzb_whrid varchar(10),
  xlxsbjdqyfzb_whsj timestamp,
  xlxsbjdqyfzb_xzqhid varchar(10),
  xlxsbjdqyfzb_yfjsfs varchar(10),
  xlxsbjdqyfzb_ysjl numeric(18,4),
  primary key (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs)
);

create table xlxsbjdwlhq (
  xlxsbjdwlhq_bjdid varchar(40),
  xlxsbjdwlhq_hsjg numeric(18,4),
  xlxsbjdwlhq_hsjg1 numeric(18,4),
  xlxsbjdwlhq_hsjgf numeric(18,4),
  xlxsbjdwlhq_jgbl1 numeric(18,4),
  xlxsbjdwlhq_jgybjclid1 varchar(20),
  xlxsbjdwlhq_whr varchar(30),
  xlxsbjdwlhq_whrid varchar(10),
  xlxsbjdwlhq_whsj timestamp,
  xlxsbjdwlhq_wlid varchar(20),
  xlxsbjdwlhq_wsjg numeric(18,4),
  xlxsbjdwlhq_wsjg1 numeric(18,4),
  xlxsbjdwlhq_wsjgf numeric(18,4)
);

create table xlxsbjdxthdzqd (
  xlxsbjdxthdzqd_bz varchar(2000),
  xlxsbjdxthdzqd_qyrq timestamp,
  xlxsbjdxthdzqd_sfyxl text,
  xlxsbjdxthdzqd_thhdydjzf varchar(200),
  xlxsbjdxthdzqd_thhggzf varchar(500),
  xlxsbjdxthdzqd_thhxhzf varchar(500),
  xlxsbjdxthdzqd_thlx text,
  xlxsbjdxthdzqd_thqdydjzf varchar(200),
  xlxsbjdxthdzqd_thqggzf varchar(500),
  xlxsbjdxthdzqd_thqxhzf varchar(500),
  xlxsbjdxthdzqd_thyxj text,
  xlxsbjdxthdzqd_tybz varchar(1),
  xlxsbjdxthdzqd_tyrq timestamp,
  xlxsbjdxthdzqd_whr varchar(30),
  xlxsbjdxthdzqd_whrid varchar(10),
  xlxsbjdxthdzqd_whsj timestamp,
  xlxsbjdxthdzqd_xh text,
  primary key (xlxsbjdxthdzqd_thlx, xlxsbjdxthdzqd_xh)
);

create table xlxsbjdxyclgz (
  xlxsbjdxyclgz_bz varchar(500),
  xlxsbjdxyclgz_qyrq timestamp,
  xlxsbjdxyclgz_tybz varchar(1),
  xlxsbjdxyclgz_tyrq timestamp,
  xlxsbjdxyclgz_whr varchar(30),
  xlxsbjdxyclgz_whrid varchar(10),
  xlxsbjdxyclgz_whsj timestamp,
  xlxsbjdxyclgz_yclgz varchar(4000),
  xlxsbjdxyclgz_ycllx varchar(20),
  xlxsbjdxyclgz_zxsx integer,
  primary key (xlxsbjdxyclgz_yclgz, xlxsbjdxyclgz_ycllx)
);

create table xlxsbjdyzz (
  xlxsbjdyzz_jgbid varchar(8),
  xlxsbjdyzz_maxc varchar(250),
  xlxsbjdyzz_minc varchar(250),
  xlxsbjdyzz_whr varchar(30),
  xlxsbjdyzz_whrid varchar(10),
  xlxsbjdyzz_whsj timestamp,
  xlxsbjdyzz_yzid varchar(10),
  xlxsbjdyzz_yzz numeric(18,4),
  primary key (xlxsbjdyzz_jgbid, xlxsbjdyzz_yzid)
);

create table xlxsbjdyzz0 (
  xlxsbjdyzz0_bjdid varchar(40),
  xlxsbjdyzz0_xh integer,
  xlxsbjdyzz0_yzz numeric(18,4),
  xlxsbjdyzz0_yzz01 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz02 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz03 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz04 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz05 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz06 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz07 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz08 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz09 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz10 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz11 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz12 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz13 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz14 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz15 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz16 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz17 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz18 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz19 numeric(18,4) default 0,
  xlxsbjdyzz0_yzz20 numeric(18,4) default 0
);

create table xlxsbjdyzz1 (
  xlxsbjdyzz1_jgbid varchar(8),
  xlxsbjdyzz1_pjlx varchar(2),
  xlxsbjdyzz1_whr varchar(30),
  xlxsbjdyzz1_whrid varchar(10),
  xlxsbjdyzz1_whsj timestamp,
  xlxsbjdyzz1_yzid varchar(10),
  xlxsbjdyzz1_yzz numeric(18,4),
  primary key (xlxsbjdyzz1_jgbid, xlxsbjdyzz1_pjlx, xlxsbjdyzz1_yzid)
);

create table xlxsbjdyzz2 (
  xlxsbjdyzz2_bjslsx numeric(18,4),
  xlxsbjdyzz2_bjslxx numeric(18,4),
  xlxsbjdyzz2_dtclid varchar(10),
  xlxsbjdyzz2_dyjldw varchar(8),
  xlxsbjdyzz2_dysx numeric(18,4),
  xlxsbjdyzz2_dyxx numeric(18,4),
  xlxsbjdyzz2_jgbid varchar(8),
  xlxsbjdyzz2_whr varchar(30),
  xlxsbjdyzz2_whrid varchar(10),
  xlxsbjdyzz2_whsj timestamp,
  xlxsbjdyzz2_yzid varchar(10),
  xlxsbjdyzz2_yzz numeric(18,4),
  primary key (xlxsbjdyzz2_bjslsx, xlxsbjdyzz2_bjslxx, xlxsbjdyzz2_dtclid, xlxsbjdyzz2_dysx, xlxsbjdyzz2_dyxx, xlxsbjdyzz2_jgbid, xlxsbjdyzz2_yzid)
);

create table xlxsbjdyzz2bsy1 (
  xlxsbjdyzz2bsy1_bz varchar(250),
  xlxsbjdyzz2bsy1_cpyt varchar(4),
  xlxsbjdyzz2bsy1_whr varchar(30),
  xlxsbjdyzz2bsy1_whrid varchar(10),
  xlxsbjdyzz2bsy1_whsj timestamp,
  primary key (xlxsbjdyzz2bsy1_cpyt)
);

create table xlxsbjdyzz3 (
  xlxsbjdyzz3_bjslsx numeric(18,4),
  xlxsbjdyzz3_bjslxx numeric(18,4),
  xlxsbjdyzz3_cpyt text,
  xlxsbjdyzz3_dydjfl text,
  xlxsbjdyzz3_jgbid varchar(8),
  xlxsbjdyzz3_whr varchar(30),
  xlxsbjdyzz3_whrid varchar(10),
  xlxsbjdyzz3_whsj timestamp,
  xlxsbjdyzz3_yzid varchar(10),
  xlxsbjdyzz3_yzz numeric(18,4),
  primary key (xlxsbjdyzz3_bjslsx, xlxsbjdyzz3_bjslxx, xlxsbjdyzz3_cpyt, xlxsbjdyzz3_dydjfl, xlxsbjdyzz3_jgbid, xlxsbjdyzz3_yzid)
);

create table xlxsbjdyzz3bsy1 (
  xlxsbjdyzz3bsy1_bz varchar(250),
  xlxsbjdyzz3bsy1_cpyt varchar(4),
  xlxsbjdyzz3bsy1_whr varchar(30),
  xlxsbjdyzz3bsy1_whrid varchar(10),
  xlxsbjdyzz3bsy1_whsj timestamp,
  primary key (xlxsbjdyzz3bsy1_cpyt)
);

create table xlxsbjdyzz3bsy2 (
  xlxsbjdyzz3bsy2_bz varchar(250),
  xlxsbjdyzz3bsy2_dydjid varchar(20),
  xlxsbjdyzz3bsy2_whr varchar(30),
  xlxsbjdyzz3bsy2_whrid varchar(10),
  xlxsbjdyzz3bsy2_whsj timestamp,
  xlxsbjdyzz3bsy2_xlbzid varchar(10),
  xlxsbjdyzz3bsy2_xlggid varchar(60),
  xlxsbjdyzz3bsy2_xlxhid varchar(40),
  primary key (xlxsbjdyzz3bsy2_dydjid, xlxsbjdyzz3bsy2_xlbzid, xlxsbjdyzz3bsy2_xlggid, xlxsbjdyzz3bsy2_xlxhid)
);

create table xlxsbjdyzz3bsy3 (
  xlxsbjdyzz3bsy3_bz varchar(250),
  xlxsbjdyzz3bsy3_whr varchar(30),
  xlxsbjdyzz3bsy3_whrid varchar(10),
  xlxsbjdyzz3bsy3_whsj timestamp,
  xlxsbjdyzz3bsy3_xljbxhid varchar(40),
  primary key (xlxsbjdyzz3bsy3_xljbxhid)
);

create table xlxsbjdyzz4 (
  xlxsbjdyzz4_jgbid varchar(8),
  xlxsbjdyzz4_whr varchar(30),
  xlxsbjdyzz4_whrid varchar(10),
  xlxsbjdyzz4_whsj timestamp,
  xlxsbjdyzz4_xlxhid varchar(40),
  xlxsbjdyzz4_yzid varchar(10),
  xlxsbjdyzz4_yzz numeric(18,4),
  primary key (xlxsbjdyzz4_jgbid, xlxsbjdyzz4_xlxhid, xlxsbjdyzz4_yzid)
);

create table xlxsbjdyzz5 (
  xlxsbjdyzz5_dydjid varchar(20),
  xlxsbjdyzz5_jgbid varchar(8),
  xlxsbjdyzz5_whr varchar(30),
  xlxsbjdyzz5_whrid varchar(10),
  xlxsbjdyzz5_whsj timestamp,
  xlxsbjdyzz5_xlbzid varchar(10),
  xlxsbjdyzz5_xlxhid varchar(40),
  xlxsbjdyzz5_xsqyid varchar(20),
  xlxsbjdyzz5_yzid varchar(10),
  xlxsbjdyzz5_yzz numeric(18,4),
  xlxsbjdyzz5_zxjmsx numeric(18,4),
  xlxsbjdyzz5_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzz5_dydjid, xlxsbjdyzz5_jgbid, xlxsbjdyzz5_xlbzid, xlxsbjdyzz5_xlxhid, xlxsbjdyzz5_xsqyid, xlxsbjdyzz5_yzid, xlxsbjdyzz5_zxjmsx, xlxsbjdyzz5_zxjmxx)
);

create table xlxsbjdyzz6 (
  xlxsbjdyzz6_bjslsx numeric(18,4),
  xlxsbjdyzz6_bjslxx numeric(18,4),
  xlxsbjdyzz6_jgbid varchar(8),
  xlxsbjdyzz6_whr varchar(30),
  xlxsbjdyzz6_whrid varchar(10),
  xlxsbjdyzz6_whsj timestamp,
  xlxsbjdyzz6_yzid varchar(10),
  xlxsbjdyzz6_yzz numeric(18,4),
  primary key (xlxsbjdyzz6_bjslsx, xlxsbjdyzz6_bjslxx, xlxsbjdyzz6_jgbid, xlxsbjdyzz6_yzid)
);

create table xlxsbjdyzz7 (
  xlxsbjdyzz7_dydjid varchar(20),
  xlxsbjdyzz7_jgbid varchar(8),
  xlxsbjdyzz7_whr varchar(30),
  xlxsbjdyzz7_whrid varchar(10),
  xlxsbjdyzz7_whsj timestamp,
  xlxsbjdyzz7_xlxhid varchar(40),
  xlxsbjdyzz7_xxjgid varchar(20),
  xlxsbjdyzz7_yzid varchar(10),
  xlxsbjdyzz7_yzz numeric(18,4),
  xlxsbjdyzz7_zxjmsx numeric(18,4),
  xlxsbjdyzz7_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzz7_dydjid, xlxsbjdyzz7_jgbid, xlxsbjdyzz7_xlxhid, xlxsbjdyzz7_xxjgid, xlxsbjdyzz7_yzid, xlxsbjdyzz7_zxjmsx, xlxsbjdyzz7_zxjmxx)
);

create table xlxsbjdyzz8 (
  xlxsbjdyzz8_fkqxnr varchar(250),
  xlxsbjdyzz8_jgbid varchar(8),
  xlxsbjdyzz8_whr varchar(30),
  xlxsbjdyzz8_whrid varchar(10),
  xlxsbjdyzz8_whsj timestamp,
  xlxsbjdyzz8_yzid varchar(10),
  xlxsbjdyzz8_yzz numeric(18,4),
  primary key (xlxsbjdyzz8_fkqxnr, xlxsbjdyzz8_jgbid, xlxsbjdyzz8_yzid)
);

create table xlxsbjdyzz9 (
  xlxsbjdyzz9_cpyt varchar(4),
  xlxsbjdyzz9_dtclid varchar(10),
  xlxsbjdyzz9_dydjfl varchar(10),
  xlxsbjdyzz9_jgbid varchar(8),
  xlxsbjdyzz9_whr varchar(30),
  xlxsbjdyzz9_whrid varchar(10),
  xlxsbjdyzz9_whsj timestamp,
  xlxsbjdyzz9_xltxid varchar(20),
  xlxsbjdyzz9_yzid varchar(10),
  xlxsbjdyzz9_yzz numeric(18,4),
  primary key (xlxsbjdyzz9_cpyt, xlxsbjdyzz9_dtclid, xlxsbjdyzz9_dydjfl, xlxsbjdyzz9_jgbid, xlxsbjdyzz9_xltxid, xlxsbjdyzz9_yzid)
);

create table xlxsbjdyzza (
  xlxsbjdyzza_dydjid varchar(20),
  xlxsbjdyzza_jdkcbz varchar(100),
  xlxsbjdyzza_jgbid varchar(8),
  xlxsbjdyzza_tjdh varchar(10),
  xlxsbjdyzza_whr varchar(30),
  xlxsbjdyzza_whrid varchar(10),
  xlxsbjdyzza_whsj timestamp,
  xlxsbjdyzza_xlbzid varchar(10),
  xlxsbjdyzza_xlggid varchar(60),
  xlxsbjdyzza_xlxhid varchar(40),
  xlxsbjdyzza_yzid varchar(10),
  xlxsbjdyzza_yzz numeric(18,4),
  primary key (xlxsbjdyzza_dydjid, xlxsbjdyzza_jgbid, xlxsbjdyzza_xlbzid, xlxsbjdyzza_xlggid, xlxsbjdyzza_xlxhid, xlxsbjdyzza_yzid)
);

create table xlxsbjdyzzb (
  xlxsbjdyzzb_jgbid varchar(8),
  xlxsbjdyzzb_maxc varchar(10),
  xlxsbjdyzzb_minc varchar(10),
  xlxsbjdyzzb_sydwid varchar(4),
  xlxsbjdyzzb_whr varchar(30),
  xlxsbjdyzzb_whrid varchar(10),
  xlxsbjdyzzb_whsj timestamp,
  xlxsbjdyzzb_yzid varchar(10),
  xlxsbjdyzzb_yzz numeric(18,4),
  primary key (xlxsbjdyzzb_jgbid, xlxsbjdyzzb_sydwid, xlxsbjdyzzb_yzid)
);

create table xlxsbjdyzzc (
  xlxsbjdyzzc_bjdid varchar(20),
  xlxsbjdyzzc_bz varchar(500),
  xlxsbjdyzzc_cpmlid varchar(2),
  xlxsbjdyzzc_cpmlyzz numeric(18,4),
  xlxsbjdyzzc_jgbid varchar(8),
  xlxsbjdyzzc_nhyzz numeric(18,4),
  xlxsbjdyzzc_pbyzz numeric(18,4),
  xlxsbjdyzzc_rdtyzz numeric(18,4),
  xlxsbjdyzzc_whr varchar(30),
  xlxsbjdyzzc_whrid varchar(10),
  xlxsbjdyzzc_whsj timestamp,
  xlxsbjdyzzc_xsqyid varchar(250),
  xlxsbjdyzzc_yzid varchar(10),
  xlxsbjdyzzc_zxjmsx numeric(18,4),
  xlxsbjdyzzc_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzzc_bjdid, xlxsbjdyzzc_cpmlid, xlxsbjdyzzc_jgbid, xlxsbjdyzzc_yzid, xlxsbjdyzzc_zxjmsx, xlxsbjdyzzc_zxjmxx)
);

create table xlxsbjdyzzd (
  xlxsbjdyzzd_jgbid varchar(8),
  xlxsbjdyzzd_whr varchar(30),
  xlxsbjdyzzd_whrid varchar(10),
  xlxsbjdyzzd_whsj timestamp,
  xlxsbjdyzzd_xlysid varchar(10),
  xlxsbjdyzzd_yzid varchar(10),
  xlxsbjdyzzd_yzz numeric(18,4),
  xlxsbjdyzzd_zxjmsx numeric(18,4),
  xlxsbjdyzzd_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzzd_jgbid, xlxsbjdyzzd_xlysid, xlxsbjdyzzd_yzid, xlxsbjdyzzd_zxjmsx, xlxsbjdyzzd_zxjmxx)
);

create table xlxsbjdyzze (
  xlxsbjdyzze_bjslsx numeric(18,4),
  xlxsbjdyzze_bjslxx numeric(18,4),
  xlxsbjdyzze_dydjid varchar(20),
  xlxsbjdyzze_jgbid varchar(8),
  xlxsbjdyzze_whr varchar(30),
  xlxsbjdyzze_whrid varchar(10),
  xlxsbjdyzze_whsj timestamp,
  xlxsbjdyzze_xlxhid varchar(40),
  xlxsbjdyzze_yzid varchar(10),
  xlxsbjdyzze_yzz numeric(18,4),
  xlxsbjdyzze_zxjmsx numeric(18,4),
  xlxsbjdyzze_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzze_bjslsx, xlxsbjdyzze_bjslxx, xlxsbjdyzze_dydjid, xlxsbjdyzze_jgbid, xlxsbjdyzze_xlxhid, xlxsbjdyzze_yzid, xlxsbjdyzze_zxjmsx, xlxsbjdyzze_zxjmxx)
);

create table xlxsbjdyzzebsy1 (
  xlxsbjdyzzebsy1_bz varchar(250),
  xlxsbjdyzzebsy1_cpyt varchar(4),
  xlxsbjdyzzebsy1_whr varchar(30),
  xlxsbjdyzzebsy1_whrid varchar(10),
  xlxsbjdyzzebsy1_whsj timestamp,
  primary key (xlxsbjdyzzebsy1_cpyt)
);

create table xlxsbjdyzzebsy2 (
  xlxsbjdyzzebsy2_bz varchar(250),
  xlxsbjdyzzebsy2_whr varchar(30),
  xlxsbjdyzzebsy2_whrid varchar(10),
  xlxsbjdyzzebsy2_whsj timestamp,
  xlxsbjdyzzebsy2_xljbxhid varchar(40),
  primary key (xlxsbjdyzzebsy2_xljbxhid)
);

create table xlxsbjdyzzf (
  xlxsbjdyzzf_bjslsx numeric(18,4),
  xlxsbjdyzzf_bjslxx numeric(18,4),
  xlxsbjdyzzf_dtclid varchar(10),
  xlxsbjdyzzf_dydjid varchar(20),
  xlxsbjdyzzf_jgbid varchar(8),
  xlxsbjdyzzf_whr varchar(30),
  xlxsbjdyzzf_whrid varchar(10),
  xlxsbjdyzzf_whsj timestamp,
  xlxsbjdyzzf_xxjgid varchar(20),
  xlxsbjdyzzf_yzid varchar(10),
  xlxsbjdyzzf_yzz numeric(18,4),
  primary key (xlxsbjdyzzf_bjslsx, xlxsbjdyzzf_bjslxx, xlxsbjdyzzf_dtclid, xlxsbjdyzzf_dydjid, xlxsbjdyzzf_jgbid, xlxsbjdyzzf_xxjgid, xlxsbjdyzzf_yzid)
);

create table xlxsbjdyzzg (
  xlxsbjdyzzg_bjslsx numeric(18,4),
  xlxsbjdyzzg_bjslxx numeric(18,4),
  xlxsbjdyzzg_dtclid varchar(10),
  xlxsbjdyzzg_dydjid varchar(20),
  xlxsbjdyzzg_jgbid varchar(8),
  xlxsbjdyzzg_whr varchar(30),
  xlxsbjdyzzg_whrid varchar(10),
  xlxsbjdyzzg_whsj timestamp,
  xlxsbjdyzzg_xxjgid varchar(20),
  xlxsbjdyzzg_yzid varchar(10),
  xlxsbjdyzzg_yzz numeric(18,4),
  xlxsbjdyzzg_zxjmsx numeric(18,4),
  xlxsbjdyzzg_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzzg_bjslsx, xlxsbjdyzzg_bjslxx, xlxsbjdyzzg_dtclid, xlxsbjdyzzg_dydjid, xlxsbjdyzzg_jgbid, xlxsbjdyzzg_xxjgid, xlxsbjdyzzg_yzid, xlxsbjdyzzg_zxjmsx, xlxsbjdyzzg_zxjmxx)
);

create table xlxsbjdyzzh (
  xlxsbjdyzzh_bjslsx numeric(18,4),
  xlxsbjdyzzh_bjslxx numeric(18,4),
  xlxsbjdyzzh_dydjid varchar(40),
  xlxsbjdyzzh_jgbid varchar(10),
  xlxsbjdyzzh_whr varchar(30),
  xlxsbjdyzzh_whrid varchar(10),
  xlxsbjdyzzh_whsj timestamp,
  xlxsbjdyzzh_xlxhid varchar(40),
  xlxsbjdyzzh_xlysid varchar(10),
  xlxsbjdyzzh_yzid varchar(10),
  xlxsbjdyzzh_yzz numeric(18,4),
  xlxsbjdyzzh_zxjmsx numeric(18,4),
  xlxsbjdyzzh_zxjmxx numeric(18,4)
);

create table xlxsbjdyzzi (
  xlxsbjdyzzi_dtlx varchar(10),
  xlxsbjdyzzi_dydjid varchar(20),
  xlxsbjdyzzi_gyflbm varchar(20),
  xlxsbjdyzzi_jgbid varchar(8),
  xlxsbjdyzzi_whr varchar(30),
  xlxsbjdyzzi_whrid varchar(10),
  xlxsbjdyzzi_whsj timestamp,
  xlxsbjdyzzi_xhbbhzf varchar(250),
  xlxsbjdyzzi_xhbhzf1 varchar(250),
  xlxsbjdyzzi_xhbhzf2 varchar(250),
  xlxsbjdyzzi_yzid varchar(10),
  xlxsbjdyzzi_yzz numeric(18,4),
  xlxsbjdyzzi_zxjmsx numeric(18,4),
  xlxsbjdyzzi_zxjmxx numeric(18,4),
  primary key (xlxsbjdyzzi_dtlx, xlxsbjdyzzi_dydjid, xlxsbjdyzzi_gyflbm, xlxsbjdyzzi_jgbid, xlxsbjdyzzi_xhbbhzf, xlxsbjdyzzi_xhbhzf1, xlxsbjdyzzi_xhbhzf2, xlxsbjdyzzi_yzid, xlxsbjdyzzi_zxjmsx, xlxsbjdyzzi_zxjmxx)
);

create table xlxsbjdyzzj (
  xlxsbjdyzzj_gyflbm varchar(20),
  xlxsbjdyzzj_jgbid varchar(8),
  xlxsbjdyzzj_tz varchar(20),
  xlxsbjdyzzj_tzlx varchar(20),
  xlxsbjdyzzj_whr varchar(30),
  xlxsbjdyzzj_whrid varchar(10),
  xlxsbjdyzzj_whsj timestamp,
  xlxsbjdyzzj_xhbbh varchar(250),
  xlxsbjdyzzj_yzid varchar(10),
  xlxsbjdyzzj_yzz numeric(18,4),
  primary key (xlxsbjdyzzj_gyflbm, xlxsbjdyzzj_jgbid, xlxsbjdyzzj_tz, xlxsbjdyzzj_tzlx, xlxsbjdyzzj_yzid)
);

create table xlxsbjdyzzk (
  xlxsbjdyzzk_dtlx varchar(10),
  xlxsbjdyzzk_dydjid varchar(20),
  xlxsbjdyzzk_jgbid varchar(8),
  xlxsbjdyzzk_whr varchar(30),
  xlxsbjdyzzk_whrid varchar(10),
  xlxsbjdyzzk_whsj timestamp,
  xlxsbjdyzzk_yzid varchar(10),
  xlxsbjdyzzk_yzz numeric(18,4),
  primary key (xlxsbjdyzzk_dtlx, xlxsbjdyzzk_dydjid, xlxsbjdyzzk_jgbid, xlxsbjdyzzk_yzid)
);

create table xlxsbjfkcfmx (
  xlxsbjfkcfmx_bjdid varchar(40),
  xlxsbjfkcfmx_bjdxh integer,
  xlxsbjfkcfmx_cfsl numeric(18,4),
  xlxsbjfkcfmx_cfxh integer,
  xlxsbjfkcfmx_whr varchar(30),
  xlxsbjfkcfmx_whrid varchar(10),
  xlxsbjfkcfmx_whsj timestamp,
  xlxsbjfkcfmx_wlid varchar(20),
  xlxsbjfkcfmx_xlysid varchar(10),
  xlxsbjfkcfmx_zb numeric(18,4),
  xlxsbjfkcfmx_zbje numeric(18,4),
  xlxsbjfkcfmx_zbsl numeric(18,4),
  xlxsbjfkcfmx_zbzt varchar(100)
);

create table xlxsbjfl (
  xlxsbjfl_abjdhqjsbj varchar(1),
  xlxsbjfl_babzfgdy varchar(1),
  xlxsbjfl_bjbm varchar(30),
  xlxsbjfl_bjcpfzjs varchar(1),
  xlxsbjfl_bjdhqljbm varchar(30),
  xlxsbjfl_bjdhqly varchar(1),
  xlxsbjfl_bjdybjtxs varchar(10),
  xlxsbjfl_bjflid varchar(8),
  xlxsbjfl_bjflmc varchar(30),
  xlxsbjfl_bjfltzm varchar(10),
  xlxsbjfl_bjhyf varchar(1),
  xlxsbjfl_bjjclbjrqdwcp varchar(100),
  xlxsbjfl_bjjcllx varchar(1),
  xlxsbjfl_bjljjcllx varchar(1),
  xlxsbjfl_bjqstxs varchar(10),
  xlxsbjfl_bz varchar(250),
  xlxsbjfl_cpbjmrxsws numeric(18,4),
  xlxsbjfl_cpbjzdwpid varchar(100),
  xlxsbjfl_cpmlid varchar(2),
  xlxsbjfl_fjgbcpbjsbj varchar(100),
  xlxsbjfl_jgbbjbm varchar(30),
  xlxsbjfl_jgbbjzdwpid varchar(100),
  xlxsbjfl_jgbids varchar(250),
  xlxsbjfl_jgbtjyss varchar(250),
  xlxsbjfl_jgmbfjs varchar(10),
  xlxsbjfl_jgmbgrpid varchar(10),
  xlxsbjfl_jjzjgbxh varchar(1),
  xlxsbjfl_jlbjdhq varchar(1),
  xlxsbjfl_jlrbjcp varchar(1),
  xlxsbjfl_jmbgsbm varchar(100),
  xlxsbjfl_jmbgsyzid varchar(10),
  xlxsbjfl_jsjbm varchar(100),
  xlxsbjfl_jsjgs varchar(250),
  xlxsbjfl_jsjjcllx varchar(100),
  xlxsbjfl_jsjxsws varchar(100),
  xlxsbjfl_jyf varchar(1),
  xlxsbjfl_lbjclid varchar(20),
  xlxsbjfl_ljjclbjrqdwcp varchar(100),
  xlxsbjfl_ljjcllx varchar(1),
  xlxsbjfl_ljjclpltjfw varchar(30),
  xlxsbjfl_lrbjcpwpid varchar(100),
  xlxsbjfl_mrckc varchar(1),
  xlxsbjfl_mxbh varchar(3),
  xlxsbjfl_myhssx varchar(100),
  xlxsbjfl_qyrq timestamp,
  xlxsbjfl_sdjgbclhqfw varchar(1),
  xlxsbjfl_st varchar(100),
  xlxsbjfl_tbjclid varchar(20),
  xlxsbjfl_tljtzgxqtcl varchar(1),
  xlxsbjfl_tybz varchar(1),
  xlxsbjfl_tyrq timestamp,
  xlxsbjfl_tzbj varchar(1),
  xlxsbjfl_tzbjbjbb varchar(1),
  xlxsbjfl_tzbjdhqlj varchar(1),
  xlxsbjfl_tzclhq varchar(1),
  xlxsbjfl_tzjgbbj varchar(1),
  xlxsbjfl_tzqcpbjgs varchar(100),
  xlxsbjfl_tzwlhq varchar(1),
  xlxsbjfl_tzylbl varchar(1),
  xlxsbjfl_whr varchar(30),
  xlxsbjfl_whrid varchar(10),
  xlxsbjfl_whsj timestamp,
  xlxsbjfl_xhabjcsdp varchar(1),
  xlxsbjfl_xhggymhjs varchar(1),
  xlxsbjfl_xjdybjtxs numeric(18,4),
  xlxsbjfl_xscpbjxj varchar(1),
  xlxsbjfl_xsfbh varchar(1),
  xlxsbjfl_xsjgbbjjce varchar(1),
  xlxsbjfl_xsjgbjj varchar(1),
  xlxsbjfl_xslsbj varchar(100),
  xlxsbjfl_xsqyids varchar(250),
  xlxsbjfl_xstzbjje varchar(1),
  xlxsbjfl_xstzcpbj varchar(1),
  xlxsbjfl_xstzzdxj varchar(1),
  xlxsbjfl_xsxh numeric(18,4),
  xlxsbjfl_xsxlbzms varchar(100),
  xlxsbjfl_xsykjjghj varchar(60),
  xlxsbjfl_xsykjjglm varchar(30),
  xlxsbjfl_xsylryzid varchar(10),
  xlxsbjfl_xsyscp varchar(1),
  xlxsbjfl_xsyxj varchar(1),
  xlxsbjfl_xsyz varchar(1),
  xlxsbjfl_xszdxj varchar(1),
  xlxsbjfl_xtcpbjyz varchar(1),
  xlxsbjfl_yfwlid varchar(20),
  xlxsbjfl_yxjjcllx varchar(1),
  xlxsbjfl_yxtzjgbyz varchar(100),
  xlxsbjfl_zdxjgs varchar(250),
  xlxsbjfl_zdxjjclbjrqdwcp varchar(100),
  xlxsbjfl_zdxjjcllx varchar(1),
  xlxsbjfl_zdxjjcltxs varchar(10),
  xlxsbjfl_zdxjjclxx numeric(18,4),
  xlxsbjfl_zdxjqzbjdfl varchar(10),
  xlxsbjfl_zlgzcls varchar(250),
  primary key (xlxsbjfl_bjflid)
);

create table xlxsbjflbjrhqcl (
  xlxsbjflbjrhqcl_bjclid varchar(20),
  xlxsbjflbjrhqcl_bjflid varchar(8),
  xlxsbjflbjrhqcl_whr varchar(30),
  xlxsbjflbjrhqcl_whrid varchar(10),
  xlxsbjflbjrhqcl_whsj timestamp
);

create table xlxsbjfljslm (
  xlxsbjfljslm_bjflid varchar(8),
  xlxsbjfljslm_jslx varchar(100),
  xlxsbjfljslm_lmid varchar(100),
  xlxsbjfljslm_lmlx varchar(100),
  xlxsbjfljslm_whr varchar(30),
  xlxsbjfljslm_whrid varchar(10),
  xlxsbjfljslm_whsj timestamp,
  xlxsbjfljslm_ycbz varchar(100)
);

create table xlxsbjflkh (
  xlxsbjflkh_bjflid varchar(8),
  xlxsbjflkh_bz varchar(250),
  xlxsbjflkh_khid varchar(8),
  xlxsbjflkh_whr varchar(30),
  xlxsbjflkh_whrid varchar(10),
  xlxsbjflkh_whsj timestamp,
  primary key (xlxsbjflkh_bjflid, xlxsbjflkh_khid)
);

create table xlxsbjflyz (
  xlxsbjflyz_bjflid varchar(8),
  xlxsbjflyz_bz varchar(2000),
  xlxsbjflyz_whr varchar(30),
  xlxsbjflyz_whrid varchar(10),
  xlxsbjflyz_whsj timestamp,
  xlxsbjflyz_yzid varchar(10)
);

create table xlxsbjgwwl (
  xlxsbjgwwl_gwwlbm varchar(100)
);

create table xlxsbjkzxx (
  xlxsbjkzxx_bjdid varchar(40),
  xlxsbjkzxx_kzrq timestamp,
  xlxsbjkzxx_kzrq01 timestamp,
  xlxsbjkzxx_kzrq02 timestamp,
  xlxsbjkzxx_kzrq03 timestamp,
  xlxsbjkzxx_kzrq04 timestamp,
  xlxsbjkzxx_kzrq05 timestamp,
  xlxsbjkzxx_kzsz numeric(18,4),
  xlxsbjkzxx_kzsz01 numeric(18,4),
  xlxsbjkzxx_kzsz02 numeric(18,4),
  xlxsbjkzxx_kzsz03 numeric(18,4),
  xlxsbjkzxx_kzsz04 numeric(18,4),
  xlxsbjkzxx_kzsz05 numeric(18,4),
  xlxsbjkzxx_kzwb varchar(100),
  xlxsbjkzxx_kzwb01 varchar(100),
  xlxsbjkzxx_kzwb02 varchar(100),
  xlxsbjkzxx_kzwb03 varchar(100),
  xlxsbjkzxx_kzwb04 varchar(100),
  xlxsbjkzxx_kzwb05 varchar(100),
  xlxsbjkzxx_kzzf varchar(100),
  xlxsbjkzxx_kzzf01 varchar(100),
  xlxsbjkzxx_kzzf02 varchar(100),
  xlxsbjkzxx_kzzf03 varchar(100),
  xlxsbjkzxx_kzzf04 varchar(100),
  xlxsbjkzxx_kzzf05 varchar(100),
  xlxsbjkzxx_kzzf06 varchar(100),
  xlxsbjkzxx_kzzf07 varchar(100),
  xlxsbjkzxx_kzzf08 varchar(100),
  xlxsbjkzxx_kzzf09 varchar(100),
  xlxsbjkzxx_kzzf10 varchar(100),
  xlxsbjkzxx_whr varchar(30),
  xlxsbjkzxx_whrid varchar(10),
  xlxsbjkzxx_whsj timestamp,
  primary key (xlxsbjkzxx_bjdid)
);

create table xlxsbjkzxxsz (
  xlxsbjkzxxsz_bh varchar(10),
  xlxsbjkzxxsz_bjsx integer,
  xlxsbjkzxxsz_bt varchar(1),
  xlxsbjkzxxsz_dyzd varchar(10),
  xlxsbjkzxxsz_jldw varchar(8),
  xlxsbjkzxxsz_lbxs varchar(1),
  xlxsbjkzxxsz_mc varchar(30),
  xlxsbjkzxxsz_mjlb text,
  xlxsbjkzxxsz_mjsql text,
  xlxsbjkzxxsz_qsz varchar(250),
  xlxsbjkzxxsz_rows integer,
  xlxsbjkzxxsz_sjlx varchar(1),
  xlxsbjkzxxsz_srfs varchar(1),
  xlxsbjkzxxsz_sybjflid varchar(500),
  xlxsbjkzxxsz_whbz varchar(500),
  xlxsbjkzxxsz_whr varchar(30),
  xlxsbjkzxxsz_whrid varchar(10),
  xlxsbjkzxxsz_whsj timestamp,
  xlxsbjkzxxsz_width integer,
  xlxsbjkzxxsz_xsbz varchar(500),
  xlxsbjkzxxsz_zwcxtj varchar(1),
  primary key (xlxsbjkzxxsz_bh)
);

create table xlxsbjpjwjslqj (
  xlxsbjpjwjslqj_bjslsx numeric(18,4),
  xlxsbjpjwjslqj_bjslxx numeric(18,4),
  xlxsbjpjwjslqj_cpwjsx numeric(18,4),
  xlxsbjpjwjslqj_cpwjxx numeric(18,4),
  xlxsbjpjwjslqj_pjwlid varchar(20),
  xlxsbjpjwjslqj_whr varchar(30),
  xlxsbjpjwjslqj_whrid varchar(10),
  xlxsbjpjwjslqj_whsj timestamp,
  primary key (xlxsbjpjwjslqj_bjslsx, xlxsbjpjwjslqj_bjslxx, xlxsbjpjwjslqj_cpwjsx, xlxsbjpjwjslqj_cpwjxx)
);

create table xlxsbjpz (
  xlxsbjpz_almxzbjcl varchar(1),
  xlxsbjpz_appcjsxfs varchar(1),
  xlxsbjpz_baxmkhmccf varchar(1),
  xlxsbjpz_baxmmccf varchar(1),
  xlxsbjpz_baxmmctxycf varchar(1),
  xlxsbjpz_bbysxh varchar(22),
  xlxsbjpz_bcyzdkh varchar(100),
  xlxsbjpz_bcyzdxm varchar(100),
  xlxsbjpz_bjcsjylm varchar(100),
  xlxsbjpz_bjdwqfz varchar(100),
  xlxsbjpz_bjflids varchar(60),
  xlxsbjpz_bjsftjfs varchar(2),
  xlxsbjpz_bjslmryz varchar(100),
  xlxsbjpz_bjxftjfs varchar(2),
  xlxsbjpz_bjy varchar(10),
  xlxsbjpz_bmyslist varchar(250),
  xlxsbjpz_bqktzbj varchar(1),
  xlxsbjpz_bqktzzdxj varchar(1),
  xlxsbjpz_bzdppdy varchar(100),
  xlxsbjpz_cfcpbqfbz varchar(100),
  xlxsbjpz_cljgxsws varchar(100),
  xlxsbjpz_clylzjfs varchar(10),
  xlxsbjpz_cpcf varchar(1),
  xlxsbjpz_cpcfbl integer,
  xlxsbjpz_cpcfgs integer,
  xlxsbjpz_cpcfxlbz varchar(60),
  xlxsbjpz_cpfdcf varchar(1),
  xlxsbjpz_cpmlids varchar(250),
  xlxsbjpz_cpslcf varchar(1),
  xlxsbjpz_cpslcfbl integer,
  xlxsbjpz_cpslcfgs integer,
  xlxsbjpz_dyfdscfbl integer,
  xlxsbjpz_ewmwz varchar(100),
  xlxsbjpz_fjscgs varchar(250),
  xlxsbjpz_fkszdscgcxm varchar(1),
  xlxsbjpz_fkwlpptx varchar(100),
  xlxsbjpz_fzchyzz varchar(1),
  xlxsbjpz_fznrdrlm varchar(100),
  xlxsbjpz_ggjqsx varchar(1),
  xlxsbjpz_ggslcf varchar(100),
  xlxsbjpz_ggslcfbl numeric(18,4),
  xlxsbjpz_ggslcfgs varchar(100),
  xlxsbjpz_gxxsbjxdwl varchar(100),
  xlxsbjpz_hjyroleid varchar(250),
  xlxsbjpz_jgbid varchar(8),
  xlxsbjpz_jgbjgfkzd varchar(100),
  xlxsbjpz_jgbjjfp varchar(1),
  xlxsbjpz_jgbmrbsx varchar(1),
  xlxsbjpz_jgfkzd varchar(100),
  xlxsbjpz_jgpstzbmids varchar(250),
  xlxsbjpz_jgpstzrghs varchar(250),
  xlxsbjpz_jlbjwcsj timestamp,
  xlxsbjpz_jldws varchar(60),
  xlxsbjpz_jltzhcp varchar(100),
  xlxsbjpz_jlxjxxhzfs varchar(100),
  xlxsbjpz_khbt varchar(1),
  xlxsbjpz_khjfkzd varchar(100),
  xlxsbjpz_khjsly varchar(10),
  xlxsbjpz_khlxrcf varchar(1),
  xlxsbjpz_khmccf varchar(1),
  xlxsbjpz_khmcxmmccf varchar(1),
  xlxsbjpz_khmcxsbl numeric(18,4),
  xlxsbjpz_khtxyxz varchar(1),
  xlxsbjpz_ksdrejcd varchar(1),
  xlxsbjpz_ksdyzid varchar(60),
  xlxsbjpz_ksdyzzlx varchar(60),
  xlxsbjpz_lbjclid varchar(20),
  xlxsbjpz_lcpbsys varchar(100),
  xlxsbjpz_ldtgsclid varchar(250),
  xlxsbjpz_lhjbjclid varchar(100),
  xlxsbjpz_lxdhcf varchar(1),
  xlxsbjpz_mdid integer,
  xlxsbjpz_mrcpyt varchar(100),
  xlxsbjpz_mrdydj varchar(10),
  xlxsbjpz_mrgxlr varchar(1),
  xlxsbjpz_mrjsfs varchar(2),
  xlxsbjpz_mrxlbzid varchar(10),
  xlxsbjpz_mrzdr varchar(1),
  xlxsbjpz_mxfds integer,
  xlxsbjpz_mxtmcbl integer,
  xlxsbjpz_pfbjrbj varchar(100),
  xlxsbjpz_pjzlsfjryz varchar(100),
  xlxsbjpz_pltjkxx varchar(60),
  xlxsbjpz_qybjcpfzjs varchar(1),
  xlxsbjpz_qybjdxth varchar(100),
  xlxsbjpz_sjjlybjcp varchar(1),
  xlxsbjpz_sjyroleid varchar(250),
  xlxsbjpz_sqxmbagl varchar(1),
  xlxsbjpz_tbfkz3bb varchar(1),
  xlxsbjpz_tbjclid varchar(20),
  xlxsbjpz_tcpbsys varchar(100),
  xlxsbjpz_tdtgsclid varchar(250),
  xlxsbjpz_thsftgkbxh varchar(1),
  xlxsbjpz_tjbxyghjgml varchar(10),
  xlxsbjpz_tjgbfzblbj varchar(100),
  xlxsbjpz_tzblyzid varchar(60),
  xlxsbjpz_tzblyzzlx varchar(60),
  xlxsbjpz_wbbjddryz varchar(100),
  xlxsbjpz_wbbjdjxys varchar(100),
  xlxsbjpz_wbppzxsx varchar(10),
  xlxsbjpz_whr varchar(30),
  xlxsbjpz_whrid varchar(10),
  xlxsbjpz_whsj timestamp,
  xlxsbjpz_wlqstzbmids varchar(250),
  xlxsbjpz_wlqstzrghs varchar(250),
  xlxsbjpz_wxhyjgbid varchar(8),
  xlxsbjpz_xhggcf varchar(1),
  xlxsbjpz_xhggcfbl integer,
  xlxsbjpz_xhjqsx varchar(1),
  xlxsbjpz_xhzjsr varchar(100),
  xlxsbjpz_xjyroleid varchar(250),
  xlxsbjpz_xmbt varchar(1),
  xlxsbjpz_xmjsly varchar(10),
  xlxsbjpz_xmkhmcxz varchar(1),
  xlxsbjpz_xmmccf varchar(1),
  xlxsbjpz_xmmcczcf varchar(1),
  xlxsbjpz_xmmcczcfgs integer,
  xlxsbjpz_xmmctscz varchar(4000),
  xlxsbjpz_xscpml varchar(1),
  xlxsbjpz_xsgykh varchar(100),
  xlxsbjpz_xspwqd varchar(100),
  xlxsbjpz_xszbxx varchar(100),
  xlxsbjpz_xyfdscfbl integer,
  xlxsbjpz_xzkhyq varchar(1),
  xlxsbjpz_xzmxkxx varchar(60),
  xlxsbjpz_xzxmyq varchar(1),
  xlxsbjpz_ycjgxglm varchar(1),
  xlxsbjpz_yfjsgs varchar(60),
  xlxsbjpz_yjtzrylist varchar(250),
  xlxsbjpz_ylzdmxtz varchar(100),
  xlxsbjpz_yscpclcbgs1 varchar(1),
  xlxsbjpz_yxfcdjldw varchar(1),
  xlxsbjpz_yxqcpwl varchar(100),
  xlxsbjpz_yxtzczbfzr varchar(1),
  xlxsbjpz_zblrgs varchar(250),
  xlxsbjpz_zccf varchar(100),
  xlxsbjpz_zdbmids varchar(250),
  xlxsbjpz_zdqrwpid varchar(250),
  xlxsbjpz_zdrghs varchar(250),
  xlxsbjpz_zdyjldws varchar(60),
  xlxsbjpz_zdzd varchar(1),
  xlxsbjpz_zdzdlx varchar(30),
  xlxsbjpz_zdzdyf integer,
  primary key (xlxsbjpz_mdid)
);

create table xlxsbjsm (
  xlxsbjsm_kh varchar(120),
  xlxsbjsm_mrbz varchar(1),
  xlxsbjsm_smid varchar(10),
  xlxsbjsm_smnr text,
  xlxsbjsm_smzt varchar(10),
  xlxsbjsm_whr varchar(30),
  xlxsbjsm_whrid varchar(10),
  xlxsbjsm_whsj timestamp,
  xlxsbjsm_zdm varchar(32),
  primary key (xlxsbjsm_smid, xlxsbjsm_zdm)
);

create table xlxsbjtjxhml (
  xlxsbjtjxhml_cpmlid varchar(2),
  xlxsbjtjxhml_dydjid varchar(40),
  xlxsbjtjxhml_xlxhid varchar(40)
);

create table xlxsbjxdbz1 (
  xlxsbjxdbz1_dydjid varchar(40),
  xlxsbjxdbz1_pplx varchar(100),
  xlxsbjxdbz1_xdxlbzid varchar(10),
  xlxsbjxdbz1_xlbzid varchar(40),
  xlxsbjxdbz1_xlxhid varchar(40),
  xlxsbjxdbz1_xxjgid varchar(30),
  xlxsbjxdbz1_zxjmsx numeric(18,4),
  xlxsbjxdbz1_zxjmxx numeric(18,4)
);

create table xlxsbjxdwl (
  xlxsbjxdwl_dydjid varchar(20),
  xlxsbjxdwl_whr varchar(30),
  xlxsbjxdwl_whrid varchar(10),
  xlxsbjxdwl_whsj timestamp,
  xlxsbjxdwl_wlid varchar(20),
  xlxsbjxdwl_xlbzid varchar(10),
  xlxsbjxdwl_xlggid varchar(60),
  xlxsbjxdwl_xlxhid varchar(40),
  xlxsbjxdwl_xlysid varchar(10),
  primary key (xlxsbjxdwl_dydjid, xlxsbjxdwl_xlbzid, xlxsbjxdwl_xlggid, xlxsbjxdwl_xlxhid, xlxsbjxdwl_xlysid)
);

create table xlxsbjxhml (
  xlxsbjxhml_cpmlid varchar(2),
  xlxsbjxhml_dydjid varchar(40),
  xlxsbjxhml_whr varchar(30),
  xlxsbjxhml_whrid varchar(10),
  xlxsbjxhml_whsj timestamp,
  xlxsbjxhml_xlxhid varchar(40),
  xlxsbjxhml_zsxh integer
);

create table xlxsbjxhmlxq (
  xlxsbjxhmlxq_dydjid varchar(40),
  xlxsbjxhmlxq_jldw varchar(8),
  xlxsbjxhmlxq_mldydjid varchar(100),
  xlxsbjxhmlxq_mlxlxhid varchar(100),
  xlxsbjxhmlxq_xlggid varchar(60),
  xlxsbjxhmlxq_xlxhid varchar(40),
  xlxsbjxhmlxq_xsxh numeric(18,4)
);

create table xlxsbjxlggthb (
  xlxsbjxlggthb_a varchar(100),
  xlxsbjxlggthb_bhg2 varchar(100),
  xlxsbjxlggthb_bhg4 varchar(100),
  xlxsbjxlggthb_bjgb varchar(100),
  xlxsbjxlggthb_bjwl varchar(100),
  xlxsbjxlggthb_cjgb varchar(100),
  xlxsbjxlggthb_clqd varchar(100),
  xlxsbjxlggthb_dxkc varchar(100),
  xlxsbjxlggthb_gg varchar(80),
  xlxsbjxlggthb_gg1 varchar(100),
  xlxsbjxlggthb_gg2 varchar(100),
  xlxsbjxlggthb_jgb varchar(100),
  xlxsbjxlggthb_jgb1 varchar(100),
  xlxsbjxlggthb_jgb10 varchar(100),
  xlxsbjxlggthb_jgb11 varchar(100),
  xlxsbjxlggthb_jgb12 varchar(100),
  xlxsbjxlggthb_jgb13 varchar(100),
  xlxsbjxlggthb_jgb14 varchar(100),
  xlxsbjxlggthb_jgb15 varchar(100),
  xlxsbjxlggthb_jgb16 varchar(100),
  xlxsbjxlggthb_jgb17 varchar(100),
  xlxsbjxlggthb_jgb18 varchar(100),
  xlxsbjxlggthb_jgb2 varchar(100),
  xlxsbjxlggthb_jgb3 varchar(100),
  xlxsbjxlggthb_jgb4 varchar(100),
  xlxsbjxlggthb_jgb7 varchar(100),
  xlxsbjxlggthb_jgb8 varchar(100),
  xlxsbjxlggthb_jgb9 varchar(100),
  xlxsbjxlggthb_mx varchar(100),
  xlxsbjxlggthb_mx1 varchar(100),
  xlxsbjxlggthb_mx1n varchar(100),
  xlxsbjxlggthb_mx2 varchar(100),
  xlxsbjxlggthb_mx2n varchar(100),
  xlxsbjxlggthb_mx3 varchar(100),
  xlxsbjxlggthb_mx3n varchar(100),
  xlxsbjxlggthb_mx4 varchar(100),
  xlxsbjxlggthb_mx4n varchar(100),
  xlxsbjxlggthb_q varchar(100),
  xlxsbjxlggthb_q2 varchar(100),
  xlxsbjxlggthb_q3 varchar(100),
  xlxsbjxlggthb_whr varchar(30),
  xlxsbjxlggthb_whrid varchar(10),
  xlxsbjxlggthb_whsj timestamp,
  xlxsbjxlggthb_xlggid varchar(60),
  xlxsbjxlggthb_xlggidch varchar(100),
  xlxsbjxlggthb_xlggidxh varchar(60),
  xlxsbjxlggthb_yzz1 numeric(18,4),
  xlxsbjxlggthb_yzz8 numeric(18,4)
);

create table xlxsbjyfjjqj (
  xlxsbjyfjjqj_pjcz varchar(30),
  xlxsbjyfjjqj_pjwjsx numeric(18,4),
  xlxsbjyfjjqj_pjwjxx numeric(18,4),
  xlxsbjyfjjqj_whr varchar(30),
  xlxsbjyfjjqj_whrid varchar(10),
  xlxsbjyfjjqj_whsj timestamp,
  xlxsbjyfjjqj_yfjjqh varchar(10),
  xlxsbjyfjjqj_yfjjqjmc varchar(30),
  xlxsbjyfjjqj_yfjsgs varchar(60),
  primary key (xlxsbjyfjjqj_yfjjqh)
);

create table xlxsbjyfjzqj (
  xlxsbjyfjzqj_whr varchar(30),
  xlxsbjyfjzqj_whrid varchar(10),
  xlxsbjyfjzqj_whsj timestamp,
  xlxsbjyfjzqj_yfjsgs varchar(60),
  xlxsbjyfjzqj_yfjsgs3 varchar(60),
  xlxsbjyfjzqj_yfjzqh varchar(10),
  xlxsbjyfjzqj_yfjzqjmc varchar(30),
  xlxsbjyfjzqj_yfjzsx numeric(18,4),
  xlxsbjyfjzqj_yfjzxx numeric(18,4),
  primary key (xlxsbjyfjzqj_yfjzqh)
);

create table xlxsbjylzd (
  xlxsbjylzd_actname varchar(100),
  xlxsbjylzd_bjdid varchar(20),
  xlxsbjylzd_bz varchar(250),
  xlxsbjylzd_docgrpid varchar(10),
  xlxsbjylzd_fjs numeric(18,4),
  xlxsbjylzd_sqdh varchar(10),
  xlxsbjylzd_sqr varchar(10),
  xlxsbjylzd_sqrgh varchar(10),
  xlxsbjylzd_sqsj timestamp,
  xlxsbjylzd_wcsj timestamp,
  xlxsbjylzd_wfawaiter varchar(250),
  xlxsbjylzd_wfhandler varchar(100),
  xlxsbjylzd_wfid varchar(10),
  xlxsbjylzd_wfinst numeric(18,4),
  xlxsbjylzd_whr varchar(30),
  xlxsbjylzd_whrid varchar(10),
  xlxsbjylzd_whsj timestamp,
  xlxsbjylzd_wpid varchar(4),
  primary key (xlxsbjylzd_sqdh)
);

create table xlxsbjylzdmx (
  xlxsbjylzdmx_bjddydjid varchar(20),
  xlxsbjylzdmx_bjdxdxlbzid varchar(10),
  xlxsbjylzdmx_bjdxh integer,
  xlxsbjylzdmx_bjdxlbzid varchar(10),
  xlxsbjylzdmx_bjdxlggid varchar(60),
  xlxsbjylzdmx_bjdxlxhid varchar(40),
  xlxsbjylzdmx_bz varchar(250),
  xlxsbjylzdmx_bzdbz varchar(1),
  xlxsbjylzdmx_dydjid varchar(20),
  xlxsbjylzdmx_dzsc varchar(1),
  xlxsbjylzdmx_gybz varchar(100),
  xlxsbjylzdmx_hjbz varchar(100),
  xlxsbjylzdmx_hsclcb numeric(18,4),
  xlxsbjylzdmx_sqdh varchar(10),
  xlxsbjylzdmx_whr varchar(30),
  xlxsbjylzdmx_whrid varchar(10),
  xlxsbjylzdmx_whsj timestamp,
  xlxsbjylzdmx_wsclcb numeric(18,4),
  xlxsbjylzdmx_xdxlbzid varchar(10),
  xlxsbjylzdmx_xh numeric(18,4),
  xlxsbjylzdmx_xlbzid varchar(10),
  xlxsbjylzdmx_xlggid varchar(60),
  xlxsbjylzdmx_xlxhid varchar(40),
  xlxsbjylzdmx_yzzwsz varchar(250) default ' ',
  xlxsbjylzdmx_zdrgh varchar(10),
  primary key (xlxsbjylzdmx_sqdh, xlxsbjylzdmx_xh)
);

create table xlxsbjzdbjyxx (
  xlxsbjzdbjyxx_whr varchar(30),
  xlxsbjzdbjyxx_whrid varchar(10),
  xlxsbjzdbjyxx_whsj timestamp,
  xlxsbjzdbjyxx_xh numeric(18,4),
  xlxsbjzdbjyxx_xxlx varchar(100),
  xlxsbjzdbjyxx_xxnr varchar(100)
);

create table xlxsbjzdcz (
  xlxsbjzdcz_bjdid varchar(40),
  xlxsbjzdcz_whr varchar(30),
  xlxsbjzdcz_whrid varchar(10),
  xlxsbjzdcz_whsj timestamp,
  xlxsbjzdcz_xmcz varchar(100)
);

create table xlxsclhq (
  xlxsclhq_bdqk varchar(1000),
  xlxsclhq_bjclid varchar(20),
  xlxsclhq_bz varchar(250),
  xlxsclhq_hscgjg numeric(18,4),
  xlxsclhq_hsjg numeric(18,4),
  xlxsclhq_hsjg1 numeric(18,4),
  xlxsclhq_hsjgf numeric(18,4),
  xlxsclhq_jgbid varchar(10),
  xlxsclhq_jgbl1 numeric(18,4),
  xlxsclhq_jgybjclid1 varchar(20),
  xlxsclhq_whr varchar(30),
  xlxsclhq_whrid varchar(10),
  xlxsclhq_whsj timestamp,
  xlxsclhq_wscgjg numeric(18,4),
  xlxsclhq_wsjg numeric(18,4),
  xlxsclhq_wsjg1 numeric(18,4),
  xlxsclhq_wsjgf numeric(18,4),
  xlxsclhq_yxqs timestamp,
  xlxsclhq_yxqz timestamp,
  primary key (xlxsclhq_bjclid, xlxsclhq_jgbid, xlxsclhq_yxqs)
);

create table xlxsclhqfd (
  xlxsclhqfd_bjclid varchar(20),
  xlxsclhqfd_clhqdh varchar(2),
  xlxsclhqfd_cljgs numeric(18,4),
  xlxsclhqfd_cljgz numeric(18,4),
  xlxsclhqfd_hsjgs numeric(18,4),
  xlxsclhqfd_hsjgz numeric(18,4),
  xlxsclhqfd_oldbjclid varchar(100),
  xlxsclhqfd_oldclhqdh varchar(100),
  xlxsclhqfd_whr varchar(30),
  xlxsclhqfd_whrid varchar(10),
  xlxsclhqfd_whsj timestamp,
  primary key (xlxsclhqfd_bjclid, xlxsclhqfd_clhqdh)
);

create table xlxsclqd (
  xlxsclqd_actname varchar(100),
  xlxsclqd_bjdid varchar(40),
  xlxsclqd_bjdxh integer,
  xlxsclqd_bz varchar(250),
  xlxsclqd_cljgbl numeric(18,4),
  xlxsclqd_cljgbl01 numeric(18,4) default 1,
  xlxsclqd_cljgbl02 numeric(18,4) default 1,
  xlxsclqd_cljgbl03 numeric(18,4) default 1,
  xlxsclqd_cljgbl04 numeric(18,4) default 1,
  xlxsclqd_cljgbl05 numeric(18,4) default 1,
  xlxsclqd_cljgbl06 numeric(18,4) default 1,
  xlxsclqd_cljgbl07 numeric(18,4) default 1,
  xlxsclqd_cljgbl08 numeric(18,4) default 1,
  xlxsclqd_cljgbl09 numeric(18,4) default 1,
  xlxsclqd_cljgbl10 numeric(18,4) default 1,
  xlxsclqd_cljgbl11 numeric(18,4) default 1,
  xlxsclqd_cljgbl12 numeric(18,4) default 1,
  xlxsclqd_cljgbl13 numeric(18,4) default 1,
  xlxsclqd_cljgbl14 numeric(18,4) default 1,
  xlxsclqd_cljgbl15 numeric(18,4) default 1,
  xlxsclqd_cljgbl16 numeric(18,4) default 1,
  xlxsclqd_cljgbl17 numeric(18,4) default 1,
  xlxsclqd_cljgbl18 numeric(18,4) default 1,
  xlxsclqd_cljgbl19 numeric(18,4) default 1,
  xlxsclqd_cljgbl20 numeric(18,4) default 1,
  xlxsclqd_cljgbl21 numeric(18,4) default 1,
  xlxsclqd_cljgbl22 numeric(18,4) default 1,
  xlxsclqd_cljgbl23 numeric(18,4) default 1,
  xlxsclqd_cljgbl24 numeric(18,4) default 1,
  xlxsclqd_cljgbl25 numeric(18,4) default 1,
  xlxsclqd_cljgbl26 numeric(18,4) default 1,
  xlxsclqd_cljgbl27 numeric(18,4) default 1,
  xlxsclqd_cljgbl28 numeric(18,4) default 1,
  xlxsclqd_cljgbl29 numeric(18,4) default 1,
  xlxsclqd_cljgbl30 numeric(18,4) default 1,
  xlxsclqd_cljgbl31 numeric(18,4) default 1,
  xlxsclqd_cljgbl32 numeric(18,4) default 1,
  xlxsclqd_cljgbl33 numeric(18,4) default 1,
  xlxsclqd_cljgbl34 numeric(18,4) default 1,
  xlxsclqd_cljgbl35 numeric(18,4) default 1,
  xlxsclqd_cljgbl36 numeric(18,4) default 1,
  xlxsclqd_cljgbl37 numeric(18,4) default 1,
  xlxsclqd_cljgbl38 numeric(18,4) default 1,
  xlxsclqd_cljgbl39 numeric(18,4) default 1,
  xlxsclqd_cljgbl40 numeric(18,4) default 1,
  xlxsclqd_cljgbl41 numeric(18,4) default 1,
  xlxsclqd_cljgbl42 numeric(18,4) default 1,
  xlxsclqd_cljgbl43 numeric(18,4) default 1,
  xlxsclqd_cljgbl44 numeric(18,4) default 1,
  xlxsclqd_cljgbl45 numeric(18,4) default 1,
  xlxsclqd_cljgbl46 numeric(18,4) default 1,
  xlxsclqd_cljgbl47 numeric(18,4) default 1,
  xlxsclqd_cljgbl48 numeric(18,4) default 1,
  xlxsclqd_cljgbl49 numeric(18,4) default 1,
  xlxsclqd_cljgbl50 numeric(18,4) default 1,
  xlxsclqd_cljgbl51 numeric(18,4) default 1,
  xlxsclqd_cljgbl52 numeric(18,4) default 1,
  xlxsclqd_cljgbl53 numeric(18,4) default 1,
  xlxsclqd_cljgbl54 numeric(18,4) default 1,
  xlxsclqd_cljgbl55 numeric(18,4) default 1,
  xlxsclqd_cljgbl56 numeric(18,4) default 1,
  xlxsclqd_cljgbl57 numeric(18,4) default 1,
  xlxsclqd_cljgbl58 numeric(18,4) default 1,
  xlxsclqd_cljgbl59 numeric(18,4) default 1,
  xlxsclqd_cljgbl60 numeric(18,4) default 1,
  xlxsclqd_cljgbl61 numeric(18,4) default 1,
  xlxsclqd_cljgbl62 numeric(18,4) default 1,
  xlxsclqd_cljgbl63 numeric(18,4) default 1,
  xlxsclqd_cljgbl64 numeric(18,4) default 1,
  xlxsclqd_cljgbl65 numeric(18,4) default 1,
  xlxsclqd_cljgbl66 numeric(18,4) default 1,
  xlxsclqd_cljgbl67 numeric(18,4) default 1,
  xlxsclqd_cljgbl68 numeric(18,4) default 1,
  xlxsclqd_cljgbl69 numeric(18,4) default 1,
  xlxsclqd_cljgbl70 numeric(18,4) default 1,
  xlxsclqd_cljgbl71 numeric(18,4) default 1,
  xlxsclqd_cljgbl72 numeric(18,4) default 1,
  xlxsclqd_cljgbl73 numeric(18,4) default 1,
  xlxsclqd_cljgbl74 numeric(18,4) default 1,
  xlxsclqd_cljgbl75 numeric(18,4) default 1,
  xlxsclqd_cljgbl76 numeric(18,4) default 1,
  xlxsclqd_cljgbl77 numeric(18,4) default 1,
  xlxsclqd_cljgbl78 numeric(18,4) default 1,
  xlxsclqd_cljgbl79 numeric(18,4) default 1,
  xlxsclqd_cljgbl80 numeric(18,4) default 1,
  xlxsclqd_clzl numeric(18,4),
  xlxsclqd_cpmlid varchar(2),
  xlxsclqd_drhh numeric(18,4),
  xlxsclqd_dydj numeric(18,4),
  xlxsclqd_dydjid varchar(20),
  xlxsclqd_gcid varchar(4),
  xlxsclqd_hsbj numeric(18,4),
  xlxsclqd_jgbhscb numeric(18,4),
  xlxsclqd_jgbwscb numeric(18,4),
  xlxsclqd_jgczbbbid varchar(10),
  xlxsclqd_jgczbid varchar(10),
  xlxsclqd_jgczbxh numeric(18,4),
  xlxsclqd_lzl numeric(18,4),
  xlxsclqd_shl numeric(18,4),
  xlxsclqd_shl01 numeric(18,4) default 0,
  xlxsclqd_shl02 numeric(18,4) default 0,
  xlxsclqd_shl03 numeric(18,4) default 0,
  xlxsclqd_shl04 numeric(18,4) default 0,
  xlxsclqd_shl05 numeric(18,4) default 0,
  xlxsclqd_shl06 numeric(18,4) default 0,
  xlxsclqd_shl07 numeric(18,4) default 0,
  xlxsclqd_shl08 numeric(18,4) default 0,
  xlxsclqd_shl09 numeric(18,4) default 0,
  xlxsclqd_shl10 numeric(18,4) default 0,
  xlxsclqd_shl11 numeric(18,4) default 0,
  xlxsclqd_shl12 numeric(18,4) default 0,
  xlxsclqd_shl13 numeric(18,4) default 0,
  xlxsclqd_shl14 numeric(18,4) default 0,
  xlxsclqd_shl15 numeric(18,4) default 0,
  xlxsclqd_shl16 numeric(18,4) default 0,
  xlxsclqd_shl17 numeric(18,4) default 0,
  xlxsclqd_shl18 numeric(18,4) default 0,
  xlxsclqd_shl19 numeric(18,4) default 0,
  xlxsclqd_shl20 numeric(18,4) default 0,
  xlxsclqd_shl21 numeric(18,4) default 0,
  xlxsclqd_shl22 numeric(18,4) default 0,
  xlxsclqd_shl23 numeric(18,4) default 0,
  xlxsclqd_shl24 numeric(18,4) default 0,
  xlxsclqd_shl25 numeric(18,4) default 0,
  xlxsclqd_shl26 numeric(18,4) default 0,
  xlxsclqd_shl27 numeric(18,4) default 0,
  xlxsclqd_shl28 numeric(18,4) default 0,
  xlxsclqd_shl29 numeric(18,4) default 0,
  xlxsclqd_shl30 numeric(18,4) default 0,
  xlxsclqd_shl31 numeric(18,4) default 0,
  xlxsclqd_shl32 numeric(18,4) default 0,
  xlxsclqd_shl33 numeric(18,4) default 0,
  xlxsclqd_shl34 numeric(18,4) default 0,
  xlxsclqd_shl35 numeric(18,4) default 0,
  xlxsclqd_shl36 numeric(18,4) default 0,
  xlxsclqd_shl37 numeric(18,4) default 0,
  xlxsclqd_shl38 numeric(18,4) default 0,
  xlxsclqd_shl39 numeric(18,4) default 0,
  xlxsclqd_shl40 numeric(18,4) default 0,
  xlxsclqd_shl41 numeric(18,4) default 0,
  xlxsclqd_shl42 numeric(18,4) default 0,
  xlxsclqd_shl43 numeric(18,4) default 0,
  xlxsclqd_shl44 numeric(18,4) default 0,
  xlxsclqd_shl45 numeric(18,4) default 0,
  xlxsclqd_shl46 numeric(18,4) default 0,
  xlxsclqd_shl47 numeric(18,4) default 0,
  xlxsclqd_shl48 numeric(18,4) default 0,
  xlxsclqd_shl49 numeric(18,4) default 0,
  xlxsclqd_shl50 numeric(18,4) default 0,
  xlxsclqd_shl51 numeric(18,4) default 0,
  xlxsclqd_shl52 numeric(18,4) default 0,
  xlxsclqd_shl53 numeric(18,4) default 0,
  xlxsclqd_shl54 numeric(18,4) default 0,
  xlxsclqd_shl55 numeric(18,4) default 0,
  xlxsclqd_shl56 numeric(18,4) default 0,
  xlxsclqd_shl57 numeric(18,4) default 0,
  xlxsclqd_shl58 numeric(18,4) default 0,
  xlxsclqd_shl59 numeric(18,4) default 0,
  xlxsclqd_shl60 numeric(18,4) default 0,
  xlxsclqd_shl61 numeric(18,4) default 0,
  xlxsclqd_shl62 numeric(18,4) default 0,
  xlxsclqd_shl63 numeric(18,4) default 0,
  xlxsclqd_shl64 numeric(18,4) default 0,
  xlxsclqd_shl65 numeric(18,4) default 0,
  xlxsclqd_shl66 numeric(18,4) default 0,
  xlxsclqd_shl67 numeric(18,4) default 0,
  xlxsclqd_shl68 numeric(18,4) default 0,
  xlxsclqd_shl69 numeric(18,4) default 0,
  xlxsclqd_shl70 numeric(18,4) default 0,
  xlxsclqd_shl71 numeric(18,4) default 0,
  xlxsclqd_shl72 numeric(18,4) default 0,
  xlxsclqd_shl73 numeric(18,4) default 0,
  xlxsclqd_shl74 numeric(18,4) default 0,
  xlxsclqd_shl75 numeric(18,4) default 0,
  xlxsclqd_shl76 numeric(18,4) default 0,
  xlxsclqd_shl77 numeric(18,4) default 0,
  xlxsclqd_shl78 numeric(18,4) default 0,
  xlxsclqd_shl79 numeric(18,4) default 0,
  xlxsclqd_shl80 numeric(18,4) default 0,
  xlxsclqd_sl numeric(18,4),
  xlxsclqd_sl01 numeric(18,4) default 0,
  xlxsclqd_sl02 numeric(18,4) default 0,
  xlxsclqd_sl03 numeric(18,4) default 0,
  xlxsclqd_sl04 numeric(18,4) default 0,
  xlxsclqd_sl05 numeric(18,4) default 0,
  xlxsclqd_sl06 numeric(18,4) default 0,
  xlxsclqd_sl07 numeric(18,4) default 0,
  xlxsclqd_sl08 numeric(18,4) default 0,
  xlxsclqd_sl09 numeric(18,4) default 0,
  xlxsclqd_sl10 numeric(18,4) default 0,
  xlxsclqd_sl11 numeric(18,4) default 0,
  xlxsclqd_sl12 numeric(18,4) default 0,
  xlxsclqd_sl13 numeric(18,4) default 0,
  xlxsclqd_sl14 numeric(18,4) default 0,
  xlxsclqd_sl15 numeric(18,4) default 0,
  xlxsclqd_sl16 numeric(18,4) default 0,
  xlxsclqd_sl17 numeric(18,4) default 0,
  xlxsclqd_sl18 numeric(18,4) default 0,
  xlxsclqd_sl19 numeric(18,4) default 0,
  xlxsclqd_sl20 numeric(18,4) default 0,
  xlxsclqd_sl21 numeric(18,4) default 0,
  xlxsclqd_sl22 numeric(18,4) default 0,
  xlxsclqd_sl23 numeric(18,4) default 0,
  xlxsclqd_sl24 numeric(18,4) default 0,
  xlxsclqd_sl25 numeric(18,4) default 0,
  xlxsclqd_sl26 numeric(18,4) default 0,
  xlxsclqd_sl27 numeric(18,4) default 0,
  xlxsclqd_sl28 numeric(18,4) default 0,
  xlxsclqd_sl29 numeric(18,4) default 0,
  xlxsclqd_sl30 numeric(18,4) default 0,
  xlxsclqd_sl31 numeric(18,4) default 0,
  xlxsclqd_sl32 numeric(18,4) default 0,
  xlxsclqd_sl33 numeric(18,4) default 0,
  xlxsclqd_sl34 numeric(18,4) default 0,
  xlxsclqd_sl35 numeric(18,4) default 0,
  xlxsclqd_sl36 numeric(18,4) default 0,
  xlxsclqd_sl37 numeric(18,4) default 0,
  xlxsclqd_sl38 numeric(18,4) default 0,
  xlxsclqd_sl39 numeric(18,4) default 0,
  xlxsclqd_sl40 numeric(18,4) default 0,
  xlxsclqd_sl41 numeric(18,4) default 0,
  xlxsclqd_sl42 numeric(18,4) default 0,
  xlxsclqd_sl43 numeric(18,4) default 0,
  xlxsclqd_sl44 numeric(18,4) default 0,
  xlxsclqd_sl45 numeric(18,4) default 0,
  xlxsclqd_sl46 numeric(18,4) default 0,
  xlxsclqd_sl47 numeric(18,4) default 0,
  xlxsclqd_sl48 numeric(18,4) default 0,
  xlxsclqd_sl49 numeric(18,4) default 0,
  xlxsclqd_sl50 numeric(18,4) default 0,
  xlxsclqd_sl51 numeric(18,4) default 0,
  xlxsclqd_sl52 numeric(18,4) default 0,
  xlxsclqd_sl53 numeric(18,4) default 0,
  xlxsclqd_sl54 numeric(18,4) default 0,
  xlxsclqd_sl55 numeric(18,4) default 0,
  xlxsclqd_sl56 numeric(18,4) default 0,
  xlxsclqd_sl57 numeric(18,4) default 0,
  xlxsclqd_sl58 numeric(18,4) default 0,
  xlxsclqd_sl59 numeric(18,4) default 0,
  xlxsclqd_sl60 numeric(18,4) default 0,
  xlxsclqd_sl61 numeric(18,4) default 0,
  xlxsclqd_sl62 numeric(18,4) default 0,
  xlxsclqd_sl63 numeric(18,4) default 0,
  xlxsclqd_sl64 numeric(18,4) default 0,
  xlxsclqd_sl65 numeric(18,4) default 0,
  xlxsclqd_sl66 numeric(18,4) default 0,
  xlxsclqd_sl67 numeric(18,4) default 0,
  xlxsclqd_sl68 numeric(18,4) default 0,
  xlxsclqd_sl69 numeric(18,4) default 0,
  xlxsclqd_sl70 numeric(18,4) default 0,
  xlxsclqd_sl71 numeric(18,4) default 0,
  xlxsclqd_sl72 numeric(18,4) default 0,
  xlxsclqd_sl73 numeric(18,4) default 0,
  xlxsclqd_sl74 numeric(18,4) default 0,
  xlxsclqd_sl75 numeric(18,4) default 0,
  xlxsclqd_sl76 numeric(18,4) default 0,
  xlxsclqd_sl77 numeric(18,4) default 0,
  xlxsclqd_sl78 numeric(18,4) default 0,
  xlxsclqd_sl79 numeric(18,4) default 0,
  xlxsclqd_sl80 numeric(18,4) default 0,
  xlxsclqd_tzl numeric(18,4),
  xlxsclqd_wfawaiter varchar(250),
  xlxsclqd_wfhandler varchar(100),
  xlxsclqd_wfid varchar(10),
  xlxsclqd_wfinst numeric(18,4),
  xlxsclqd_whr varchar(30),
  xlxsclqd_whrid varchar(10),
  xlxsclqd_whsj timestamp,
  xlxsclqd_wlid varchar(20),
  xlxsclqd_wpid varchar(4),
  xlxsclqd_wsbj integer,
  xlxsclqd_xh numeric(18,4),
  xlxsclqd_xlbzid varchar(10),
  xlxsclqd_xlggid varchar(60),
  xlxsclqd_xlxhid varchar(40),
  primary key (xlxsclqd_dydjid, xlxsclqd_xlbzid, xlxsclqd_xlggid, xlxsclqd_xlxhid)
);

create table xlxsclqdwl (
  xlxsclqdwl_drhh numeric(18,4),
  xlxsclqdwl_jgczbbbid varchar(10),
  xlxsclqdwl_jgczbid varchar(10),
  xlxsclqdwl_jgczbxh numeric(18,4),
  xlxsclqdwl_wlid varchar(20),
  xlxsclqdwl_wlid01 varchar(20),
  xlxsclqdwl_wlid02 varchar(20),
  xlxsclqdwl_wlid03 varchar(20),
  xlxsclqdwl_wlid04 varchar(20),
  xlxsclqdwl_wlid05 varchar(20),
  xlxsclqdwl_wlid06 varchar(20),
  xlxsclqdwl_wlid07 varchar(20),
  xlxsclqdwl_wlid08 varchar(20),
  xlxsclqdwl_wlid09 varchar(20),
  xlxsclqdwl_wlid10 varchar(20),
  xlxsclqdwl_wlid11 varchar(20),
  xlxsclqdwl_wlid12 varchar(20),
  xlxsclqdwl_wlid13 varchar(20),
  xlxsclqdwl_wlid14 varchar(20),
  xlxsclqdwl_wlid15 varchar(20),
  xlxsclqdwl_wlid16 varchar(20),
  xlxsclqdwl_wlid17 varchar(20),
  xlxsclqdwl_wlid18 varchar(20),
  xlxsclqdwl_wlid19 varchar(20),
  xlxsclqdwl_wlid20 varchar(20),
  xlxsclqdwl_wlid21 varchar(20),
  xlxsclqdwl_wlid22 varchar(20),
  xlxsclqdwl_wlid23 varchar(20),
  xlxsclqdwl_wlid24 varchar(20),
  xlxsclqdwl_wlid25 varchar(20),
  xlxsclqdwl_wlid26 varchar(20),
  xlxsclqdwl_wlid27 varchar(20),
  xlxsclqdwl_wlid28 varchar(20),
  xlxsclqdwl_wlid29 varchar(20),
  xlxsclqdwl_wlid30 varchar(20),
  xlxsclqdwl_wlid31 varchar(20),
  xlxsclqdwl_wlid32 varchar(20),
  xlxsclqdwl_wlid33 varchar(20),
  xlxsclqdwl_wlid34 varchar(20),
  xlxsclqdwl_wlid35 varchar(20),
  xlxsclqdwl_wlid36 varchar(20),
  xlxsclqdwl_wlid37 varchar(20),
  xlxsclqdwl_wlid38 varchar(20),
  xlxsclqdwl_wlid39 varchar(20),
  xlxsclqdwl_wlid40 varchar(20),
  xlxsclqdwl_wlid41 varchar(20),
  xlxsclqdwl_wlid42 varchar(20),
  xlxsclqdwl_wlid43 varchar(20),
  xlxsclqdwl_wlid44 varchar(20),
  xlxsclqdwl_wlid45 varchar(20),
  xlxsclqdwl_wlid46 varchar(20),
  xlxsclqdwl_wlid47 varchar(20),
  xlxsclqdwl_wlid48 varchar(20),
  xlxsclqdwl_wlid49 varchar(20),
  xlxsclqdwl_wlid50 varchar(20),
  xlxsclqdwl_wlid51 varchar(20),
  xlxsclqdwl_wlid52 varchar(20),
  xlxsclqdwl_wlid53 varchar(20),
  xlxsclqdwl_wlid54 varchar(20),
  xlxsclqdwl_wlid55 varchar(20),
  xlxsclqdwl_wlid56 varchar(20),
  xlxsclqdwl_wlid57 varchar(20),
  xlxsclqdwl_wlid58 varchar(20),
  xlxsclqdwl_wlid59 varchar(20),
  xlxsclqdwl_wlid60 varchar(20),
  xlxsclqdwl_wlid61 varchar(20),
  xlxsclqdwl_wlid62 varchar(20),
  xlxsclqdwl_wlid63 varchar(20),
  xlxsclqdwl_wlid64 varchar(20),
  xlxsclqdwl_wlid65 varchar(20),
  xlxsclqdwl_wlid66 varchar(20),
  xlxsclqdwl_wlid67 varchar(20),
  xlxsclqdwl_wlid68 varchar(20),
  xlxsclqdwl_wlid69 varchar(20),
  xlxsclqdwl_wlid70 varchar(20),
  xlxsclqdwl_wlid71 varchar(20),
  xlxsclqdwl_wlid72 varchar(20),
  xlxsclqdwl_wlid73 varchar(20),
  xlxsclqdwl_wlid74 varchar(20),
  xlxsclqdwl_wlid75 varchar(20),
  xlxsclqdwl_wlid76 varchar(20),
  xlxsclqdwl_wlid77 varchar(20),
  xlxsclqdwl_wlid78 varchar(20),
  xlxsclqdwl_wlid79 varchar(20),
  xlxsclqdwl_wlid80 varchar(100)
);

create table xlxsclwlyl (
  xlxsclwlyl_cpwlid varchar(100),
  xlxsclwlyl_gcid varchar(4),
  xlxsclwlyl_sl numeric(18,4),
  xlxsclwlyl_whr varchar(30),
  xlxsclwlyl_whrid varchar(10),
  xlxsclwlyl_whsj timestamp,
  xlxsclwlyl_wlid varchar(20)
);

create table xlxscpml (
  xlxscpml_bjy varchar(10),
  xlxscpml_cpmlid varchar(2),
  xlxscpml_cpmlids varchar(250),
  xlxscpml_cpmllx varchar(100),
  xlxscpml_cpmlmc varchar(100),
  xlxscpml_fzr varchar(30),
  xlxscpml_sjy varchar(100),
  xlxscpml_tybz varchar(1),
  xlxscpml_xsxh numeric(18,4)
);

create table xlxscpwlml (
  xlxscpwlml_bz varchar(250),
  xlxscpwlml_cpwlmlid varchar(10),
  xlxscpwlml_cpwlmlmc varchar(30),
  xlxscpwlml_whr varchar(30),
  xlxscpwlml_whrid varchar(10),
  xlxscpwlml_whsj timestamp,
  primary key (xlxscpwlml_cpwlmlid)
);

create table xlxscpwlmx (
  xlxscpwlmx_cpwlmlid varchar(10),
  xlxscpwlmx_whr varchar(30),
  xlxscpwlmx_whrid varchar(10),
  xlxscpwlmx_whsj timestamp,
  xlxscpwlmx_wlid varchar(20)
);

create table xlxsjgb (
  xlxsjgb_bjly varchar(1),
  xlxsjgb_bz varchar(250),
  xlxsjgb_cpmlid varchar(2),
  xlxsjgb_drzt varchar(1),
  xlxsjgb_jgbid varchar(8),
  xlxsjgb_jgbids varchar(250),
  xlxsjgb_jgbmc varchar(60),
  xlxsjgb_jgcids varchar(100),
  xlxsjgb_jjly varchar(1),
  xlxsjgb_jsblfs varchar(2),
  xlxsjgb_jsgs varchar(250),
  xlxsjgb_mxbh varchar(3),
  xlxsjgb_mxpxfs varchar(1),
  xlxsjgb_tjkssj timestamp,
  xlxsjgb_tjrgh varchar(10),
  xlxsjgb_tjwcsj timestamp,
  xlxsjgb_tjys varchar(1),
  xlxsjgb_tjzt varchar(1),
  xlxsjgb_whr varchar(30),
  xlxsjgb_whrid varchar(10),
  xlxsjgb_whsj timestamp,
  xlxsjgb_wsjgjsly varchar(1),
  xlxsjgb_xsqyids varchar(250),
  xlxsjgb_yxqs timestamp,
  xlxsjgb_yxqz timestamp,
  xlxsjgb_zzsl numeric(18,4),
  primary key (xlxsjgb_jgbid, xlxsjgb_mxbh)
);

create table xlxsjgbclhqfd (
  xlxsjgbclhqfd_bjclid varchar(20),
  xlxsjgbclhqfd_cljgs numeric(18,4),
  xlxsjgbclhqfd_cljgz numeric(18,4),
  xlxsjgbclhqfd_hsjgs numeric(18,4),
  xlxsjgbclhqfd_hsjgz numeric(18,4),
  xlxsjgbclhqfd_jgbid varchar(10),
  xlxsjgbclhqfd_mxbh varchar(3),
  xlxsjgbclhqfd_whr varchar(30),
  xlxsjgbclhqfd_whrid varchar(10),
  xlxsjgbclhqfd_whsj timestamp
);

create table xlxsjgbclqd (
  xlxsjgbclqd_drhh numeric(18,4),
  xlxsjgbclqd_hsclcbc numeric(18,4),
  xlxsjgbclqd_jgbid varchar(10),
  xlxsjgbclqd_jgczbbbid varchar(10),
  xlxsjgbclqd_jgczbid varchar(10),
  xlxsjgbclqd_jgczbxh integer,
  xlxsjgbclqd_jjfpsj timestamp,
  xlxsjgbclqd_wsclcbc numeric(18,4),
  xlxsjgbclqd_xh numeric(18,4),
  xlxsjgbclqd_zl numeric(18,4)
);

create table xlxsjgbclqdwl (
  xlxsjgbclqdwl_jgbid varchar(10),
  xlxsjgbclqdwl_wlid varchar(20),
  xlxsjgbclqdwl_xh numeric(18,4)
);

create table xlxsjgbdxkcb (
  xlxsjgbdxkcb_kchxxjgid varchar(30),
  xlxsjgbdxkcb_kcxs numeric(18,4),
  xlxsjgbdxkcb_whr varchar(30),
  xlxsjgbdxkcb_whrid varchar(10),
  xlxsjgbdxkcb_whsj timestamp,
  xlxsjgbdxkcb_xlxhid varchar(40),
  xlxsjgbdxkcb_xxjgid varchar(30),
  primary key (xlxsjgbdxkcb_xlxhid, xlxsjgbdxkcb_xxjgid)
);

create table xlxsjgbmx (
  xlxsjgbmx_bj varchar(100),
  xlxsjgbmx_bz varchar(250),
  xlxsjgbmx_clcbysjdz numeric(18,4) default 0,
  xlxsjgbmx_dydjid varchar(20),
  xlxsjgbmx_hsbj numeric(18,4),
  xlxsjgbmx_hsbjm numeric(18,4),
  xlxsjgbmx_hsjj numeric(18,4),
  xlxsjgbmx_hsjjm numeric(18,4),
  xlxsjgbmx_jgbid varchar(8),
  xlxsjgbmx_jgbids varchar(250),
  xlxsjgbmx_jgbmc varchar(60),
  xlxsjgbmx_jj numeric(18,4),
  xlxsjgbmx_jldw varchar(8),
  xlxsjgbmx_syxh numeric(18,4) default 0,
  xlxsjgbmx_whr varchar(30),
  xlxsjgbmx_whrid varchar(10),
  xlxsjgbmx_whsj timestamp,
  xlxsjgbmx_wsbj numeric(18,4),
  xlxsjgbmx_wsbjm numeric(18,4),
  xlxsjgbmx_wsjj numeric(18,4),
  xlxsjgbmx_wsjjm numeric(18,4),
  xlxsjgbmx_xh numeric(18,4),
  xlxsjgbmx_xlbzid varchar(10),
  xlxsjgbmx_xlggid varchar(60),
  xlxsjgbmx_xlxhid varchar(40),
  xlxsjgbmx_xsxh numeric(18,4),
  xlxsjgbmx_ysjdz numeric(18,4) default 0,
  xlxsjgbmx_yxqs timestamp,
  xlxsjgbmx_yxqz timestamp,
  primary key (xlxsjgbmx_jgbid, xlxsjgbmx_xh)
);

create table xlxsjgbpz (
  xlxsjgbpz_bjclids varchar(250),
  xlxsjgbpz_bz varchar(250),
  xlxsjgbpz_cpmlid varchar(2),
  xlxsjgbpz_jgbpzdh varchar(6),
  xlxsjgbpz_mxbh varchar(3),
  xlxsjgbpz_tjys varchar(1),
  xlxsjgbpz_whr varchar(30),
  xlxsjgbpz_whrid varchar(10),
  xlxsjgbpz_whsj timestamp,
  primary key (xlxsjgbpz_jgbpzdh)
);

create table xlxsjgbpzclhqfd (
  xlxsjgbpzclhqfd_bjclid varchar(20),
  xlxsjgbpzclhqfd_clhqdh varchar(2),
  xlxsjgbpzclhqfd_clhqzh varchar(100),
  xlxsjgbpzclhqfd_jgbpzdh varchar(6)
);

create table xlxsjgbpzjgb (
  xlxsjgbpzjgb_bz varchar(2000),
  xlxsjgbpzjgb_clhqzh varchar(100),
  xlxsjgbpzjgb_jgbid varchar(10),
  xlxsjgbpzjgb_jgbmc varchar(60),
  xlxsjgbpzjgb_jgbpzdh varchar(6),
  xlxsjgbpzjgb_whr varchar(30),
  xlxsjgbpzjgb_whrid varchar(10),
  xlxsjgbpzjgb_whsj timestamp
);

create table xlxsjgbxhdzb (
  xlxsjgbxhdzb_105 numeric(18,4),
  xlxsjgbxhdzb_22kz numeric(18,4),
  xlxsjgbxhdzb_62kz numeric(18,4),
  xlxsjgbxhdzb_90 numeric(18,4),
  xlxsjgbxhdzb_b1b2 numeric(18,4),
  xlxsjgbxhdzb_bjdxlxhid varchar(40),
  xlxsjgbxhdzb_clcbysjdz numeric(18,4),
  xlxsjgbxhdzb_dydjid varchar(20),
  xlxsjgbxhdzb_dzhdydjid varchar(20),
  xlxsjgbxhdzb_f numeric(18,4),
  xlxsjgbxhdzb_fs numeric(18,4),
  xlxsjgbxhdzb_fsjd numeric(18,4),
  xlxsjgbxhdzb_fy numeric(18,4),
  xlxsjgbxhdzb_ia numeric(18,4),
  xlxsjgbxhdzb_jgbxlxhid varchar(40),
  xlxsjgbxhdzb_nh numeric(18,4),
  xlxsjgbxhdzb_p numeric(18,4),
  xlxsjgbxhdzb_qx numeric(18,4),
  xlxsjgbxhdzb_r numeric(18,4),
  xlxsjgbxhdzb_s numeric(18,4),
  xlxsjgbxhdzb_u numeric(18,4),
  xlxsjgbxhdzb_wdz numeric(18,4),
  xlxsjgbxhdzb_whr varchar(30),
  xlxsjgbxhdzb_whrid varchar(10),
  xlxsjgbxhdzb_whsj timestamp,
  xlxsjgbxhdzb_xlxhjd numeric(18,4),
  xlxsjgbxhdzb_xxjgid varchar(30),
  xlxsjgbxhdzb_yzz numeric(18,6),
  xlxsjgbxhdzb_yzzjsfs varchar(2),
  xlxsjgbxhdzb_za numeric(18,4),
  xlxsjgbxhdzb_zb numeric(18,4),
  xlxsjgbxhdzb_zc numeric(18,4),
  xlxsjgbxhdzb_zs numeric(18,4),
  xlxsjgbxhdzb_zxjmsx numeric(18,4),
  xlxsjgbxhdzb_zxjmxx numeric(18,4),
  primary key (xlxsjgbxhdzb_bjdxlxhid, xlxsjgbxhdzb_dydjid, xlxsjgbxhdzb_dzhdydjid, xlxsjgbxhdzb_jgbxlxhid, xlxsjgbxhdzb_xxjgid, xlxsjgbxhdzb_zxjmsx, xlxsjgbxhdzb_zxjmxx)
);

create table xlxsjgbyllm (
  xlxsjgbyllm_bjclid varchar(20),
  xlxsjgbyllm_clqdl varchar(100),
  xlxsjgbyllm_czblmbh varchar(100),
  xlxsjgbyllm_czblmmc varchar(100),
  xlxsjgbyllm_hlmlx varchar(100),
  xlxsjgbyllm_jgbid varchar(10),
  xlxsjgbyllm_jgczbbbid varchar(10),
  xlxsjgbyllm_jgczbid varchar(10),
  xlxsjgbyllm_jjfpsj timestamp,
  xlxsjgbyllm_whr varchar(30),
  xlxsjgbyllm_whrid varchar(10),
  xlxsjgbyllm_whsj timestamp
);

create table xlxsjgbyz (
  xlxsjgbyz_bz varchar(2000),
  xlxsjgbyz_jgbid varchar(10),
  xlxsjgbyz_whr varchar(30),
  xlxsjgbyz_whrid varchar(10),
  xlxsjgbyz_whsj timestamp,
  xlxsjgbyz_yzid varchar(10)
);

create table xlxsjgbyzz (
  xlxsjgbyzz_jgbid varchar(8),
  xlxsjgbyzz_whr varchar(30),
  xlxsjgbyzz_whrid varchar(10),
  xlxsjgbyzz_whsj timestamp,
  xlxsjgbyzz_yzid varchar(10),
  xlxsjgbyzz_yzz numeric(18,4),
  primary key (xlxsjgbyzz_jgbid, xlxsjgbyzz_yzid)
);

create table xlxsjgbyzz0 (
  xlxsjgbyzz0_jgbid varchar(10),
  xlxsjgbyzz0_xh numeric(18,4),
  xlxsjgbyzz0_yzz numeric(18,4),
  xlxsjgbyzz0_yzz01 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz02 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz03 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz04 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz05 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz06 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz07 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz08 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz09 numeric(18,4) default 0,
  xlxsjgbyzz0_yzz10 numeric(18,4) default 0
);

create table xlxsjgbyzz1 (
  xlxsjgbyzz1_dydjid varchar(20),
  xlxsjgbyzz1_jgbid varchar(8),
  xlxsjgbyzz1_tjdh varchar(10),
  xlxsjgbyzz1_whr varchar(30),
  xlxsjgbyzz1_whrid varchar(10),
  xlxsjgbyzz1_whsj timestamp,
  xlxsjgbyzz1_xhkcbz varchar(100),
  xlxsjgbyzz1_xlbzid varchar(10),
  xlxsjgbyzz1_xlggid varchar(60),
  xlxsjgbyzz1_xlxhid varchar(40),
  xlxsjgbyzz1_yzid varchar(10),
  xlxsjgbyzz1_yzz numeric(18,4),
  primary key (xlxsjgbyzz1_dydjid, xlxsjgbyzz1_jgbid, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_yzid)
);

create table xlxsjgbyzz2 (
  xlxsjgbyzz2_bjclid varchar(20),
  xlxsjgbyzz2_cpyt varchar(4),
  xlxsjgbyzz2_dtclid varchar(10),
  xlxsjgbyzz2_dydjfl varchar(10),
  xlxsjgbyzz2_jgbid varchar(10),
  xlxsjgbyzz2_whr varchar(30),
  xlxsjgbyzz2_whrid varchar(10),
  xlxsjgbyzz2_whsj timestamp,
  xlxsjgbyzz2_yzid varchar(10),
  xlxsjgbyzz2_yzz numeric(18,4),
  primary key (xlxsjgbyzz2_bjclid, xlxsjgbyzz2_cpyt, xlxsjgbyzz2_dtclid, xlxsjgbyzz2_dydjfl, xlxsjgbyzz2_jgbid, xlxsjgbyzz2_yzid)
);

create table xlxsjgbyzz3 (
  xlxsjgbyzz3_dtclid varchar(10),
  xlxsjgbyzz3_jgbid varchar(8),
  xlxsjgbyzz3_whr varchar(30),
  xlxsjgbyzz3_whrid varchar(10),
  xlxsjgbyzz3_whsj timestamp,
  xlxsjgbyzz3_xlxhid varchar(40),
  xlxsjgbyzz3_xsqyid varchar(20),
  xlxsjgbyzz3_yzid varchar(10),
  xlxsjgbyzz3_yzz numeric(18,4),
  xlxsjgbyzz3_zxjm integer,
  primary key (xlxsjgbyzz3_dtclid, xlxsjgbyzz3_jgbid, xlxsjgbyzz3_xlxhid, xlxsjgbyzz3_xsqyid, xlxsjgbyzz3_yzid, xlxsjgbyzz3_zxjm)
);

create table xlxsjgbyzz4 (
  xlxsjgbyzz4_bz varchar(250),
  xlxsjgbyzz4_dydjid varchar(20),
  xlxsjgbyzz4_jgbid varchar(8),
  xlxsjgbyzz4_whr varchar(30),
  xlxsjgbyzz4_whrid varchar(10),
  xlxsjgbyzz4_whsj timestamp,
  xlxsjgbyzz4_xlxhid varchar(40),
  xlxsjgbyzz4_xxjgid varchar(20),
  xlxsjgbyzz4_yzid varchar(10),
  xlxsjgbyzz4_yzz numeric(18,4),
  xlxsjgbyzz4_zxjmsx numeric(18,4),
  xlxsjgbyzz4_zxjmxx numeric(18,4),
  primary key (xlxsjgbyzz4_dydjid, xlxsjgbyzz4_jgbid, xlxsjgbyzz4_xlxhid, xlxsjgbyzz4_xxjgid, xlxsjgbyzz4_yzid, xlxsjgbyzz4_zxjmsx, xlxsjgbyzz4_zxjmxx)
);

create table xlxsjgbyzz5 (
  xlxsjgbyzz5_dydjid varchar(20),
  xlxsjgbyzz5_jgbid varchar(8),
  xlxsjgbyzz5_whr varchar(30),
  xlxsjgbyzz5_whrid varchar(10),
  xlxsjgbyzz5_whsj timestamp,
  xlxsjgbyzz5_xlxhid varchar(40),
  xlxsjgbyzz5_yzid varchar(10),
  xlxsjgbyzz5_yzz numeric(18,4),
  xlxsjgbyzz5_zxjmsx numeric(18,4),
  xlxsjgbyzz5_zxjmxx numeric(18,4),
  xlxsjgbyzz5_zxssx numeric(18,4),
  xlxsjgbyzz5_zxsxx numeric(18,4),
  primary key (xlxsjgbyzz5_dydjid, xlxsjgbyzz5_jgbid, xlxsjgbyzz5_xlxhid, xlxsjgbyzz5_yzid, xlxsjgbyzz5_zxjmsx, xlxsjgbyzz5_zxjmxx, xlxsjgbyzz5_zxssx, xlxsjgbyzz5_zxsxx)
);

create table xlxsjgbyzz6 (
  xlxsjgbyzz6_bjclid varchar(20),
  xlxsjgbyzz6_dydjids varchar(100),
  xlxsjgbyzz6_jgbid varchar(10),
  xlxsjgbyzz6_whr varchar(30),
  xlxsjgbyzz6_whrid varchar(10),
  xlxsjgbyzz6_whsj timestamp,
  xlxsjgbyzz6_xlxhid varchar(40),
  xlxsjgbyzz6_yzid varchar(10),
  xlxsjgbyzz6_yzz numeric(18,4),
  primary key (xlxsjgbyzz6_bjclid, xlxsjgbyzz6_dydjids, xlxsjgbyzz6_jgbid, xlxsjgbyzz6_xlxhid, xlxsjgbyzz6_yzid)
);

create table xlxsjgbyzz7 (
  xlxsjgbyzz7_bjclid varchar(20),
  xlxsjgbyzz7_jgbid varchar(10),
  xlxsjgbyzz7_whr varchar(30),
  xlxsjgbyzz7_whrid varchar(10),
  xlxsjgbyzz7_whsj timestamp,
  xlxsjgbyzz7_yzid varchar(10),
  xlxsjgbyzz7_yzz numeric(18,4),
  primary key (xlxsjgbyzz7_bjclid, xlxsjgbyzz7_jgbid, xlxsjgbyzz7_yzid)
);

create table xlxsjgbyzz8 (
  xlxsjgbyzz8_dydjid varchar(20),
  xlxsjgbyzz8_jgbid varchar(8),
  xlxsjgbyzz8_whr varchar(30),
  xlxsjgbyzz8_whrid varchar(10),
  xlxsjgbyzz8_whsj timestamp,
  xlxsjgbyzz8_xlbzid varchar(10),
  xlxsjgbyzz8_xlggid varchar(60),
  xlxsjgbyzz8_xlxhid varchar(40),
  xlxsjgbyzz8_yzid varchar(10),
  xlxsjgbyzz8_yzz numeric(18,4),
  primary key (xlxsjgbyzz8_dydjid, xlxsjgbyzz8_jgbid, xlxsjgbyzz8_xlbzid, xlxsjgbyzz8_xlggid, xlxsjgbyzz8_xlxhid, xlxsjgbyzz8_yzid)
);

create table xlxsjgbyzz9 (
  xlxsjgbyzz9_bz varchar(250),
  xlxsjgbyzz9_dydjid varchar(20),
  xlxsjgbyzz9_jgbid varchar(8),
  xlxsjgbyzz9_whr varchar(30),
  xlxsjgbyzz9_whrid varchar(10),
  xlxsjgbyzz9_whsj timestamp,
  xlxsjgbyzz9_xlggid varchar(40),
  xlxsjgbyzz9_xlxhid varchar(40),
  xlxsjgbyzz9_xxjgid varchar(30),
  xlxsjgbyzz9_yzid varchar(10),
  xlxsjgbyzz9_yzz numeric(18,4),
  xlxsjgbyzz9_zxjmsx numeric(18,4),
  xlxsjgbyzz9_zxjmxx numeric(18,4),
  primary key (xlxsjgbyzz9_jgbid, xlxsjgbyzz9_xlxhid, xlxsjgbyzz9_xlggid, xlxsjgbyzz9_dydjid, xlxsjgbyzz9_yzid)
);

create table xlxsjgbyzza (
  xlxsjgbyzza_cpmlid varchar(2),
  xlxsjgbyzza_jgbid varchar(8),
  xlxsjgbyzza_whr varchar(30),
  xlxsjgbyzza_whrid varchar(10),
  xlxsjgbyzza_whsj timestamp,
  xlxsjgbyzza_xlggid varchar(60),
  xlxsjgbyzza_yzid varchar(10),
  xlxsjgbyzza_yzz numeric(18,4),
  primary key (xlxsjgbyzza_cpmlid, xlxsjgbyzza_jgbid, xlxsjgbyzza_xlggid, xlxsjgbyzza_yzid)
);

create table xlxsjgbyzzb (
  xlxsjgbyzzb_jgbid varchar(8),
  xlxsjgbyzzb_whr varchar(30),
  xlxsjgbyzzb_whrid varchar(10),
  xlxsjgbyzzb_whsj timestamp,
  xlxsjgbyzzb_yzid varchar(10),
  xlxsjgbyzzb_yzz numeric(18,4),
  xlxsjgbyzzb_zxjms numeric(18,4),
  xlxsjgbyzzb_zxjmz numeric(18,4),
  primary key (xlxsjgbyzzb_jgbid, xlxsjgbyzzb_yzid, xlxsjgbyzzb_zxjms, xlxsjgbyzzb_zxjmz)
);

create table xlxsjgbyzzc (
  xlxsjgbyzzc_cptx varchar(50),
  xlxsjgbyzzc_jgbid varchar(8),
  xlxsjgbyzzc_whr varchar(30),
  xlxsjgbyzzc_whrid varchar(10),
  xlxsjgbyzzc_whsj timestamp,
  xlxsjgbyzzc_yzid varchar(10),
  xlxsjgbyzzc_yzz numeric(18,4),
  primary key (xlxsjgbyzzc_cptx, xlxsjgbyzzc_jgbid, xlxsjgbyzzc_yzid)
);

create table xlxstzyz (
  xlxstzyz_abjcpjyyzz varchar(1),
  xlxstzyz_bcytj varchar(1),
  xlxstzyz_bjclid varchar(20),
  xlxstzyz_bjsdtzfsyzz varchar(1),
  xlxstzyz_bz varchar(250),
  xlxstzyz_fgqcp varchar(1),
  xlxstzyz_hcbz varchar(1),
  xlxstzyz_jgbid varchar(8),
  xlxstzyz_jjfs varchar(2),
  xlxstzyz_minc varchar(250),
  xlxstzyz_mrtbyz varchar(10),
  xlxstzyz_mrtjfw varchar(10),
  xlxstzyz_mrz varchar(100),
  xlxstzyz_mxbh varchar(3),
  xlxstzyz_qygygxxd varchar(1),
  xlxstzyz_tjbzdyzz numeric(18,4),
  xlxstzyz_tjbzxyzz numeric(18,4),
  xlxstzyz_tjlx numeric(1,0),
  xlxstzyz_tjmdid varchar(22),
  xlxstzyz_tjys varchar(10),
  xlxstzyz_tjyzid varchar(10),
  xlxstzyz_tyzzyzid varchar(10),
  xlxstzyz_whr varchar(30),
  xlxstzyz_whrid varchar(10),
  xlxstzyz_whsj timestamp,
  xlxstzyz_wpidlist varchar(250),
  xlxstzyz_xsxh numeric(18,4),
  xlxstzyz_xsyzje varchar(1),
  xlxstzyz_yzid varchar(10),
  xlxstzyz_yzmc varchar(30),
  xlxstzyz_yzzbt varchar(1),
  xlxstzyz_yzzjdkcjsfs varchar(1),
  xlxstzyz_yzzzd varchar(1),
  xlxstzyz_zdwpidlist varchar(250),
  primary key (xlxstzyz_mxbh, xlxstzyz_yzid)
);

create table xlxswlhq (
  xlxswlhq_bz varchar(250),
  xlxswlhq_hscgjg numeric(18,4),
  xlxswlhq_hsjg numeric(18,4),
  xlxswlhq_hsjg1 numeric(18,4),
  xlxswlhq_hsjgf numeric(18,4),
  xlxswlhq_jgbid varchar(10),
  xlxswlhq_jgbl1 numeric(18,4),
  xlxswlhq_jgybjclid1 varchar(20),
  xlxswlhq_whr varchar(30),
  xlxswlhq_whrid varchar(10),
  xlxswlhq_whsj timestamp,
  xlxswlhq_wlid varchar(20),
  xlxswlhq_wscgjg numeric(18,4),
  xlxswlhq_wsjg numeric(18,4),
  xlxswlhq_wsjg1 numeric(18,4),
  xlxswlhq_wsjgf numeric(18,4),
  xlxswlhq_yxqs timestamp,
  xlxswlhq_yxqz timestamp,
  primary key (xlxswlhq_jgbid, xlxswlhq_wlid, xlxswlhq_yxqs)
);

create table xlxsywy (
  xlxsywy_txy varchar(30),
  xlxsywy_tybz varchar(1),
  xlxsywy_xsjlmc varchar(100)
);

create table xlxszbfwfl (
  xlxszbfwfl_fl varchar(100),
  xlxszbfwfl_xmmc varchar(160),
  xlxszbfwfl_zbjes numeric(18,4),
  xlxszbfwfl_zbjez numeric(18,4)
);

create table xlxxjgb (
  xlxxjgb_sfxd1 varchar(100),
  xlxxjgb_sfxd2 varchar(100),
  xlxxjgb_sfxd3 varchar(100),
  xlxxjgb_sfxd4 varchar(100),
  xlxxjgb_sfxd5 varchar(100),
  xlxxjgb_sfxd6 varchar(100),
  xlxxjgb_sfxd7 varchar(100),
  xlxxjgb_sl1 numeric(18,4),
  xlxxjgb_sl2 numeric(18,4),
  xlxxjgb_sl3 numeric(18,4),
  xlxxjgb_sl4 numeric(18,4),
  xlxxjgb_sl5 numeric(18,4),
  xlxxjgb_sl6 numeric(18,4),
  xlxxjgb_sl7 numeric(18,4),
  xlxxjgb_xxjgid varchar(30)
);

create table xlysb (
  xlysb_xlysid varchar(10),
  xlysb_xlysmc varchar(100),
  xlysb_xsxh numeric(18,4)
);

create table xlzcjh (
  xlzcjh_ywlx varchar(10),
  xlzcjh_ywdh varchar(100),
  xlzcjh_cllx varchar(1),
  xlzcjh_wlid varchar(20),
  xlzcjh_whr varchar(30),
  xlzcjh_whrid varchar(10),
  xlzcjh_whsj timestamp
);

create table xlzcsc (
  xlzcsc_zcscid varchar(10),
  xlzcsc_zcscmc varchar(100),
  xlzcsc_zcscpz varchar(20)
);

create table xlzcwl (
  xlzcwl_zcwlid varchar(100)
);

create table xlzppj (
  xlzppj_pjcz varchar(30),
  xlzppj_pjkd numeric(18,4),
  xlzppj_pjnj numeric(18,4),
  xlzppj_pjwj numeric(18,4),
  xlzppj_pjwlid varchar(20),
  xlzppj_qyrq timestamp,
  xlzppj_tybz varchar(1)
);

create table xlzppjfl (
  xlzppjfl_pjflid varchar(100),
  xlzppjfl_pjflmc varchar(100)
);

create table xlzppjjg (
  xlzppjjg_pjcz varchar(30),
  xlzppjjg_pjjg numeric(18,4),
  xlzppjjg_pjkd numeric(18,4),
  xlzppjjg_pjnj numeric(18,4),
  xlzppjjg_pjwj numeric(18,4),
  xlzppjjg_yxqs timestamp,
  xlzppjjg_yxqz timestamp
);

create table xsbjlx (
  xsbjlx_bz varchar(2000),
  xsbjlx_lxid varchar(100),
  xsbjlx_lxmc varchar(100),
  xsbjlx_qyrq timestamp,
  xsbjlx_tybz varchar(1),
  xsbjlx_tyrq timestamp,
  xsbjlx_whr varchar(30),
  xsbjlx_whrid varchar(10),
  xsbjlx_whsj timestamp
);

create table xsbjxhth (
  xsbjxhth_bjxlxhid varchar(100),
  xsbjxhth_xlxhid varchar(40)
);

create table xshtbd (
  xshtbd_hsje numeric(18,4),
  xshtbd_htbh varchar(100),
  xshtbd_whr varchar(30),
  xshtbd_whrid varchar(10),
  xshtbd_whsj timestamp
);

create table xshtbdxl (
  xshtbdxl_bz varchar(2000),
  xshtbdxl_dydjid varchar(40),
  xshtbdxl_htbh varchar(100),
  xshtbdxl_lmnr01 varchar(250),
  xshtbdxl_lmnr02 varchar(250),
  xshtbdxl_lmnr03 varchar(250),
  xshtbdxl_lmnr04 varchar(250),
  xshtbdxl_lmnr05 varchar(250),
  xshtbdxl_lmnr06 varchar(250),
  xshtbdxl_lmnr07 varchar(250),
  xshtbdxl_lmnr08 varchar(250),
  xshtbdxl_lmnr10 varchar(250),
  xshtbdxl_whr varchar(30),
  xshtbdxl_whrid varchar(10),
  xshtbdxl_whsj timestamp,
  xshtbdxl_xh numeric(18,4),
  xshtbdxl_xlbzid varchar(40),
  xshtbdxl_xlggid varchar(60),
  xshtbdxl_xlxhid varchar(40),
  xshtbdxl_xlysid varchar(10)
);

create table xshtdjkzxx (
  xshtdjkzxx_jjdid varchar(100),
  xshtdjkzxx_whr varchar(30),
  xshtdjkzxx_whrid varchar(10),
  xshtdjkzxx_whsj timestamp
);

create table xshtdjkzxxsz (
  xshtdjkzxxsz_dyzd varchar(10),
  xshtdjkzxxsz_mc varchar(120),
  xshtdjkzxxsz_sjlx varchar(1)
);

create table xshtfl (
  xshtfl_htzcgx varchar(100),
  xshtfl_sydw varchar(100),
  xshtfl_tybz varchar(1),
  xshtfl_xshtflid varchar(100),
  xshtfl_xshtflmc varchar(100)
);

create table xshtflkz (
  xshtflkz_fhtbhgz varchar(100),
  xshtflkz_flid varchar(100),
  xshtflkz_htmcscgz varchar(100),
  xshtflkz_htmcscgzhz varchar(100),
  xshtflkz_sydwid varchar(4)
);

create table xshtkz (
  xshtkz_dlrqjjts varchar(100),
  xshtkz_hqjsjgbjjg numeric(18,4),
  xshtkz_htbjdkz varchar(100),
  xshtkz_htcfkz varchar(100),
  xshtkz_htjejjbl numeric(18,4),
  xshtkz_sydwid varchar(4),
  xshtkz_zxrwdjr varchar(100)
);

create table xsqy (
  xsqy_tybz varchar(1),
  xsqy_xsqyid varchar(250),
  xsqy_xsqymc varchar(100)
);

create table xsy (
  xsy_bmid varchar(8),
  xsy_dh varchar(20),
  xsy_dq varchar(250),
  xsy_gh varchar(10),
  xsy_mc varchar(120),
  xsy_qy varchar(100),
  xsy_qyrq timestamp,
  xsy_rsgwmc varchar(50),
  xsy_ryid varchar(10),
  xsy_rymc varchar(30),
  xsy_sj varchar(20),
  xsy_sjxsybh varchar(10),
  xsy_tcbl numeric(18,4),
  xsy_txy varchar(30),
  xsy_tybz varchar(1),
  xsy_tyrq timestamp,
  xsy_whr varchar(30),
  xsy_whrid varchar(10),
  xsy_whsj timestamp,
  xsy_xsqyid varchar(250),
  xsy_xsybh varchar(10),
  xsy_yh varchar(100),
  xsy_zjm varchar(8),
  xsy_zz varchar(50),
  primary key (xsy_txy)
);

create table xzqh (
  xzqh_city varchar(100),
  xzqh_county varchar(100),
  xzqh_fid varchar(100),
  xzqh_province varchar(100),
  xzqh_ssjc varchar(100),
  xzqh_xzqhid varchar(10)
);

create table yfjzqj (
  yfjzqj_wlid varchar(20),
  yfjzqj_yfjzqh varchar(10),
  yfjzqj_yfjzsx numeric(18,4),
  yfjzqj_yfjzxx numeric(18,4)
);

create table yfwl (
  yfwl_wlid varchar(20)
);

create table yhqmtp (
  yhqmtp_gh varchar(10),
  yhqmtp_qmtp varchar(100)
);

create table ysdw (
  ysdw_gysid varchar(100),
  ysdw_tybz varchar(1)
);

create table ysjd (
  ysjd_tybz varchar(1),
  ysjd_ysjdid varchar(100),
  ysjd_ysjdmc varchar(100),
  ysjd_zjm varchar(8)
);

create table ysxl (
  ysxl_tybz varchar(1),
  ysxl_ysxlid varchar(100)
);

create table ysxlmx (
  ysxlmx_ysjdid varchar(100),
  ysxlmx_ysxlid varchar(100)
);

create table yxxm (
  yxxm_crmkhid varchar(100),
  yxxm_mc varchar(120),
  yxxm_wfid varchar(10),
  yxxm_wfinst numeric(18,4),
  yxxm_xmid varchar(100)
);

-- Work tables the calculations fill, read and clear; V_NAME_ID marks the rows of one run.
create table v_bjcpjgps (
  v_bjcpjgps_bjdid varchar(40),
  v_bjcpjgps_bjdxh integer,
  v_bjcpjgps_drhh numeric(18,4),
  v_bjcpjgps_id integer,
  v_bjcpjgps_jgczbbbid varchar(10),
  v_bjcpjgps_jgczbid varchar(10),
  v_bjcpjgps_jgczbxh integer,
  v_bjcpjgps_timestamp timestamp,
  v_bjcpjgps_whr varchar(30),
  v_bjcpjgps_whrid varchar(10),
  v_bjcpjgps_whsj timestamp
);

create table v_bjdxh (
  v_bjdxh_bjdid varchar(40),
  v_bjdxh_bjdxh integer,
  v_bjdxh_id integer,
  v_bjdxh_timestamp timestamp
);

create table v_bjdyzz (
  v_bjdyzz_bjdid varchar(40),
  v_bjdyzz_bjdxh integer,
  v_bjdyzz_id integer,
  v_bjdyzz_timestamp timestamp,
  v_bjdyzz_yzz numeric(18,4),
  v_bjdyzz_yzz01 numeric(18,4),
  v_bjdyzz_yzz02 numeric(18,4),
  v_bjdyzz_yzz03 numeric(18,4),
  v_bjdyzz_yzz04 numeric(18,4),
  v_bjdyzz_yzz05 numeric(18,4),
  v_bjdyzz_yzz06 numeric(18,4),
  v_bjdyzz_yzz07 numeric(18,4),
  v_bjdyzz_yzz08 numeric(18,4),
  v_bjdyzz_yzz09 numeric(18,4),
  v_bjdyzz_yzz10 numeric(18,4),
  v_bjdyzz_yzz11 numeric(18,4),
  v_bjdyzz_yzz12 numeric(18,4),
  v_bjdyzz_yzz13 numeric(18,4),
  v_bjdyzz_yzz14 numeric(18,4),
  v_bjdyzz_yzz15 numeric(18,4),
  v_bjdyzz_yzz16 numeric(18,4),
  v_bjdyzz_yzz17 numeric(18,4),
  v_bjdyzz_yzz18 numeric(18,4),
  v_bjdyzz_yzz19 numeric(18,4),
  v_bjdyzz_yzz20 numeric(18,4)
);

create table v_jgb (
  v_jgb_hbid varchar(100),
  v_jgb_id integer,
  v_jgb_jgbid varchar(10),
  v_jgb_qh varchar(100),
  v_jgb_wlid varchar(20)
);

create table v_xlwbbjdmx (
  v_xlwbbjdmx_drhh numeric(18,4),
  v_xlwbbjdmx_id integer
);

create table v_xlxsbjdclhq (
  v_xlxsbjdclhq_bjclid varchar(20),
  v_xlxsbjdclhq_bjdid varchar(40),
  v_xlxsbjdclhq_hsjg numeric(18,4),
  v_xlxsbjdclhq_hsjg1 numeric(18,4),
  v_xlxsbjdclhq_hsjgf numeric(18,4),
  v_xlxsbjdclhq_id integer,
  v_xlxsbjdclhq_jgbl1 numeric(18,4),
  v_xlxsbjdclhq_jgybjclid1 varchar(20),
  v_xlxsbjdclhq_timestamp timestamp,
  v_xlxsbjdclhq_tzrygh varchar(100),
  v_xlxsbjdclhq_tzryid varchar(100),
  v_xlxsbjdclhq_tzrymc varchar(100),
  v_xlxsbjdclhq_whr varchar(30),
  v_xlxsbjdclhq_whrid varchar(10),
  v_xlxsbjdclhq_whsj timestamp,
  v_xlxsbjdclhq_wsjg numeric(18,4),
  v_xlxsbjdclhq_wsjg1 numeric(18,4),
  v_xlxsbjdclhq_wsjgf numeric(18,4)
);

create table v_xlxsbjdwlhq (
  v_xlxsbjdwlhq_bjdid varchar(40),
  v_xlxsbjdwlhq_hsjg numeric(18,4),
  v_xlxsbjdwlhq_hsjg1 numeric(18,4),
  v_xlxsbjdwlhq_hsjgf numeric(18,4),
  v_xlxsbjdwlhq_id integer,
  v_xlxsbjdwlhq_jgbl1 numeric(18,4),
  v_xlxsbjdwlhq_jgybjclid1 varchar(20),
  v_xlxsbjdwlhq_timestamp timestamp,
  v_xlxsbjdwlhq_tzrygh varchar(100),
  v_xlxsbjdwlhq_tzryid varchar(100),
  v_xlxsbjdwlhq_tzrymc varchar(100),
  v_xlxsbjdwlhq_whr varchar(30),
  v_xlxsbjdwlhq_whrid varchar(10),
  v_xlxsbjdwlhq_whsj timestamp,
  v_xlxsbjdwlhq_wlid varchar(20),
  v_xlxsbjdwlhq_wsjg numeric(18,4),
  v_xlxsbjdwlhq_wsjg1 numeric(18,4),
  v_xlxsbjdwlhq_wsjgf numeric(18,4)
);

create table v_xlxsbjdyzz (
  v_xlxsbjdyzz_dydjid varchar(40),
  v_xlxsbjdyzz_id integer,
  v_xlxsbjdyzz_timestamp timestamp,
  v_xlxsbjdyzz_tjdh varchar(10),
  v_xlxsbjdyzz_xlbzid varchar(40),
  v_xlxsbjdyzz_xlggid varchar(60),
  v_xlxsbjdyzz_xlxhid varchar(40),
  v_xlxsbjdyzz_yzid varchar(10),
  v_xlxsbjdyzz_yzz numeric(18,4)
);

create table v_xlxsbjtj (
  v_xlxsbjtj_id integer,
  v_xlxsbjtj_jgbid varchar(10),
  v_xlxsbjtj_timestamp timestamp,
  v_xlxsbjtj_whr varchar(30),
  v_xlxsbjtj_whrid varchar(10),
  v_xlxsbjtj_whsj timestamp,
  v_xlxsbjtj_xh numeric(18,4),
  v_xlxsbjtj_yzz numeric(18,4)
);

create table v_xlxsbjylzdmx (
  v_xlxsbjylzdmx_bjdid varchar(40),
  v_xlxsbjylzdmx_bjdxh integer,
  v_xlxsbjylzdmx_zdrgh varchar(10)
);

create table v_xlxsclhq (
  v_xlxsclhq_bjclid varchar(20),
  v_xlxsclhq_bz varchar(2000),
  v_xlxsclhq_hsjg numeric(18,4),
  v_xlxsclhq_hsjg1 numeric(18,4),
  v_xlxsclhq_hsjgf numeric(18,4),
  v_xlxsclhq_id integer,
  v_xlxsclhq_jgbid varchar(10),
  v_xlxsclhq_jgbl1 numeric(18,4),
  v_xlxsclhq_jgybjclid1 varchar(20),
  v_xlxsclhq_tzrygh varchar(100),
  v_xlxsclhq_tzryid varchar(100),
  v_xlxsclhq_tzrymc varchar(100),
  v_xlxsclhq_whr varchar(30),
  v_xlxsclhq_whrid varchar(10),
  v_xlxsclhq_whsj timestamp,
  v_xlxsclhq_wsjg numeric(18,4),
  v_xlxsclhq_wsjg1 numeric(18,4),
  v_xlxsclhq_wsjgf numeric(18,4),
  v_xlxsclhq_yxqs timestamp,
  v_xlxsclhq_yxqz timestamp
);

create table v_xlxsclqdcb (
  v_xlxsclqdcb_dydjid varchar(40),
  v_xlxsclqdcb_hsclcb numeric(18,4),
  v_xlxsclqdcb_id integer,
  v_xlxsclqdcb_timestamp timestamp,
  v_xlxsclqdcb_wsclcb numeric(18,4),
  v_xlxsclqdcb_xlbzid varchar(40),
  v_xlxsclqdcb_xlggid varchar(60),
  v_xlxsclqdcb_xlxhid varchar(40)
);

create table v_xlxsclqdwlhq (
  v_xlxsclqdwlhq_drhh numeric(18,4),
  v_xlxsclqdwlhq_hsbz varchar(100),
  v_xlxsclqdwlhq_id integer,
  v_xlxsclqdwlhq_jg numeric(18,4),
  v_xlxsclqdwlhq_jg01 numeric(18,4),
  v_xlxsclqdwlhq_jg02 numeric(18,4),
  v_xlxsclqdwlhq_jg03 numeric(18,4),
  v_xlxsclqdwlhq_jg04 numeric(18,4),
  v_xlxsclqdwlhq_jg05 numeric(18,4),
  v_xlxsclqdwlhq_jg06 numeric(18,4),
  v_xlxsclqdwlhq_jg07 numeric(18,4),
  v_xlxsclqdwlhq_jg08 numeric(18,4),
  v_xlxsclqdwlhq_jg09 numeric(18,4),
  v_xlxsclqdwlhq_jg10 numeric(18,4),
  v_xlxsclqdwlhq_jg11 numeric(18,4),
  v_xlxsclqdwlhq_jg12 numeric(18,4),
  v_xlxsclqdwlhq_jg13 numeric(18,4),
  v_xlxsclqdwlhq_jg14 numeric(18,4),
  v_xlxsclqdwlhq_jg15 numeric(18,4),
  v_xlxsclqdwlhq_jg16 numeric(18,4),
  v_xlxsclqdwlhq_jg17 numeric(18,4),
  v_xlxsclqdwlhq_jg18 numeric(18,4),
  v_xlxsclqdwlhq_jg19 numeric(18,4),
  v_xlxsclqdwlhq_jg20 numeric(18,4),
  v_xlxsclqdwlhq_jg21 numeric(18,4),
  v_xlxsclqdwlhq_jg22 numeric(18,4),
  v_xlxsclqdwlhq_jg23 numeric(18,4),
  v_xlxsclqdwlhq_jg24 numeric(18,4),
  v_xlxsclqdwlhq_jg25 numeric(18,4),
  v_xlxsclqdwlhq_jg26 numeric(18,4),
  v_xlxsclqdwlhq_jg27 numeric(18,4),
  v_xlxsclqdwlhq_jg28 numeric(18,4),
  v_xlxsclqdwlhq_jg29 numeric(18,4),
  v_xlxsclqdwlhq_jg30 numeric(18,4),
  v_xlxsclqdwlhq_jg31 numeric(18,4),
  v_xlxsclqdwlhq_jg32 numeric(18,4),
  v_xlxsclqdwlhq_jg33 numeric(18,4),
  v_xlxsclqdwlhq_jg34 numeric(18,4),
  v_xlxsclqdwlhq_jg35 numeric(18,4),
  v_xlxsclqdwlhq_jg36 numeric(18,4),
  v_xlxsclqdwlhq_jg37 numeric(18,4),
  v_xlxsclqdwlhq_jg38 numeric(18,4),
  v_xlxsclqdwlhq_jg39 numeric(18,4),
  v_xlxsclqdwlhq_jg40 numeric(18,4),
  v_xlxsclqdwlhq_jg41 numeric(18,4),
  v_xlxsclqdwlhq_jg42 numeric(18,4),
  v_xlxsclqdwlhq_jg43 numeric(18,4),
  v_xlxsclqdwlhq_jg44 numeric(18,4),
  v_xlxsclqdwlhq_jg45 numeric(18,4),
  v_xlxsclqdwlhq_jg46 numeric(18,4),
  v_xlxsclqdwlhq_jg47 numeric(18,4),
  v_xlxsclqdwlhq_jg48 numeric(18,4),
  v_xlxsclqdwlhq_jg49 numeric(18,4),
  v_xlxsclqdwlhq_jg50 numeric(18,4),
  v_xlxsclqdwlhq_jg51 numeric(18,4),
  v_xlxsclqdwlhq_jg52 numeric(18,4),
  v_xlxsclqdwlhq_jg53 numeric(18,4),
  v_xlxsclqdwlhq_jg54 numeric(18,4),
  v_xlxsclqdwlhq_jg55 numeric(18,4),
  v_xlxsclqdwlhq_jg56 numeric(18,4),
  v_xlxsclqdwlhq_jg57 numeric(18,4),
  v_xlxsclqdwlhq_jg58 numeric(18,4),
  v_xlxsclqdwlhq_jg59 numeric(18,4),
  v_xlxsclqdwlhq_jg60 numeric(18,4),
  v_xlxsclqdwlhq_jg61 numeric(18,4),
  v_xlxsclqdwlhq_jg62 numeric(18,4),
  v_xlxsclqdwlhq_jg63 numeric(18,4),
  v_xlxsclqdwlhq_jg64 numeric(18,4),
  v_xlxsclqdwlhq_jg65 numeric(18,4),
  v_xlxsclqdwlhq_jg66 numeric(18,4),
  v_xlxsclqdwlhq_jg67 numeric(18,4),
  v_xlxsclqdwlhq_jg68 numeric(18,4),
  v_xlxsclqdwlhq_jg69 numeric(18,4),
  v_xlxsclqdwlhq_jg70 numeric(18,4),
  v_xlxsclqdwlhq_jg71 numeric(18,4),
  v_xlxsclqdwlhq_jg72 numeric(18,4),
  v_xlxsclqdwlhq_jg73 numeric(18,4),
  v_xlxsclqdwlhq_jg74 numeric(18,4),
  v_xlxsclqdwlhq_jg75 numeric(18,4),
  v_xlxsclqdwlhq_jg76 numeric(18,4),
  v_xlxsclqdwlhq_jg77 numeric(18,4),
  v_xlxsclqdwlhq_jg78 numeric(18,4),
  v_xlxsclqdwlhq_jg79 numeric(18,4),
  v_xlxsclqdwlhq_jg80 numeric(18,4),
  v_xlxsclqdwlhq_jgczbbbid varchar(10),
  v_xlxsclqdwlhq_jgczbid varchar(10),
  v_xlxsclqdwlhq_jgczbxh integer,
  v_xlxsclqdwlhq_timestamp timestamp
);

create table v_xsbjjsjgb (
  v_xsbjjsjgb_bjdhqclcb numeric(18,4) default 0,
  v_xsbjjsjgb_bjdid varchar(40),
  v_xsbjjsjgb_bjdxh integer,
  v_xsbjjsjgb_clcb numeric(18,4) default 0,
  v_xsbjjsjgb_clcbc numeric(18,4) default 0,
  v_xsbjjsjgb_clcbysjdz numeric(18,4) default 0,
  v_xsbjjsjgb_clqdjldw varchar(100),
  v_xsbjjsjgb_clzl numeric(18,4),
  v_xsbjjsjgb_dydjid varchar(40),
  v_xsbjjsjgb_id integer,
  v_xsbjjsjgb_jgbbj numeric(18,4) default 0,
  v_xsbjjsjgb_jgbjj numeric(18,4) default 0,
  v_xsbjjsjgb_jgbjldw varchar(100),
  v_xsbjjsjgb_jgbmxcpbz varchar(100),
  v_xsbjjsjgb_jgbysjdz numeric(18,4) default 0,
  v_xsbjjsjgb_jgfbz varchar(100),
  v_xsbjjsjgb_ljjdz numeric(18,4),
  v_xsbjjsjgb_qddydjid varchar(100),
  v_xsbjjsjgb_qdxlbzid varchar(100),
  v_xsbjjsjgb_qdxlggid varchar(100),
  v_xsbjjsjgb_qdxlxhid varchar(100),
  v_xsbjjsjgb_syjgbid varchar(100),
  v_xsbjjsjgb_syjgbxh integer,
  v_xsbjjsjgb_timestamp timestamp,
  v_xsbjjsjgb_wgcpbz varchar(100),
  v_xsbjjsjgb_xlbzid varchar(40),
  v_xsbjjsjgb_xlggid varchar(60),
  v_xsbjjsjgb_xlxhid varchar(40),
  v_xsbjjsjgb_xlxsclqd varchar(100)
);

-- Salesmen under the name some pages read them by.
create view n_xsy as select * from xsy;

-- An empty table some pages select from to get an empty result.
create table system (system_id integer);

-- Quote review records (XLBJD_BDOBill.InsBJPS / DispatchtoZZZZ): one per completed quote.
create table xlxsbjps (
  xlxsbjps_bjpsid varchar(40) primary key,
  xlxsbjps_bjdid varchar(40),
  xlxsbjps_umid varchar(20),
  xlxsbjps_wfid varchar(10),
  xlxsbjps_wfinst numeric(18,0),
  xlxsbjps_actname varchar(100),
  xlxsbjps_wpid varchar(4),
  xlxsbjps_psr varchar(30),
  xlxsbjps_psrid varchar(10),
  xlxsbjps_pssj timestamp,
  xlxsbjps_whr varchar(30),
  xlxsbjps_whrid varchar(10),
  xlxsbjps_whsj timestamp
);

-- Cable price-check deals (OuterCableMaster, listed by WXXLCJDList) and their lines (OuterCableDetail).
create table wxxlcjd (
  wxxlcjd_cjbh varchar(20) primary key,
  wxxlcjd_cjrq timestamp,
  wxxlcjd_gh varchar(10),
  wxxlcjd_cjhy varchar(100),
  wxxlcjd_zt varchar(1),
  wxxlcjd_drbz varchar(1),
  wxxlcjd_whr varchar(30),
  wxxlcjd_whrid varchar(10),
  wxxlcjd_whsj timestamp
);

create table wxxlcjdmx (
  wxxlcjdmx_cjbh varchar(20),
  wxxlcjdmx_xh integer,
  wxxlcjdmx_xlxhid varchar(40),
  wxxlcjdmx_xlggid varchar(60),
  wxxlcjdmx_dydjid varchar(40),
  wxxlcjdmx_sl numeric(18,4),
  wxxlcjdmx_dj numeric(18,4),
  primary key (wxxlcjdmx_cjbh, wxxlcjdmx_xh)
);

-- Records of the pages other modules open (OpenedPageTests): freight weight bands, which the
-- freight rule of a region prices one by one.
delete from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh in ('T1', 'T2');
delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid in ('110000', '310000');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('110000', '310000');
insert into xlxsbjyfjzqj (xlxsbjyfjzqj_yfjzqh, xlxsbjyfjzqj_yfjzqjmc, xlxsbjyfjzqj_yfjzxx, xlxsbjyfjzqj_yfjzsx, xlxsbjyfjzqj_yfjsgs) values
  ('T1', '0-5吨', 0, 5, '运价*运重'), ('T2', '5吨以上', 5, 0, '运价*运重');

-- Region 530000 priced by rate and weight (method 1) at 100/80 a ton with a lower limit of 650, and
-- quote OPBJD00002 (2 t) to it, whose freight dialog (BJYF_YJYZTJInfo) opens the region's rates.
delete from xzqh where xzqh_xzqhid = '530000';
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values ('530000', '86', '云南省', '', '', '滇');
delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '530000';
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '530000';
insert into xlxsbjdqyfzb (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs, xlxsbjdqyfzb_dqyfxx) values ('530000', '1', 650);
insert into xlxsbjdqyfb (xlxsbjdqyfb_xzqhid, xlxsbjdqyfb_yfjzqh, xlxsbjdqyfb_yfdj) values ('530000', 'T1', 100), ('530000', 'T2', 80);
delete from xlxsbjd where xlxsbjd_bjdid = 'OPBJD00002';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_xzqhid, xlxsbjd_zzl, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('OPBJD00002', 'SA01', '2026-12-13', '530000', 2000, '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
-- Region 540000 alike, with quote OPBJD00003 (6 t).
delete from xzqh where xzqh_xzqhid = '540000';
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values ('540000', '86', '西藏自治区', '', '', '藏');
delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '540000';
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '540000';
insert into xlxsbjdqyfzb (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs, xlxsbjdqyfzb_dqyfxx) values ('540000', '1', 650);
insert into xlxsbjdqyfb (xlxsbjdqyfb_xzqhid, xlxsbjdqyfb_yfjzqh, xlxsbjdqyfb_yfdj) values ('540000', 'T1', 100), ('540000', 'T2', 80);
delete from xlxsbjd where xlxsbjd_bjdid = 'OPBJD00003';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_xzqhid, xlxsbjd_zzl, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('OPBJD00003', 'SA01', '2026-12-13', '540000', 6000, '系统管理员', 'ADMIN', '2026-12-13 13:00:00');


-- Region 650000 priced by distance and piece (method 4), which the freight list shows before any
-- piece band is set.
delete from xzqh where xzqh_xzqhid = '650000';
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values ('650000', '86', '新疆维吾尔自治区', '', '', '新');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '650000';
insert into xlxsbjdqyfzb (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs, xlxsbjdqyfzb_ysjl) values ('650000', '4', 120);

-- A quote of two lines (one bought in) whose price difference to the table price XLBJD_BJLRList lists.
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'OPBJD00001';
delete from xlxsbjd where xlxsbjd_bjdid = 'OPBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('OPBJD00001', 'SA01', '2026-12-13', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_bjcp, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_cpbj, xlxsbjdmx_bjje, xlxsbjdmx_jgbbj, xlxsbjdmx_clcb, xlxsbjdmx_bjdhqclcb, xlxsbjdmx_wgcpbz) values
  ('OPBJD00001', 1, 1, 'YJV 3×95', 'YJV', '3×95', 'Km', 2, 110, 220, 100, 80, 80, 'N'),
  ('OPBJD00001', 2, 2, 'VV 4×25', 'VV', '4×25', 'Km', 1, 45, 45, 50, 40, 40, 'Y');

-- The alert colour of standard GB, which the standard colour card saves.
delete from xlxsbjbztxs where xlxsbjbztxs_xlbzid = 'GB';

-- An outside quote of no quote with one line, for the sales contract OPHT0001 its lines go to,
-- and two outside-model replacements (型号替换).
delete from xshtbdxl where xshtbdxl_htbh = 'OPHT0001';
delete from ht where ht_htbh = 'OPHT0001';
delete from xlwbbjdmx where xlwbbjdmx_wbbjdid = 'OPWB1';
delete from xlwbbjdml where xlwbbjdml_wbbjdid = 'OPWB1';
insert into ht (ht_htbh, ht_mc, ht_htbg) values ('OPHT0001', '测试销售合同', 'N');
insert into xlwbbjdml (xlwbbjdml_bjdid, xlwbbjdml_wbbjdid, xlwbbjdml_wbbjdmc, xlwbbjdml_sjly) values (' ', 'OPWB1', '测试外部报价单', 'XSHT');
insert into xlwbbjdmx (xlwbbjdmx_bjdid, xlwbbjdmx_wbbjdid, xlwbbjdmx_drhh, xlwbbjdmx_xlxhid, xlwbbjdmx_xlggid, xlwbbjdmx_dydjid, xlwbbjdmx_xlbzid, xlwbbjdmx_jldw, xlwbbjdmx_bjsl, xlwbbjdmx_cpbj) values
  (' ', 'OPWB1', 1, 'YJV', '3×95', '0.6/1kV', 'GB', 'Km', 2, 100.5);
delete from xlwbbjdxhdzb where xlwbbjdxhdzb_wbxlxhid in ('OP-WB1', 'OP-WB2');
insert into xlwbbjdxhdzb (xlwbbjdxhdzb_wbxlxhid, xlwbbjdxhdzb_xlxhid) values ('OP-WB1', 'YJV'), ('OP-WB2', 'VV');

-- A picture import of quote OPBJD00001: its content of one row under four columns.
delete from xlwbbjdmx where xlwbbjdmx_wbbjdid = 'OPWB2';
delete from xlwbbjdnr where xlwbbjdnr_wbbjdid = 'OPWB2';
delete from xlwbbjdlm where xlwbbjdlm_wbbjdid = 'OPWB2';
delete from xlwbbjdml where xlwbbjdml_wbbjdid = 'OPWB2';
insert into xlwbbjdml (xlwbbjdml_bjdid, xlwbbjdml_wbbjdid, xlwbbjdml_wbbjdmc, xlwbbjdml_picname, xlwbbjdml_sjly, xlwbbjdml_nrhhs, xlwbbjdml_nrhhz) values ('OPBJD00001', 'OPWB2', '图片导入', 'quote.png', 'BJCP', '1', '1');
insert into xlwbbjdlm (xlwbbjdlm_bjdid, xlwbbjdlm_wbbjdid, xlwbbjdlm_lmbh, xlwbbjdlm_lmmc, xlwbbjdlm_zdlmlx) values
  ('OPBJD00001', 'OPWB2', '01', '型号', '8'), ('OPBJD00001', 'OPWB2', '02', '规格', '9'),
  ('OPBJD00001', 'OPWB2', '03', '数量', '5'), ('OPBJD00001', 'OPWB2', '04', '单价', '6');
insert into xlwbbjdnr (xlwbbjdnr_bjdid, xlwbbjdnr_wbbjdid, xlwbbjdnr_drhh, xlwbbjdnr_lmnr01, xlwbbjdnr_lmnr02, xlwbbjdnr_lmnr03, xlwbbjdnr_lmnr04) values
  ('OPBJD00001', 'OPWB2', 1, 'YJV', '3×95', '2', '88.8');

-- Test records of PageWiringJobTests (ids and codes PW*): two models of the markup expansion import,
-- a quote with two lines whose model PW-YJV belongs to catalogue PW (the catalogue rule list of the
-- quote shows its row links), a packaging row of the first line (its print) and one range of the
-- model-voltage rule table PW700001 (the batch range entry adds beside it).
delete from xlxhb where xlxhb_xlxhid in ('PW-YJV', 'PW-YJV22');
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('PW-YJV', '测试扩充前型号', 'N'), ('PW-YJV22', '测试扩充后型号', 'N');
delete from xlxscpml where xlxscpml_cpmlid = 'PW';
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmlmc, xlxscpml_tybz, xlxscpml_xsxh) values ('PW', '测试接线目录', 'N', 97);
delete from xlxsbjxhml where xlxsbjxhml_xlxhid = 'PW-YJV';
insert into xlxsbjxhml (xlxsbjxhml_xlxhid, xlxsbjxhml_dydjid, xlxsbjxhml_cpmlid) values ('PW-YJV', ' ', 'PW');
delete from xlxsbjd where xlxsbjd_bjdid = 'PWBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('PWBJD00001', '2026-12-14', ' ', ' ', '系统管理员', 'ADMIN', '2026-12-14 02:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'PWBJD00001';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl) values
  ('PWBJD00001', 1, 1, 'PW-YJV', '3×120', 'GB', '0.6/1kV', 'Km', 2), ('PWBJD00001', 2, 2, 'PW-YJV22', '4×25', 'GB', '0.6/1kV', 'Km', 5);
delete from xlxsclqd where xlxsclqd_xlxhid = 'PW-YJV';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh) values ('PW-YJV', '3×120', 'GB', '0.6/1kV', 'PWCZ', '01', 1, 1);
delete from xlxhjgczbnr where xlxhjgczbnr_jgczbid = 'PWCZ';
insert into xlxhjgczbnr (xlxhjgczbnr_jgczbid, xlxhjgczbnr_jgczbbbid, xlxhjgczbnr_jgczbxh, xlxhjgczbnr_drhh, xlxhjgczbnr_bzfs, xlxhjgczbnr_dc) values ('PWCZ', '01', 1, 1, '测试木盘', '500');
delete from xlxsbjdyzz7 where xlxsbjdyzz7_jgbid = 'PW700001';
insert into xlxsbjdyzz7 (xlxsbjdyzz7_jgbid, xlxsbjdyzz7_xlxhid, xlxsbjdyzz7_dydjid, xlxsbjdyzz7_xxjgid, xlxsbjdyzz7_zxjmxx, xlxsbjdyzz7_zxjmsx, xlxsbjdyzz7_yzid, xlxsbjdyzz7_yzz) values ('PW700001', 'PW-YJV22', ' ', ' ', 0, 0, 'BJ18', 1);
-- Quote PWBJD00002 (category PW01, a page of 200 lines) with three lines, which its card filters in the search state;
-- PWBJD00003 and PWBJD00004, earlier quotes of its customer and project sharing one line each, which its compare
-- query lists by date.
delete from xlxsbjfl where xlxsbjfl_bjflid = 'PW01';
insert into xlxsbjfl (xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_tybz, xlxsbjfl_xsxh, xlxsbjfl_cpbjmrxsws, xlxsbjfl_myhssx) values ('PW01', '接线测试报价', 'N', 98, 2, '200');
delete from xlxsbjd where xlxsbjd_bjdid in ('PWBJD00002', 'PWBJD00003', 'PWBJD00004');
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_xmmc, xlxsbjd_sydwid, xlxsbjd_jzbjhs, xlxsbjd_fzbz, xlxsbjd_fjs, xlxsbjd_lrl, xlxsbjd_zje, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values
  ('PWBJD00002', 'PW01', '2026-12-15', '接线比对客户', '接线比对项目', '01', 'Y', 'N', 0, 0, 0, '系统管理员', 'ADMIN', '2026-12-15 09:00:00'),
  ('PWBJD00003', 'PW01', '2026-11-20', '接线比对客户', '接线比对项目', '01', 'Y', 'N', 0, 0, 0, '系统管理员', 'ADMIN', '2026-11-20 09:00:00'),
  ('PWBJD00004', 'PW01', '2026-09-03', '接线比对客户', '接线比对项目', '01', 'Y', 'N', 0, 0, 0, '系统管理员', 'ADMIN', '2026-09-03 09:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid in ('PWBJD00002', 'PWBJD00003', 'PWBJD00004');
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_xlysid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl) values
  ('PWBJD00002', 1, 1, 'PW-YJV', '3×95', 'GB', '0.6/1kV', ' ', '米', 120), ('PWBJD00002', 2, 2, 'PW-VV', '4×25', 'GB', '0.6/1kV', ' ', '米', 80),
  ('PWBJD00002', 3, 3, 'PW-YJV22', '3×70', 'GB', '8.7/15kV', ' ', '米', 60),
  ('PWBJD00003', 1, 1, 'PW-YJV', '3×95', 'GB', '0.6/1kV', ' ', '米', 100), ('PWBJD00004', 1, 1, 'PW-VV', '4×25', 'GB', '0.6/1kV', ' ', '米', 50);
-- A line of 10 at a table price of 50, whose list-price rate the compare dialog (XLBJD_BDBJInfo) sets.
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'PWBJD00005';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_jgbbj) values
  ('PWBJD00005', 1, 1, 'PW-YJV', '3×95', 'GB', '0.6/1kV', '米', 10, 50);
-- The structure table dialog of the material usage list (CLYL_JGCZBInfo): size tables PWJG01..PWJG03 of kind A
-- and quote PWBJD00012's two material lines awaiting ADMIN with none.
delete from xljgczbml where xljgczbml_jgczbid in ('PWJG01', 'PWJG02', 'PWJG03');
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx) values
  ('PWJG01', '1', '测试筛选尺重表一', 'A'), ('PWJG02', '1', '测试筛选尺重表二', 'A'), ('PWJG03', '1', '测试筛选另一尺重表', 'A');
delete from xlxsclqd where xlxsclqd_xlxhid = 'PW-CLYL';
insert into xlxsclqd (xlxsclqd_bjdid, xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wfid, xlxsclqd_wpid, xlxsclqd_wfinst, xlxsclqd_wfawaiter, xlxsclqd_wfhandler) values
  ('PWBJD00012', 'PW-CLYL', '3×70', 'GB', '0.6/1kV', 'XLXSBJCLYL', '0030', 0, ',ADMIN,', ',ADMIN,'),
  ('PWBJD00012', 'PW-CLYL', '3×50', 'GB', '0.6/1kV', 'XLXSBJCLYL', '0030', 0, ',ADMIN,', ',ADMIN,');
-- The import query of a price table (XLJGB_PLDRQuery): factories PW01 and PW02, each the factory of one process
-- class, whose size tables PWJG04 and PWJG05 each have an approved material list.
delete from xljgczbml where xljgczbml_jgczbid in ('PWJG04', 'PWJG05');
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_gyflbm) values
  ('PWJG04', '1', '测试一厂尺重表', 'B', 'PWGY1'), ('PWJG05', '1', '测试二厂尺重表', 'B', 'PWGY2');
delete from xlxsclqd where xlxsclqd_xlxhid in ('PW-KVV', 'PW-VV');
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wpid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh) values
  ('PW-KVV', '4×2.5', 'GB', '0.6/1kV', 'ZZZZ', 'PWJG04', '1', 1, 1), ('PW-VV', '4×35', 'GB', '0.6/1kV', 'ZZZZ', 'PWJG05', '1', 1, 1);
delete from gc where gc_gcid in ('PW01', 'PW02');
insert into gc (gc_gcid, gc_gcmc, gc_tybz) values ('PW01', '测试一厂', 'N'), ('PW02', '测试二厂', 'N');
delete from xlgyfl where xlgyfl_gyflbm in ('PWGY1', 'PWGY2');
insert into xlgyfl (xlgyfl_gyflbm, xlgyfl_gyflmc, xlgyfl_gclist) values ('PWGY1', '测试一厂工艺', 'PW01'), ('PWGY2', '测试二厂工艺', 'PW02');

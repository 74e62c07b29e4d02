-- Test records of StructureWeightListJobTests (ids SW*): a model and a size-weight table the list imports into.
delete from xlxhb where xlxhb_xlxhid = 'SW-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('SW-YJV', '测试尺重表型号', 'N');
delete from xljgczbml where xljgczbml_jgczbid = 'SWJG01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_xlbzbn, xljgczbml_dydjbn, xljgczbml_xlxhbn, xljgczbml_czbjldw, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj)
  values ('SWJG01', '1.0', '测试列表尺重表', 'Y', 'Y', 'Y', '1', '系统管理员', 'ADMIN', '2026-12-14 02:00:00');
-- Tables the list's query form picks by its conditions (SWJG02 holds them all, SWJG03 none) and a
-- table the list deletes (SWJG04), each with the rows an import gives it; SWJG02 has a material usage
-- record made from it and sits in the catalogue the import files its tables under (ZZ).
delete from xlxhb where xlxhb_xlxhid = 'SW-KVV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('SW-KVV', '测试尺重表控制电缆', 'N');
delete from xlbz where xlbz_xlbzid = 'SWBZ';
insert into xlbz (xlbz_xlbzid, xlbz_xlbzlxmc, xlbz_px) values ('SWBZ', '测试尺重表标准', '9');
delete from xlxsbjcl where xlxsbjcl_bjclid in ('SWCU', 'SWAL');
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_tybz) values ('SWCU', '测试尺重铜', 'N'), ('SWAL', '测试尺重铝', 'N');
delete from xljgczbml where xljgczbml_jgczbid in ('SWJG02', 'SWJG03', 'SWJG04');
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_cpmlid, xljgczbml_czbjldw, xljgczbml_xlggdw) values
  ('SWJG02', '1.0', '测试查询尺重表', 'B', 'ZZ', '1', 'mm2'), ('SWJG03', '1.0', '测试查询另一尺重表', 'B', 'ZZ', '1', 'mm2'),
  ('SWJG04', '1.0', '测试删除尺重表', 'B', 'ZZ', '1', 'mm2');
delete from xlxhjgczbml where xlxhjgczbml_jgczbid in ('SWJG02', 'SWJG03', 'SWJG04');
insert into xlxhjgczbml (xlxhjgczbml_jgczbid, xlxhjgczbml_jgczbxh, xlxhjgczbml_xlxhid, xlxhjgczbml_dydjid, xlxhjgczbml_xlbzid) values
  ('SWJG02', 1, 'SW-YJV', '0.6/1kV', 'SWBZ'), ('SWJG03', 1, 'SW-KVV', '0.6/1kV', 'GB'), ('SWJG04', 1, 'SW-KVV', '0.6/1kV', 'GB');
delete from xlxhjgczbnr where xlxhjgczbnr_jgczbid in ('SWJG02', 'SWJG03', 'SWJG04');
insert into xlxhjgczbnr (xlxhjgczbnr_jgczbid, xlxhjgczbnr_jgczbbbid, xlxhjgczbnr_jgczbxh, xlxhjgczbnr_drhh, xlxhjgczbnr_xlggid, xlxhjgczbnr_clflag) values
  ('SWJG02', '1.0', 1, 1, '3×95', '未处理'), ('SWJG03', '1.0', 1, 1, '4×2.5', '未处理'), ('SWJG04', '1.0', 1, 1, '4×2.5', '未处理');
delete from xljgczbnr where xljgczbnr_jgczbid in ('SWJG02', 'SWJG03', 'SWJG04');
insert into xljgczbnr (xljgczbnr_jgczbid, xljgczbnr_jgczbbbid, xljgczbnr_drhh, xljgczbnr_lmnr01, xljgczbnr_lmnr02, xljgczbnr_lmnr03, xljgczbnr_lmnr04, xljgczbnr_lmnr05) values
  ('SWJG02', '1.0', 1, 'SW-YJV', '3×95', 'SWBZ', '0.6/1kV', '950'), ('SWJG03', '1.0', 1, 'SW-KVV', '4×2.5', 'GB', '0.6/1kV', '100'),
  ('SWJG04', '1.0', 1, 'SW-KVV', '4×2.5', 'GB', '0.6/1kV', '100');
delete from xljgczblm where xljgczblm_jgczbid in ('SWJG02', 'SWJG03', 'SWJG04');
insert into xljgczblm (xljgczblm_jgczbid, xljgczblm_jgczbbbid, xljgczblm_czblmbh, xljgczblm_czblmmc, xljgczblm_clqdl, xljgczblm_bjclid, xljgczblm_hlmlx, xljgczblm_zdlmlx) values
  ('SWJG02', '1.0', '05', '测试尺重铜', '第01列', 'SWCU', 'Z', '4'), ('SWJG03', '1.0', '05', '测试尺重铝', '第01列', 'SWAL', 'Z', '4'),
  ('SWJG04', '1.0', '05', '测试尺重铝', '第01列', 'SWAL', 'Z', '4');
delete from xlxsclqd where xlxsclqd_xlxhid = 'SW-YJV';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh) values
  ('SW-YJV', '3×95', 'SWBZ', '0.6/1kV', 'SWJG02', '1.0', 1, 1);

-- Test records of StructureWeightListJobTests (ids SW*): a model and a size-weight table the list imports into.
delete from xlxhb where xlxhb_xlxhid = 'SW-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('SW-YJV', '测试尺重表型号', 'N');
delete from xljgczbml where xljgczbml_jgczbid = 'SWJG01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_xlbzbn, xljgczbml_dydjbn, xljgczbml_xlxhbn, xljgczbml_czbjldw, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj)
  values ('SWJG01', '1.0', '测试列表尺重表', 'Y', 'Y', 'Y', '1', '系统管理员', 'ADMIN', '2026-12-14 02:00:00');

-- Test records of ExcelImportJobTests (ids and codes EX*): a model the factor imports name, and a
-- quote the outside-quotation imports (按线缆物料导入) go to.
delete from xlxhb where xlxhb_xlxhid = 'EX-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('EX-YJV', '测试导入型号', 'N');
delete from xlxsbjd where xlxsbjd_bjdid = 'EXBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('EXBJD00001', '2026-12-14', ' ', ' ', '系统管理员', 'ADMIN', '2026-12-14 02:00:00');
delete from xljgczbml where xljgczbml_jgczbid = 'EXCZ01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_xlbzbn, xljgczbml_dydjbn, xljgczbml_xlxhbn, xljgczbml_czbjldw, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj)
  values ('EXCZ01', '1.0', '测试导入尺重表', 'Y', 'Y', 'Y', '1', '系统管理员', 'ADMIN', '2026-12-14 02:00:00');

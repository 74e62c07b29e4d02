-- Test records of OutsideQuoteImportJobTests (ids and codes OQ*): a quote of its own price table, and
-- an outside quote of it with two lines (3×50 is no spec the spec list knows).
delete from xlxsbjfl where xlxsbjfl_bjflid = 'OQ01';
insert into xlxsbjfl (xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_tybz, xlxsbjfl_xsxh, xlxsbjfl_myhssx, xlxsbjfl_cpbjmrxsws, xlxsbjfl_jgbtjyss, xlxsbjfl_jgbids)
  values ('OQ01', '外部报价导入报价', 'N', 90, '200', 2, '1', 'OQ260001');
delete from xlxsjgb where xlxsjgb_jgbid = 'OQ260001';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_yxqs, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxpxfs, xlxsjgb_wsjgjsly, xlxsjgb_zzsl, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj)
  values ('OQ260001', '外部报价导入价格表', 'JGB', '2026-01-01', '1', 'J', 'A', 'R', 'A', '1', 0, '系统管理员', 'ADMIN', '2026-12-14 10:00:00');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'OQ260001';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_syxh, xlxsjgbmx_hsbj, xlxsjgbmx_hsbjm, xlxsjgbmx_wsbj, xlxsjgbmx_wsbjm)
  values ('OQ260001', 1, 'OQ-YJV', '3×70', 'GB', '0.6/1kV', '米', 0, 60, 60, 60, 60),
         ('OQ260001', 2, 'OQ-YJV', '3×50', 'GB', '0.6/1kV', '米', 0, 45, 45, 45, 45);
delete from xlxhb where xlxhb_xlxhid = 'OQ-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('OQ-YJV', '外部报价导入型号', 'N');
delete from xlxsbjd where xlxsbjd_bjdid = 'OQBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_jgbid, xlxsbjd_clhqjgbid, xlxsbjd_kh, xlxsbjd_sydwid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj)
  values ('OQBJD00001', 'OQ01', '2026-12-14', 'OQ260001', 'OQ260001', '外部报价导入客户', '01', '系统管理员', 'ADMIN', '2026-12-14 10:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'OQBJD00001';
delete from xlwbbjdmx where xlwbbjdmx_wbbjdid = 'OQWB01';
delete from xlwbbjdml where xlwbbjdml_wbbjdid = 'OQWB01';
insert into xlwbbjdml (xlwbbjdml_bjdid, xlwbbjdml_wbbjdid, xlwbbjdml_wbbjdmc, xlwbbjdml_sjly) values ('OQBJD00001', 'OQWB01', '外部报价导入', 'BJCP');
insert into xlwbbjdmx (xlwbbjdmx_bjdid, xlwbbjdmx_wbbjdid, xlwbbjdmx_drhh, xlwbbjdmx_bjcp, xlwbbjdmx_xlxhid, xlwbbjdmx_xlggid, xlwbbjdmx_xlbzid, xlwbbjdmx_dydjid, xlwbbjdmx_jldw, xlwbbjdmx_bjsl, xlwbbjdmx_cpbj)
  values ('OQBJD00001', 'OQWB01', 1, 'OQ-YJV 3×70', 'OQ-YJV', '3×70', 'GB', '0.6/1kV', '米', 100, 0),
         ('OQBJD00001', 'OQWB01', 2, 'OQ-YJV 3×50', 'OQ-YJV', '3×50', 'GB', '0.6/1kV', '米', 200, 50);

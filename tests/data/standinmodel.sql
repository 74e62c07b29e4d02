-- Test records of StandInModelJobTests (codes SM*): a model the range dialogs of the rule 4 and rule 7
-- tables (40000001 of tests/data/tzyzjj.sql, 70000001 of tests/data/tzyzbj.sql) enter ranges for, and a
-- quote with one line a usage request is made from.
delete from xlxhb where xlxhb_xlxhid = 'SM-VV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_tybz) values ('SM-VV', '测试聚氯乙烯电缆', 'N');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SMBJD00001';
delete from xlxsbjd where xlxsbjd_bjdid = 'SMBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('SMBJD00001', 'SA01', '2026-12-14', 'K0000001', '110000', '系统管理员', 'ADMIN', '2026-12-14 06:00:00');
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_jgbbj) values
  ('SMBJD00001', 1, 1, 'SM-VV', '4×50', 'GB', '0.6/1kV', 'Km', 3, 0);

-- Test rows for ListToolbarJobTests' deletes in the quote factor lists (price tables of
-- tests/data/tzyzbj.sql): two rows of rule G (G0000001) alike but for their core structure (LD1,
-- LD2), and for rules 7 (70000001) and E (E0000001) a row each of two models of voltage LDKV, LD-A
-- in product category L1 and LD-B in L2.
delete from xlxscpml where xlxscpml_cpmlid in ('L1', 'L2');
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmlmc, xlxscpml_tybz, xlxscpml_xsxh) values ('L1', '删除测试目录甲', 'N', 96), ('L2', '删除测试目录乙', 'N', 96);
delete from xlxsbjtjxhml where xlxsbjtjxhml_dydjid = 'LDKV';
insert into xlxsbjtjxhml (xlxsbjtjxhml_cpmlid, xlxsbjtjxhml_dydjid, xlxsbjtjxhml_xlxhid) values ('L1', 'LDKV', 'LD-A'), ('L2', 'LDKV', 'LD-B');
delete from xlxsbjdyzzg where xlxsbjdyzzg_jgbid = 'G0000001' and xlxsbjdyzzg_xxjgid in ('LD1', 'LD2');
insert into xlxsbjdyzzg (xlxsbjdyzzg_bjslsx, xlxsbjdyzzg_bjslxx, xlxsbjdyzzg_dtclid, xlxsbjdyzzg_dydjid, xlxsbjdyzzg_jgbid, xlxsbjdyzzg_whr, xlxsbjdyzzg_whrid, xlxsbjdyzzg_whsj, xlxsbjdyzzg_xxjgid, xlxsbjdyzzg_yzid, xlxsbjdyzzg_yzz, xlxsbjdyzzg_zxjmsx, xlxsbjdyzzg_zxjmxx) values
  (899999.0, 800000.0, 'TCU', '8.7/15kV', 'G0000001', '系统管理员', 'ADMIN', '2026-12-13T13:41:19', 'LD1', 'BJ17', 5.0, 899.0, 800.0),
  (899999.0, 800000.0, 'TCU', '8.7/15kV', 'G0000001', '系统管理员', 'ADMIN', '2026-12-13T13:41:19', 'LD2', 'BJ17', 6.0, 899.0, 800.0);
delete from xlxsbjdyzz7 where xlxsbjdyzz7_jgbid = '70000001' and xlxsbjdyzz7_dydjid = 'LDKV';
insert into xlxsbjdyzz7 (xlxsbjdyzz7_dydjid, xlxsbjdyzz7_jgbid, xlxsbjdyzz7_whr, xlxsbjdyzz7_whrid, xlxsbjdyzz7_whsj, xlxsbjdyzz7_xlxhid, xlxsbjdyzz7_xxjgid, xlxsbjdyzz7_yzid, xlxsbjdyzz7_yzz, xlxsbjdyzz7_zxjmsx, xlxsbjdyzz7_zxjmxx) values
  ('LDKV', '70000001', '系统管理员', 'ADMIN', '2026-12-13T13:50:21', 'LD-A', '3', 'BJ08', 5.0, 899.0, 800.0),
  ('LDKV', '70000001', '系统管理员', 'ADMIN', '2026-12-13T13:50:21', 'LD-B', '3', 'BJ08', 5.0, 899.0, 800.0);
delete from xlxsbjdyzze where xlxsbjdyzze_jgbid = 'E0000001' and xlxsbjdyzze_dydjid = 'LDKV';
insert into xlxsbjdyzze (xlxsbjdyzze_bjslsx, xlxsbjdyzze_bjslxx, xlxsbjdyzze_dydjid, xlxsbjdyzze_jgbid, xlxsbjdyzze_whr, xlxsbjdyzze_whrid, xlxsbjdyzze_whsj, xlxsbjdyzze_xlxhid, xlxsbjdyzze_yzid, xlxsbjdyzze_yzz, xlxsbjdyzze_zxjmsx, xlxsbjdyzze_zxjmxx) values
  (899999.0, 800000.0, 'LDKV', 'E0000001', '系统管理员', 'ADMIN', '2026-12-13T13:50:21', 'LD-A', 'BJ15', 5.0, 899.0, 800.0),
  (899999.0, 800000.0, 'LDKV', 'E0000001', '系统管理员', 'ADMIN', '2026-12-13T13:50:21', 'LD-B', 'BJ15', 5.0, 899.0, 800.0);

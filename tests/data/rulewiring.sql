-- Records of RuleWiringJobTests: the per-ton weight surcharge rows (XLXSJGBYZZ8, table 80000001, factor JZ02) that
-- 同步数据 of TZYZJJ8List copies into the quotation factor table of kind A (A0000001, BJ11); models prefixed RW.
delete from xlxsjgbyzz8 where xlxsjgbyzz8_xlxhid like 'RW%';
insert into xlxsjgbyzz8 (xlxsjgbyzz8_jgbid, xlxsjgbyzz8_yzid, xlxsjgbyzz8_xlxhid, xlxsjgbyzz8_xlggid, xlxsjgbyzz8_xlbzid, xlxsjgbyzz8_dydjid, xlxsjgbyzz8_yzz)
values ('80000001', 'JZ02', 'RW-YJV', '3×70', 'GB', '0.6/1kV', 320), ('80000001', 'JZ02', 'RW-YJV', '3×50', 'GB', '0.6/1kV', 260);

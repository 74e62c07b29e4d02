-- Records of RuleWiringJobTests: the per-ton weight surcharge rows (XLXSJGBYZZ8, table 80000001, factor JZ02) that
-- 同步数据 of TZYZJJ8List copies into the quotation factor table of kind A (A0000001, BJ11); models prefixed RW.
delete from xlxsjgbyzz8 where xlxsjgbyzz8_xlxhid like 'RW%';
insert into xlxsjgbyzz8 (xlxsjgbyzz8_jgbid, xlxsjgbyzz8_yzid, xlxsjgbyzz8_xlxhid, xlxsjgbyzz8_xlggid, xlxsjgbyzz8_xlbzid, xlxsjgbyzz8_dydjid, xlxsjgbyzz8_yzz)
values ('80000001', 'JZ02', 'RW-YJV', '3×70', 'GB', '0.6/1kV', 320), ('80000001', 'JZ02', 'RW-YJV', '3×50', 'GB', '0.6/1kV', 260);
-- Usage request RWSQ01 (XLXSBJYLZDMX): a line of RW-YJV 3×70 at 8.7/15kV, whose 同步因子值 takes the value of its model
-- and spec (320 at 0.6/1kV) for factor RW08 of the table.
delete from xlxstzyz where xlxstzyz_mxbh = 'JZJ' and xlxstzyz_yzid = 'RW08';
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_jgbid, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid)
values ('JZJ', 'RW08', 'RW08', '试用每吨加价', 'JJ', 98, '8', '80000001', ' ', 0, 0, 0, '0');
insert into xlxsjgbyzz8 (xlxsjgbyzz8_jgbid, xlxsjgbyzz8_yzid, xlxsjgbyzz8_xlxhid, xlxsjgbyzz8_xlggid, xlxsjgbyzz8_xlbzid, xlxsjgbyzz8_dydjid, xlxsjgbyzz8_yzz)
values ('80000001', 'RW08', 'RW-YJV', '3×70', 'GB', '0.6/1kV', 320);
delete from xlxsbjylzdmx where xlxsbjylzdmx_sqdh = 'RWSQ01';
insert into xlxsbjylzdmx (xlxsbjylzdmx_sqdh, xlxsbjylzdmx_xh, xlxsbjylzdmx_xlxhid, xlxsbjylzdmx_xlggid, xlxsbjylzdmx_xlbzid, xlxsbjylzdmx_dydjid)
values ('RWSQ01', 1, 'RW-YJV', '3×70', 'GB', '8.7/15kV');
-- A second quote factor (BJD) on table A0000001, RWA2, left without a kind: SyncDataIntoAChosenQuotationFactor sets it to
-- kind A, so that 同步数据 has two kind A factors to choose from.
delete from xlxstzyz where xlxstzyz_mxbh = 'BJD' and xlxstzyz_yzid = 'RWA2';
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_jgbid, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid)
values ('BJD', 'RWA2', 'RWA2', '试用每吨加价报价', 'JJ', 99, ' ', 'A0000001', ' ', 0, 0, 1, '0');
delete from xlxsbjdyzza where xlxsbjdyzza_jgbid = 'A0000001' and xlxsbjdyzza_yzid = 'RWA2';

-- Test records of QuoteDraftJobTests: a usage request with one line whose revised product
-- (model, spec, standard, voltage) differs from its quote's. Codes start with QD; each INSERT
-- follows a DELETE of its key.
delete from xlxsbjylzd where xlxsbjylzd_sqdh = 'QD00000001';
insert into xlxsbjylzd (xlxsbjylzd_sqdh, xlxsbjylzd_bjdid, xlxsbjylzd_bz, xlxsbjylzd_sqrgh, xlxsbjylzd_sqsj, xlxsbjylzd_whr, xlxsbjylzd_whrid, xlxsbjylzd_whsj) values ('QD00000001', ' ', '成本追溯测试', 'ADMIN', '2026-12-14 06:00:00', '系统管理员', 'ADMIN', '2026-12-14 06:00:00');
delete from xlxsbjylzdmx where xlxsbjylzdmx_sqdh = 'QD00000001';
insert into xlxsbjylzdmx (xlxsbjylzdmx_sqdh, xlxsbjylzdmx_xh, xlxsbjylzdmx_bjdxh, xlxsbjylzdmx_bjdxlxhid, xlxsbjylzdmx_bjdxlggid, xlxsbjylzdmx_bjdxlbzid, xlxsbjylzdmx_bjddydjid, xlxsbjylzdmx_xlxhid, xlxsbjylzdmx_xlggid, xlxsbjylzdmx_xlbzid, xlxsbjylzdmx_dydjid, xlxsbjylzdmx_dzsc, xlxsbjylzdmx_whr, xlxsbjylzdmx_whrid, xlxsbjylzdmx_whsj) values ('QD00000001', 1, 1, 'QD-VV', '3×50', 'GB', '0.6/1kV', 'QD-YJV', '3×70', 'GB', '0.6/1kV', 'N', '系统管理员', 'ADMIN', '2026-12-14 06:00:00');

-- Query forms whose filters narrow a list as they change (QueryWiringJobTests): size tables QWJG01, QWJG02 and
-- QWJG03, the approved material list of a model in each (QW-KVV 2×1.5, QW-KVV22 2×1.5+1×1, QW-VV 2×1.5, the specs'
-- entries of the spec table), and price table QWJGB001 (kind JGB) that prices the three lines.
delete from xljgczbml where xljgczbml_jgczbid in ('QWJG01', 'QWJG02', 'QWJG03');
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx) values
  ('QWJG01', '1', '测试型号尺重表', 'B'), ('QWJG02', '1', '测试铠装尺重表', 'B'), ('QWJG03', '1', '测试塑料尺重表', 'B');
delete from xlxsclqd where xlxsclqd_xlxhid in ('QW-KVV', 'QW-KVV22', 'QW-VV');
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wpid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh) values
  ('QW-KVV', '2×1.5', 'GB', '0.6/1kV', 'ZZZZ', 'QWJG01', '1', 1, 1), ('QW-KVV22', '2×1.5+1×1', 'GB', '0.6/1kV', 'ZZZZ', 'QWJG02', '1', 1, 1),
  ('QW-VV', '2×1.5', 'GB', '0.6/1kV', 'ZZZZ', 'QWJG03', '1', 1, 1);
delete from xlxsbjxlggthb where xlxsbjxlggthb_xlggid in ('2×1.5', '2×1.5+1×1');
insert into xlxsbjxlggthb (xlxsbjxlggthb_xlggid, xlxsbjxlggthb_xlggidch, xlxsbjxlggthb_xlggidxh) values ('2×1.5', '2×1.5', '2*1.5'), ('2×1.5+1×1', '2×1.5+1×1', '2*1.5+1*1');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'QWJGB001';
delete from xlxsjgb where xlxsjgb_jgbid = 'QWJGB001';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_mxbh, xlxsjgb_jgbmc) values ('QWJGB001', 'JGB', '测试筛选价格表');
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid) values
  ('QWJGB001', 1, 'QW-KVV', '2×1.5', 'GB', '0.6/1kV'), ('QWJGB001', 2, 'QW-KVV22', '2×1.5+1×1', 'GB', '0.6/1kV'), ('QWJGB001', 3, 'QW-VV', '2×1.5', 'GB', '0.6/1kV');
-- The main-material markets of the material card (XLXSBJCLInfo): QWSC1 with two varieties, QWSC2 with one.
delete from xlzcsc where xlzcsc_zcscid in ('QWSC1', 'QWSC2');
insert into xlzcsc (xlzcsc_zcscid, xlzcsc_zcscmc, xlzcsc_zcscpz) values ('QWSC1', '测试铜市场', 'QW铜A'), ('QWSC1', '测试铜市场', 'QW铜B'), ('QWSC2', '测试铝市场', 'QW铝A');
-- A quote category whose cards let the list price be adjusted with the quote kept (调整表价报价不变 ticked).
delete from xlxsbjfl where xlxsbjfl_bjflid = 'QW01';
insert into xlxsbjfl (xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_tybz, xlxsbjfl_xsxh, xlxsbjfl_jgbtjyss, xlxsbjfl_jgmbgrpid, xlxsbjfl_tzjgbbj, xlxsbjfl_tzbjbjbb)
  values ('QW01', '调整表价分类', 'N', 42, '1', '0', '2', 'Y');
-- A quote material whose card chooses its main-material market.
delete from xlxsbjcl where xlxsbjcl_bjclid = 'QWCL01';
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_bjhq, xlxsbjcl_tybz, xlxsbjcl_zzsl, xlxsbjcl_qyrq) values ('QWCL01', '测试铜材', '2', 'N', 13, '2026-01-01');

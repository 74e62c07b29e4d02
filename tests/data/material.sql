-- Test records of the material jobs (MaterialJobTests): items and their quote materials, size tables
-- with their material columns and usage rows, a quote with two lines, a product material catalogue
-- and a usage result; each INSERT follows a DELETE of its key so the file runs again and again.

-- items (a product and three materials) and the quote materials they are priced by
delete from wl where wl_wlid in ('MTWL01', 'MTWL03', 'MTP01');
insert into wl (wl_wlid, wl_mc, wl_gg, wl_tz, wl_cl, wl_jldw, wl_tybz, wl_piid) values
  ('MTWL01', '测试铝杆', '9.5mm', ' ', '铝', 'kg', 'N', '02'), ('MTWL03', '测试交联料', 'XLPE', ' ', ' ', 'kg', 'N', '02'),
  ('MTP01', '测试电缆', '3×120', ' ', ' ', 'km', 'N', '01');
delete from xlxsbjcl where xlxsbjcl_bjclid in ('MTCL01', 'MTCL02', 'PBCL_MT01');
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_bjhq, xlxsbjcl_tybz, xlxsbjcl_zzsl, xlxsbjcl_qyrq) values
  ('MTCL01', '测试铝', '2', 'N', 13, '2026-01-01'), ('MTCL02', '测试绝缘料', '1', 'N', 13, '2026-01-01'),
  ('PBCL_MT01', '测试屏蔽带', '1', 'N', 13, '2026-01-01');
delete from xlxsbjclwl where xlxsbjclwl_wlid in ('MTWL01', 'MTWL03');
insert into xlxsbjclwl (xlxsbjclwl_bjclid, xlxsbjclwl_wlid, xlxsbjclwl_whr, xlxsbjclwl_whrid, xlxsbjclwl_whsj) values ('MTCL01', 'MTWL01', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xlxswlhq where xlxswlhq_wlid = 'MTWL01';

-- size tables: MTJG01 (two material columns, weighed in the usage list), MTJG02 (columns matched to
-- quote materials), MTJG03 (a product the price table factor JZ10 covers)
delete from xljgczbml where xljgczbml_jgczbid in ('MTJG01', 'MTJG02', 'MTJG03');
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj) values
  ('MTJG01', '1', '测试电力电缆', 'A', '系统管理员', 'ADMIN', '2026-12-13 13:00:00'), ('MTJG02', '1', '测试架空电缆', 'A', '系统管理员', 'ADMIN', '2026-12-13 13:00:00'),
  ('MTJG03', '1', '测试控制电缆', 'A', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xljgczblm where xljgczblm_jgczbid in ('MTJG01', 'MTJG02', 'MTJG03');
insert into xljgczblm (xljgczblm_jgczbid, xljgczblm_jgczbbbid, xljgczblm_czblmbh, xljgczblm_czblmmc, xljgczblm_clqdl, xljgczblm_bjclid, xljgczblm_hlmlx, xljgczblm_zdlmlx, xljgczblm_xlclzlid, xljgczblm_xlclid) values
  ('MTJG01', '1', '01', '导体', '第01列', 'MTCL01', 'Z', '4', ' ', ' '), ('MTJG01', '1', '02', '绝缘', '第02列', 'MTCL02', 'Z', '4', ' ', ' '),
  ('MTJG02', '1', '01', '测试绝缘料', '第01列', ' ', 'Z', '4', ' ', ' '), ('MTJG02', '1', '02', '屏蔽', '第02列', ' ', 'Z', '4', 'PBCL', 'MT01'),
  ('MTJG03', '1', '01', '导体', '第01列', 'MTCL01', 'Z', '4', ' ', ' ');
delete from xlxsclqd where xlxsclqd_xlxhid in ('MT-YJLV', 'MT-KVV');
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wfid, xlxsclqd_wpid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh, xlxsclqd_xh, xlxsclqd_sl01, xlxsclqd_shl01, xlxsclqd_cljgbl01, xlxsclqd_sl02, xlxsclqd_shl02, xlxsclqd_cljgbl02, xlxsclqd_whr, xlxsclqd_whrid, xlxsclqd_whsj) values
  ('MT-YJLV', '3×120', 'GB', '0.6/1kV', 'XLXSBJCLYL', 'ZZZZ', 'MTJG01', '1', 1, 1, 1, 1000, 2, 1, 300, 5, 1, '系统管理员', 'ADMIN', '2026-12-13 13:00:00'),
  ('MT-YJLV', '3×95', 'GB', '0.6/1kV', 'XLXSBJCLYL', 'ZZZZ', 'MTJG01', '1', 1, 2, 2, 800, 2, 1, 250, 4, 1, '系统管理员', 'ADMIN', '2026-12-13 13:00:00'),
  ('MT-KVV', '4×2.5', 'GB', '0.6/1kV', 'XLXSBJCLYL', 'ZZZZ', 'MTJG03', '1', 1, 1, 1, 90, 0, 1, 0, 0, 1, '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xlxsjgbyzz1 where xlxsjgbyzz1_xlxhid = 'MT-KVV';
insert into xlxsjgbyzz1 (xlxsjgbyzz1_jgbid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_dydjid, xlxsjgbyzz1_yzz) values ('10000001', 'JZ10', 'MT-KVV', '4×2.5', 'GB', '0.6/1kV', 50);

-- a quote with two lines of the product whose process steps the seed holds
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'MTBJD00001';
delete from xlxsbjd where xlxsbjd_bjdid = 'MTBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('MTBJD00001', 'SA01', '2026-12-13', 'K0000001', '110000', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_jgbbj) values
  ('MTBJD00001', 1, 1, 'YJV', '3×120', 'GB', '0.6/1kV', 'Km', 2, 0), ('MTBJD00001', 2, 2, 'YJV', '3×95', 'GB', '0.6/1kV', 'Km', 5, 0);

-- a product material catalogue with one item, and a usage result of the product
delete from xlxscpwlml where xlxscpwlml_cpwlmlid = 'MTML01';
insert into xlxscpwlml (xlxscpwlml_cpwlmlid, xlxscpwlml_cpwlmlmc) values ('MTML01', '测试产品物料');
delete from xlxscpwlmx where xlxscpwlmx_cpwlmlid = 'MTML01';
insert into xlxscpwlmx (xlxscpwlmx_cpwlmlid, xlxscpwlmx_wlid, xlxscpwlmx_whr, xlxscpwlmx_whrid, xlxscpwlmx_whsj) values ('MTML01', 'MTWL01', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from clyljsjg where clyljsjg_cpwlid = 'MTP01';
insert into clyljsjg (clyljsjg_cpwlid, clyljsjg_gcid, clyljsjg_wlid, clyljsjg_sl) values ('MTP01', '1000', 'MTWL03', 120);

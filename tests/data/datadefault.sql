-- Test records of DataDefaultJobTests: rows made as the program's own inserts make them, leaving out
-- the columns SQL Server gave a default (a size table row with no quantity or loss in its second
-- column, ...). Codes start with DD; each INSERT follows a DELETE of its key.

-- a size table with one material column and one row, whose second column the factor JZ10 of price
-- table 10000001 appends (50 for DD-KVV)
delete from xljgczbml where xljgczbml_jgczbid = 'DDJG01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj) values
  ('DDJG01', '1', '测试默认值电缆', 'A', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xljgczblm where xljgczblm_jgczbid = 'DDJG01';
insert into xljgczblm (xljgczblm_jgczbid, xljgczblm_jgczbbbid, xljgczblm_czblmbh, xljgczblm_czblmmc, xljgczblm_clqdl, xljgczblm_bjclid, xljgczblm_hlmlx, xljgczblm_zdlmlx, xljgczblm_xlclzlid, xljgczblm_xlclid) values
  ('DDJG01', '1', '01', '导体', '第01列', 'DDCL01', 'Z', '4', ' ', ' ');
delete from xlxsclqd where xlxsclqd_xlxhid = 'DD-KVV';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wfid, xlxsclqd_wpid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_xh, xlxsclqd_cljgbl01, xlxsclqd_cljgbl02, xlxsclqd_sl01, xlxsclqd_shl01, xlxsclqd_whr, xlxsclqd_whrid, xlxsclqd_whsj) values
  ('DD-KVV', '4×2.5', 'GB', '0.6/1kV', 'XLXSBJCLYL', 'ZZZZ', 'DDJG01', '1', 1, 1, 1, 1000, 2, '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xlxsjgbyzz1 where xlxsjgbyzz1_xlxhid = 'DD-KVV';
insert into xlxsjgbyzz1 (xlxsjgbyzz1_jgbid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_dydjid, xlxsjgbyzz1_yzz) values ('10000001', 'JZ10', 'DD-KVV', '4×2.5', 'GB', '0.6/1kV', 50);

-- price table 77180101 (base prices 100, adjusted from source D) with the rule 1 factor JZ01 (5 for
-- DDTJ-YJV) and the rule A factor JZ08, its line and the line's factor row as the line card and the
-- batch import write them (no 所依序号, no factor values)
delete from xlxsjgb where xlxsjgb_jgbid = '77180101';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_yxqs, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxpxfs, xlxsjgb_wsjgjsly, xlxsjgb_zzsl, xlxsjgb_tjzt)
  values ('77180101', '默认值测试价格表', 'JGB', '2026-01-01', '1', 'J', 'D', 'R', 'A', '1', 0, 'S');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = '77180101';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw,
                       xlxsjgbmx_wsjj, xlxsjgbmx_hsjj, xlxsjgbmx_wsjjm, xlxsjgbmx_hsjjm, xlxsjgbmx_wsbj, xlxsjgbmx_hsbj)
  values ('77180101', 1, 'DDTJ-YJV', '3×120', 'GB', '0.6/1kV', '米', 100, 100, 100, 100, 100, 100);
delete from xlxsjgbyzz0 where xlxsjgbyzz0_jgbid = '77180101';
insert into xlxsjgbyzz0 (xlxsjgbyzz0_jgbid, xlxsjgbyzz0_xh) values ('77180101', 1);
delete from xlxsjgbyz where xlxsjgbyz_jgbid = '77180101';
insert into xlxsjgbyz (xlxsjgbyz_jgbid, xlxsjgbyz_yzid) values ('77180101', 'JZ01'), ('77180101', 'JZ08');
delete from xlxsjgbyzz1 where xlxsjgbyzz1_xlxhid = 'DDTJ-YJV';
insert into xlxsjgbyzz1 (xlxsjgbyzz1_jgbid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_dydjid, xlxsjgbyzz1_yzz)
  values ('10000001', 'JZ01', 'DDTJ-YJV', '3×120', ' ', '0.6/1kV', 5);

-- a quote with one line, for a usage request made from its lines
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'DDBJD00001';
delete from xlxsbjd where xlxsbjd_bjdid = 'DDBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('DDBJD00001', 'SA01', '2026-12-13', 'K0000001', '110000', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_jgbbj) values
  ('DDBJD00001', 1, 1, 'YJV', '3×120', 'GB', '0.6/1kV', 'Km', 2, 0);
delete from xlxsbjkzxx where xlxsbjkzxx_bjdid = 'DDFJ0001';

-- QueryChoiceJobTests: price table QC000001 with one line of model MT-YJLV 3×120, whose usage list
-- (tests/data/material.sql, size table MTJG01) names the quote materials MTCL01 and MTCL02, so its
-- 表价组成 (XLJGB_BJZSDCList) shows their 材料价格 and 材料成本 columns.
delete from xlxsjgb where xlxsjgb_mxbh = 'JGB' and xlxsjgb_jgbid = 'QC000001';
insert into xlxsjgb (xlxsjgb_bjly, xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxbh, xlxsjgb_tjys, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj, xlxsjgb_yxqs)
  values ('J', 'QC000001', '查询选项测试', 'A', 'R', 'JGB', '1', '系统管理员', 'ADMIN', '2026-12-14T13:00:00', '2026-12-14T00:00:00');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'QC000001';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_hsjj, xlxsjgbmx_wsjj, xlxsjgbmx_whr, xlxsjgbmx_whrid, xlxsjgbmx_whsj, xlxsjgbmx_yxqs)
  values ('QC000001', 1.0, 'MT-YJLV', '3×120', 'GB', '0.6/1kV', 'Km', 0.0, 0.0, '系统管理员', 'ADMIN', '2026-12-14T13:00:00', '2026-12-14T00:00:00');

-- Records of ListDialogJobTests: a price table of its own for the price table import (XLJGB_SYSDR); its
-- product DD-KVV 4×2.5 GB 0.6/1kV is in the material list (datadefault.sql).
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'S1JGB001';
delete from xlxsjgb where xlxsjgb_mxbh = 'JGB' and xlxsjgb_jgbid = 'S1JGB001';
insert into xlxsjgb (xlxsjgb_bjly, xlxsjgb_bz, xlxsjgb_cpmlid, xlxsjgb_drzt, xlxsjgb_jgbid, xlxsjgb_jgbids, xlxsjgb_jgbmc, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_jsgs, xlxsjgb_mxbh, xlxsjgb_mxpxfs, xlxsjgb_tjrgh, xlxsjgb_tjys, xlxsjgb_tjzt, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj, xlxsjgb_wsjgjsly, xlxsjgb_xsqyids, xlxsjgb_yxqs, xlxsjgb_zzsl)
  values ('J', ' ', ' ', ' ', 'S1JGB001', ' ', '导入测试价格表', 'A', 'R', ' ', 'JGB', 'A', ' ', '1', ' ', '系统管理员', 'ADMIN', '2026-12-14T09:00:00', '1', ' ', '2026-12-14T00:00:00', 13.0);

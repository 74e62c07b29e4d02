-- Records of ListDialogJobTests.PastedPriceLineWithoutUnitOrPricesTakesTheQuoteUnitAndNoPrice: a price table
-- of its own that the price list's pasted lines (导入清单) are written to.
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'M4JGB001';
delete from xlxsjgb where xlxsjgb_mxbh = 'JGB' and xlxsjgb_jgbid = 'M4JGB001';
insert into xlxsjgb (xlxsjgb_bjly, xlxsjgb_bz, xlxsjgb_cpmlid, xlxsjgb_drzt, xlxsjgb_jgbid, xlxsjgb_jgbids, xlxsjgb_jgbmc, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_jsgs, xlxsjgb_mxbh, xlxsjgb_mxpxfs, xlxsjgb_tjrgh, xlxsjgb_tjys, xlxsjgb_tjzt, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj, xlxsjgb_wsjgjsly, xlxsjgb_xsqyids, xlxsjgb_yxqs, xlxsjgb_zzsl)
  values ('J', ' ', ' ', ' ', 'M4JGB001', ' ', '粘贴清单测试价格表', 'A', 'R', ' ', 'JGB', 'A', ' ', '1', ' ', '系统管理员', 'ADMIN', '2026-12-14T09:00:00', '1', ' ', '2026-12-14T00:00:00', 13.0);

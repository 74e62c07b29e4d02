-- Test records of the price lists (JGBMLList, JGBPZList, CX_JGBMXList, XLJGB_JGBMXList, WXXLCJDList),
-- most of them saved through the cards; each INSERT follows a DELETE of its key so the file runs again and again.

-- product catalogue and material of the price table configuration
delete from xlxscpml where xlxscpml_cpmlid = 'PJ';
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmllx, xlxscpml_cpmlmc, xlxscpml_sjy, xlxscpml_tybz)
  values ('PJ', 'N', '价格配置目录', 'Y', 'N');
delete from xlxsbjcl where xlxsbjcl_bjclid = 'PJCU';
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_clhqfd, xlxsbjcl_tybz)
  values ('PJCU', '铜', 'Y', 'N');

-- price table (JGBMLInfo) and its line (XLJGB_JGBMXInfo)
delete from xlxsjgb where xlxsjgb_mxbh = 'JGB' and xlxsjgb_jgbid = '26120001';
insert into xlxsjgb (xlxsjgb_bjly, xlxsjgb_bz, xlxsjgb_cpmlid, xlxsjgb_drzt, xlxsjgb_jgbid, xlxsjgb_jgbids, xlxsjgb_jgbmc, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_jsgs, xlxsjgb_mxbh, xlxsjgb_mxpxfs, xlxsjgb_tjrgh, xlxsjgb_tjys, xlxsjgb_tjzt, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj, xlxsjgb_wsjgjsly, xlxsjgb_xsqyids, xlxsjgb_yxqs, xlxsjgb_zzsl)
  values ('J', '备注1', ' ', ' ', '26120001', ' ', '价格表测试', 'A', 'R', ' ', 'JGB', 'A', ' ', '1', ' ', '系统管理员', 'ADMIN', '2026-12-13T13:13:07', '1', ' ', '2026-12-13T00:00:00', 0.0);
delete from xlxsjgbmx where xlxsjgbmx_jgbid = '26120001' and xlxsjgbmx_xh = 1.0;
insert into xlxsjgbmx (xlxsjgbmx_bz, xlxsjgbmx_dydjid, xlxsjgbmx_hsbj, xlxsjgbmx_hsbjm, xlxsjgbmx_hsjj, xlxsjgbmx_hsjjm, xlxsjgbmx_jgbid, xlxsjgbmx_jldw, xlxsjgbmx_syxh, xlxsjgbmx_whr, xlxsjgbmx_whrid, xlxsjgbmx_whsj, xlxsjgbmx_wsbj, xlxsjgbmx_wsbjm, xlxsjgbmx_wsjj, xlxsjgbmx_wsjjm, xlxsjgbmx_xh, xlxsjgbmx_xlbzid, xlxsjgbmx_xlggid, xlxsjgbmx_xlxhid, xlxsjgbmx_yxqs)
  values (' ', '0.6/1kV', 0.0, '0', 0.0, '0', '26120001', 'Km', '0', '系统管理员', 'ADMIN', '2026-12-13T13:20:53', 0.0, '0', 0.0, '0', 1.0, 'GB', '3*120', 'TZJJ-YJV', '2026-12-13T00:00:00');

-- price table configuration (PriceListConfigPage)
delete from xlxsjgbpz where xlxsjgbpz_jgbpzdh = 'JGB1PJ';
insert into xlxsjgbpz (xlxsjgbpz_bjclids, xlxsjgbpz_bz, xlxsjgbpz_cpmlid, xlxsjgbpz_jgbpzdh, xlxsjgbpz_mxbh, xlxsjgbpz_tjys, xlxsjgbpz_whr, xlxsjgbpz_whrid, xlxsjgbpz_whsj)
  values ('PJCU', '配置测试2', 'PJ', 'JGB1PJ', 'JGB', '1', '系统管理员', 'ADMIN', '2026-12-13T13:22:48');

-- price-check deal of a member (WXXLCJDList has no card)
delete from wxhygl where wxhygl_wxhybh = 'PJHY01';
insert into wxhygl (wxhygl_hyxm, wxhygl_ssqy, wxhygl_tybz, wxhygl_wxhybh)
  values ('查价会员', '江苏', 'N', 'PJHY01');
delete from wxxlcjd where wxxlcjd_cjbh = 'CJ26120001';
insert into wxxlcjd (wxxlcjd_cjbh, wxxlcjd_cjrq, wxxlcjd_gh, wxxlcjd_cjhy, wxxlcjd_zt, wxxlcjd_drbz, wxxlcjd_whr, wxxlcjd_whrid, wxxlcjd_whsj)
  values ('CJ26120001', '2026-12-01T00:00:00', 'ADMIN', 'PJHY01', 'I', 'N', '系统管理员', 'ADMIN', '2026-12-01T09:00:00');

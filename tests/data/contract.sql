-- Test records of a sales contract the contract pricing service (XSHTKHJGJSService) quotes:
-- its configuration (module 100860088, category QT01 of quote.sql), the contract and its line.
-- The quote an earlier run made from the contract is deleted first.
delete from xlxsbjdmx where xlxsbjdmx_ywlx = 'HT' and xlxsbjdmx_ywdh = 'HTT01';
delete from xlxsbjd where xlxsbjd_ywlx = 'HT' and xlxsbjd_ywdh = 'HTT01';
delete from xlxsbjpz where xlxsbjpz_mdid = 100860088;
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_bjflids, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj)
  values (100860088, 'QT01', '系统管理员', 'ADMIN', '2026-12-13T18:00:00');
delete from xlxlb where xlxlb_wlid = 'WLT-YJV3120';
insert into xlxlb (xlxlb_wlid, xlxlb_wlmc, xlxlb_xlxhid, xlxlb_xlggid, xlxlb_xlbzid, xlxlb_dydjid)
  values ('WLT-YJV3120', 'YJV 3×120 电力电缆', 'YJV', '3×120', 'GB', '0.6/1kV');
delete from ht where ht_jjdid = 'HTT01';
insert into ht (ht_jjdid, ht_khide, ht_xmmc, ht_sydwid, ht_xzqhid, ht_xszrr, ht_lxr, ht_lxdh)
  values ('HTT01', 'K0000001', '城南配电工程', ' ', ' ', ' ', '李四', '13900000000');
delete from htmx where htmx_jjdid = 'HTT01';
insert into htmx (htmx_jjdid, htmx_xh, htmx_wlid, htmx_xqsl, htmx_jldw, htmx_jgbjg, htmx_hsjg)
  values ('HTT01', 1, 'WLT-YJV3120', 1000, '米', 75, 80);

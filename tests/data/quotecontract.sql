-- Test records of QuoteContractJobTests (ids QH*): a contract category and two quotes with their
-- BJD rows and lines (two materials at 13 % VAT; the second line of QHBJD01 is quoted before tax),
-- customer K0000001, department 02 and salesperson XSY01 of db/seed.sql. QHBJD02 waits for ADMIN
-- at the first step of the quote workflow; its quote line carries a colour, a standard and a
-- length note. Contracts an earlier run made from them are deleted first.
delete from htmx where htmx_bjdid in ('QHBJD01', 'QHBJD02');
delete from ht where ht_bjdid in ('QHBJD01', 'QHBJD02');
delete from xshtfl where xshtfl_xshtflid = 'QH01';
insert into xshtfl (xshtfl_xshtflid, xshtfl_xshtflmc, xshtfl_htzcgx, xshtfl_tybz) values ('QH01', '线缆销售合同', ' ', 'N');
delete from wl where wl_wlid in ('QHWL01', 'QHWL02');
insert into wl (wl_wlid, wl_mc, wl_gg, wl_jldw, wl_zzsl, wl_tybz) values
  ('QHWL01', 'YJV 电力电缆', '3×120', '米', 13, 'N'), ('QHWL02', 'VV 电力电缆', '4×25', '米', 13, 'N');
delete from xlxsbjd where xlxsbjd_bjdid in ('QHBJD01', 'QHBJD02');
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_khid, xlxsbjd_sydwid, xlxsbjd_xsbmid, xlxsbjd_txy, xlxsbjd_xzqhid,
                     xlxsbjd_fjs, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj, xlxsbjd_wfid, xlxsbjd_wfinst, xlxsbjd_wpid, xlxsbjd_wfawaiter, xlxsbjd_wfhandler)
values ('QHBJD01', 'QT01', '2026-12-14', '示例客户', 'K0000001', '01', '02', 'XSY01', '310000', 0, '系统管理员', 'ADMIN', '2026-12-14 09:00:00', null, null, null, null, null),
       ('QHBJD02', 'QT01', '2026-12-14', '示例客户', 'K0000001', '01', '02', 'XSY01', '310000', 0, '系统管理员', 'ADMIN', '2026-12-14 09:10:00', 'XLXSBJ_BJD', 940101, '0010', ',ADMIN,', '');
delete from bjd where bjd_bjdid in ('QHBJD01', 'QHBJD02');
insert into bjd (bjd_bjdid, bjd_bjrq, bjd_khid, bjd_khmc, bjd_bmid, bjd_txy, bjd_tbid, bjd_xmjc, bjd_xmmc, bjd_fkfs, bjd_shdd, bjd_lxr, bjd_tel, bjd_ysfs, bjd_fjs,
                 bjd_whr, bjd_whrid, bjd_whsj)
values ('QHBJD01', '2026-12-14', 'K0000001', '示例客户', '02', 'XSY01', 'TB01', '城东配网', '城东配网改造工程', '月结30天', '城东变电站', '王五', '13700000000', '汽运', 0,
        '系统管理员', 'ADMIN', '2026-12-14 09:00:00'),
       ('QHBJD02', '2026-12-14', 'K0000001', '示例客户', '02', 'XSY01', 'TB01', '城西配网', '城西配网改造工程', '款到发货', '城西变电站', '赵六', '13600000000', '自提', 0,
        '系统管理员', 'ADMIN', '2026-12-14 09:10:00');
delete from bjdmx where bjdmx_bjdid in ('QHBJD01', 'QHBJD02');
insert into bjdmx (bjdmx_bjdid, bjdmx_bjdxh, bjdmx_xlxsbjxssx, bjdmx_wlid, bjdmx_jldw, bjdmx_hsxs, bjdmx_zbsl, bjdmx_jg, bjdmx_zbje, bjdmx_bjws, bjdmx_dzsc, bjdmx_cb, bjdmx_khjg, bjdmx_bz)
values ('QHBJD01', 1, '1', 'QHWL01', '米', 1, 100, 113, 11300, 'N', 'N', 90, 110, '甲线'),
       ('QHBJD01', 2, '2', 'QHWL02', '米', 1, 200, 20, 4000, 'Y', 'N', 15, 22, '乙线'),
       ('QHBJD02', 1, '1', 'QHWL01', '米', 1, 50, 113, 5650, 'N', 'N', 90, 110, '丙线');
delete from xlysb where xlysb_xlysid = 'QHYS';
insert into xlysb (xlysb_xlysid, xlysb_xlysmc, xlysb_xsxh) values ('QHYS', '黑色', 90);
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'QHBJD02';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_xlysid, xlxsbjdmx_yz, xlxsbjdmx_bjcp, xlxsbjdmx_jldw, xlxsbjdmx_bjsl)
values ('QHBJD02', 1, 1, 'YJV', '3×120', 'GB', 'QHYS', '每盘500米', 'YJV 3×120', '米', 50);
delete from wfinst where wfinst_wfid = 'XLXSBJ_BJD' and wfinst_wfinst = 940101;
insert into wfinst (wfinst_wfid, wfinst_wfinst, wfinst_wpid, wfinst_awaiter, wfinst_handler, wfinst_creater, wfinst_wfstate, wfinst_wpstate, wfinst_umid, wfinst_cjsj)
values ('XLXSBJ_BJD', 940101, '0010', ',ADMIN,', '', 'ADMIN', '0', '0', 100860000, '2026-12-14 09:11:00');

-- Quote SRBJD0001 of the seeded-row jobs: one line (YJV 3×120, 1 Km) with one reel row of material
-- TMP (铁木盘) and no size yet (the line's cable: 40 mm across, bending radius 15 times), and the freight ratio 0.05 of the seed's band 01 in region 110000.
delete from xlxsbjd where xlxsbjd_bjdid = 'SRBJD0001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_sydwid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('SRBJD0001', '2026-12-14', '示例客户', '01', '系统管理员', 'ADMIN', '2026-12-14T09:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SRBJD0001';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_bjsdbz)
values ('SRBJD0001', 1, 'YJV', '3×120', 'GB', '0.6/1kV', 'Km', 1, 'N');
delete from xlxsbjdmxzp where xlxsbjdmxzp_bjdid = 'SRBJD0001';
insert into xlxsbjdmxzp (xlxsbjdmxzp_bjdid, xlxsbjdmxzp_bjdxh, xlxsbjdmxzp_zpxh, xlxsbjdmxzp_dc, xlxsbjdmxzp_ds, xlxsbjdmxzp_pjcz, xlxsbjdmxzp_pjwj, xlxsbjdmxzp_pjnj, xlxsbjdmxzp_pjkd, xlxsbjdmxzp_ysfl)
values ('SRBJD0001', 1, 1, '1000', 1, 'TMP', 0, 0, 0, 0);
delete from xlxsbjdmxfd where xlxsbjdmxfd_bjdid = 'SRBJD0001';
insert into xlxsbjdmxfd (xlxsbjdmxfd_bjdid, xlxsbjdmxfd_bjdxh, xlxsbjdmxfd_xlfdyq, xlxsbjdmxfd_xlwj, xlxsbjdmxfd_zxwqbs) values ('SRBJD0001', 1, '1000*1', 40, 15);
delete from xlxsbjdqyfb4 where xlxsbjdqyfb4_xzqhid = '110000' and xlxsbjdqyfb4_yfjjqh = '01';
insert into xlxsbjdqyfb4 (xlxsbjdqyfb4_xzqhid, xlxsbjdqyfb4_yfjjqh, xlxsbjdqyfb4_ysfl) values ('110000', '01', 0.05);
-- Category SRF01 over price table SR260001 (as the quote tests' QT260001, SRYJV 3×120 GB 0.6/1kV at 80000 a Km)
-- with the one factor 辐照费 (BJ11, rule A, 加价), whose rule value for that product is 12.5; quote SRBJD0002
-- of it, with no lines yet, waiting for ADMIN at its first step.
delete from xlxsbjfl where xlxsbjfl_bjflid = 'SRF01';
insert into xlxsbjfl (xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_tybz, xlxsbjfl_xsxh, xlxsbjfl_myhssx, xlxsbjfl_cpbjmrxsws, xlxsbjfl_jgbtjyss, xlxsbjfl_jgbids)
values ('SRF01', '辐照费报价', 'N', 33, '200', 2, '1', 'SR260001');
delete from xlxsjgb where xlxsjgb_jgbid = 'SR260001';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_yxqs, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxpxfs, xlxsjgb_wsjgjsly, xlxsjgb_zzsl, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj)
values ('SR260001', '辐照费价格表', 'JGB', '2026-01-01', '1', 'J', 'A', 'R', 'A', '1', 0, '系统管理员', 'ADMIN', '2026-12-14 09:00:00');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'SR260001';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_hsbj, xlxsjgbmx_wsbj, xlxsjgbmx_hsjj, xlxsjgbmx_wsjj, xlxsjgbmx_yxqs)
values ('SR260001', 1, 'SRYJV', '3×120', 'GB', '0.6/1kV', 'Km', 80000, 80000, 80000, 80000, '2026-01-01');
delete from xlxsbjflyz where xlxsbjflyz_bjflid = 'SRF01';
insert into xlxsbjflyz (xlxsbjflyz_bjflid, xlxsbjflyz_yzid) values ('SRF01', 'BJ11');
delete from xlxsbjdyzza where xlxsbjdyzza_jgbid = 'A0000001' and xlxsbjdyzza_xlxhid = 'SRYJV';
insert into xlxsbjdyzza (xlxsbjdyzza_jgbid, xlxsbjdyzza_yzid, xlxsbjdyzza_xlxhid, xlxsbjdyzza_xlggid, xlxsbjdyzza_xlbzid, xlxsbjdyzza_dydjid, xlxsbjdyzza_yzz)
values ('A0000001', 'BJ11', 'SRYJV', '3×120', 'GB', '0.6/1kV', 12.5);
delete from xlxsbjd where xlxsbjd_bjdid = 'SRBJD0002';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_clhqjgbid, xlxsbjd_jgbid, xlxsbjd_jzbjhs, xlxsbjd_kh, xlxsbjd_lj, xlxsbjd_sydwid, xlxsbjd_tj, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj, xlxsbjd_zje,
                     xlxsbjd_wfid, xlxsbjd_wfinst, xlxsbjd_wpid, xlxsbjd_wfawaiter, xlxsbjd_wfhandler)
values ('SRBJD0002', 'SRF01', '2026-12-14', 'SR260001', 'SR260001', 'Y', '辐照费客户', '0', '01', '65000', '系统管理员', 'ADMIN', '2026-12-14T09:00:00', 0.0,
        'XLXSBJ_BJD', 920631, '0010', ',ADMIN,', '');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SRBJD0002';
delete from xlxsbjdyzz0 where xlxsbjdyzz0_bjdid = 'SRBJD0002';
delete from wfinst where wfinst_wfid = 'XLXSBJ_BJD' and wfinst_wfinst = 920631;
insert into wfinst (wfinst_wfid, wfinst_wfinst, wfinst_wpid, wfinst_awaiter, wfinst_handler, wfinst_creater, wfinst_wfstate, wfinst_wpstate, wfinst_umid, wfinst_cjsj)
values ('XLXSBJ_BJD', 920631, '0010', ',ADMIN,', '', 'ADMIN', '0', '0', 100860000, '2026-12-14 09:00:00');

-- 复制 of a request (ListCardJobTests): request RCBJD0001 of category QT01 waiting for ADMIN at its
-- first step, with extra information 12.5 (数值 RC0001, KZSZ01) and 乙 (a choice RC0002, KZZF02).
delete from xlxsbjkzxxsz where xlxsbjkzxxsz_bh in ('RC0001', 'RC0002');
insert into xlxsbjkzxxsz (xlxsbjkzxxsz_bh, xlxsbjkzxxsz_bjsx, xlxsbjkzxxsz_bt, xlxsbjkzxxsz_dyzd, xlxsbjkzxxsz_lbxs, xlxsbjkzxxsz_mc, xlxsbjkzxxsz_sjlx, xlxsbjkzxxsz_srfs, xlxsbjkzxxsz_mjlb, xlxsbjkzxxsz_sybjflid, xlxsbjkzxxsz_whr, xlxsbjkzxxsz_whrid, xlxsbjkzxxsz_whsj)
values ('RC0001', 8, 'N', 'KZSZ01', 'N', '复制数值', 'A', ' ', ' ', 'QT01', '系统管理员', 'ADMIN', '2026-12-15 09:00:00'),
       ('RC0002', 9, 'N', 'KZZF02', 'N', '复制选择', 'B', 'B', '甲,乙,丙', 'QT01', '系统管理员', 'ADMIN', '2026-12-15 09:00:00');
delete from xlxsbjd where xlxsbjd_bjdid = 'RCBJD0001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_khid, xlxsbjd_sydwid, xlxsbjd_xsbmid, xlxsbjd_txy, xlxsbjd_xzqhid,
                     xlxsbjd_fjs, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj, xlxsbjd_wfid, xlxsbjd_wfinst, xlxsbjd_wpid, xlxsbjd_wfawaiter, xlxsbjd_wfhandler)
values ('RCBJD0001', 'QT01', '2026-12-15', '示例客户', 'K0000001', '01', '02', 'XSY01', '310000', 0, '系统管理员', 'ADMIN', '2026-12-15 09:00:00', 'XLXSBJ_BJD', 962301, '0010', ',ADMIN,', '');
delete from xlxsbjkzxx where xlxsbjkzxx_bjdid = 'RCBJD0001';
insert into xlxsbjkzxx (xlxsbjkzxx_bjdid, xlxsbjkzxx_kzsz01, xlxsbjkzxx_kzzf02, xlxsbjkzxx_whr, xlxsbjkzxx_whrid, xlxsbjkzxx_whsj)
values ('RCBJD0001', 12.5, '乙', '系统管理员', 'ADMIN', '2026-12-15 09:00:00');
delete from wfinst where wfinst_wfid = 'XLXSBJ_BJD' and wfinst_wfinst = 962301;
insert into wfinst (wfinst_wfid, wfinst_wfinst, wfinst_wpid, wfinst_awaiter, wfinst_handler, wfinst_creater, wfinst_wfstate, wfinst_wpstate, wfinst_umid, wfinst_cjsj)
values ('XLXSBJ_BJD', 962301, '0010', ',ADMIN,', '', 'ADMIN', '0', '0', 100860000, '2026-12-15 09:01:00');

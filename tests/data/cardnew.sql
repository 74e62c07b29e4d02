-- 复制 and 新增 on a card opened for a record (ListCardJobTests): two freight catalogues, C5 in use;
-- 陕西省 西安市 雁塔区 with a method-2 freight rule and 甘肃省 without one; quote CNBJD0001 with a total.
delete from xlxsbjdqyfb4sy1 where xlxsbjdqyfb4sy1_cpmlid in ('C5', 'C6');
delete from xlxscpml where xlxscpml_cpmlid in ('C5', 'C6');
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmlmc, xlxscpml_tybz, xlxscpml_xsxh) values ('C5', '运费复制目录甲', 'N', 95), ('C6', '运费复制目录乙', 'N', 95);
insert into xlxsbjdqyfb4sy1 (xlxsbjdqyfb4sy1_cpmlid, xlxsbjdqyfb4sy1_bz) values ('C5', '甲目录');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('610000', '610100', '610113', '620000');
delete from xzqh where xzqh_xzqhid in ('610000', '610100', '610113', '620000');
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values ('610000', '86', '陕西省', '', '', '陕'), ('610100', '610000', '', '西安市', '', '西'),
    ('610113', '610100', '', '', '雁塔区', '雁'), ('620000', '86', '甘肃省', '', '', '甘');
insert into xlxsbjdqyfzb (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs, xlxsbjdqyfzb_tcpbl, xlxsbjdqyfzb_lcpbl) values ('610113', '2', 3, 2);
DELETE FROM XLXSBJD WHERE XLXSBJD_BJDID = 'CNBJD0001';
INSERT INTO XLXSBJD (XLXSBJD_BJDID, XLXSBJD_BJFLID, XLXSBJD_BJRQ, XLXSBJD_CLHQJGBID, XLXSBJD_FJS, XLXSBJD_FZBZ, XLXSBJD_JGBID, XLXSBJD_JZBJHS, XLXSBJD_KH, XLXSBJD_SYDWID, XLXSBJD_WHR, XLXSBJD_WHRID, XLXSBJD_WHSJ, XLXSBJD_ZJE,
                     XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER, XLXSBJD_WFHANDLER)
VALUES ('CNBJD0001', 'QT01', current_date, 'QT260001', 0.0, 'N', 'QT260001', 'Y', '总额测试客户', '01', '系统管理员', 'ADMIN', '2026-12-15T09:00:00', 5200.0,
        'XLXSBJ_BJD', 956001, '0010', ',ADMIN,', '');

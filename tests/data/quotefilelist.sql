-- WJGLList: a quote whose 招标文件 group (900001, the group its attachments go into) has no files yet
-- (tests/QuoteFileListJobTests.cs).
delete from docfile where docfile_groupid = 900001;
delete from xlxsbjd where xlxsbjd_bjdid = 'FLBJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_docgrpid, xlxsbjd_fjs, xlxsbjd_zbdocgrpid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('FLBJD00001', 'QA01', '2026-12-13', 'K0000001', '900001', 0, '900001', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');

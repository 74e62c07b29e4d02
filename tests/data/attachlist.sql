-- BJFLInfo: a category without a price template file (tests/AttachListJobTests.cs).
delete from xlxsbjfl where xlxsbjfl_bjflid = 'AL01';
insert into xlxsbjfl (xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_tybz, xlxsbjfl_xsxh, xlxsbjfl_jgbtjyss, xlxsbjfl_jgmbgrpid) values ('AL01', '附件模板分类', 'N', 41, '1', '0');

-- 复制 on a card opened for a record (ListCardJobTests): two freight catalogues, C5 in use.
delete from xlxsbjdqyfb4sy1 where xlxsbjdqyfb4sy1_cpmlid in ('C5', 'C6');
delete from xlxscpml where xlxscpml_cpmlid in ('C5', 'C6');
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmlmc, xlxscpml_tybz, xlxscpml_xsxh) values ('C5', '运费复制目录甲', 'N', 95), ('C6', '运费复制目录乙', 'N', 95);
insert into xlxsbjdqyfb4sy1 (xlxsbjdqyfb4sy1_cpmlid, xlxsbjdqyfb4sy1_bz) values ('C5', '甲目录');

-- CardControlJobTests: a model of the conductor material a new rule-3 card shows first (TCU, tests/data/tzyzbj.sql).
delete from xlxhb where xlxhb_xlxhid = 'CC-YJV';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_dtclid, xlxhb_tybz) values ('CC-YJV', '测试新卡型号', 'TCU', 'N');

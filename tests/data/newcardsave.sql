-- Test records of 新增 after a save on a card the list's 新增 opened: two cable models that no
-- rule of the quote price table 40000001 (rule 4, tests/data/tzyzbj.sql) holds.
delete from XLXHB where XLXHB_XLXHID in ('NCS-YJV', 'NCS-VV');
insert into XLXHB(XLXHB_CPYT,XLXHB_DTCLID,XLXHB_TYBZ,XLXHB_XLXHBH,XLXHB_XLXHID,XLXHB_XLXHMC) values('TJ01','TCU','N','NCS-YJV','NCS-YJV','新增保存测试电缆甲');
insert into XLXHB(XLXHB_CPYT,XLXHB_DTCLID,XLXHB_TYBZ,XLXHB_XLXHBH,XLXHB_XLXHID,XLXHB_XLXHMC) values('TJ01','TCU','N','NCS-VV','NCS-VV','新增保存测试电缆乙');

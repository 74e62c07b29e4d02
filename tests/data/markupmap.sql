-- Test rows for MarkupMapJobTests: two product uses for 不适用产品 按产品用途 (TZYZBJE_BSY1Info), and no
-- rule of its own yet there or in 型号替换规则 (XLBJD_WBBJDMX_XHZZTHInfo). Each row is deleted first.
delete from XLCPYT where XLCPYT_CPYT in ('MK01','MK02');
insert into XLCPYT(XLCPYT_CPYT,XLCPYT_CPYTMC,XLCPYT_WHR,XLCPYT_WHRID,XLCPYT_WHSJ,XLCPYT_XSSX) values('MK01','测试控制电缆','系统管理员','ADMIN','2026-12-13 13:00:00',1.0),('MK02','测试架空线','系统管理员','ADMIN','2026-12-13 13:00:00',2.0);
delete from XLXSBJDYZZEBSY1 where XLXSBJDYZZEBSY1_CPYT in ('MK01','MK02',' ','');
delete from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH' and XLXSBJDXTHDZQD_THQGGZF like '^MK%';

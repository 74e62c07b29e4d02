-- Records of OpenedPageTests' freight card changing its province: 测试甲省 (830000) with two cities,
-- 测试甲市 (830100) with its one county 测试甲区 (830102) and 测试丙市 (830200), and 测试乙省 (840000)
-- with its one city 测试乙市 (840100); none has a freight rule.
delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid in ('830000', '830100', '830102', '830200', '840000', '840100');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('830000', '830100', '830102', '830200', '840000', '840100');
delete from xzqh where xzqh_xzqhid in ('830000', '830100', '830102', '830200', '840000', '840100');
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values ('830000', '86', '测试甲省', '', '', '甲'),
    ('830100', '830000', '', '测试甲市', '', '甲'), ('830102', '830100', '', '', '测试甲区', '甲'), ('830200', '830000', '', '测试丙市', '', '丙'),
    ('840000', '86', '测试乙省', '', '', '乙'), ('840100', '840000', '', '测试乙市', '', '乙');

-- DisabledControlJobTests: category DCF01 takes factor BJ11 (tests/data/tzyzbj.sql), so the factor's
-- card locks its adjustment type (调价类型).
delete from xlxsbjflyz where xlxsbjflyz_bjflid = 'DCF01';
insert into xlxsbjflyz (xlxsbjflyz_bjflid, xlxsbjflyz_yzid) values ('DCF01', 'BJ11');

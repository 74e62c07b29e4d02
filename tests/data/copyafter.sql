-- 复制 right after a 保存 on a rule card its list's 新增 opened (ListCardJobTests): a conductor type
-- (XLDTCLB, material blank as the rule K card lists them) that no rule of price table K0000001
-- (rule K, tests/data/tzyzbj.sql) holds.
delete from xlxsbjdyzzk where xlxsbjdyzzk_dtlx = 'ZKFCU';
delete from xldtclb where xldtclb_dtclid = 'ZKFCU' and xldtclb_wlid = ' ';
insert into xldtclb (xldtclb_dtclid, xldtclb_wlid, xldtclb_wlmc) values ('ZKFCU', ' ', '复制保存测试铜');

-- Records of tests/ListCaptionJobTests.cs: a province and one of its cities (regions come from
-- outside the program; the freight card picks them).
delete from xzqh where xzqh_xzqhid in ('440000', '440100');
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_ssjc) values ('440000', '86', '广东省', '', '粤');
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_ssjc) values ('440100', '440000', '', '广州市', '穗');

-- Records of the pages other modules open (OpenedPageTests): freight weight bands, which the
-- freight rule of a region prices one by one.
delete from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh in ('T1', 'T2');
delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid in ('110000', '310000');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('110000', '310000');
insert into xlxsbjyfjzqj (xlxsbjyfjzqj_yfjzqh, xlxsbjyfjzqj_yfjzqjmc, xlxsbjyfjzqj_yfjzxx, xlxsbjyfjzqj_yfjzsx, xlxsbjyfjzqj_yfjsgs) values
  ('T1', '0-5吨', 0, 5, '运价*运重'), ('T2', '5吨以上', 5, 0, '运价*运重');


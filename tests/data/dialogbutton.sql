-- A freight weight band of its own for the formula dialog's test (DialogButtonJobTests).
delete from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh = 'DB1';
insert into xlxsbjyfjzqj (xlxsbjyfjzqj_yfjzqh, xlxsbjyfjzqj_yfjzqjmc, xlxsbjyfjzqj_yfjzxx, xlxsbjyfjzqj_yfjzsx, xlxsbjyfjzqj_yfjsgs)
values ('DB1', '对话框测试区间', 0, 5, '运价*运重');

-- Test records of the price catalogue card's refusals (JGBMLInfo.aspx, XLXSJGB): a price table of
-- model JGD, which the card may not add to, change or delete, and a table numbered 00000000 (model
-- JGE), which it may not change or delete.
delete from xlxsjgb where (xlxsjgb_jgbid = 'PRJGD001' and xlxsjgb_mxbh = 'JGD') or (xlxsjgb_jgbid = '00000000' and xlxsjgb_mxbh = 'JGE');
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_yxqs, xlxsjgb_yxqz, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj)
values ('PRJGD001', '拒改试表JGD', 'JGD', '1', 'J', 'A', '2026-01-01', '2027-12-31', '系统管理员', 'ADMIN', '2026-12-15T10:00:00'),
       ('00000000', '拒改试表零号', 'JGE', '1', 'J', 'A', '2026-01-01', '2027-12-31', '系统管理员', 'ADMIN', '2026-12-15T10:00:00');

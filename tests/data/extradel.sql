-- 删除 on the card of an extra field (ListCardJobTests): field ED0001 (数值, KZSZ04, of a category no
-- quote has, so no quote card shows it) holds 5 in quote EDFJ0001's extension row: in use.
delete from xlxsbjkzxxsz where xlxsbjkzxxsz_bh = 'ED0001';
insert into xlxsbjkzxxsz (xlxsbjkzxxsz_bh, xlxsbjkzxxsz_bjsx, xlxsbjkzxxsz_bt, xlxsbjkzxxsz_dyzd, xlxsbjkzxxsz_lbxs, xlxsbjkzxxsz_mc, xlxsbjkzxxsz_sjlx, xlxsbjkzxxsz_srfs, xlxsbjkzxxsz_sybjflid, xlxsbjkzxxsz_whr, xlxsbjkzxxsz_whrid, xlxsbjkzxxsz_whsj)
values ('ED0001', 90, 'N', 'KZSZ04', 'N', '删除数值', 'A', 'A', 'ED01', '系统管理员', 'ADMIN', '2026-12-15 09:00:00');
delete from xlxsbjkzxx where xlxsbjkzxx_bjdid = 'EDFJ0001';
insert into xlxsbjkzxx (xlxsbjkzxx_bjdid, xlxsbjkzxx_kzsz04, xlxsbjkzxx_whr, xlxsbjkzxx_whrid, xlxsbjkzxx_whsj)
values ('EDFJ0001', 5, '系统管理员', 'ADMIN', '2026-12-15 09:00:00');

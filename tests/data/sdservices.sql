-- Test records of the services and freight jobs (SdServiceJobTests); each INSERT follows a DELETE of its key.

-- Sales order SO-SD01 (two lines) the order-to-quote service (100860076) quotes in category QT01
-- (quote.sql, its configuration for module 100452001) at the list prices of price table QT260001.
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SO-SD01_A';
delete from xlxsbjd where xlxsbjd_bjdid = 'SO-SD01_A';
delete from xlxsbjpz where xlxsbjpz_mdid = 100452001;
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_bjflids, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj)
  values (100452001, 'QT01', '系统管理员', 'ADMIN', '2026-12-13T18:00:00');
delete from xlxlb where xlxlb_wlid in ('WLSD-1', 'WLSD-2');
insert into xlxlb (xlxlb_wlid, xlxlb_wlmc, xlxlb_xlxhid, xlxlb_xlggid, xlxlb_xlbzid, xlxlb_dydjid)
  values ('WLSD-1', 'YJV 3×185 电力电缆', 'YJV', '3×185', 'GB', '0.6/1kV'), ('WLSD-2', 'VV 4×16 电力电缆', 'VV', '4×16', 'GB', '0.6/1kV');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = 'QT260001' and xlxsjgbmx_xh in (81, 82);
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_syxh,
                       xlxsjgbmx_hsbj, xlxsjgbmx_hsbjm, xlxsjgbmx_wsbj, xlxsjgbmx_wsbjm)
  values ('QT260001', 81, 'YJV', '3×185', 'GB', '0.6/1kV', '米', 0, 123.4568, 123.4568, 123.4568, 123.4568),
         ('QT260001', 82, 'VV', '4×16', 'GB', '0.6/1kV', '米', 0, 45.5, 45.5, 45.5, 45.5);
delete from so where so_soid = 'SO-SD01';
insert into so (so_soid, so_ddrq, so_txy, so_bmid, so_xsqyid, so_lxr, so_lxdh) values ('SO-SD01', '2026-12-13', ' ', '01', ' ', '王五', '13700000000');
delete from somx where somx_soid = 'SO-SD01';
insert into somx (somx_soid, somx_soxh, somx_wlid, somx_xqsl, somx_jldw) values ('SO-SD01', 1, 'WLSD-1', 100, '米'), ('SO-SD01', 2, 'WLSD-2', 250, '米');

-- Extra-information settings of workflow step 0090 only: a required number (KZSZ01) and a required text (KZZF02).
delete from xlxsbjkzxxsz where xlxsbjkzxxsz_bh in ('900061', '900062');
insert into xlxsbjkzxxsz (xlxsbjkzxxsz_bh, xlxsbjkzxxsz_bjsx, xlxsbjkzxxsz_bt, xlxsbjkzxxsz_dyzd, xlxsbjkzxxsz_mc, xlxsbjkzxxsz_sjlx, xlxsbjkzxxsz_xsbz)
  values ('900061', 1, 'Y', 'KZSZ01', '运输距离', 'A', '0090'), ('900062', 2, 'Y', 'KZZF02', '交货地点', 'B', '0090');
delete from xlxsbjkzxx where xlxsbjkzxx_bjdid = 'SDFJ0001';

-- Freight rule of method 2 (运金比例) for region 320000, as its card saves it.
delete from xzqh where xzqh_xzqhid = '320000';
insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_ssjc) values ('320000', '86', '江苏省', '苏');
delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '320000';
insert into xlxsbjdqyfzb (xlxsbjdqyfzb_xzqhid, xlxsbjdqyfzb_yfjsfs, xlxsbjdqyfzb_tcpbl, xlxsbjdqyfzb_lcpbl, xlxsbjdqyfzb_dqyfxx, xlxsbjdqyfzb_whr, xlxsbjdqyfzb_whrid, xlxsbjdqyfzb_whsj)
  values ('320000', '2', 5, 3, 0, '系统管理员', 'ADMIN', '2026-12-13 20:00:00');

-- Price table 88180101 (base prices 100 and 40, adjusted from source D) with factor JZ01 (tzyzjj.sql: rule 1, plus
-- its value by model, spec and voltage), its lines with the factor rows the line card saves, waiting for the service.
delete from xlxsjgb where xlxsjgb_jgbid = '88180101';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_yxqs, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxpxfs, xlxsjgb_wsjgjsly, xlxsjgb_zzsl, xlxsjgb_tjzt)
  values ('88180101', '调价服务价格表', 'JGB', '2026-01-01', '1', 'J', 'D', 'R', 'A', '1', 0, 'W');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = '88180101';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_syxh,
                       xlxsjgbmx_wsjj, xlxsjgbmx_hsjj, xlxsjgbmx_wsjjm, xlxsjgbmx_hsjjm, xlxsjgbmx_wsbj, xlxsjgbmx_hsbj)
  values ('88180101', 1, 'SDTJ-YJV', '3×120', 'GB', '0.6/1kV', '米', 0, 100, 100, 100, 100, 100, 100),
         ('88180101', 2, 'SDTJ-VV', '4×25', 'GB', '0.6/1kV', '米', 0, 40, 40, 40, 40, 40, 40);
delete from xlxsjgbyzz0 where xlxsjgbyzz0_jgbid = '88180101';
insert into xlxsjgbyzz0 (xlxsjgbyzz0_jgbid, xlxsjgbyzz0_xh) values ('88180101', 1), ('88180101', 2);
delete from xlxsjgbyz where xlxsjgbyz_jgbid = '88180101';
insert into xlxsjgbyz (xlxsjgbyz_jgbid, xlxsjgbyz_yzid) values ('88180101', 'JZ01');
delete from xlxsjgbyzz1 where xlxsjgbyzz1_xlxhid in ('SDTJ-YJV', 'SDTJ-VV');
insert into xlxsjgbyzz1 (xlxsjgbyzz1_jgbid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_dydjid, xlxsjgbyzz1_yzz)
  values ('10000001', 'JZ01', 'SDTJ-YJV', '3×120', ' ', '0.6/1kV', 5), ('10000001', 'JZ01', 'SDTJ-VV', '4×25', ' ', '0.6/1kV', 5);

-- Quote RSBJD0001 of the reel segment jobs: two lines (each YJV 3×120, 1 Km; its cable 40 mm across, bending radius 15 times)
-- whose reel rows have no material, as an earlier 按分段装盘 of 1000*1 left it (no reel holds 1000 m of it), and the
-- freight ratio 0.04 of the seed's band 01 in region 120000.
delete from xlxsbjd where xlxsbjd_bjdid = 'RSBJD0001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_sydwid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('RSBJD0001', '2026-12-14', '装盘客户', '01', '系统管理员', 'ADMIN', '2026-12-14T09:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'RSBJD0001';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_bjsdbz)
values ('RSBJD0001', 1, 'YJV', '3×120', 'GB', '0.6/1kV', 'Km', 1, 'N'), ('RSBJD0001', 2, 'YJV', '3×120', 'GB', '0.6/1kV', 'Km', 1, 'N');
delete from xlxsbjdmxzp where xlxsbjdmxzp_bjdid = 'RSBJD0001';
insert into xlxsbjdmxzp (xlxsbjdmxzp_bjdid, xlxsbjdmxzp_bjdxh, xlxsbjdmxzp_zpxh, xlxsbjdmxzp_dc, xlxsbjdmxzp_ds, xlxsbjdmxzp_pjcz, xlxsbjdmxzp_pjwj, xlxsbjdmxzp_pjnj, xlxsbjdmxzp_pjkd, xlxsbjdmxzp_pjhs, xlxsbjdmxzp_pjjg, xlxsbjdmxzp_pjje, xlxsbjdmxzp_pjpz, xlxsbjdmxzp_pjzpz)
values ('RSBJD0001', 1, 1, '1000', 1, '', 0, 0, 0, 'Y', 0, 0, 0, 0), ('RSBJD0001', 2, 1, '1000', 1, '', 0, 0, 0, 'Y', 0, 0, 0, 0);
delete from xlxsbjdmxfd where xlxsbjdmxfd_bjdid = 'RSBJD0001';
insert into xlxsbjdmxfd (xlxsbjdmxfd_bjdid, xlxsbjdmxfd_bjdxh, xlxsbjdmxfd_xlfdyq, xlxsbjdmxfd_xlwj, xlxsbjdmxfd_zxwqbs, xlxsbjdmxfd_pjppqk, xlxsbjdmxfd_pjzje, xlxsbjdmxfd_pjzpz) values ('RSBJD0001', 1, '1000*1', 40, 15, '[]*1', 0, 0), ('RSBJD0001', 2, '1000*1', 40, 15, '[]*1', 0, 0);
delete from xlxsbjdqyfb4 where xlxsbjdqyfb4_xzqhid = '120000' and xlxsbjdqyfb4_yfjjqh = '01';
insert into xlxsbjdqyfb4 (xlxsbjdqyfb4_xzqhid, xlxsbjdqyfb4_yfjjqh, xlxsbjdqyfb4_ysfl) values ('120000', '01', 0.04);

-- Records of SeededPriceJobTests (ids SG* and price table 91260041, their own), on the seed's spec 3×70 (main core
-- section 70) and its reels. Price table 91260041 with the rule 4 factor JZ04 (table 40000001 of tests/data/tzyzjj.sql)
-- and one line SG-YJV 3×70, put in with no spec history row of its own: the seed's. SG-YJV of section 51-100 gets 3.5.
delete from xlxsjgb where xlxsjgb_jgbid = '91260041';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_yxqs, xlxsjgb_tjys, xlxsjgb_bjly, xlxsjgb_jjly, xlxsjgb_jsblfs, xlxsjgb_mxpxfs, xlxsjgb_wsjgjsly, xlxsjgb_zzsl, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj)
values ('91260041', '种子规格价格表', 'JGB', '2026-01-01', '1', 'J', 'A', 'R', 'A', '1', 0, '系统管理员', 'ADMIN', '2026-12-14 09:00:00');
delete from xlxsjgbyz where xlxsjgbyz_jgbid = '91260041';
insert into xlxsjgbyz (xlxsjgbyz_jgbid, xlxsjgbyz_yzid) values ('91260041', 'JZ04');
delete from xlxsjgbmx where xlxsjgbmx_jgbid = '91260041';
insert into xlxsjgbmx (xlxsjgbmx_jgbid, xlxsjgbmx_xh, xlxsjgbmx_xlxhid, xlxsjgbmx_xlggid, xlxsjgbmx_xlbzid, xlxsjgbmx_dydjid, xlxsjgbmx_jldw, xlxsjgbmx_syxh,
                       xlxsjgbmx_hsjj, xlxsjgbmx_wsjj, xlxsjgbmx_hsbj, xlxsjgbmx_wsbj)
values ('91260041', 1, 'SG-YJV', '3×70', 'GB', '0.6/1kV', 'Km', 0, 50000, 50000, 50000, 50000);
delete from xlxsjgbyzz0 where xlxsjgbyzz0_jgbid = '91260041';
insert into xlxsjgbyzz0 (xlxsjgbyzz0_jgbid, xlxsjgbyzz0_xh, xlxsjgbyzz0_yzz04) values ('91260041', 1, 0);
delete from xlxsjgbyzz4 where xlxsjgbyzz4_jgbid = '40000001' and xlxsjgbyzz4_xlxhid = 'SG-YJV';
insert into xlxsjgbyzz4 (xlxsjgbyzz4_jgbid, xlxsjgbyzz4_yzid, xlxsjgbyzz4_xlxhid, xlxsjgbyzz4_dydjid, xlxsjgbyzz4_xxjgid, xlxsjgbyzz4_zxjmxx, xlxsjgbyzz4_zxjmsx, xlxsjgbyzz4_yzz)
values ('40000001', 'JZ04', 'SG-YJV', ' ', ' ', 51, 100, 3.5);
-- Quote SGBJD0001 with one line SG-YJV 3×70, whose materials list names a structure-weight row packed in 铁木盘, 1000 a length.
delete from xlxsbjd where xlxsbjd_bjdid = 'SGBJD0001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjrq, xlxsbjd_kh, xlxsbjd_sydwid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('SGBJD0001', '2026-12-14', '示例客户', '01', '系统管理员', 'ADMIN', '2026-12-14T09:00:00');
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SGBJD0001';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl)
values ('SGBJD0001', 1, 1, 'SG-YJV', '3×70', 'GB', '0.6/1kV', 'Km', 2);
delete from xlxsclqd where xlxsclqd_xlxhid = 'SG-YJV';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh) values ('SG-YJV', '3×70', 'GB', '0.6/1kV', 'SGCZ', '01', 1, 1);
delete from xlxhjgczbnr where xlxhjgczbnr_jgczbid = 'SGCZ';
insert into xlxhjgczbnr (xlxhjgczbnr_jgczbid, xlxhjgczbnr_jgczbbbid, xlxhjgczbnr_jgczbxh, xlxhjgczbnr_drhh, xlxhjgczbnr_xlggid, xlxhjgczbnr_bzfs, xlxhjgczbnr_dc) values ('SGCZ', '01', 1, 1, '3×70', '铁木盘', '1000');

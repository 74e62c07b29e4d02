-- Records of SeededPriceJobTests (ids SG*, their own), on the seed's spec 3×70 and its reels.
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

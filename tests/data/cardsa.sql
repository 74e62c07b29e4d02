-- Test records of the cards checked by cardsa: one record per list, with the code rows it needs.
delete from xlxhb where xlxhb_xlxhid = 'SA-YJV22';
insert into xlxhb (xlxhb_xlxhid, xlxhb_xlxhmc, xlxhb_xlxhbh, xlxhb_tybz) values ('SA-YJV22', '交联聚乙烯绝缘钢带铠装电力电缆', 'SA-YJV22', 'N');

-- BJCPPJDWZLList: reel unit weight (saved by its card)
delete from xlbjpjdwzl where xlbjpjdwzl_xlxhid='SA-YJV22';
insert into xlbjpjdwzl (xlbjpjdwzl_bjcpjldw, xlbjpjdwzl_dydjid, xlbjpjdwzl_pjdwzl, xlbjpjdwzl_whr, xlbjpjdwzl_whrid, xlbjpjdwzl_whsj, xlbjpjdwzl_xlbzid, xlbjpjdwzl_xlggid, xlbjpjdwzl_xlxhid) values ('km', '0.6/1kV', '13.0000', '系统管理员', 'ADMIN', '2026-12-13T13:12:40', 'GB', '3×95', 'SA-YJV22');

-- BJFLList: quote category (saved by its card)
delete from xlxsbjfl where xlxsbjfl_bjflid='SA01';
insert into xlxsbjfl (xlxsbjfl_abjdhqjsbj, xlxsbjfl_babzfgdy, xlxsbjfl_bjbm, xlxsbjfl_bjcpfzjs, xlxsbjfl_bjdhqljbm, xlxsbjfl_bjdhqly, xlxsbjfl_bjdybjtxs, xlxsbjfl_bjflid, xlxsbjfl_bjflmc, xlxsbjfl_bjfltzm, xlxsbjfl_bjhyf, xlxsbjfl_bjjcllx, xlxsbjfl_bjljjcllx, xlxsbjfl_bjqstxs, xlxsbjfl_bz, xlxsbjfl_cpbjmrxsws, xlxsbjfl_cpmlid, xlxsbjfl_jgbbjbm, xlxsbjfl_jgbids, xlxsbjfl_jgbtjyss, xlxsbjfl_jgmbgrpid, xlxsbjfl_jjzjgbxh, xlxsbjfl_jlbjdhq, xlxsbjfl_jlrbjcp, xlxsbjfl_jmbgsyzid, xlxsbjfl_jsjgs, xlxsbjfl_jyf, xlxsbjfl_lbjclid, xlxsbjfl_ljjcllx, xlxsbjfl_ljjclpltjfw, xlxsbjfl_mrckc, xlxsbjfl_mxbh, xlxsbjfl_qyrq, xlxsbjfl_sdjgbclhqfw, xlxsbjfl_tbjclid, xlxsbjfl_tljtzgxqtcl, xlxsbjfl_tybz, xlxsbjfl_tzbj, xlxsbjfl_tzbjbjbb, xlxsbjfl_tzbjdhqlj, xlxsbjfl_tzclhq, xlxsbjfl_tzjgbbj, xlxsbjfl_tzwlhq, xlxsbjfl_whr, xlxsbjfl_whrid, xlxsbjfl_whsj, xlxsbjfl_xhabjcsdp, xlxsbjfl_xhggymhjs, xlxsbjfl_xscpbjxj, xlxsbjfl_xsfbh, xlxsbjfl_xsjgbbjjce, xlxsbjfl_xsjgbjj, xlxsbjfl_xsqyids, xlxsbjfl_xstzbjje, xlxsbjfl_xstzcpbj, xlxsbjfl_xstzzdxj, xlxsbjfl_xsxh, xlxsbjfl_xsykjjghj, xlxsbjfl_xsykjjglm, xlxsbjfl_xsylryzid, xlxsbjfl_xsyscp, xlxsbjfl_xsyxj, xlxsbjfl_xsyz, xlxsbjfl_xszdxj, xlxsbjfl_xtcpbjyz, xlxsbjfl_yfwlid, xlxsbjfl_yxjjcllx, xlxsbjfl_zdxjgs, xlxsbjfl_zdxjjcllx, xlxsbjfl_zdxjjcltxs, xlxsbjfl_zdxjjclxx, xlxsbjfl_zdxjqzbjdfl, xlxsbjfl_zlgzcls) values ('N', 'N', ' ', '1', ' ', '1', '#FF0000', 'SA01', '测试分类一', ' ', 'N', '1', 'N', '#FF0000', ' ', '5.0000', 'N', ' ', 'CUR', '1', '0', 'N', 'N', 'N', 'N', ' ', 'N', 'N', '1', '1', 'N', 'JGB', '2026-12-13T00:00:00', 'N', 'N', 'N', 'N', '2', 'N', '1', 'N', '1', 'N', '系统管理员', 'ADMIN', '2026-12-13T13:13:18', 'N', 'N', 'N', 'N', 'N', 'N', ' ', 'N', 'N', 'N', '1.0000', '0010', 'JGBBJ', 'N', 'N', 'N', 'N', 'N', 'N', 'N', 'N', ' ', 'N', '#FF0000', '0.0000', 'N', ' ');

-- BJCPXDList: quote product revision, under the fixed request number the list shows (saved by its card)
delete from xlxsbjylzdmx where xlxsbjylzdmx_sqdh='0000000000' and xlxsbjylzdmx_xh=1;
insert into xlxsbjylzdmx (xlxsbjylzdmx_bjddydjid, xlxsbjylzdmx_bjdxh, xlxsbjylzdmx_bjdxlbzid, xlxsbjylzdmx_bjdxlggid, xlxsbjylzdmx_bjdxlxhid, xlxsbjylzdmx_bz, xlxsbjylzdmx_dydjid, xlxsbjylzdmx_dzsc, xlxsbjylzdmx_sqdh, xlxsbjylzdmx_whr, xlxsbjylzdmx_whrid, xlxsbjylzdmx_whsj, xlxsbjylzdmx_xh, xlxsbjylzdmx_xlbzid, xlxsbjylzdmx_xlggid, xlxsbjylzdmx_xlxhid) values ('0.6/1kV', '1', 'GB', '3×95', 'SA-YJV22', '测试修订', '0.6/1kV', 'N', '0000000000', '系统管理员', 'ADMIN', '2026-12-13T13:15:00', '1.0000', 'GB', '3×120', 'SA-YJV22');

-- TJYZJDKCYZList: a material price factor (model JZJ, adjustment kind 1, of the price table by model, size,
-- voltage and standard) the list shows; its card sets the factor value calculation
delete from xlxsjgb where xlxsjgb_jgbid='10000001' and xlxsjgb_mxbh='JZJ';
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_tjys, xlxsjgb_whr, xlxsjgb_whrid, xlxsjgb_whsj) values ('10000001', '价格表调价因子价格表-型号&规格&电压&标准', 'JZJ', '1', '系统管理员', 'ADMIN', '2026-12-13T13:00:00');
delete from xlxstzyz where xlxstzyz_mxbh='JZJ' and xlxstzyz_yzid='JZ10';
insert into xlxstzyz (xlxstzyz_jgbid, xlxstzyz_jjfs, xlxstzyz_mxbh, xlxstzyz_tjlx, xlxstzyz_tjys, xlxstzyz_tjyzid, xlxstzyz_xsxh, xlxstzyz_yzid, xlxstzyz_yzmc, xlxstzyz_yzzjdkcjsfs) values ('10000001', 'JD', 'JZJ', '1.0000', '1', 'JZ10', '1.0000', 'JZ10', '铜价加点', 'M');

-- CLWLList: an item and the quote material it prices (code rows), then the material item the card saved
delete from wl where wl_wlid = 'SAWL0001';
insert into wl (wl_wlid, wl_mc, wl_gg, wl_tz, wl_cl, wl_jldw, wl_tybz) values ('SAWL0001', '无氧铜杆', '8mm', ' ', '铜', 'kg', 'N');
delete from xlxsbjcl where xlxsbjcl_bjclid = 'SABJCL01';
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_bjhq, xlxsbjcl_tybz, xlxsbjcl_zzsl, xlxsbjcl_qyrq) values ('SABJCL01', '铜', '2', 'N', 13, '2026-01-01');

delete from xlxsbjclwl where xlxsbjclwl_wlid = 'SAWL0001';
insert into xlxsbjclwl (xlxsbjclwl_bjclid, xlxsbjclwl_bz, xlxsbjclwl_whr, xlxsbjclwl_whrid, xlxsbjclwl_whsj, xlxsbjclwl_wlid) values ('SABJCL01', '测试', '系统管理员', 'ADMIN', '2026-12-13T13:15:32', 'SAWL0001');

-- CLQDList, CLCBList, CLYLList: a structure-weight table with one material column (code rows), and
-- the material list of the model SA-YJV22 3×95 made from it (the list's rows come from its import tools)
delete from xljgczbml where xljgczbml_jgczbid = 'SAJG01';
insert into xljgczbml (xljgczbml_jgczbid, xljgczbml_jgczbbbid, xljgczbml_jgczbmc, xljgczbml_czblx, xljgczbml_whr, xljgczbml_whrid, xljgczbml_whsj) values ('SAJG01', '1', '电力电缆尺重表', 'A', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xljgczblm where xljgczblm_jgczbid = 'SAJG01';
insert into xljgczblm (xljgczblm_jgczbid, xljgczblm_jgczbbbid, xljgczblm_czblmbh, xljgczblm_czblmmc, xljgczblm_clqdl, xljgczblm_bjclid) values ('SAJG01', '1', '1', '导体铜', '第01列', 'SABJCL01');
delete from xlxsclqd where xlxsclqd_xlxhid = 'SA-YJV22' and xlxsclqd_xlggid = '3×95';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_wpid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_jgczbxh, xlxsclqd_drhh, xlxsclqd_xh, xlxsclqd_clzl, xlxsclqd_sl01, xlxsclqd_shl01, xlxsclqd_cljgbl01, xlxsclqd_whr, xlxsclqd_whrid, xlxsclqd_whsj) values ('SA-YJV22', '3×95', 'GB', '0.6/1kV', 'ZZZZ', 'SAJG01', '1', 1, 1, 1, 2600, 2600, 0.5, 1, '系统管理员', 'ADMIN', '2026-12-13 13:00:00');

-- CLQDYZList: the price adjustment of SA-YJV22 3×95 in the price table 10000001 (saved by its card)
delete from xlxsjgbyzz1 where xlxsjgbyzz1_xlxhid='SA-YJV22' and xlxsjgbyzz1_jgbid='10000001';
insert into xlxsjgbyzz1 (xlxsjgbyzz1_dydjid, xlxsjgbyzz1_jgbid, xlxsjgbyzz1_tjdh, xlxsjgbyzz1_whr, xlxsjgbyzz1_whrid, xlxsjgbyzz1_whsj, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_yzz) values ('0.6/1kV', '10000001', '', '系统管理员', 'ADMIN', '2026-12-13T13:24:33.349', 'GB', '3×95', 'SA-YJV22', 'JZ01', '0.0000');
insert into xlxsjgbyzz1 (xlxsjgbyzz1_dydjid, xlxsjgbyzz1_jgbid, xlxsjgbyzz1_tjdh, xlxsjgbyzz1_whr, xlxsjgbyzz1_whrid, xlxsjgbyzz1_whsj, xlxsjgbyzz1_xlbzid, xlxsjgbyzz1_xlggid, xlxsjgbyzz1_xlxhid, xlxsjgbyzz1_yzid, xlxsjgbyzz1_yzz) values ('0.6/1kV', '10000001', '', '系统管理员', 'ADMIN', '2026-12-13T13:24:33.349', 'GB', '3×95', 'SA-YJV22', 'JZ10', '3.0000');

-- CLYLList: the material usage of SA-YJV22 3×120 in its workflow, at the review step awaiting ADMIN
delete from xlxsclqd where xlxsclqd_xlxhid = 'SA-YJV22' and xlxsclqd_xlggid = '3×120';
insert into xlxsclqd (xlxsclqd_xlxhid, xlxsclqd_xlggid, xlxsclqd_xlbzid, xlxsclqd_dydjid, xlxsclqd_jgczbid, xlxsclqd_jgczbbbid, xlxsclqd_gcid, xlxsclqd_wfid, xlxsclqd_wpid, xlxsclqd_wfinst, xlxsclqd_wfawaiter, xlxsclqd_wfhandler, xlxsclqd_actname, xlxsclqd_whr, xlxsclqd_whrid, xlxsclqd_whsj) values ('SA-YJV22', '3×120', 'GB', '0.6/1kV', 'SAJG01', '1', ' ', 'XLXSBJCLYL', '0030', 0, ',ADMIN,', ',ADMIN,', '提交', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');

-- CLYLZDSQList: a material usage request (as its card saves it) submitted to the step awaiting ADMIN
delete from xlxsbjylzd where xlxsbjylzd_sqdh = 'SA00000001';
insert into xlxsbjylzd (xlxsbjylzd_bjdid, xlxsbjylzd_bz, xlxsbjylzd_docgrpid, xlxsbjylzd_fjs, xlxsbjylzd_sqdh, xlxsbjylzd_sqrgh, xlxsbjylzd_sqsj, xlxsbjylzd_whr, xlxsbjylzd_whrid, xlxsbjylzd_whsj, xlxsbjylzd_wfid, xlxsbjylzd_wpid, xlxsbjylzd_wfinst, xlxsbjylzd_wfawaiter, xlxsbjylzd_wfhandler, xlxsbjylzd_actname) values (' ', '测试申请', '0', '0.0000', 'SA00000001', ' ', '2026-12-13 13:00:00', '系统管理员', 'ADMIN', '2026-12-13T13:26:43', 'XLXSBJYLZD', '0020', 0, ',ADMIN,', ',ADMIN,', '提交');

-- BJPF_FDList (opened from the quote card with p.BJDID and p.BJFLID): a quote of category SA01 with one line
-- in Km; its reel fee (the card's calculation) is made again by the card
delete from xlxsbjd where xlxsbjd_bjdid = 'SABJD00001';
insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_khid, xlxsbjd_xzqhid, xlxsbjd_whr, xlxsbjd_whrid, xlxsbjd_whsj) values ('SABJD00001', 'SA01', '2026-12-13', ' ', ' ', '系统管理员', 'ADMIN', '2026-12-13 13:00:00');
delete from xlxsbjdmxfd where xlxsbjdmxfd_bjdid = 'SABJD00001';
delete from xlxsbjdmxzp where xlxsbjdmxzp_bjdid = 'SABJD00001';
delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'SABJD00001';
insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xssx, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_xlbzid, xlxsbjdmx_dydjid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl) values ('SABJD00001', 1, 1, 'SA-YJV22', '3×95', 'GB', '0.6/1kV', 'Km', 2);

-- Rows a job needs before a user can enter data: users and their roles, the options the code
-- reads (with the defaults its comments give), and the code tables the pages fill their
-- lists from.

insert into sysuser (sysuser_userid, sysuser_username, sysuser_ryid, sysuser_bmid, sysuser_dbid) values
  ('ADMIN', '系统管理员', 'ADMIN', '01', 'DBERP'),
  ('BJY01', '报价员一', 'BJY01', '01', 'DBERP'),
  ('XSY01', '销售员一', 'XSY01', '02', 'DBERP');

-- The users as staff (staff number = the user's RYID): the awaiter and staff lists.
insert into rsryjbxx (rsryjbxx_gh, rsryjbxx_ryid, rsryjbxx_rymc, rsryjbxx_rzbm, rsryjbxx_sydwid, rsryjbxx_tybz, rsryjbxx_user) values
  ('ADMIN', 'ADMIN', '系统管理员', '01', '01', 'N', 'Y'),
  ('BJY01', 'BJY01', '报价员一', '01', '01', 'N', 'Y'),
  ('XSY01', 'XSY01', '销售员一', '02', '01', 'N', 'Y');

insert into role (roid, roname, rotybz, rozyjs) values
  ('XJY', '下级审核员', 'N', 'N'),
  ('SJY', '上级审核员', 'N', 'N'),
  ('HJY', '核价员', 'N', 'N');

insert into userrole (uruserid, urroleid) values
  ('ADMIN', 'XJY'), ('ADMIN', 'SJY'), ('ADMIN', 'HJY');

-- Options of the quotation modules (UMID 100860000 and the modules that name their own).
insert into sysoption (sysoption_umid, sysoption_opid, sysoption_value, sysoption_name) values
  (100860000, 'BJU002', '5', '报价金额小数位数'),
  (100860000, 'BJU003', 'Km', '报价计量单位(M/Km)'),
  (100860000, 'BJU012', '', '可用报价分类(空为全部)'),
  (100860000, 'BJU013', '0', '材料行情价格列布局'),
  (100860000, 'BJU016', '', '产品目录限制(空为不限)'),
  (100860000, 'BJU018', 'N', '手工价格覆盖基价'),
  (100860000, 'BJU019', '', '默认报价分类'),
  (100860000, 'BJU030', '-1', '数量小数位数(负数为默认格式)'),
  (100860000, 'BJU038', '', '使用标注显示的报价分类'),
  (100860000, 'BJU054', '2', '比率小数位数'),
  (100860000, 'BJU055', '', '增值税率%(空为不扣税)'),
  (100860000, 'BJU068', '', '数据发送方式'),
  (100860000, 'BJU070', 'N', '业务员自动完成输入'),
  (100860000, 'BJU072', 'N', '按电压等级排序'),
  (100860000, 'HJU006', '', '部门限制(空为不限)'),
  (100860000, 'HJU038', '', '数据范围(ZJ/BM)'),
  (100860000, 'KZZXU003', '', '受益单位限制(空为不限)'),
  (100860001, 'BJU002', '5', '报价金额小数位数'),
  (100860041, 'BJU056', '2', '加价小数位数'),
  (100860037, 'BJU002', '5', '报价金额小数位数'),
  (100860014, 'BJU003', 'Km', '报价计量单位(M/Km)'),
  (102579008, 'BJU003', 'Km', '报价计量单位(M/Km)'),
  (102579000, 'XLJGU007', 'A', '规格乘号规范(A为×)'),
  (100860020, 'XLJGU007', 'A', '规格乘号规范(A为×)'),
  (100486007, 'CGU009', '0', '行情采购最低价来源(0全部采购)'),
  (100860043, 'BJU069', '500', '外部报价导入每页行数'),
  (100860161, 'BJU061', '', '材料成本查询选项'),
  (100384006, 'XSU100', 'N', '按什么物料进行销售报价(N按正式物料)');

-- Quotation settings of the main module: the quote card's 明细操作 offers the line entries and
-- imports the configuration card (XSBJYWPZInfo) offers for it, in the card's order.
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_mrxlbzid, xlxsbjpz_xzmxkxx, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj) values
  ('100860000', 'GB', 'ZJBJ,WJDR,FZDR,QDDR,WLDR,WBBJD,WBPIC,GSDR,HTDR,WXCJD', '系统管理员', 'ADMIN', localtimestamp);
-- Material usage settings (module 100860014): requests are offered for the quote lines without a
-- materials list or without a price-table price (method "2,3").
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_clylzjfs, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj) values
  ('100860014', '2,3', '系统管理员', 'ADMIN', localtimestamp);
-- Salesperson quote approval settings (module 100860060): the quote PDF takes report layout 1.
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_bbysxh, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj) values
  ('100860060', '1', '系统管理员', 'ADMIN', localtimestamp);
-- A row for each of the other modules the configuration card offers (its list makes none), so that
-- each can be set there; the services that make quotes of sales orders (they read module 100452001's)
-- and of contracts (100860087, 100860088) take their quote category (报价分类IDS) from theirs.
insert into xlxsbjpz (xlxsbjpz_mdid, xlxsbjpz_whr, xlxsbjpz_whrid, xlxsbjpz_whsj)
  select m, '系统管理员', 'ADMIN', localtimestamp from unnest(array[100452001, 100860087, 100860088, 100860061, 100860020,
    100860064, 100860068, 100860043, 100860018, 100860027, 100860033, 100860063, 102373000, 100860038, 100860046]) m;
-- The document system is in use (文档系统 Y): a quote's file list (WJGLList) lists a group's files from
-- the file service, where the program's attachments are kept.
insert into fbsxtpz (fbsxtpz_wdxt) values ('Y');
-- Report layout 1 of the quote (form XLBJDInfo), stored as the report designer saves it (zlib):
--   <Report Name='销售报价单'><Cells><Cell>销售报价单</Cell><Cell>报价单号：{XLXSBJD_BJDID}</Cell>
--   <Cell>客户：{XLXSBJD_KH}</Cell><Cell>报价日期：{XLXSBJD_BJRQ}</Cell><Cell>型号：{XLXSBJDMX_XLXHID}
--   规格：{XLXSBJDMX_XLGGID} 数量：{XLXSBJDMX_BJSL} 单价：{XLXSBJDMX_CPBJ} 金额：{XLXSBJDMX_BJJE}</Cell>
--   <Cell>总金额：{XLXSBJD_ZJE}</Cell></Cells></Report>   (UTF-8, on one line)
insert into bbys (bbys_umid, bbys_formid, bbys_xh, bbys_sm, bbys_nr) values
  (100860000, 'XLBJDInfo', 1, '销售报价单', '\x789cb3094a2dc82f2a51f04bcc4db5557f39a5e1e99475cfba963ed9bdfd69ef54753b1be7d49c9c62086587266ba30f1685c8c1459ff66f7fbf675675844f44b093974b3c107bbad4a2287dba6ed1b30e1445de1eb5580c7b367de9b339f3510d0b0a44336b5e37aa85be11f1409607d04e8517cb5b9e2dd8832ee7ee0e927b3675c3cbf67e543927af609f5a05a0178076a3ca38073879d52abc6c9ff872d15c743d5eae686e6fd88da1303e0a49953e3448f521216f0700023faec5');

-- Companies, departments, salesmen, customers, regions.
insert into gs (gs_sydwid, gs_gsmc, gs_tybz) values ('01', '本公司', 'N');

insert into bm (bm_bmid, bm_mc, bm_mjbz, bm_sydwid, bm_tybz) values
  ('01', '销售管理部', 'Y', '01', 'N'),
  ('02', '销售一部', 'Y', '01', 'N');

insert into xsy (xsy_txy, xsy_xsybh, xsy_mc, xsy_bmid, xsy_ryid, xsy_rymc, xsy_gh, xsy_tybz, xsy_qyrq) values
  ('XSY01', 'XSY01', '销售员一', '02', 'XSY01', '销售员一', 'XSY01', 'N', '2020-01-01'),
  ('BJY01', 'BJY01', '报价员一', '01', 'BJY01', '报价员一', 'BJY01', 'N', '2020-01-01');

insert into kh (kh_khid, kh_mc, kh_txy, kh_tybz) values
  ('K0000001', '示例客户', 'XSY01', 'N');

insert into xzqh (xzqh_xzqhid, xzqh_fid, xzqh_province, xzqh_city, xzqh_county, xzqh_ssjc) values
  ('86', '', '中国', '', '', '中国'),
  ('110000', '86', '北京市', '', '', '京'),
  ('310000', '86', '上海市', '', '', '沪');

insert into hb (hb_hbid, hb_mc, hb_bwb, hb_hl) values ('RMB', '人民币', 'Y', 1);

-- Cable standards and voltage levels the quotation lists offer.
insert into xlbz (xlbz_xlbzid, xlbz_xlbzlxmc, xlbz_dzsc, xlbz_px) values ('GB', '国标', 'N', '1');

insert into xldydjb (xldydjb_dydjid, xldydjb_dydjfl, xldydjb_acdc, xldydjb_tybz, xldydjb_xh, xldydjb_xxlxdy, xldydjb_xxxxdy, xldydjb_dyjldw) values
  ('0.6/1kV', 'DY', 'AC', 'N', 1, 0.6, 1, 'kV'),
  ('8.7/15kV', 'ZY', 'AC', 'N', 2, 8.7, 15, 'kV');

-- The product catalogue ZZ that 导入 of the structure-weight table list files the tables it makes
-- under (StructureWeightImportPage); their card shows it and the list's query form offers it.
insert into xlxscpml (xlxscpml_cpmlid, xlxscpml_cpmlmc, xlxscpml_cpmllx, xlxscpml_sjy, xlxscpml_tybz, xlxscpml_xsxh) values ('ZZ', '其他', 'N', 'Y', 'N', 99);

-- Row numbers 1..1000 that queries join to number their output.
insert into idx (idx_id) select generate_series(1, 1000);

-- The first freight band: its formula (allocated rate times pieces, as the band card proposes)
-- is the one the by-item freight list sums; its reel material (铁木盘) is one the reel piece list offers;
-- its reel diameters 0 to 0 (no upper limit), as its card saves them left empty: every reel of the material.
insert into xlxsbjyfjjqj (xlxsbjyfjjqj_yfjjqh, xlxsbjyfjjqj_yfjjqjmc, xlxsbjyfjjqj_yfjsgs, xlxsbjyfjjqj_pjcz, xlxsbjyfjjqj_pjwjxx, xlxsbjyfjjqj_pjwjsx) values ('01', '区间1', '运率*运件', 'TMP', 0, 0);
-- Price table factors (model JZJ) of the rules by quote material (7), tonnage (8) and product feature
-- (C), each with the price table its rule module edits (XLXSTZYZ_JGBID, the id the factor card gives
-- it: the rule and a 1). Factors of rules 2, 6 and 7 cannot stand beside each other (the factor card
-- refuses it), and the rule cards have value boxes for JZ01..JZ10 only.
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_tjys) values
  ('70000001', '价格表调价因子价格表-报价材料', 'JZJ', '7'), ('80000001', '价格表调价因子价格表-每吨加价*材料重量', 'JZJ', '8'),
  ('C0000001', '价格表调价因子价格表-产品特性', 'JZJ', 'C');
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_jgbid, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid) values
  ('JZJ', 'JZ01', 'JZ01', '材料损耗', 'JD', 1, '7', '70000001', ' ', 0, 0, 0, '0'), ('JZJ', 'JZ02', 'JZ02', '每吨加价', 'JJ', 2, '8', '80000001', ' ', 0, 0, 0, '0'),
  ('JZJ', 'JZ03', 'JZ03', '产品特性加点', 'JD', 3, 'C', 'C0000001', ' ', 0, 0, 0, '0');
-- The rest of the program's fixed factors, quote factors BJ01..BJ20 (the quote's factor values
-- XLXSBJDYZZ0_YZZ01..20; the quote card builds its factor grid columns from these rows) and price
-- table factors JZ01..JZ10 (XLXSJGBYZZ0_YZZ01..10, the rule cards' value boxes), which a user edits
-- and never creates: unassigned, a name and no rule (a blank), and the 调价模块 (XLXSTZYZ_TJMDID) 0 the factor card
-- saves when none is chosen (the quote card's menus leave out a factor whose 调价模块 is empty).
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid) values
  ('BJD', 'BJ01', 'BJ01', '调整因子1', 'JJ', 1, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ02', 'BJ02', '调整因子2', 'JJ', 2, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ03', 'BJ03', '调整因子3', 'JJ', 3, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ04', 'BJ04', '调整因子4', 'JJ', 4, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ05', 'BJ05', '调整因子5', 'JJ', 5, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ06', 'BJ06', '调整因子6', 'JJ', 6, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ07', 'BJ07', '调整因子7', 'JJ', 7, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ08', 'BJ08', '调整因子8', 'JJ', 8, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ09', 'BJ09', '调整因子9', 'JJ', 9, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ10', 'BJ10', '调整因子10', 'JJ', 10, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ12', 'BJ12', '调整因子12', 'JJ', 12, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ13', 'BJ13', '调整因子13', 'JJ', 13, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ14', 'BJ14', '调整因子14', 'JJ', 14, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ15', 'BJ15', '调整因子15', 'JJ', 15, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ16', 'BJ16', '调整因子16', 'JJ', 16, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ17', 'BJ17', '调整因子17', 'JJ', 17, ' ', ' ', 0, 0, 1, '0'),
  ('BJD', 'BJ18', 'BJ18', '调整因子18', 'JJ', 18, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ19', 'BJ19', '调整因子19', 'JJ', 19, ' ', ' ', 0, 0, 1, '0'), ('BJD', 'BJ20', 'BJ20', '调整因子20', 'JJ', 20, ' ', ' ', 0, 0, 1, '0'),
  ('JZJ', 'JZ05', 'JZ05', '调整因子5', 'JJ', 5, ' ', ' ', 0, 0, 1, '0'), ('JZJ', 'JZ06', 'JZ06', '调整因子6', 'JJ', 6, ' ', ' ', 0, 0, 1, '0'), ('JZJ', 'JZ07', 'JZ07', '调整因子7', 'JJ', 7, ' ', ' ', 0, 0, 1, '0'),
  ('JZJ', 'JZ08', 'JZ08', '调整因子8', 'JJ', 8, ' ', ' ', 0, 0, 1, '0'), ('JZJ', 'JZ09', 'JZ09', '调整因子9', 'JJ', 9, ' ', ' ', 0, 0, 1, '0'), ('JZJ', 'JZ10', 'JZ10', '调整因子10', 'JJ', 10, ' ', ' ', 0, 0, 1, '0');
-- Reels (item, material, flange and barrel diameter, width in mm) and their prices in force: a reel fee
-- picks the reels a cable's diameter and bending radius fit; the reel fee by diameter names a reel by item.
-- The material is its code (TMP 铁木盘), as the freight bands and the reel list of a quote line name it.
insert into xlzppj (xlzppj_pjwlid, xlzppj_pjcz, xlzppj_pjwj, xlzppj_pjnj, xlzppj_pjkd, xlzppj_tybz) values
  ('PJ1400', 'TMP', 1400, 710, 710, 'N'), ('PJ1600', 'TMP', 1600, 800, 900, 'N');
insert into wl (wl_wlid, wl_mc, wl_tybz) values ('PJ1400', '铁木盘1400', 'N'), ('PJ1600', '铁木盘1600', 'N');
insert into xlzppjjg (xlzppjjg_pjcz, xlzppjjg_pjwj, xlzppjjg_pjnj, xlzppjjg_pjkd, xlzppjjg_pjjg, xlzppjjg_yxqs) values
  ('TMP', 1400, 710, 710, 900, '2026-01-01'), ('TMP', 1600, 800, 900, 1200, '2026-01-01');
-- The reel category of the reels' material (its id the material code TMP, its name the packing method 铁木盘 a
-- product's structure-weight row names): the packing-method list and the reel fee by packing method price a line
-- packed in 铁木盘 at its reels' highest price in force.
insert into xlzppjfl (xlzppjfl_pjflid, xlzppjfl_pjflmc) values ('TMP', '铁木盘');
-- Main materials (主材物料, XLZCWL; items of WL) the quote's 主材计划 dialog offers for its copper and aluminium
-- plan: nothing of the program keeps this list.
insert into wl (wl_wlid, wl_mc, wl_tybz) values ('ZCCU01', '铜杆', 'N'), ('ZCAL01', '铝杆', 'N');
insert into xlzcwl (xlzcwl_zcwlid) values ('ZCCU01'), ('ZCAL01');
-- Substitute units (替代计量单位) the quote feedback converts a line's quoted quantity by: a cable
-- kept in M is quoted in Km (1 Km = 1000 M), for every material (blank material id).
insert into jldwtd (jldwtd_jldw, jldwtd_tdjldw, jldwtd_hsxs, jldwtd_wlid) values ('M', 'Km', 1000, ' ');
-- Cable specs (规格表, spec numbering rule 0): the core structure and conductor cross-sections each
-- spec id stands for, in the order the price lists show them.
insert into xlggb (xlggb_xlggid, xlggb_xlggjdgz, xlggb_xxjgid, xlggb_dtjmzhid, xlggb_ggzjm, xlggb_ggzxs, xlggb_xh) values
  ('3×70', '0', '3', '70', 210, 3, 1), ('3×95', '0', '3', '95', 285, 3, 2), ('3×120', '0', '3', '120', 360, 3, 3),
  ('4×25', '0', '4', '25', 100, 4, 4), ('4×35', '0', '4', '35', 140, 4, 5), ('3×95+1×50', '0', '3+1', '95/50', 335, 4, 6);
-- The specs' history rows (理论规格号), as saving or importing a price line writes them for its spec: the spec
-- in its '×' form (CH), which the rules banded by section read a price line's spec through, and its '*' form (XH).
insert into xlxsbjxlggthb (xlxsbjxlggthb_xlggid, xlxsbjxlggthb_xlggidch, xlxsbjxlggthb_xlggidxh, xlxsbjxlggthb_whr, xlxsbjxlggthb_whrid, xlxsbjxlggthb_whsj) values
  ('3×70', '3×70', '3*70', '系统管理员', 'ADMIN', localtimestamp), ('3×95', '3×95', '3*95', '系统管理员', 'ADMIN', localtimestamp),
  ('3×120', '3×120', '3*120', '系统管理员', 'ADMIN', localtimestamp), ('4×25', '4×25', '4*25', '系统管理员', 'ADMIN', localtimestamp),
  ('4×35', '4×35', '4*35', '系统管理员', 'ADMIN', localtimestamp), ('3×95+1×50', '3×95+1×50', '3*95+1*50', '系统管理员', 'ADMIN', localtimestamp);
-- The quote factor (model BJD, rule A) that leads to a product's process steps: its dialog on the
-- process list (BJCPFZGX_SZFZFInfo) sets the value in the factor's price table (the factor card's id
-- for rule A). A price factor (调价类型 1 调价格, adjusting itself), as the card saves it: a quote's price takes it.
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_tjys) values ('A0000001', '报价单调价因子价格表-辅助费', 'BJD', 'A');
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_jgbid, xlxstzyz_qygygxxd, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid) values
  ('BJD', 'BJ11', 'BJ11', '辐照费', 'JJ', 11, 'A', 'A0000001', 'Y', ' ', 0, 0, 1, '0');
-- Standard processes and the process steps of one product (YJV 3×120 GB 0.6/1kV, size table
-- GYGX01 version 1, line 1) that the process list (BJCPFZGXList) shows for a quote line.
insert into bzgx (bzgx_bzgxid, bzgx_mc) values ('JY', '绝缘挤出'), ('FZ', '辐照交联');
insert into xlxhjgczbml (xlxhjgczbml_xlxhid, xlxhjgczbml_xlbzid, xlxhjgczbml_dydjid, xlxhjgczbml_jgczbid, xlxhjgczbml_jgczbxh) values ('YJV', 'GB', '0.6/1kV', 'GYGX01', 1);
insert into xlxhjgczbnr (xlxhjgczbnr_jgczbid, xlxhjgczbnr_jgczbbbid, xlxhjgczbnr_jgczbxh, xlxhjgczbnr_drhh, xlxhjgczbnr_xlggid) values ('GYGX01', '1', 1, 1, '3×120');
insert into xlxhgggxb (xlxhgggxb_jgczbid, xlxhgggxb_jgczbbbid, xlxhgggxb_jgczbxh, xlxhgggxb_drhh, xlxhgggxb_jsxh, xlxhgggxb_bzgxid, xlxhgggxb_xlclid, xlxhgggxb_xlclzlid) values
  ('GYGX01', '1', 1, 1, 1, 'JY', ' ', ' '), ('GYGX01', '1', 1, 1, 2, 'FZ', ' ', ' ');
-- A quote material and the price table factor (model JZJ, rule 1) that names it: the materials
-- list (CLQDList) offers it in its add-material menu; a base material (报价基准 Y, as its card saves it by
-- default), which the quote category card offers as a 重量关注材料.
insert into xlxsbjcl (xlxsbjcl_bjclid, xlxsbjcl_bjclmc, xlxsbjcl_bjhq, xlxsbjcl_tybz, xlxsbjcl_zzsl, xlxsbjcl_qyrq, xlxsbjcl_bjjz) values ('CU', '铜', '1', 'N', 13, '2026-01-01', 'Y');
insert into xlxsjgb (xlxsjgb_jgbid, xlxsjgb_jgbmc, xlxsjgb_mxbh, xlxsjgb_tjys) values ('10000001', '价格表调价因子价格表-材料用量', 'JZJ', '1');
insert into xlxstzyz (xlxstzyz_mxbh, xlxstzyz_yzid, xlxstzyz_tjyzid, xlxstzyz_yzmc, xlxstzyz_jjfs, xlxstzyz_xsxh, xlxstzyz_tjys, xlxstzyz_jgbid, xlxstzyz_bjclid, xlxstzyz_mrtbyz, xlxstzyz_tjbzdyzz, xlxstzyz_tjbzxyzz, xlxstzyz_tjlx, xlxstzyz_tjmdid) values
  ('JZJ', 'JZ04', 'JZ04', '铜用量', 'JJ', 4, '1', '10000001', 'CU', ' ', 0, 0, 0, '0');
-- Plants and item categories: the import of materials from the usage results (CLWL_DRInfo) picks a
-- plant and the categories of the products and of their materials.
insert into gc (gc_gcid, gc_gcmc, gc_tybz) values ('1000', '本厂', 'N');
insert into pl (pl_piid, pl_mc, pl_tybz) values ('01', '产成品', 'N'), ('02', '原材料', 'N');
-- Core section combinations (导体截面组合) of the seed's specs (xlggb_dtjmzhid above): the main core
-- section (DTJM1) and the section of the second core group (DTJM2), which the rules banded by section
-- (kinds 3, 4, 5) and the section queries read.
insert into xldtjmzhb (xldtjmzhb_dtjmzhid, xldtjmzhb_dtjm1, xldtjmzhb_dtjm2) values
  ('70', 70, null), ('95', 95, null), ('120', 120, null), ('25', 25, null), ('35', 35, null), ('95/50', 95, '50');

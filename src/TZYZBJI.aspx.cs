/*
 * Edits one record of adjustment factor values on a single card. The record is keyed by JGBID,
 * process category (GYFLBM), voltage level (DYDJID), conductor type (DTLX), a main-core
 * cross-section range (ZXJMXX to ZXJMSX) and the three strings XHBHZF1, XHBHZF2 and XHBBHZF. Each
 * factor value is stored as its own row in XLXSBJDYZZI, one row per factor ID. The page parameter
 * TJYZList is a comma-separated list of "BJnn|label" entries, and it drives the input labels,
 * which inputs are enabled, which values are loaded and which rows are reinserted. Hidden OLD_
 * fields carry the key as last loaded or saved across postbacks, so an edit can still find the
 * original rows after the user changes key fields.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card page built on SingleCardBase. The base class calls the overrides below at fixed
    /// points: control state, record loading, new and copy, validation, and before and after save
    /// or delete. This class supplies the SQL and the per-factor handling for those points.
    /// </summary>
    public class ConductorVoltageSectionPage : SingleCardBase
    {
        // 工艺分类列表
        public const int GYFLCount = 167;

        /// <summary>
        /// Server controls declared by the markup. Their names must match the control IDs on the
        /// page, and the Condition pairs are also looked up by name at run time.
        /// </summary>
        protected gtLabel GtLabel9;
        /// <summary>
        /// Process category selector. Its values are column 5 of ArrGYFL, not column 0, so saved
        /// GYFLBM values are those column-5 codes.
        /// </summary>
        protected gtComboBox cbxGYFLBM;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxDTLX;
        protected gtLabel GtLabel1;
        /// <summary>
        /// Lower bound of the main-core cross-section range. Validation rejects negative values and
        /// a value above a non-zero upper bound.
        /// </summary>
        protected gtNumTextBox txtZXJMXX;
        protected gtLabel GtLabel10;
        /// <summary>
        /// Upper bound of the main-core cross-section range. Zero means the range has no upper
        /// limit, both in validation and in the overlap query.
        /// </summary>
        protected gtNumTextBox txtZXJMSX;
        protected gtLabel GtLabel2;
        /// <summary>
        /// XHBHZF1, XHBHZF2 and XHBBHZF are used in every key match exactly as entered, with no
        /// trimming. Values that differ only by spaces therefore count as separate keys.
        /// </summary>
        protected gtTextBox txtXHBHZF1;
        protected gtLabel GtLabel4;
        protected gtTextBox txtXHBHZF2;
        protected gtLabel GtLabel8;
        protected gtTextBox txtXHBBHZF;
        /// <summary>
        /// Twenty label/input pairs, ConditionLabel1..20 and ConditionValue1..20. Code finds them
        /// with FindControl("ConditionValue" + j) for j from 1 to 20, so renaming any of them
        /// breaks that lookup with a null control. Input j holds the value of factor ID "BJ"
        /// followed by j padded to two digits.
        /// </summary>
        protected gtLabel ConditionLabel1;
        protected gtNumTextBox ConditionValue1;
        protected gtLabel ConditionLabel11;
        protected gtNumTextBox ConditionValue11;
        protected gtLabel ConditionLabel2;
        protected gtNumTextBox ConditionValue2;
        protected gtLabel ConditionLabel12;
        protected gtNumTextBox ConditionValue12;
        protected gtLabel ConditionLabel3;
        protected gtNumTextBox ConditionValue3;
        protected gtLabel ConditionLabel13;
        protected gtNumTextBox ConditionValue13;
        protected gtLabel ConditionLabel4;
        protected gtNumTextBox ConditionValue4;
        protected gtLabel ConditionLabel14;
        protected gtNumTextBox ConditionValue14;
        protected gtLabel ConditionLabel5;
        protected gtNumTextBox ConditionValue5;
        protected gtLabel ConditionLabel15;
        protected gtNumTextBox ConditionValue15;
        protected gtLabel ConditionLabel6;
        protected gtNumTextBox ConditionValue6;
        protected gtLabel ConditionLabel16;
        protected gtNumTextBox ConditionValue16;
        protected gtLabel ConditionLabel7;
        protected gtNumTextBox ConditionValue7;
        protected gtLabel ConditionLabel17;
        protected gtNumTextBox ConditionValue17;
        protected gtLabel ConditionLabel8;
        protected gtNumTextBox ConditionValue8;
        protected gtLabel ConditionLabel18;
        protected gtNumTextBox ConditionValue18;
        protected gtLabel ConditionLabel9;
        protected gtNumTextBox ConditionValue9;
        protected gtLabel ConditionLabel19;
        protected gtNumTextBox ConditionValue19;
        protected gtLabel ConditionLabel10;
        protected gtNumTextBox ConditionValue10;
        protected gtLabel ConditionLabel20;
        protected gtNumTextBox ConditionValue20;
        protected gtLabel GtLabel5;
        /// <summary>
        /// Maintainer name and time are display-only. SetControlState always disables them, and
        /// they are filled from the session user and the current time.
        /// </summary>
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Session user ID of the maintainer, set alongside txtWHR on new, copy and save.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// JGBID of the record. It comes from the XLXSBJDYZZI_JGBID page parameter on new or copy
        /// and is part of every key match.
        /// </summary>
        protected HiddenField txtJGBID;
        /// <summary>
        /// Factor ID used as the YZID key parameter when the record is reloaded on postback. It is
        /// reset to the FirstYZID page parameter on first load and after saving.
        /// </summary>
        protected HiddenField txtYZID;
        protected HiddenField txtOLD_YZID;
        /// <summary>
        /// Hidden copies of the key as it stood when the record was last loaded or saved.
        /// LoadRecord refreshes them, and so does Master_AfterSaveAction. On postback LoadRecord
        /// uses them to find the record, and the edit branch of DataLogicValid uses them to exclude
        /// the record being edited.
        /// </summary>
        protected HiddenField txtOLD_GYFLBM;
        protected HiddenField txtOLD_DYDJID;
        protected HiddenField txtOLD_DTLX;
        protected HiddenField txtOLD_ZXJMSX;
        protected HiddenField txtOLD_ZXJMXX;
        protected HiddenField txtOLD_XHBHZF1;
        protected HiddenField txtOLD_XHBHZF2;
        protected HiddenField txtOLD_XHBBHZF;

        /// <summary>
        /// Process category table with GYFLCount rows of seven strings each. Because the array size
        /// is a constant, the initializer must supply exactly GYFLCount rows, so adding or removing
        /// a row means changing the constant too. This file reads only three columns: column 1 is
        /// the displayed text, column 5 is the combo value, and column 6 is passed to
        /// DSMAC.IsRegMAC to decide whether the row is offered.
        /// </summary>
        public static readonly string[,] ArrGYFL = new string[GYFLCount, 7]
        {
            { "CGY001", "超高压线缆",  "ArrGYPZQD", "ArrCGYCS", "101457005", "CGYDL", "XLDGY018" }
            , { "ZY001", "中压线缆", "ArrZYGYPZQD", "ArrZYCS",  "101457006", "ZYDL", "XLDZY018" }
            , { "DY001", "低压线缆（无屏蔽）",  "ArrDYGYPZQD", "ArrDYCS", "101457007", "DYWPPDL", "XLDDY018" }
            , { "DY002", "低压线缆（有屏蔽）",  "ArrDY002GYPZQD", "ArrDY002CS", "101457008", "DYYPPDL", "XLDDY028" }
            , { "DX001", "不带护套布电线",  "ArrDX001GYPZQD", "ArrDX001CS", "101457009", "WHTBDX", "XLDDX018" }
            , { "DX002", "对绞软电线工艺",  "ArrDX002GYPZQD", "ArrDX002CS", "101457010", "WHTDJRDX", "XLDDX028" }
            , { "DX003", "不带护套软电线",  "ArrDX003GYPZQD", "ArrDX003CS", "101457011", "WHTRDX", "XLDDX038" }
            , { "DX004", "带护套布电线",  "ArrDX004GYPZQD", "ArrDX004CS", "101457012", "YHTBDX", "XLDDX048" }
            , { "DX005", "带护套软电线",  "ArrDX005GYPZQD", "ArrDX005CS", "101457013", "YHTRDX", "XLDDX058" }
            , { "DX006", "扁形无护套电线",  "ArrDX006GYPZQD", "ArrDX006CS", "101457014", "BXWHTDX", "XLDDX068" }
            , { "GF001", "光伏电缆",  "ArrGFGYPZQD", "ArrGFCS", "101457015", "GFDL", "XLDGF018" }
            , { "KZ001", "控制线缆",  "ArrKZ001GYPZQD", "ArrKZ001CS", "101457016", "KZDL", "XLDKZ018" }
            , { "JKJY001", "架空绝缘线",  "ArrJKJY001GYPZQD", "ArrJKJY001CS", "101457017", "JKJYDL", "XLDJK018" }
            , { "JSJ001", "计算机线缆",  "ArrJSJ001GYPZQD", "ArrJSJ001CS", "101457018", "JSJDL", "XLDJS018" }
            , { "FH001", "柔性防火电缆", "ArrFH001GYPZQD", "ArrFH001CS", "101457023", "FHDL", "XLDFH018" }
            , { "GSDL001", "高寿命低压电力电缆",  "ArrGSDL001GYPZQD", "ArrGSDL001CS",  "101457025", "GSMDYDL", "XLDGS018" }
            , { "GSDX001", "高寿命电线",  "ArrGSDX001GYPZQD", "ArrGSDX001CS", "101457026", "GSMDX", "XLDGS028" }
            , { "NRDX001", "耐热交联聚烯烃电线", "ArrNRDX001GYPZQD", "ArrNRDX001CS",  "101457027", "NRJLDX", "XLDNR018" }
            , { "FH002", "云母带矿物绝缘波纹铜护套电缆",  "ArrFH002GYPZQD", "ArrFH002CS",  "101457028", "YMDKWJYDL", "XLDFH028" }
            , { "FH003", "额定电压750V及以下矿物绝缘电缆",  "ArrFH003GYPZQD", "ArrFH003CS",  "101457029", "KWJYDL", "XLDFH038" }
            , { "FH004", "金属护套无机矿物绝缘电缆",  "ArrFH004GYPZQD", "ArrFH004CS",  "101457030", "WJKWJYDL", "XLDFH048" }
            , { "TLSZ001", "铁路数字信号电缆",  "ArrTLSZ001GYPZQD", "ArrTLSZ001CS",  "101457031", "TLSZXHDL", "XLDTL018" }
            , { "DYBP001", "低压变频电缆",  "ArrDYBP001GYPZQD", "ArrDYBP001CS",  "101457032", "DYBPDL", "XLDBP018" }
            , { "ZYBP001", "中压变频电缆",  "ArrZYBP001GYPZQD", "ArrZYBP001CS",  "101457033", "ZYBPDL", "XLDBP028" }
            , { "TLXH001", "铁路信号电缆",  "ArrTLXH001GYPZQD", "ArrTLXH001CS",  "101457034", "TLXHDL", "XLDTL028" }
            , { "TLYDQ001", "应答器数据传输电缆",  "ArrTLYDQ001GYPZQD", "ArrTLYDQ001CS",  "101457035", "TLYDQDL", "XLDTL038" }
            , { "TLJZ001", "铁路列车计轴综合信号电缆",  "ArrTLJZ001GYPZQD", "ArrTLJZ001CS",  "101457036", "TLJZDL", "XLDTL048" }
            , { "TLZH001", "铁路综合屏蔽信号电缆",  "ArrTLZH001GYPZQD", "ArrTLZH001CS",  "101457037", "TLZHDL", "XLDTL058" }
            , { "TLDC001", "铁路长途对称通信电缆",  "ArrTLDC001GYPZQD", "ArrTLDC001CS",  "101457038", "TLDCDL", "XLDTL068" }
            , { "SJL001", "数字通信用水平对绞电缆",  "ArrSJL001GYPZQD", "ArrSJL001CS",  "101457039", "SZTXDL", "XLDSJ018" }
            , { "ZRRDL001", "通信电源用阻燃耐火软电缆",  "ArrZRRDL001GYPZQD", "ArrZRRDL001CS",  "101457040", "TXZRNHDL", "XLDRDL018" }
            , { "KZ002", "企业标准控制电缆",  "","",  "101457041", "KZDLQB", "XLDKZ028" }
            , { "KZ003", "氟塑料控制电缆",  "","",  "101457042", "KZDLFSL", "XLDKZ038" }
            , { "KZ004", "硅橡胶控制电缆", "","",  "101457043", "KZDLGXJ", "XLDKZ048" }
            , { "JSJ002", "耐高温计算机电缆",  "","",  "101457044", "JSJDLNGW", "XLDJS028" }
            , { "DHJ001", "电焊机电缆", "","", "101457045", "DHJDL", "XLDDHJ018" }
            , { "TYXT001", "通用橡套软电缆",  "","", "101457046", "TYXTRDL", "XLDXT018" }
            , { "LJX", "铝绞线",  "ArrLJX001GYPZQD", "ArrLJX001CS",  "101457047", "LJX001", "XLDLJX018" }
            , { "GXLJX", "钢芯铝绞线",  "ArrLJX002GYPZQD", "ArrLJX002CS",  "101457048", "LJX002", "XLDLJX028" }
            , { "FFGXLJX", "防腐型钢芯铝绞线",  "ArrLJX003GYPZQD", "ArrLJX003CS",  "101457049", "LJX003", "XLDLJX038" }
            , { "KZ005", "煤矿用控制电缆",  "ArrKZ005GYPZQD", "ArrKZ005CS", "101457061", "MKKZDL", "XLDMTKZ018" }
            , { "CYDY001", "船用低压电力电缆", "","", "", "CYDYDL", "XLDCYDY018" }
            , { "MT001", "采煤机软电缆",  "ArrMT001GYPZQD", "ArrMT001CS", "101457051", "MKCMJRDL", "XLDMT018" }
            , { "MT002", "采煤机屏蔽监视加强型软电缆",  "ArrMT002GYPZQD", "ArrMT002CS", "101457052", "MKCMJPBJSRDL", "XLDMT028" }
            , { "MT003", "采煤机金属屏蔽软电缆",  "ArrMT003GYPZQD","ArrMT003CS", "101457053", "MKCMJJSPBRDL", "XLDMT038" }
            , { "MT004", "移动软电缆", "ArrMT004GYPZQD", "ArrMT004CS",  "101457054", "MKYDRDL", "XLDMT048" }
            , { "MT005", "移动金属屏蔽监视型软电缆",  "ArrMT005GYPZQD", "ArrMT005CS", "101457055", "MKYDJSPBJSRDL", "XLDMT058" }
            , { "MT006", "移动屏蔽软电缆", "ArrMT006GYPZQD", "ArrMT006CS",  "101457056", "MKYDPBRDL", "XLDMT068" }
            , { "MT007", "煤矿用电钻电缆",  "ArrMT007GYPZQD", "ArrMT007CS", "101457057", "MKDZDL", "XLDMT078" }
            , { "MT008", "煤矿用移动轻型软电缆",  "ArrMT008GYPZQD", "ArrMT008CS", "101457058", "MKYDQXRDL", "XLDMT088" }
            , { "MT009", "煤矿用矿工帽灯线",   "ArrMT009GYPZQD", "ArrMT009CS", "101457070", "MKMDX", "XLDMT098" }
            , { "MT010", "煤矿用中压电力电缆",  "ArrMT010GYPZQD",  "ArrMT010CS",  "101457059", "MKDLDL", "XLDMT108" }
            , { "CLGY001", "车辆高压电缆", "","",  "", "CLGYDL", "XLDCLGY018" }
            , { "FN001", "风能电缆", "","",  "101457151", "FNDL", "XLDFN018" }
            , { "MT011", "煤矿用低压电力电缆",  "ArrMT011GYPZQD", "ArrMT011CS",  "101457060", "MKDYDLDL", "XLDMT118" }
            , { "QYB001", "潜油泵电缆",  "ArrQYB001GYPZQD", "ArrQYB001CS",  "101457062", "QYBDL", "XLDQYBDL8" }
            , { "QCX001", "德标汽车低压线",  "ArrQCX001GYPZQD", "ArrQCX001CS",  "101457087", "DBQCDYX", "XLDQCDY018" }
            , { "QCCD001", "电动汽车充电用电缆工艺",  "ArrQCCD001GYPZQD", "ArrQCCD001CS",  "101457088", "DDQCCDYDL", "XLDQCCD018" }
            , { "JCX001", "低压轨道交通车辆电缆工艺",  "ArrJCX001GYPZQD", "ArrJCX001CS",  "101457063", "DYGDJTDL", "XLDGDCL018" }
            , { "JCX002", "动车组第二类型低烟无卤标准壁电缆工艺",  "ArrJCX002GYPZQD", "ArrJCX002CS",  "101457064", "DCZDEDL", "XLDGDCL028" }
            , { "JCX003", "铁路客车用电线电缆工艺",  "ArrJCX003GYPZQD", "ArrJCX003CS",  "101457065", "TLKCYDL", "XLDGDCL038" }
            , { "JCX004", "低烟无卤标准壁电缆工艺",  "ArrJCX004GYPZQD", "ArrJCX004CS",  "101457066", "DCZBZBDL", "XLDGDCL048" }
            , { "JZX001", "家装环保电线工艺",   "ArrJZX001GYPZQD", "ArrJZX001CS", "101457067", "JZHBDX", "XLDHBDX018" }
            , { "CLGY001", "车辆高压电缆工艺",   "ArrCLGY001GYPZQD", "ArrCLGY001CS",  "101457068", "CLGY001", "XLDCLGY018" }
            , { "SJJ001", "升降机电缆工艺",  "ArrSJJ001GYPZQD", "ArrSJJ001CS", "101457069", "SJJDL", "XLDSJJ018" }
            , { "MKTX001", "煤矿用通信电缆", "","", "", "MKTXDL", "XLDMTTX018" }
            , { "GF002", "铝合金光伏电缆工艺",   "ArrGFLHJGYPZQD", "ArrGFLHJCS", "101457071", "GFLHJDL", "XLDGF028" }
            , { "DJYJX001", "电机引接线工艺",   "ArrDJYJX001GYPZQD", "ArrDJYJX001CS", "101457072", "DJYJX", "XLDYJX018" }
            , { "CYDY001", "船用低压电力电缆工艺",   "ArrCYDY001GYPZQD", "ArrCYDY001CS",  "101457073", "CYDYDL", "XLDCYDY018" }
            , { "MKTX001", "煤矿用通信电缆工艺",   "ArrMKTX001GYPZQD", "ArrMKTX001CS",  "101457074", "MKTXDL", "XLDMTTX018" }
            , { "TL001", "拖链电缆工艺",  "ArrTL001GYPZQD", "ArrTL001CS",  "101457075", "TLDL", "XLDTLDL018" }
            , { "BDL001", "扁电缆工艺", "ArrBDL001GYPZQD", "ArrBDL001CS",  "101457076", "BXYDRDL", "XLDBDL018" }
            , { "YDXT001", "移动橡套卷筒电缆工艺",   "ArrYDXT001GYPZQD", "ArrYDXT001CS", "101457077", "YDXTDL", "XLDYDXT018" }
            , { "DGJ001", "盾构机用软电缆工艺",  "ArrDGJ001GYPZQD", "ArrDGJ001CS",  "101457078", "DGJRDL", "XLDDGJ018" }
            , { "CYZY001", "船用中压电力电缆工艺",   "ArrCYZY001GYPZQD", "ArrCYZY001CS",  "101457079", "CYZYDL", "XLDCYZY018" }
            , { "CYKZ001", "船用控制电缆工艺",  "ArrCYKZ001GYPZQD", "ArrCYKZ001CS",  "101457080", "CYKZDL", "XLDCYKZ018" }
            , { "CYYB001", "船用仪表电缆工艺",  "ArrCYYB001GYPZQD","ArrCYYB001CS",  "101457081", "CYYBDL", "XLDCYYB018" }
            , { "CYBDX001", "船用电线工艺","","", "101457082", "CYBDX", "XLDCYDX018" }
            , { "JYZY001", "舰用中压电力电缆工艺",  "ArrJYZY001GYPZQD", "ArrJYZY001CS",  "101457083", "JYZYDL", "XLDJYZY018" }
            , { "JYDY001", "舰用低压电力电缆工艺",  "ArrJYDY001GYPZQD", "ArrJYDY001CS",  "101457084", "JYDYDL", "XLDJYDY018" }
            , { "JYTX001", "舰用通信电缆工艺",  "ArrJYTX001GYPZQD", "ArrJYTX001CS",  "101457085", "JYTXDL", "XLDJYTX018" }
            , { "JYKZ001", "舰用控制电缆工艺",  "ArrJYKZ001GYPZQD", "ArrJYKZ001CS",  "101457086", "JYKZDL", "XLDJYKZ018" }
            , { "CYZYBP01", "船用中压变频电力电缆工艺",   "ArrCYZYBP01GYPZQD","ArrCYZYBP01CS", "101457089", "CYZYBPDL", "XLDCYBP018" }
            , { "CYZYBP02", "船用低压变频电力电缆工艺",   "ArrCYZYBP02GYPZQD", "ArrCYZYBP02CS",  "101457090", "CYDYBPDL", "XLDCYBP028" }
            , { "HYGC01", "海洋工程低压电力电缆工艺",  "ArrHYGC01GYPZQD", "ArrHYGC01CS",  "101457091", "HYGCDYDL", "XLDHYDY018" }
            , { "HYGC02", "海洋工程通信电缆工艺",  "ArrHYGC02GYPZQD", "ArrHYGC02CS",  "101457092", "HYGCTXDL", "XLDHYTX018" }
            , { "LJX004", "铝合金绞线工艺",   "ArrLJX004GYPZQD", "ArrLJX004CS", "101457093", "LJX004", "XLDLJX048" }
            , { "LJX005", "钢芯铝合金绞线工艺",   "ArrLJX005GYPZQD", "ArrLJX005CS", "101457094", "LJX005", "XLDLJX058" }
            , { "LJX006", "铝合金芯铝绞线工艺",  "ArrLJX006GYPZQD", "ArrLJX006CS", "101457095", "LJX006", "XLDLJX068" }
            , { "LJX007", "铝包钢芯铝绞线工艺",   "ArrLJX007GYPZQD", "ArrLJX007CS",  "101457096", "LJX007", "XLDLJX078" }
            , { "LJX008", "铝包钢芯铝合金绞线工艺",   "ArrLJX008GYPZQD", "ArrLJX008CS",  "101457097", "LJX008", "XLDLJX088" }
            , { "RBQC01", "日标单芯汽车线工艺",   "ArrRBQC01GYPZQD", "ArrRBQC01CS",  "101457101", "RBQC01", "XLDRBQC018" }
            , { "RBQC02", "日标多芯汽车线工艺",   "ArrRBQC02GYPZQD", "ArrRBQC02CS",  "101457102", "RBQC02", "XLDRBQC028" }
            , { "GBQC01", "国标单芯汽车线工艺",   "ArrGBQC01GYPZQD", "ArrGBQC01CS",  "101457103", "GBQC01", "XLDGBQC018" }
            , { "GBQC02", "国标多芯汽车线工艺",   "ArrGBQC02GYPZQD", "ArrGBQC02CS",  "101457104", "GBQC02", "XLDGBQC028" }
            , { "MBQC01", "美标单芯汽车线工艺", "ArrMBQC01GYPZQD", "ArrMBQC01CS",  "101457105", "MBQC01", "XLDMBQC018" }
            , { "XNYQC01", "新能源单芯汽车线工艺", "ArrXNYQC01GYPZQD", "ArrXNYQC01CS",  "101457106", "XNYQC01", "XLDXNY018" }
            , { "XNYQC02", "新能源多芯汽车线工艺", "ArrXNYQC02GYPZQD", "ArrXNYQC02CS",  "101457107", "XNYQC02", "XLDXNY028" }
            , { "LXDL01", "螺旋电缆工艺",  "ArrLXDL01GYPZQD", "ArrLXDL01CS",  "101457108", "LXDL01", "XLDLXDL018" }
            , { "HTQYBDL", "示例企业丙潜油泵电缆",   "ArrHTQYBDLGYPZQD", "ArrHTQYBDLCS",  "101457109", "HTQYBDL", "XLDHTQYBDL8" }
            , { "DBTXSJCSDL", "德标通讯及数据传输用电缆工艺",   "ArrDBTXSJCSDLGYPZQD", "ArrDBTXSJCSDLCS",  "101457110", "DBTXSJCSDL", "XLDDBTXSJ018" }
            , { "EN50525", "EN50525系列工艺",  "ArrEN50525GYPZQD","ArrEN50525CS", "101457111", "EN50525", "XLDEN50525018" }
            , { "EN50214", "EN50214系列扁线工艺", "ArrEN50214GYPZQD", "ArrEN50214CS", "101457112", "EN50214", "XLDEN50214018" }
            , { "EN50618", "EN50618系列光伏电缆工艺", "ArrEN50618GYPZQD", "ArrEN50618CS", "101457113", "EN50618", "XLDEN50618018" }
            , { "EN50620", "EN50620电动汽车充电电缆工艺", "ArrEN50620GYPZQD", "ArrEN50620CS", "101457114", "EN50620", "XLDEN50620018" }
            , { "OBDYDL", "欧标低压电力电缆工艺",  "ArrOBDYDLGYPZQD", "ArrOBDYDLCS",  "101457115", "OBDYDL", "XLDOBDYDL8" }
            , { "OBDYAZX", "欧标电源安装电线工艺",  "ArrOBDYAZXGYPZQD", "ArrOBDYAZXCS", "101457116", "OBDYAZX", "XLDOBDYAZX8" }
            , { "ABDYDL", "澳标低压电力电缆工艺",   "ArrABDYDLGYPZQD","ArrABDYDLCS", "101457117", "ABDYDL", "XLDABDYDL8" }
            , { "ABKZDL", "澳标控制电缆工艺",  "ArrABKZDLGYPZQD", "ArrABKZDLCS", "101457118", "ABKZDL", "XLDABKZDL8" }
            , { "UL758", "美标UL758电器布线电线电缆工艺",  "ArrUL758GYPZQD", "ArrUL758CS", "101457119", "UL758", "XLDUL7588" }
            , { "UL1277", "美标UL1277电源和控制托架电缆工艺",  "ArrUL1277GYPZQD", "ArrUL1277CS", "101457120", "UL1277", "XLDUL12778" }
            , { "UL62", "美标UL62软线及装置线工艺",   "ArrUL62GYPZQD", "ArrUL62CS", "101457121", "UL62", "XLDUL628" }
            , { "UL83", "美标UL83热塑性绝缘电线电缆工艺",   "ArrUL83GYPZQD", "ArrUL83CS", "101457122", "UL83", "XLDUL838" }
            , { "UL44", "美标UL44热固性绝缘电线电缆工艺",   "ArrUL44GYPZQD", "ArrUL44CS", "101457123", "UL44", "XLDUL448" }
            , { "ANQBDL", "示例企业己企标电缆工艺",  "ArrANQBDLGYPZQD", "ArrANQBDLCS", "101457124", "ANQBDL", "XLDANQBDL8" }
            , { "DXAZ001", "安装用电线工艺",  "ArrDXAZ001GYPZQD", "ArrDXAZ001CS", "101457125", "DXAZ001", "XLDDXAZ018" }
            , { "YSDGDL", "影视灯光电缆",   "ArrYSDGDLGYPZQD", "ArrYSDGDLCS", "101457126", "YSDGDL", "XLDYSDGDL8" }
            , { "YXX", "音响线", "","", "101457127", "YXX", "XLDYXX018" }
            , { "SPTZ001", "射频电缆工艺",   "","", "101457128", "SPTZ001", "XLDSPTZ018" }
            , { "YDDQYRDL", "移动电器用软电缆工艺",   "ArrYDDQYRDLGYPZQD", "ArrYDDQYRDLCS", "101457129", "YDDQYRDL", "XLDRDL028" }
            , { "MKBPXTRDL", "煤矿用变频橡套软电缆工艺",  "ArrMKBPXTRDLGYPZQD", "ArrMKBPXTRDLCS", "101457131", "MKBPXTRDL", "XLDMTBP018" }
            , { "HLDYYBXJRDL", "示例企业乙低压乙丙橡胶软电缆", "ArrHLDYYBXJRDLGYPZQD", "ArrHLDYYBXJRDLCS", "101457132", "HLDYYBXJRDL", "XLDYBXJ018" }
            , { "HLZYYBXJRDL", "示例企业乙中压乙丙橡胶软电缆", "ArrHLZYYBXJRDLGYPZQD", "ArrHLZYYBXJRDLCS", "101457133", "HLZYYBXJRDL", "XLDYBXJ028" }
            , { "SCYXTRDL", "梭车用金属屏蔽加强型橡套软电缆",  "ArrSCYXTRDLGYPZQD", "ArrSCYXTRDLCS", "101457134", "SCYXTRDL", "XLDSCYRDL018" }
            , { "TLGTDX", "铁路贯通地线",  "ArrTLGTDXGYPZQD", "ArrTLGTDXCS", "101457135", "TLGTDX", "XLDGTDX018" }
            , { "TLLXTZDL", "铁路通信漏泄同轴电缆",  "ArrTLLXTZDLGYPZQD", "ArrTLLXTZDLCS", "101457136", "TLLXTZDL", "XLDLXTZ018" }
            , { "HDZYDL", "核电中压电缆", "ArrHDZYDLGYPZQD", "ArrHDZYDLCS", "101457137", "HDZYDL", "XLDHDZY018" }
            , { "HDDYDL", "核电低压电缆", "ArrHDDYDLGYPZQD", "ArrHDDYDLCS", "101457138", "HDDYDL", "XLDHDDY018" }
            , { "HDKZDL", "核电站用1E级控制电缆",  "ArrHDKZDLGYPZQD", "ArrHDKZDLCS", "101457139", "HD1EKZDL", "XLDHDKZ018" }
            , { "HDCLDL", "核电测量电缆", "ArrHDCLDLGYPZQD", "ArrHDCLDLCS", "101457140", "HDCLDL", "XLDHDCL018" }
            , { "HDBCDL", "核级补偿电缆", "ArrHDBCDLGYPZQD", "ArrHDBCDLCS", "101457141", "HDBCDL", "XLDHDBC018" }
            , { "JYHDDYDL", "舰用核电低压电力电缆",  "ArrJYHDDYDLGYPZQD", "ArrJYHDDYDLCS", "101457142", "JYHDDYDL", "XLDJYHDDY018" }
            , { "JYHDKZDL", "舰用核电控制电缆",  "ArrJYHDKZDLGYPZQD", "ArrJYHDKZDLCS", "101457143", "JYHDKZDL", "XLDJYHDKZ018" }
            , { "JYHDTXDL", "舰用核电通信电缆",  "ArrJYHDTXDLGYPZQD", "ArrJYHDTXDLCS", "101457144", "JYHDTXDL", "XLDJYHDTX018" }
            , { "FSLDYWPPDL", "氟塑料绝缘电力电缆", "ArrFSLDYWPPDLGYPZQD", "ArrFSLDYWPPDLCS", "101457146", "FSLDYWPPDL", "XLDDY038" }
            , { "FSLDYYPPDL", "氟塑料绝缘有屏蔽电力电缆", "ArrFSLDYYPPDLGYPZQD", "ArrFSLDYYPPDLCS", "101457147", "FSLDYYPPDL", "XLDDY048" }
            , { "GXJDYWPPDL", "硅橡胶绝缘电力电缆", "ArrGXJDYWPPDLGYPZQD", "ArrGXJDYWPPDLCS", "101457148", "GXJDYWPPDL", "XLDDY058" }
            , { "GXJDYYPPDL", "硅橡胶绝缘有屏蔽电力电缆", "ArrGXJDYYPPDLGYPZQD", "ArrGXJDYYPPDLCS", "101457149", "GXJDYYPPDL", "XLDDY068" }
            , { "HDYBDX", "核电用布电线", "ArrHDYBDXGYPZQD", "ArrHDYBDXCS", "101457150", "HDYBDX", "XLDHDBDX018" }
            , { "CNDL", "储能电缆工艺", "ArrCNDLGYPZQD", "ArrCNDLCS", "101457152", "CNDL", "XLDCN018" }
            , { "LJX009", "钢绞线工艺",  "ArrLJX009GYPZQD", "ArrLJX009CS", "101457153", "LJX009", "XLDLJX098" }
            , { "LJX010", "铝包钢绞线工艺",  "ArrLJX010GYPZQD", "ArrLJX010CS", "101457154", "LJX010", "XLDLJX108" }
            , { "BCDL", "补偿电缆工艺",  "ArrBCDLGYPZQD", "ArrBCDLCS", "101457155", "BCDL", "XLDBC018" }
            , { "LJX011", "钢芯耐热铝合金绞线工艺",  "ArrLJX011GYPZQD", "ArrLJX011CS", "101457156", "LJX011", "XLDLJX118" }
            , { "LJX012", "铝包钢芯耐热铝合金绞线工艺",  "ArrLJX012GYPZQD", "ArrLJX012CS", "101457157", "LJX012", "XLDLJX128" }
            , { "LJX013", "钢芯高强度耐热铝合金绞线工艺",  "ArrLJX013GYPZQD", "ArrLJX013CS", "101457158", "LJX013", "XLDLJX138" }
            , { "LJX014", "圆线同心绞铝包殷钢芯铝合金绞线工艺",  "ArrLJX014GYPZQD", "ArrLJX014CS", "101457159", "LJX014", "XLDLJX148" }
            , { "LJX015", "钢芯耐热铝合金型线绞线工艺",  "ArrLJX015GYPZQD", "ArrLJX015CS", "101457160", "LJX015", "XLDLJX158" }
            , { "KBSQBDL", "示例企业丁企标电缆工艺",  "", "", "101457162", "KBSQBDL", "XLDKBSQBDL8" }
            , { "OBZLCDDL", "欧标直流充电用电缆工艺",  "", "", "101457163", "OBZLCDDL", "XLDOBCD018" }
            , { "OBJLCDDL", "欧标交流充电用电缆工艺",  "", "", "101457164", "OBJLCDDL", "XLDOBCD028" }
            , { "BYZYDL", "示例企业戊专用电缆工艺",  "ArrBYZYDLGYPZQD", "ArrBYZYDLCS", "101457170", "BYZYDL", "XLDBYZY018" }
            , { "HDYBDL", "核电仪表电缆工艺",  "ArrHDYBDLGYPZQD", "ArrHDYBDLCS", "101457171", "HDYBDL", "XLDHDYB018" }
            , { "HDTXDL", "核电通信电缆工艺",  "ArrHDTXDLGYPZQD", "ArrHDTXDLCS", "101457172", "HDTXDL", "XLDHDTX018" }
            , { "DQDXDL", "电气化铁路27.5kV单相交流交联聚乙烯绝缘电缆工艺",  "ArrDQDXDLGYPZQD", "ArrDQDXDLCS", "101457173", "DQDXDL", "XLDDQDX018" }
            , { "DC1500DL", "DC1500V直流电缆工艺",  "ArrDC1500DLGYPZQD", "ArrDC1500DLCS", "101457174", "DC1500DL", "XLDDC1500018" }
            , { "TXDL", "通信电缆工艺",  "ArrTXDLGYPZQD", "ArrTXDLCS", "101457175", "TXDL", "XLDTX018" }
            , { "HDTZDL", "核电同轴电缆工艺",  "ArrHDTZDLGYPZQD", "ArrHDTZDLCS", "101457176", "HDTZDL", "XLDHDTZ018" }
            , { "FSLAZDL", "氟塑料安装线", "ArrFSLAZDLGYPZQD", "ArrFSLAZDLCS", "101457178", "FSLAZDL", "XLDFSLAZ018" }
            , { "DFDLZYGY", "示例企业甲自研工艺", "", "", "101457177", "DFDLZYGY", "XLDDFDLZYGY018" }
            , { "YDYDJJLYXDL", "移动用丁腈聚氯乙烯电缆工艺", "ArrYDYDJJLYXDLGYPZQD", "ArrYDYDJJLYXDLCS", "101457179", "YDYDJJLYXDL", "XLDYD018" }
            , { "YDYDJJLYXBDL", "移动用丁腈聚氯乙烯扁电缆工艺", "ArrYDYDJJLYXBDLGYPZQD", "ArrYDYDJJLYXBDLCS", "101457180", "YDYDJJLYXBDL", "XLDYD028" }
            , { "YDYTXTRDL", "移动用弹性体软电缆工艺", "ArrYDYTXTRDLGYPZQD", "ArrYDYTXTRDLCS", "101457181", "YDYTXTRDL", "XLDYD038" }
            , { "HKHTYHFJHWJYDXDL", "航空航天用含氟聚合物绝缘电线电缆工艺", "ArrHKHTYHFJHWJYDXDLGYPZQD", "ArrHKHTYHFJHWJYDXDLCS", "101457182", "HKHTYHFJHWJYDXDL", "XLDHKHT018" }
            , { "ZYJLHDDL", "中压交流海底电缆工艺", "ArrZYJLHDDLGYPZQD", "ArrZYJLHDDLCS", "101457183", "ZYJLHDDL", "XLDHD018" }
            , { "CGYJLHDDL", "超高压交流海底电缆工艺", "ArrCGYJLHDDLGYPZQD", "ArrCGYJLHDDLCS", "101457184", "CGYJLHDDL", "XLDHD028" }
            , { "ZLHDDL", "直流海底电缆工艺", "ArrZLHDDLGYPZQD", "ArrZLHDDLCS", "101457185", "ZLHDDL", "XLDHD038" }
        };

        /// <summary>
        /// Hides the base Master with the strongly typed master page. The cast throws if the page
        /// runs under any other master, and FindControl on its ContentFormControl depends on this
        /// type.
        /// </summary>
        public new MasterSingleCard Master
        {
            // The cast is repeated on every access; nothing is cached.
            get { return (MasterSingleCard)Page.Master; }
        }

        /// <summary>
        /// Entity bound to the base card through CurEntity. LoadRecord fills its Param keys, and
        /// the save and delete hooks set its UpdateSql and DeleteSql.
        /// </summary>
        private readonly ConductorPriceFactor entity = new ConductorPriceFactor();

        #region 加载

        /// <summary>
        /// Runs on every request. It sets the module identity, binds master and entity, and sizes
        /// the dialog before InitPage, because InitPage in the base relies on these being set.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860149; //按工艺分类、电压、因子版本--导体类型电压等级主芯截面范围调整--编辑:100860149
            UMName = "按工艺分类导体类型电压等级主芯截面范围调";

            // CurMaster and CurEntity must be assigned before InitPage, which drives loading and
            // saving through them.
            CurMaster = Master;
            //重点：主体外实体和Master绑定
            CurEntity = entity;

            PageHeight = 450; //设置页面模式框高度
            PageWidth = 500;
            // Labels and decimal places of the condition inputs are set on every request, not only
            // the first. This way they are in place before InitPage, whether or not the request is
            // a postback.
            SetTJYZLable(); //设置条件列表的标签
            // txtYZID is seeded only on first load. On postback it keeps the posted value, which
            // LoadRecord then uses as the YZID key.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// Adds one report field to the XLXSBJDYZZI report source for each factor in XLXSTZYZ with
        /// MXBH 'BJD' and TJYS 'I'. The fields follow display order XSXH, then ID. The base call
        /// then adds the standard fields.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(DB);
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='I' order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID  ");
            DataSet DS = DB.OpenDataSet(SQL);
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                // The field name TZYZ_ plus the trimmed factor ID must match the column aliases
                // generated in ReportRecordSetAdd. Example: factor BJ04 gives TZYZ_BJ04.
                string sFieldName = "TZYZ_" + DS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sFieldValue = DS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                AddUserReportField("XLXSBJDYZZI", sFieldName, sFieldValue, "N");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Builds the report query for the current key. The per-factor rows are pivoted into a
        /// single row with one column per factor, for the factors with TJYS 'J'.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL1 = new SqlBuilder(DB);
            SqlBuilder SQL = new SqlBuilder(DB);

            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC ");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='J'");
            SQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
            DataSet DS = DB.OpenDataSet(SQL);

            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                // Each factor adds one column that sums only the rows with that factor ID and
                // counts every other row as 0, which turns rows into columns. Example: IDs BJ01
                // and BJ02 give ",sum(decode(XLXSBJDYZZI_YZID, 'BJ01', XLXSBJDYZZI_YZZ, 0)) as
                // TZYZ_BJ01,sum(decode(... 'BJ02' ...)) as TZYZ_BJ02".
                SQL1.Add(string.Format(",sum(decode(XLXSBJDYZZI_YZID, '{0}', XLXSBJDYZZI_YZZ, 0)) as TZYZ_{0}", DS.Tables[0].Rows[i][0].ToString().Trim()));
            }
            // Every generated column starts with a comma, so the constant 1 gives the select list
            // a valid first item. With no factors the query is just "select 1 from XLXSBJDYZZI
            // where …".
            SQL1.Text = "select 1" + SQL1.Text
                + " from XLXSBJDYZZI where XLXSBJDYZZI_JGBID='" + txtJGBID.Value.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZI_GYFLBM = '" + cbxGYFLBM.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZI_DYDJID = '" + (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim()).Replace("'", "''")
                + "' and XLXSBJDYZZI_DTLX = '" + cbxDTLX.SelectedValue.Trim().Replace("'", "''")
                + "' and XLXSBJDYZZI_ZXJMSX= " + txtZXJMSX.Value + " and XLXSBJDYZZI_ZXJMXX= " + txtZXJMXX.Value
                + " and XLXSBJDYZZI_XHBHZF1= '" + txtXHBHZF1.Text.Replace("'", "''")
                + "' and XLXSBJDYZZI_XHBHZF2= '" + txtXHBHZF2.Text.Replace("'", "''")
                + "' and XLXSBJDYZZI_XHBBHZF= '" + txtXHBBHZF.Text.Replace("'", "''") + "' ";

            // Registers the query under the same report name that ReportDataSetAdd used for the
            // field list.
            AddUserReportSQL("XLXSBJDYZZI", SQL1);
            base.ReportRecordSetAdd();
        }

        #endregion 加载

        #region 设置按钮和文本框的状态-SetControlState

        /// <summary>
        /// After the base sets the general state, the maintainer fields are locked. In add, copy
        /// and edit states, only the condition inputs whose factor appears in TJYZList are enabled.
        /// In other states the inputs keep whatever the base set.
        /// </summary>
        protected override void SetControlState()
        {
            //设置按钮和文本框的状态
            base.SetControlState();

            // Maintainer name and time are never edited by hand. They are written by code on new,
            // copy and save.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                // All twenty condition inputs are disabled first, so an input whose factor is not
                // in TJYZList stays read-only.
                gtNumTextBox txtControl;
                for (int i = 1; i <= 20; i++)
                {
                    txtControl = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("ConditionValue" + i);
                    txtControl.Enabled = false;
                }

                // Every TJYZList entry is tested against all twenty prefixes. An entry is split on
                // commas only, so a label must not contain a comma.
                string sTJYZList = PageParam.GetRTrimString("TJYZList");
                string[] arrTJYZ = sTJYZList.Split(',');
                for (int i = 0; i < arrTJYZ.Length; i++)
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        // The prefix includes the "|" separator, so "BJ01|" cannot match an entry
                        // for BJ010. Example: j = 7 gives "BJ07|", which enables ConditionValue7.
                        String sYZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                        txtControl = (BraraRia.N_CONTROL.gtNumTextBox)Master.ContentFormControl.FindControl("ConditionValue" + j.ToString().Trim());
                        if (arrTJYZ[i].StartsWith(sYZID))
                        {
                            txtControl.Enabled = true;
                        }
                    }
                }
            }
        }

        #endregion 设置按钮和文本框的状态-SetControlState

        #region 状态转换曾使用的过程--包括数据装载过程（LoadRecord）,新建记录过程（OnNewRecorder），拷贝记录过程（OnCopyRecorder）

        /// <summary>
        /// Loads the record by its key, then loads the factor values. The key comes from page
        /// parameters on first load and from the hidden OLD_ fields on postback, so a reload still
        /// finds the record after the visible key fields are edited. The hidden fields are then
        /// resynchronised with what was loaded.
        /// </summary>
        protected override void LoadRecord()
        {
            //状态转换曾使用的过程
            //（LoadRecord）－数据装载过程，把界面字段同数据库实体类进行数据绑定；
            //（OnNewRecorder）－新建记录过程
            //（OnCopyRecorder）－拷贝记录过程
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSBJDYZZI_JGBID", PageParam.GetRTrimString("XLXSBJDYZZI_JGBID"));
                entity.Param.Add("XLXSBJDYZZI_GYFLBM", PageParam.GetRTrimString("XLXSBJDYZZI_GYFLBM"));
                entity.Param.Add("XLXSBJDYZZI_DTLX", PageParam.GetRTrimString("XLXSBJDYZZI_DTLX"));
                entity.Param.Add("XLXSBJDYZZI_DYDJID", PageParam.GetRTrimString("XLXSBJDYZZI_DYDJID"));
                entity.Param.Add("XLXSBJDYZZI_ZXJMSX", PageParam.GetRTrimString("XLXSBJDYZZI_ZXJMSX"));
                entity.Param.Add("XLXSBJDYZZI_ZXJMXX", PageParam.GetRTrimString("XLXSBJDYZZI_ZXJMXX"));
                entity.Param.Add("XLXSBJDYZZI_XHBHZF1", PageParam.GetRTrimString("XLXSBJDYZZI_XHBHZF1"));
                entity.Param.Add("XLXSBJDYZZI_XHBHZF2", PageParam.GetRTrimString("XLXSBJDYZZI_XHBHZF2"));
                entity.Param.Add("XLXSBJDYZZI_XHBBHZF", PageParam.GetRTrimString("XLXSBJDYZZI_XHBBHZF"));
                entity.Param.Add("XLXSBJDYZZI_YZID", PageParam.GetRTrimString("XLXSBJDYZZI_YZID"));
            }
            else
            {
                // Postback: the key comes from the hidden OLD_ fields. Empty category, conductor
                // type and voltage level are replaced with a single space, matching how blank keys
                // are stored.
                entity.Param.Add("XLXSBJDYZZI_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZI_GYFLBM", txtOLD_GYFLBM.Value.Trim().Equals("") ? " " : txtOLD_GYFLBM.Value.Trim());
                entity.Param.Add("XLXSBJDYZZI_DTLX", txtOLD_DTLX.Value.Trim().Equals("") ? " " : txtOLD_DTLX.Value.Trim());
                entity.Param.Add("XLXSBJDYZZI_DYDJID", txtOLD_DYDJID.Value.Trim().Equals("") ? " " : txtOLD_DYDJID.Value.Trim());
                entity.Param.Add("XLXSBJDYZZI_ZXJMSX", txtOLD_ZXJMSX.Value);
                entity.Param.Add("XLXSBJDYZZI_ZXJMXX", txtOLD_ZXJMXX.Value);
                entity.Param.Add("XLXSBJDYZZI_XHBHZF1", txtOLD_XHBHZF1.Value);
                entity.Param.Add("XLXSBJDYZZI_XHBHZF2", txtOLD_XHBHZF2.Value);
                entity.Param.Add("XLXSBJDYZZI_XHBBHZF", txtOLD_XHBBHZF.Value);
                entity.Param.Add("XLXSBJDYZZI_YZID", txtYZID.Value.Trim());
            }
            // The base loads the record through the entity using the Param keys added above and
            // binds it to the controls.
            base.LoadRecord();

            // Stores the key as now shown on the form. Later postbacks and the edit overlap check
            // compare against this state.
            txtOLD_GYFLBM.Value = cbxGYFLBM.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim();
            txtOLD_DTLX.Value = cbxDTLX.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            txtOLD_XHBHZF1.Value = txtXHBHZF1.Text;
            txtOLD_XHBHZF2.Value = txtXHBHZF2.Text;
            txtOLD_XHBBHZF.Value = txtXHBBHZF.Text;

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            SQL.Clear();
            // The format argument "I" makes the table XLXSBJDYZZI, the same table as the entity.
            // The query reads every factor row stored under the loaded key.
            SQL.Add(string.Format(" select XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ from XLXSBJDYZZ{0} ", "I"));
            SQL.Add(string.Format(" where   XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_GYFLBM=:pGYFLBM  ", "I"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_DYDJID=:pDYDJID and XLXSBJDYZZ{0}_DTLX=:pDTLX  ", "I"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX ", "I"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_XHBHZF1=:pXHBHZF1 and XLXSBJDYZZ{0}_XHBHZF2=:pXHBHZF2 ", "I"));
            SQL.Add(string.Format("     and XLXSBJDYZZ{0}_XHBBHZF=:pXHBBHZF  ", "I"));
            SQL.Add(string.Format("     order by XLXSBJDYZZ{0}_YZID", "I"));
            SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
            // The blank-to-space substitution matches the save path, so rows saved with an empty
            // category or voltage level are found again.
            SQL.ParamByName("pGYFLBM").Value = cbxGYFLBM.SelectedValue.Trim().Equals("") ? " " : cbxGYFLBM.SelectedValue.Trim();
            SQL.ParamByName("pDYDJID").Value = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            SQL.ParamByName("pDTLX").Value = cbxDTLX.SelectedValue.Trim();
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            SQL.ParamByName("pXHBHZF1").Value = txtXHBHZF1.Text;
            SQL.ParamByName("pXHBHZF2").Value = txtXHBHZF2.Text;
            SQL.ParamByName("pXHBBHZF").Value = txtXHBBHZF.Text;

            DataSet DS = DB.OpenDataSet(SQL);
            // Each stored factor value is copied into its numbered input. Only rows whose ID
            // appears in TJYZList are copied. Example: a row BJ05 with value 1.2 sets
            // ConditionValue5 to 1.2.
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
            {
                string sYZID = DS.Tables[0].Rows[i][0].ToString().Trim();
                // A value that StrToFloat cannot read comes through as that method's result for
                // bad input; no error is raised here.
                double fYZZ = CMISproConvert.StrToFloat(DS.Tables[0].Rows[i][1].ToString().Trim());
                // The test looks for ID plus "|" anywhere in the list, which for IDs of the form
                // BJnn finds the same entries as the prefix test used elsewhere.
                if (PageParam.GetRTrimString("TJYZList").Contains(sYZID + "|"))
                {
                    for (int j = 1; j <= 20; j++)
                    {
                        String sYZID1 = "BJ" + j.ToString().PadLeft(2, '0');
                        gtNumTextBox txtControl = (gtNumTextBox)Master.ContentFormControl.FindControl("ConditionValue" + j.ToString().Trim());
                        if (sYZID.Equals(sYZID1)) txtControl.Value = fYZZ;
                    }
                }
            }
        }

        /// <summary>
        /// After the base clears the card for a new record, the JGBID is taken from the page
        /// parameter and the maintainer is stamped with the session user and the current time.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZI_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// A copy keeps the copied field values from the base, but JGBID and maintainer are taken
        /// from the page parameter and the current session, as for a new record.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            txtJGBID.Value = PageParam.GetRTrimString("XLXSBJDYZZI_JGBID");
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        #endregion 状态转换曾使用的过程--包括数据装载过程（LoadRecord）,新建记录过程（OnNewRecorder），拷贝记录过程（OnCopyRecorder）

        #region 数据逻辑过程-DataLogicValid

        /// <summary>
        /// Runs before saving. It checks required fields and the cross-section range, then refuses
        /// the save if, for any factor in TJYZList, another row under the same JGBID, category,
        /// voltage, conductor type and three strings has an overlapping range. The first failing
        /// check shows its message and returns false.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!(base.DataLogicValid()))
                return false;

            // Category, voltage level and conductor type must be chosen. Only the selected value
            // is checked, not that it still exists in the lists.
            if (cbxGYFLBM.SelectedValue.Trim().Equals("")) { ShowMessage("工艺分类不允许为空！"); return false; }
            if (cbxDYDJID.SelectedValue.Trim().Equals("")) { ShowMessage("电压等级不允许为空！"); return false; }
            if (cbxDTLX.SelectedValue.Trim().Equals("")) { ShowMessage("导体类型不允许为空！"); return false; }

            // Negative bounds are rejected. A zero lower bound is allowed.
            if (txtZXJMXX.Value < 0) { ShowMessage("主芯截面下限--不允许为负数！"); return false; }
            if (txtZXJMSX.Value < 0) { ShowMessage("主芯截面上限--不允许为负数！"); return false; }
            // The order check is skipped when the upper bound is 0, because 0 means unbounded.
            // Example: lower 25 with upper 0 passes, while lower 25 with upper 16 fails.
            if (!(txtZXJMSX.Value == 0))
            {
                if (txtZXJMXX.Value > txtZXJMSX.Value) { ShowMessage("主芯截面下限不允许超过主芯截面上限！"); return false; }
            }

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            // The overlap check runs once per TJYZList entry. The factor ID (the part before "|")
            // is the YZID key, so the same range may exist for factors not in the list.
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] arrTJYZ = sTJYZList.Split(',');
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                // Add or copy: every row with the same key fields is a candidate, because the new
                // record does not exist yet.
                if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
                {//新增记录或拷贝记录
                    SQL.Clear();
                    SQL.Add("select XLXSBJDYZZI_GYFLBM,XLXSBJDYZZI_DYDJID,XLXSBJDYZZI_DTLX, XLXSBJDYZZI_ZXJMXX,XLXSBJDYZZI_ZXJMSX ");
                    SQL.Add("from XLXSBJDYZZI ");
                    SQL.Add("where XLXSBJDYZZI_JGBID=:pJGBID and XLXSBJDYZZI_YZID=:pYZID ");
                    SQL.Add(" and XLXSBJDYZZI_GYFLBM=:pGYFLBM and XLXSBJDYZZI_DYDJID=:pDYDJID and XLXSBJDYZZI_DTLX=:pDTLX ");
                    SQL.Add(" and XLXSBJDYZZI_XHBHZF1=:pXHBHZF1 and XLXSBJDYZZI_XHBHZF2=:pXHBHZF2 and XLXSBJDYZZI_XHBBHZF=:pXHBBHZF ");
                    // A range overlaps when the existing lower bound falls inside the new range,
                    // or the existing upper bound does, or the existing range contains the new
                    // lower bound. Example: a new range of 10–50 against an existing 40–100
                    // conflicts through the first test, since 40 lies between 10 and 50.
                    SQL.Add(" and ((XLXSBJDYZZI_ZXJMXX>=:pZXJMXX ");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        SQL.Add("   and XLXSBJDYZZI_ZXJMXX<=:pZXJMSX ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        // With a bounded new range, only existing upper bounds above 0 are tested
                        // for falling inside it. An existing 0–30 meets a new 10–50 here, because
                        // 30 lies between 10 and 50.
                        SQL.Add("     XLXSBJDYZZI_ZXJMSX>0 and XLXSBJDYZZI_ZXJMSX>=:pZXJMXX and XLXSBJDYZZI_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        // With an unbounded new range, any existing upper bound at or above the
                        // new lower bound overlaps, and so does any other unbounded row. Example:
                        // a new 10–0 against an existing 60–0 conflicts through the SX=0 test.
                        SQL.Add("     (XLXSBJDYZZI_ZXJMSX>0 and XLXSBJDYZZI_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZI_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    // Containment: the existing range starts at or below the new lower bound and
                    // is unbounded or reaches the new upper bound. Example: an existing 0–0
                    // against a new 10–50 conflicts here, while an existing 60–0 against 10–50
                    // matches none of the three tests.
                    SQL.Add("     or (XLXSBJDYZZI_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZI_ZXJMSX=0 or XLXSBJDYZZI_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQL.ParamByName("pYZID").Value = arrTJYZ[i].Split('|')[0];
                    SQL.ParamByName("pGYFLBM").Value = cbxGYFLBM.SelectedValue.Trim();
                    SQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
                    SQL.ParamByName("pDTLX").Value = cbxDTLX.SelectedValue.Trim();
                    SQL.ParamByName("pXHBHZF1").Value = txtXHBHZF1.Text;
                    SQL.ParamByName("pXHBHZF2").Value = txtXHBHZF2.Text;
                    SQL.ParamByName("pXHBBHZF").Value = txtXHBBHZF.Text;
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    // pZXJMSX is assigned only when the upper bound is not 0, which is when the
                    // branches above reference it.
                    if (!(txtZXJMSX.Value == 0))
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet DS = DB.OpenDataSet(SQL);
                    // Only the first conflicting row is reported. One conflict is enough to block
                    // the save.
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        string strZXJM = "", strGYFLBM = "工艺分类：" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_GYFLBM"].ToString().Trim();
                        strGYFLBM = strGYFLBM + ",电压等级：" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_DYDJID"].ToString().Trim() + ",导体类型：" + getYSMC(DS.Tables[0].Rows[0]["XLXSBJDYZZI_DTLX"].ToString().Trim());
                        // A stored upper bound of 0 is shown as "--", so the message reads for
                        // example "25～--" for an unbounded range.
                        if (CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMSX"].ToString()) != 0)
                            strZXJM = DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMXX"].ToString().Trim() + "～" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMSX"].ToString().Trim();
                        else
                            strZXJM = DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMXX"].ToString().Trim() + "～" + "--";
                        // The message shows the factor entry with "(X)" removed, together with the
                        // conflicting range and its category, voltage level and conductor type
                        // name.
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", strZXJM, arrTJYZ[i].Replace("(X)", ""), strGYFLBM));
                        return false;
                    }
                }
                else
                {//编辑记录时
                    // Edit: same overlap test, but a row counts only if at least one of its key
                    // values differs from the hidden OLD_ values. Without this, the record being
                    // edited would always conflict with itself.
                    SQL.Clear();
                    SQL.Add("select XLXSBJDYZZI_GYFLBM,XLXSBJDYZZI_DYDJID,XLXSBJDYZZI_DTLX, XLXSBJDYZZI_ZXJMXX,XLXSBJDYZZI_ZXJMSX ");
                    SQL.Add("from XLXSBJDYZZI ");
                    SQL.Add("where XLXSBJDYZZI_JGBID=:pJGBID and XLXSBJDYZZI_YZID=:pYZID   ");
                    // A row is skipped only when all eight old key values match it exactly. Those
                    // values come from the hidden fields as last loaded or saved.
                    SQL.Add(" and (XLXSBJDYZZI_GYFLBM<>:pOLDGYFLBM or XLXSBJDYZZI_DYDJID<>:pOLDDYDJID or XLXSBJDYZZI_DTLX<>:pOLDDTLX ");
                    SQL.Add(" or XLXSBJDYZZI_XHBHZF1<>:pOLDXHBHZF1 or XLXSBJDYZZI_XHBHZF2<>:pOLDXHBHZF2 or XLXSBJDYZZI_XHBBHZF<>:pOLDXHBBHZF or XLXSBJDYZZI_ZXJMXX<>:pOLDZXJMXX or XLXSBJDYZZI_ZXJMSX<>:pOLDZXJMSX) ");
                    SQL.Add(" and ((XLXSBJDYZZI_ZXJMXX>=:pZXJMXX ");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        SQL.Add("   and XLXSBJDYZZI_ZXJMXX<=:pZXJMSX ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (");
                    if (!(txtZXJMSX.Value == 0))
                    {
                        SQL.Add("     XLXSBJDYZZI_ZXJMSX>0 and XLXSBJDYZZI_ZXJMSX>=:pZXJMXX and XLXSBJDYZZI_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        SQL.Add("     (XLXSBJDYZZI_ZXJMSX>0 and XLXSBJDYZZI_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZI_ZXJMSX=0) ");
                    }
                    SQL.Add("        ) ");
                    SQL.Add("     or (XLXSBJDYZZI_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZI_ZXJMSX=0 or XLXSBJDYZZI_ZXJMSX>=:pZXJMSX))");
                    SQL.Add("      ) ");
                    // The candidate rows must still share the new non-range key values, exactly as
                    // in the add and copy branch.
                    SQL.Add(" and XLXSBJDYZZI_GYFLBM=:pGYFLBM and XLXSBJDYZZI_DYDJID=:pDYDJID and XLXSBJDYZZI_DTLX=:pDTLX ");
                    SQL.Add(" and XLXSBJDYZZI_XHBHZF1=:pXHBHZF1 and XLXSBJDYZZI_XHBHZF2=:pXHBHZF2 and XLXSBJDYZZI_XHBBHZF=:pXHBBHZF ");
                    SQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                    SQL.ParamByName("pYZID").Value = arrTJYZ[i].Split('|')[0];
                    SQL.ParamByName("pOLDZXJMXX").Value = txtOLD_ZXJMXX.Value;
                    SQL.ParamByName("pOLDZXJMSX").Value = txtOLD_ZXJMSX.Value;
                    SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
                    SQL.ParamByName("pGYFLBM").Value = cbxGYFLBM.SelectedValue.Trim();
                    SQL.ParamByName("pDYDJID").Value = (cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim());
                    SQL.ParamByName("pDTLX").Value = cbxDTLX.SelectedValue.Trim();
                    SQL.ParamByName("pXHBHZF1").Value = txtXHBHZF1.Text;
                    SQL.ParamByName("pXHBHZF2").Value = txtXHBHZF2.Text;
                    SQL.ParamByName("pXHBBHZF").Value = txtXHBBHZF.Text;

                    // The old key values are passed as stored in the hidden fields, without
                    // trimming or blank substitution.
                    SQL.ParamByName("pOLDGYFLBM").Value = txtOLD_GYFLBM.Value;
                    SQL.ParamByName("pOLDDYDJID").Value = txtOLD_DYDJID.Value;
                    SQL.ParamByName("pOLDDTLX").Value = txtOLD_DTLX.Value;
                    SQL.ParamByName("pOLDXHBHZF1").Value = txtOLD_XHBHZF1.Value;
                    SQL.ParamByName("pOLDXHBHZF2").Value = txtOLD_XHBHZF2.Value;
                    SQL.ParamByName("pOLDXHBBHZF").Value = txtOLD_XHBBHZF.Value;

                    if (!(txtZXJMSX.Value == 0))
                    {
                        SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
                    }
                    DataSet DS = DB.OpenDataSet(SQL);
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        string strZXJM = "", strGYFLBM = "工艺分类：" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_GYFLBM"].ToString().Trim();
                        strGYFLBM = strGYFLBM + ",电压等级：" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_DYDJID"].ToString().Trim() + ",导体类型：" + getYSMC(DS.Tables[0].Rows[0]["XLXSBJDYZZI_DTLX"].ToString().Trim());
                        if (CMISproConvert.StrToFloat(DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMSX"].ToString()) != 0)
                            strZXJM = DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMXX"].ToString().Trim() + "～" + DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMSX"].ToString().Trim();
                        else
                            strZXJM = DS.Tables[0].Rows[0]["XLXSBJDYZZI_ZXJMXX"].ToString().Trim() + "～" + "--";
                        ShowMessage(string.Format("因子{1}与已有主芯截面区间【{0}】{2}的记录有交集，不允许保存！", strZXJM, arrTJYZ[i].Replace("(X)", ""), strGYFLBM));
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion 数据逻辑过程-DataLogicValid

        /// <summary>
        /// Before the base deletes, the entity's delete statement is replaced. The delete removes
        /// rows matching the whole key and limited to the factor IDs derived from TJYZList by
        /// TZYZBJAInfo.GetYZIDList, so factor rows outside the list are kept.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            entity.EntityTable.DeleteSql = " delete from XLXSBJDYZZI " +
                " where XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID " +
                "  and XLXSBJDYZZI_GYFLBM =:XLXSBJDYZZI_GYFLBM " +
                " and XLXSBJDYZZI_DTLX =:XLXSBJDYZZI_DTLX and XLXSBJDYZZI_DYDJID =:XLXSBJDYZZI_DYDJID and XLXSBJDYZZI_ZXJMSX=:XLXSBJDYZZI_ZXJMSX and XLXSBJDYZZI_ZXJMXX=:XLXSBJDYZZI_ZXJMXX " +
                "  and XLXSBJDYZZI_XHBHZF1=:XLXSBJDYZZI_XHBHZF1 and XLXSBJDYZZI_XHBHZF2=:XLXSBJDYZZI_XHBHZF2 and XLXSBJDYZZI_XHBBHZF=:XLXSBJDYZZI_XHBBHZF " +
                " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZI_YZID", sYZIDList); //在该子列表删除记录前执行。

            // The delete itself, and any further checks, are left to the base.
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// After the base checks pass, the entity's update statement is set. It changes the key
        /// columns and maintainer of every listed factor row that matches the old key. It does not
        /// change the factor values; Master_AfterSaveAction rewrites those.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e)) return false;
            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));

            // SET uses the current key parameters and WHERE uses the OLD_ ones, so a key edit
            // moves all the factor rows at once. The factor ID condition limits the update to
            // factors derived from TJYZList.
            entity.EntityTable.UpdateSql = " update XLXSBJDYZZI " +
               " set XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID " +
               "  , XLXSBJDYZZI_GYFLBM =:XLXSBJDYZZI_GYFLBM " +
               " , XLXSBJDYZZI_DYDJID =:XLXSBJDYZZI_DYDJID " +
               " , XLXSBJDYZZI_DTLX =:XLXSBJDYZZI_DTLX " +
               " , XLXSBJDYZZI_ZXJMSX=:XLXSBJDYZZI_ZXJMSX " +
               " , XLXSBJDYZZI_ZXJMXX=:XLXSBJDYZZI_ZXJMXX " +
               "  , XLXSBJDYZZI_XHBHZF1=:XLXSBJDYZZI_XHBHZF1 " +
               " , XLXSBJDYZZI_XHBHZF2=:XLXSBJDYZZI_XHBHZF2 " +
               " , XLXSBJDYZZI_XHBBHZF=:XLXSBJDYZZI_XHBBHZF" +
               " , XLXSBJDYZZI_WHR=:XLXSBJDYZZI_WHR" +
               " ,XLXSBJDYZZI_WHRID=:XLXSBJDYZZI_WHRID" +
               " ,XLXSBJDYZZI_WHSJ=:XLXSBJDYZZI_WHSJ " +
               "  where XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID " +
               " and XLXSBJDYZZI_GYFLBM =:OLD_XLXSBJDYZZI_GYFLBM " +
               "  and XLXSBJDYZZI_DTLX =:OLD_XLXSBJDYZZI_DTLX " +
               " and XLXSBJDYZZI_DYDJID =:OLD_XLXSBJDYZZI_DYDJID " +
               " and XLXSBJDYZZI_ZXJMSX=:OLD_XLXSBJDYZZI_ZXJMSX " +
               " and XLXSBJDYZZI_ZXJMXX=:OLD_XLXSBJDYZZI_ZXJMXX " +
               "  and XLXSBJDYZZI_XHBHZF1=:OLD_XLXSBJDYZZI_XHBHZF1 " +
               " and XLXSBJDYZZI_XHBHZF2=:OLD_XLXSBJDYZZI_XHBHZF2 " +
               " and XLXSBJDYZZI_XHBBHZF=:OLD_XLXSBJDYZZI_XHBBHZF " +
               " and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZI_YZID", sYZIDList);

            // Maintainer name, ID and time are refreshed from the session and the clock as part of
            // the save.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        ///<summary>
        ///保存记录后要进行的动作
        ///</summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After the base save succeeds, the hidden OLD_ fields are set to the key as saved, so
            // a further save or reload on the next postback targets the updated rows.
            txtOLD_GYFLBM.Value = cbxGYFLBM.SelectedValue.Trim();
            txtOLD_DYDJID.Value = cbxDYDJID.SelectedValue.Trim();
            txtOLD_DTLX.Value = cbxDTLX.SelectedValue.Trim();
            txtOLD_ZXJMSX.Value = txtZXJMSX.Value.ToString().Trim();
            txtOLD_ZXJMXX.Value = txtZXJMXX.Value.ToString().Trim();
            txtOLD_XHBHZF1.Value = txtXHBHZF1.Text;
            txtOLD_XHBHZF2.Value = txtXHBHZF2.Text;
            txtOLD_XHBBHZF.Value = txtXHBBHZF.Text;

            // The reload key returns to the FirstYZID page parameter, the same value used on first
            // load.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
            string sJGBID = txtJGBID.Value.Trim();
            string sGYFLBM = cbxGYFLBM.SelectedValue.Trim();
            // Blank voltage level becomes a single space, as it does in the other queries, so the
            // delete and insert below use the stored form of the key.
            string sDYDJID = cbxDYDJID.SelectedValue.Trim().Equals("") ? " " : cbxDYDJID.SelectedValue.Trim();
            string sDTLX = cbxDTLX.SelectedValue.Trim();

            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            SQL.Clear();
            string sYZIDList = TZYZBJAInfo.GetYZIDList(PageParam.GetRTrimString("TJYZList"));
            // Deletes every listed factor row under the current key, then reinserts them from the
            // inputs. The column name passed to GetWhereEqual still holds {0}, which the outer
            // string.Format fills with "I", as long as the returned condition carries the column
            // name through.
            SQL.Add(string.Format(" delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID=:pJGBID and XLXSBJDYZZ{0}_GYFLBM=:pGYFLBM and XLXSBJDYZZ{0}_ZXJMSX=:pZXJMSX and XLXSBJDYZZ{0}_ZXJMXX=:pZXJMXX   and XLXSBJDYZZ{0}_DYDJID=:pDYDJID  and XLXSBJDYZZ{0}_DTLX=:pDTLX  and  XLXSBJDYZZ{0}_XHBHZF1=:pXHBHZF1 and XLXSBJDYZZ{0}_XHBHZF2=:pXHBHZF2  and XLXSBJDYZZ{0}_XHBBHZF=:pXHBBHZF and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZ{0}_YZID", sYZIDList), "I"));
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pGYFLBM").Value = sGYFLBM;
            SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value;
            SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            SQL.ParamByName("pDTLX").Value = sDTLX;
            SQL.ParamByName("pXHBHZF1").Value = txtXHBHZF1.Text;
            SQL.ParamByName("pXHBHZF2").Value = txtXHBHZF2.Text;
            SQL.ParamByName("pXHBBHZF").Value = txtXHBBHZF.Text;
            DB.ExecSQL(SQL);

            // One insert per TJYZList entry. The shared key parameters are set once per entry, and
            // only the factor ID and value change.
            string[] arrTJYZ = PageParam.GetRTrimString("TJYZList").Split(',');
            // The timestamp is taken once, so all rows written by this save carry the same
            // maintenance time.
            DateTime dWHSJ = DateTime.Now;
            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                //向数据库插入按工艺分类调整后的整条记录。
                SQL.Clear();
                SQL.Add(string.Format(" insert into XLXSBJDYZZ{0}(XLXSBJDYZZ{0}_JGBID, XLXSBJDYZZ{0}_GYFLBM,XLXSBJDYZZ{0}_DYDJID,XLXSBJDYZZ{0}_DTLX,", "I"));
                SQL.Add(string.Format(" XLXSBJDYZZ{0}_ZXJMSX,XLXSBJDYZZ{0}_ZXJMXX, XLXSBJDYZZ{0}_XHBHZF1, XLXSBJDYZZ{0}_XHBHZF2, XLXSBJDYZZ{0}_XHBBHZF,", "I"));
                SQL.Add(string.Format(" XLXSBJDYZZ{0}_YZID, XLXSBJDYZZ{0}_YZZ, XLXSBJDYZZ{0}_WHR, XLXSBJDYZZ{0}_WHRID, XLXSBJDYZZ{0}_WHSJ)", "I"));
                SQL.Add(string.Format(" values(:pJGBID,:pGYFLBM,:pDYDJID,:pDTLX,:pZXJMSX,:pZXJMXX,:pXHBHZF1,:pXHBHZF2,:pXHBBHZF,:pYZID,:pYZZ,:pWHR,:pWHRID,:pWHSJ)"));
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pGYFLBM").Value = sGYFLBM;
                SQL.ParamByName("pDYDJID").Value = sDYDJID;
                SQL.ParamByName("pDTLX").Value = sDTLX;
                SQL.ParamByName("pZXJMSX").Value = txtZXJMSX.Value.ToString().Trim();
                SQL.ParamByName("pZXJMXX").Value = txtZXJMXX.Value.ToString().Trim();
                SQL.ParamByName("pXHBHZF1").Value = txtXHBHZF1.Text;
                SQL.ParamByName("pXHBHZF2").Value = txtXHBHZF2.Text;
                SQL.ParamByName("pXHBBHZF").Value = txtXHBBHZF.Text;
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = dWHSJ;

                // For each entry, the one input whose "BJnn|" prefix matches supplies the value.
                // Entries whose ID is not BJ01 through BJ20 match no input and insert nothing.
                for (int j = 1; j <= 20; j++)
                {
                    String sYZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";
                    gtNumTextBox txtControl = (gtNumTextBox)Master.ContentFormControl.FindControl("ConditionValue" + j.ToString().Trim());
                    if (arrTJYZ[i].StartsWith(sYZID))
                    {
                        // The stored factor ID is the prefix without "|". Example: "BJ12|" is
                        // stored as BJ12 with the value of ConditionValue12.
                        SQL.ParamByName("pYZID").Value = sYZID.TrimEnd('|');
                        SQL.ParamByName("pYZZ").Value = txtControl.Value;
                        DB.ExecSQL(SQL);
                    }
                }
            }
            // Returns the base result, so a failure reported by the base after these writes is
            // still passed back to the caller.
            return base.Master_AfterSaveAction(sender, e);
        }

        #region 设置外观

        //设置下拉菜单内容
        protected override void SetComboxItems()
        {
            // Process category items come from ArrGYFL in table order. Rows that DSMAC.IsRegMAC
            // rejects for their column-6 code are left out, so the list can differ between
            // installations.
            cbxGYFLBM.ClearItems();
            for (int i = 0; i < ArrGYFL.GetLength(0); i++)
            {
                if (DSMAC.IsRegMAC(ArrGYFL[i, 6]))
                {
                    // The text is column 1 and the value is column 5. A stored GYFLBM that matches
                    // no offered item cannot be selected.
                    cbxGYFLBM.Items.Add(new System.Web.UI.WebControls.ListItem(ArrGYFL[i, 1], ArrGYFL[i, 5]));
                }
            }

            // Voltage levels come from XLDYDJB in XH order. Rows flagged TYBZ 'Y' are left out,
            // and a null flag counts as 'N'. The same value is used as both ID and display name.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH ", true);

            cbxDTLX.ClearItems();
            // Conductor type offers two fixed codes, T and L. These are the values stored in DTLX.
            cbxDTLX.Items.Add(new System.Web.UI.WebControls.ListItem("铜芯", "T"));
            cbxDTLX.Items.Add(new System.Web.UI.WebControls.ListItem("铝芯", "L"));

            // The base runs after the lists are filled, so it can select values within them.
            base.SetComboxItems();
        }

        /// <summary>
        /// 初始化控件了
        /// </summary>
        private void InitControls()
        {
            // Seeds the factor ID used as a reload key. It runs only on the first request, from
            // Page_Load.
            txtYZID.Value = PageParam.GetRTrimString("FirstYZID");
        }

        /// <summary>
        /// 设置备选因子体值对中 备选条件的标签
        /// </summary>
        private void SetTJYZLable()
        {
            // Labels each condition input from its TJYZList entry and sets its decimal places from
            // the entry's suffix. Inputs whose factor is not listed keep their markup label.
            string sTJYZList = PageParam.GetRTrimString("TJYZList");
            string[] arrTJYZ = sTJYZList.Split(',');

            for (int i = 0; i < arrTJYZ.Length; i++)
            {
                for (int j = 1; j <= 20; j++)
                {
                    String sYZID = "BJ" + j.ToString().PadLeft(2, '0') + "|";

                    gtNumTextBox txtControl = (gtNumTextBox)Master.ContentFormControl.FindControl("ConditionValue" + j.ToString().Trim());
                    BraraRia.N_CONTROL.gtLabel lblControl = (gtLabel)Master.ContentFormControl.FindControl("ConditionLabel" + j.ToString().Trim());

                    if (arrTJYZ[i].StartsWith(sYZID))
                    {
                        // The label is the entry without its "BJnn|" prefix and without "(X)",
                        // followed by a colon. Example: "BJ03|Rate(X)" labels ConditionLabel3 as
                        // "Rate：".
                        string sLable = arrTJYZ[i].Replace(sYZID, "").Replace("(X)", "") + "：";
                        lblControl.Text = sLable;

                        // Entries ending in "(%)" or "(元)" get 2 decimal places and entries ending
                        // in "(X)" get 4. Any other suffix leaves the input's default.
                        if (arrTJYZ[i].EndsWith("(%)") || arrTJYZ[i].EndsWith("(元)"))
                        {
                            txtControl.DecimalPlaces = 2;
                        }
                        else if (arrTJYZ[i].EndsWith("(X)"))
                        {
                            txtControl.DecimalPlaces = 4;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据元素ID 查找对应的元素名称
        /// </summary>
        /// <param name="sYSID"></param>
        /// <returns></returns>
        private string getYSMC(string sYSID)
        {
            // Looks up the name of element sYSID in XLYSB for the overlap message. It returns an
            // empty string when no row matches, so the message then shows a blank conductor type.
            string sRev = "";
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);

            SQL.Clear();
            SQL.Add(" select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where XLYSB_XLYSID = :pXLYSID ");
            SQL.ParamByName("pXLYSID").Value = sYSID;
            DataSet DS = DB.OpenDataSet(SQL);
            // When several rows match, only the first one's name is used.
            if (DS.Tables[0].Rows.Count > 0)
            {
                sRev = DS.Tables[0].Rows[0]["XLYSB_XLYSMC"].ToString().Trim();
            }
            return sRev;
        }

        #endregion 设置外观
    }
}

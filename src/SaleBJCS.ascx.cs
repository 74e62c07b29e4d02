/*
 * Lists price adjustment factor values for one price table in a grid. Each row groups records by
 * feature type, feature and category code, and each adjustment factor of that table gets its own
 * numeric column. On every query, GetSQL calls InitGridView, which reads the factor rows, adds one
 * grid column per factor and fills dsTJYS1 and two hidden fields. GetSQL then reads dsTJYS1 to
 * pivot factor values into those columns. The hidden factor list scopes deletes and is passed to
 * the detail form through link and new-form parameters. A static map built once from ArrGYFL shows
 * category names in place of category codes in the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Connects the single-grid base page to a feature-based price factor entity. Its grid columns
    /// and query text are built at run time from the factor rows of the selected price table.
    /// </summary>
    public class CableQuotationList : SingleGridBase
    {
        /// <summary>
        /// Data entity that the grid binds to; GetSQL, BeforeDelete and the refresh paths set its
        /// query SQL, delete SQL and named parameters before the base class uses it.
        /// </summary>
        private PriceFactorByFeature entity = new PriceFactorByFeature();
        /// <summary>
        /// Holds the query conditions; its JGBID field picks the price table and decides whether
        /// the query returns any rows and whether New and Copy can open the card form.
        /// </summary>
        private CableQuoteAdjustEntity queryentity = new CableQuoteAdjustEntity();
        /// <summary>
        /// Factor rows loaded by InitGridView; GetSQL reads its first table in two loops, so
        /// InitGridView must run before them, since a freshly created DataSet has no tables.
        /// </summary>
        private DataSet dsTJYS1 = new DataSet();
        /// <summary>
        /// Row count of ArrGYFL; a two-dimensional array initializer with an explicit size must
        /// match it exactly, so adding or removing a row also means changing this number.
        /// </summary>
        public const int CategoryCount =167;
        /// <summary>
        /// Static, so it is shared by every request; Page_Load fills it once from ArrGYFL when
        /// empty, mapping the value at column index 5 to the name at column index 1, and
        /// moduleGV_RowDataBound reads it to replace codes with names.
        /// </summary>
        public static Dictionary<String, String> CategoryNames = new Dictionary<string, string>();
        
        /// <summary>
        /// Typed view of the page's master; the cast throws InvalidCastException if the hosting
        /// page uses a master of another type.
        /// </summary>
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)this.Page.Master;
            }
        }

        /// <summary>
        /// 开单分类
        /// </summary>
        public static readonly string[,] ArrGYFL = new string[CategoryCount,7]
        {
            {"CGY001","超高压线缆","ArrGYPZQD","ArrCGYCS","101457005","CGYDL","XLDGY018"},
            {"ZY001","中压线缆","ArrZYGYPZQD","ArrZYCS","101457006","ZYDL","XLDZY018"},
            {"DY001","低压线缆（无屏蔽）","ArrDYGYPZQD","ArrDYCS","101457007","DYWPPDL","XLDDY018"},
            {"DY002","低压线缆（有屏蔽）","ArrDY002GYPZQD","ArrDY002CS","101457008","DYYPPDL","XLDDY028"},
            {"DX001","不带护套布电线","ArrDX001GYPZQD","ArrDX001CS","101457009","WHTBDX","XLDDX018"},
            {"DX002","对绞软电线工艺","ArrDX002GYPZQD","ArrDX002CS","101457010","WHTDJRDX","XLDDX028"},
            {"DX003","不带护套软电线","ArrDX003GYPZQD","ArrDX003CS","101457011","WHTRDX","XLDDX038"},
            {"DX004","带护套布电线","ArrDX004GYPZQD","ArrDX004CS","101457012","YHTBDX","XLDDX048"},
            {"DX005","带护套软电线","ArrDX005GYPZQD","ArrDX005CS","101457013","YHTRDX","XLDDX058"},
            {"DX006","扁形无护套电线","ArrDX006GYPZQD","ArrDX006CS","101457014","BXWHTDX","XLDDX068"},
            {"GF001","光伏电缆","ArrGFGYPZQD","ArrGFCS","101457015","GFDL","XLDGF018"},
            {"KZ001","控制线缆","ArrKZ001GYPZQD","ArrKZ001CS","101457016","KZDL","XLDKZ018"},
            {"JKJY001","架空绝缘线","ArrJKJY001GYPZQD","ArrJKJY001CS","101457017","JKJYDL","XLDJK018"},
            {"JSJ001","计算机线缆","ArrJSJ001GYPZQD","ArrJSJ001CS","101457018","JSJDL","XLDJS018"},
            {"FH001","柔性防火电缆","ArrFH001GYPZQD","ArrFH001CS","101457023","FHDL","XLDFH018"},
            {"GSDL001","高寿命低压电力电缆","ArrGSDL001GYPZQD","ArrGSDL001CS","101457025","GSMDYDL","XLDGS018"},
            {"GSDX001","高寿命电线","ArrGSDX001GYPZQD","ArrGSDX001CS","101457026","GSMDX","XLDGS028"},
            {"NRDX001","耐热交联聚烯烃电线","ArrNRDX001GYPZQD","ArrNRDX001CS","101457027","NRJLDX","XLDNR018"},
            {"FH002","云母带矿物绝缘波纹铜护套电缆","ArrFH002GYPZQD","ArrFH002CS","101457028","YMDKWJYDL","XLDFH028"},
            {"FH003","额定电压750V及以下矿物绝缘电缆","ArrFH003GYPZQD","ArrFH003CS","101457029","KWJYDL","XLDFH038"},
            {"FH004","金属护套无机矿物绝缘电缆","ArrFH004GYPZQD","ArrFH004CS","101457030","WJKWJYDL","XLDFH048"},
            {"TLSZ001","铁路数字信号电缆","ArrTLSZ001GYPZQD","ArrTLSZ001CS","101457031","TLSZXHDL","XLDTL018"},
            {"DYBP001","低压变频电缆","ArrDYBP001GYPZQD","ArrDYBP001CS","101457032","DYBPDL","XLDBP018"},
            {"ZYBP001","中压变频电缆","ArrZYBP001GYPZQD","ArrZYBP001CS","101457033","ZYBPDL","XLDBP028"},
            {"TLXH001","铁路信号电缆","ArrTLXH001GYPZQD","ArrTLXH001CS","101457034","TLXHDL","XLDTL028"},
            {"TLYDQ001","应答器数据传输电缆","ArrTLYDQ001GYPZQD","ArrTLYDQ001CS","101457035","TLYDQDL","XLDTL038"},
            {"TLJZ001","铁路列车计轴综合信号电缆","ArrTLJZ001GYPZQD","ArrTLJZ001CS","101457036","TLJZDL","XLDTL048"},
            {"TLZH001","铁路综合屏蔽信号电缆","ArrTLZH001GYPZQD","ArrTLZH001CS","101457037","TLZHDL","XLDTL058"},
            {"TLDC001","铁路长途对称通信电缆","ArrTLDC001GYPZQD","ArrTLDC001CS","101457038","TLDCDL","XLDTL068"},
            {"SJL001","数字通信用水平对绞电缆","ArrSJL001GYPZQD","ArrSJL001CS","101457039","SZTXDL","XLDSJ018"},
            {"ZRRDL001","通信电源用阻燃耐火软电缆","ArrZRRDL001GYPZQD","ArrZRRDL001CS","101457040","TXZRNHDL","XLDRDL018"},
            {"KZ002","企业标准控制电缆","","","101457041","KZDLQB","XLDKZ028"},
            {"KZ003","氟塑料控制电缆","","","101457042","KZDLFSL","XLDKZ038"},
            {"KZ004","硅橡胶控制电缆","","","101457043","KZDLGXJ","XLDKZ048"},
            {"JSJ002","耐高温计算机电缆","","","101457044","JSJDLNGW","XLDJS028"},
            {"DHJ001","电焊机电缆","","","101457045","DHJDL","XLDDHJ018"},
            {"TYXT001","通用橡套软电缆","","","101457046","TYXTRDL","XLDXT018"},
            {"LJX","铝绞线","ArrLJX001GYPZQD","ArrLJX001CS","101457047","LJX001","XLDLJX018"},
            {"GXLJX","钢芯铝绞线","ArrLJX002GYPZQD","ArrLJX002CS","101457048","LJX002","XLDLJX028"},
            {"FFGXLJX","防腐型钢芯铝绞线","ArrLJX003GYPZQD","ArrLJX003CS","101457049","LJX003","XLDLJX038"},
            
            {"KZ005","煤矿用控制电缆","ArrKZ005GYPZQD","ArrKZ005CS","101457061","MKKZDL","XLDMTKZ018"},
            {"CYDY001","船用低压电力电缆","","","","CYDYDL","XLDCYDY018"},
            {"MT001","采煤机软电缆","ArrMT001GYPZQD","ArrMT001CS","101457051","MKCMJRDL","XLDMT018"},
            {"MT002","采煤机屏蔽监视加强型软电缆","ArrMT002GYPZQD","ArrMT002CS","101457052","MKCMJPBJSRDL","XLDMT028"},
            {"MT003","采煤机金属屏蔽软电缆","ArrMT003GYPZQD","ArrMT003CS","101457053","MKCMJJSPBRDL","XLDMT038"},
            {"MT004","移动软电缆","ArrMT004GYPZQD","ArrMT004CS","101457054","MKYDRDL","XLDMT048"},
            {"MT005","移动金属屏蔽监视型软电缆","ArrMT005GYPZQD","ArrMT005CS","101457055","MKYDJSPBJSRDL","XLDMT058"},
            {"MT006","移动屏蔽软电缆","ArrMT006GYPZQD","ArrMT006CS","101457056","MKYDPBRDL","XLDMT068"},
            {"MT007","煤矿用电钻电缆","ArrMT007GYPZQD","ArrMT007CS","101457057","MKDZDL","XLDMT078"},
            {"MT008","煤矿用移动轻型软电缆","ArrMT008GYPZQD","ArrMT008CS","101457058","MKYDQXRDL","XLDMT088"},
            {"MT009","煤矿用矿工帽灯线","ArrMT009GYPZQD","ArrMT009CS","101457070","MKMDX","XLDMT098"},
            {"MT010","煤矿用中压电力电缆","ArrMT010GYPZQD","ArrMT010CS","101457059","MKDLDL","XLDMT108"},

            {"CLGY001","车辆高压电缆","","","","CLGYDL","XLDCLGY018"},
            {"FN001","风能电缆","","","101457151","FNDL","XLDFN018"},
            {"MT011","煤矿用低压电力电缆","ArrMT011GYPZQD","ArrMT011CS","101457060","MKDYDLDL","XLDMT118"},
            {"QYB001","潜油泵电缆","ArrQYB001GYPZQD","ArrQYB001CS","101457062","QYBDL","XLDQYBDL8"},
            {"QCX001","德标汽车低压线","ArrQCX001GYPZQD","ArrQCX001CS","101457087","DBQCDYX","XLDQCDY018"},
            {"QCCD001","电动汽车充电用电缆工艺","ArrQCCD001GYPZQD","ArrQCCD001CS","101457088","DDQCCDYDL","XLDQCCD018"},
            {"JCX001","低压轨道交通车辆电缆工艺","ArrJCX001GYPZQD","ArrJCX001CS","101457063","DYGDJTDL","XLDGDCL018"},
            {"JCX002","动车组第二类型低烟无卤标准壁电缆工艺","ArrJCX002GYPZQD","ArrJCX002CS","101457064","DCZDEDL","XLDGDCL028"},
            {"JCX003","铁路客车用电线电缆工艺","ArrJCX003GYPZQD","ArrJCX003CS","101457065","TLKCYDL","XLDGDCL038"},
            {"JCX004","低烟无卤标准壁电缆工艺","ArrJCX004GYPZQD","ArrJCX004CS","101457066","DCZBZBDL","XLDGDCL048"},
            {"JZX001","家装环保电线工艺","ArrJZX001GYPZQD","ArrJZX001CS","101457067","JZHBDX","XLDHBDX018"},
            {"CLGY001","车辆高压电缆工艺","ArrCLGY001GYPZQD","ArrCLGY001CS","101457068","CLGY001","XLDCLGY018"},
            {"SJJ001","升降机电缆工艺","ArrSJJ001GYPZQD","ArrSJJ001CS","101457069","SJJDL","XLDSJJ018"},
            {"MKTX001","煤矿用通信电缆","","","","MKTXDL","XLDMTTX018"},
            {"GF002","铝合金光伏电缆工艺","ArrGFLHJGYPZQD","ArrGFLHJCS","101457071","GFLHJDL","XLDGF028"},
            {"DJYJX001","电机引接线工艺","ArrDJYJX001GYPZQD","ArrDJYJX001CS","101457072","DJYJX","XLDYJX018"},
            {"CYDY001","船用低压电力电缆工艺","ArrCYDY001GYPZQD","ArrCYDY001CS","101457073","CYDYDL","XLDCYDY018"},
            {"MKTX001","煤矿用通信电缆工艺","ArrMKTX001GYPZQD","ArrMKTX001CS","101457074","MKTXDL","XLDMTTX018"},
            {"TL001","拖链电缆工艺","ArrTL001GYPZQD","ArrTL001CS","101457075","TLDL","XLDTLDL018"},
            {"BDL001","扁电缆工艺","ArrBDL001GYPZQD","ArrBDL001CS","101457076","BXYDRDL","XLDBDL018"},
            {"YDXT001","移动橡套卷筒电缆工艺","ArrYDXT001GYPZQD","ArrYDXT001CS","101457077","YDXTDL","XLDYDXT018"},
            {"DGJ001","盾构机用软电缆工艺","ArrDGJ001GYPZQD","ArrDGJ001CS","101457078","DGJRDL","XLDDGJ018"},
            {"CYZY001","船用中压电力电缆工艺","ArrCYZY001GYPZQD","ArrCYZY001CS","101457079","CYZYDL","XLDCYZY018"},
            {"CYKZ001","船用控制电缆工艺","ArrCYKZ001GYPZQD","ArrCYKZ001CS","101457080","CYKZDL","XLDCYKZ018"},
            {"CYYB001","船用仪表电缆工艺","ArrCYYB001GYPZQD","ArrCYYB001CS","101457081","CYYBDL","XLDCYYB018"},
            {"CYBDX001","船用电线工艺","","","101457082","CYBDX","XLDCYDX018"},
            {"JYZY001","舰用中压电力电缆工艺","ArrJYZY001GYPZQD","ArrJYZY001CS","101457083","JYZYDL","XLDJYZY018"},
            {"JYDY001","舰用低压电力电缆工艺","ArrJYDY001GYPZQD","ArrJYDY001CS","101457084","JYDYDL","XLDJYDY018"},
            {"JYTX001","舰用通信电缆工艺","ArrJYTX001GYPZQD","ArrJYTX001CS","101457085","JYTXDL","XLDJYTX018"},
            {"JYKZ001","舰用控制电缆工艺","ArrJYKZ001GYPZQD","ArrJYKZ001CS","101457086","JYKZDL","XLDJYKZ018"},
            {"CYZYBP01","船用中压变频电力电缆工艺","ArrCYZYBP01GYPZQD","ArrCYZYBP01CS","101457089","CYZYBPDL","XLDCYBP018"},
            {"CYZYBP02","船用低压变频电力电缆工艺","ArrCYZYBP02GYPZQD","ArrCYZYBP02CS","101457090","CYDYBPDL","XLDCYBP028"},
            {"HYGC01","海洋工程低压电力电缆工艺","ArrHYGC01GYPZQD","ArrHYGC01CS","101457091","HYGCDYDL","XLDHYDY018"},
            {"HYGC02","海洋工程通信电缆工艺","ArrHYGC02GYPZQD","ArrHYGC02CS","101457092","HYGCTXDL","XLDHYTX018"},
            {"LJX004","铝合金绞线工艺","ArrLJX004GYPZQD","ArrLJX004CS","101457093","LJX004","XLDLJX048"},
            {"LJX005","钢芯铝合金绞线工艺","ArrLJX005GYPZQD","ArrLJX005CS","101457094","LJX005","XLDLJX058"},
            {"LJX006","铝合金芯铝绞线工艺","ArrLJX006GYPZQD","ArrLJX006CS","101457095","LJX006","XLDLJX068"},
            {"LJX007","铝包钢芯铝绞线工艺","ArrLJX007GYPZQD","ArrLJX007CS","101457096","LJX007","XLDLJX078"},
            {"LJX008","铝包钢芯铝合金绞线工艺","ArrLJX008GYPZQD","ArrLJX008CS","101457097","LJX008","XLDLJX088"},
            {"RBQC01","日标单芯汽车线工艺","ArrRBQC01GYPZQD","ArrRBQC01CS","101457101","RBQC01","XLDRBQC018"},
            {"RBQC02","日标多芯汽车线工艺","ArrRBQC02GYPZQD","ArrRBQC02CS","101457102","RBQC02","XLDRBQC028"},
            {"GBQC01","国标单芯汽车线工艺","ArrGBQC01GYPZQD","ArrGBQC01CS","101457103","GBQC01","XLDGBQC018"},
            {"GBQC02","国标多芯汽车线工艺","ArrGBQC02GYPZQD","ArrGBQC02CS","101457104","GBQC02","XLDGBQC028"},
            {"MBQC01","美标单芯汽车线工艺","ArrMBQC01GYPZQD","ArrMBQC01CS","101457105","MBQC01","XLDMBQC018"},
            {"XNYQC01","新能源单芯汽车线工艺","ArrXNYQC01GYPZQD","ArrXNYQC01CS","101457106","XNYQC01","XLDXNY018"},
            {"XNYQC02","新能源多芯汽车线工艺","ArrXNYQC02GYPZQD","ArrXNYQC02CS","101457107","XNYQC02","XLDXNY028"},
            {"LXDL01","螺旋电缆工艺","ArrLXDL01GYPZQD","ArrLXDL01CS","101457108","LXDL01","XLDLXDL018"},
            {"HTQYBDL","华通潜油泵电缆","ArrHTQYBDLGYPZQD","ArrHTQYBDLCS","101457109","HTQYBDL","XLDHTQYBDL8"},
            {"DBTXSJCSDL","德标通讯及数据传输用电缆工艺","ArrDBTXSJCSDLGYPZQD","ArrDBTXSJCSDLCS","101457110","DBTXSJCSDL","XLDDBTXSJ018"},
            {"EN50525","EN50525系列工艺","ArrEN50525GYPZQD","ArrEN50525CS","101457111","EN50525","XLDEN50525018"},
            {"EN50214","EN50214系列扁线工艺","ArrEN50214GYPZQD","ArrEN50214CS","101457112","EN50214","XLDEN50214018"},
            {"EN50618","EN50618系列光伏电缆工艺","ArrEN50618GYPZQD","ArrEN50618CS","101457113","EN50618","XLDEN50618018"},
            {"EN50620","EN50620电动汽车充电电缆工艺","ArrEN50620GYPZQD","ArrEN50620CS","101457114","EN50620","XLDEN50620018"},
            {"OBDYDL","欧标低压电力电缆工艺","ArrOBDYDLGYPZQD","ArrOBDYDLCS","101457115","OBDYDL","XLDOBDYDL8"},
            {"OBDYAZX","欧标电源安装电线工艺","ArrOBDYAZXGYPZQD","ArrOBDYAZXCS","101457116","OBDYAZX","XLDOBDYAZX8"},
            {"ABDYDL","澳标低压电力电缆工艺","ArrABDYDLGYPZQD","ArrABDYDLCS","101457117","ABDYDL","XLDABDYDL8"},
            {"ABKZDL","澳标控制电缆工艺","ArrABKZDLGYPZQD","ArrABKZDLCS","101457118","ABKZDL","XLDABKZDL8"},
            {"UL758","美标UL758电器布线电线电缆工艺","ArrUL758GYPZQD","ArrUL758CS","101457119","UL758","XLDUL7588"},
            {"UL1277","美标UL1277电源和控制托架电缆工艺","ArrUL1277GYPZQD","ArrUL1277CS","101457120","UL1277","XLDUL12778"},
            {"UL62","美标UL62软线及装置线工艺","ArrUL62GYPZQD","ArrUL62CS","101457121","UL62","XLDUL628"},
            {"UL83","美标UL83热塑性绝缘电线电缆工艺","ArrUL83GYPZQD","ArrUL83CS","101457122","UL83","XLDUL838"},
            {"UL44","美标UL44热固性绝缘电线电缆工艺","ArrUL44GYPZQD","ArrUL44CS","101457123","UL44","XLDUL448"},
            {"ANQBDL","埃因企标电缆工艺","ArrANQBDLGYPZQD","ArrANQBDLCS","101457124","ANQBDL","XLDANQBDL8"},
            {"DXAZ001","安装用电线工艺","ArrDXAZ001GYPZQD","ArrDXAZ001CS","101457125","DXAZ001","XLDDXAZ018"},
            {"YSDGDL","影视灯光电缆","ArrYSDGDLGYPZQD","ArrYSDGDLCS","101457126","YSDGDL","XLDYSDGDL8"},
            {"YXX","音响线","","","101457127","YXX","XLDYXX018"},
            {"SPTZ001","射频电缆工艺","","","101457128","SPTZ001","XLDSPTZ018"},
            {"YDDQYRDL","移动电器用软电缆工艺","ArrYDDQYRDLGYPZQD","ArrYDDQYRDLCS","101457129","YDDQYRDL","XLDRDL028"},
            {"MKBPXTRDL","煤矿用变频橡套软电缆工艺","ArrMKBPXTRDLGYPZQD","ArrMKBPXTRDLCS","101457131","MKBPXTRDL","XLDMTBP018"},
            {"HLDYYBXJRDL","汉缆低压乙丙橡胶软电缆","ArrHLDYYBXJRDLGYPZQD","ArrHLDYYBXJRDLCS","101457132","HLDYYBXJRDL","XLDYBXJ018"},
            {"HLZYYBXJRDL","汉缆中压乙丙橡胶软电缆","ArrHLZYYBXJRDLGYPZQD","ArrHLZYYBXJRDLCS","101457133","HLZYYBXJRDL","XLDYBXJ028"},
            {"SCYXTRDL","梭车用金属屏蔽加强型橡套软电缆","ArrSCYXTRDLGYPZQD","ArrSCYXTRDLCS","101457134","SCYXTRDL","XLDSCYRDL018"},
            {"TLGTDX","铁路贯通地线","ArrTLGTDXGYPZQD","ArrTLGTDXCS","101457135","TLGTDX","XLDGTDX018"},
            {"TLLXTZDL","铁路通信漏泄同轴电缆","ArrTLLXTZDLGYPZQD","ArrTLLXTZDLCS","101457136","TLLXTZDL","XLDLXTZ018"},
            {"HDZYDL","核电中压电缆","ArrHDZYDLGYPZQD","ArrHDZYDLCS","101457137","HDZYDL","XLDHDZY018"},
            {"HDDYDL","核电低压电缆","ArrHDDYDLGYPZQD","ArrHDDYDLCS","101457138","HDDYDL","XLDHDDY018"},
            {"HDKZDL","核电站用1E级控制电缆","ArrHDKZDLGYPZQD","ArrHDKZDLCS","101457139","HD1EKZDL","XLDHDKZ018"},
            {"HDCLDL","核电测量电缆","ArrHDCLDLGYPZQD","ArrHDCLDLCS","101457140","HDCLDL","XLDHDCL018"},
            {"HDBCDL","核级补偿电缆","ArrHDBCDLGYPZQD","ArrHDBCDLCS","101457141","HDBCDL","XLDHDBC018"},
            {"JYHDDYDL","舰用核电低压电力电缆","ArrJYHDDYDLGYPZQD","ArrJYHDDYDLCS","101457142","JYHDDYDL","XLDJYHDDY018"},
            {"JYHDKZDL","舰用核电控制电缆","ArrJYHDKZDLGYPZQD","ArrJYHDKZDLCS","101457143","JYHDKZDL","XLDJYHDKZ018"},
            {"JYHDTXDL","舰用核电通信电缆","ArrJYHDTXDLGYPZQD","ArrJYHDTXDLCS","101457144","JYHDTXDL","XLDJYHDTX018"},
            {"FSLDYWPPDL","氟塑料绝缘电力电缆","ArrFSLDYWPPDLGYPZQD","ArrFSLDYWPPDLCS","101457146","FSLDYWPPDL","XLDDY038"},
            {"FSLDYYPPDL","氟塑料绝缘有屏蔽电力电缆","ArrFSLDYYPPDLGYPZQD","ArrFSLDYYPPDLCS","101457147","FSLDYYPPDL","XLDDY048"},
            {"GXJDYWPPDL","硅橡胶绝缘电力电缆","ArrGXJDYWPPDLGYPZQD","ArrGXJDYWPPDLCS","101457148","GXJDYWPPDL","XLDDY058"},
            {"GXJDYYPPDL","硅橡胶绝缘有屏蔽电力电缆","ArrGXJDYYPPDLGYPZQD","ArrGXJDYYPPDLCS","101457149","GXJDYYPPDL","XLDDY068"},
            {"HDYBDX","核电用布电线","ArrHDYBDXGYPZQD","ArrHDYBDXCS","101457150","HDYBDX","XLDHDBDX018"},
            {"CNDL","储能电缆工艺","ArrCNDLGYPZQD","ArrCNDLCS","101457152","CNDL","XLDCN018"},
            {"LJX009","钢绞线工艺","ArrLJX009GYPZQD","ArrLJX009CS","101457153","LJX009","XLDLJX098"},
            {"LJX010","铝包钢绞线工艺","ArrLJX010GYPZQD","ArrLJX010CS","101457154","LJX010","XLDLJX108"},
            {"BCDL","补偿电缆工艺","ArrBCDLGYPZQD","ArrBCDLCS","101457155","BCDL","XLDBC018"},
            {"LJX011","钢芯耐热铝合金绞线工艺","ArrLJX011GYPZQD","ArrLJX011CS","101457156","LJX011","XLDLJX118"},
            {"LJX012","铝包钢芯耐热铝合金绞线工艺","ArrLJX012GYPZQD","ArrLJX012CS","101457157","LJX012","XLDLJX128"},
            {"LJX013","钢芯高强度耐热铝合金绞线工艺","ArrLJX013GYPZQD","ArrLJX013CS","101457158","LJX013","XLDLJX138"},
            {"LJX014","圆线同心绞铝包殷钢芯铝合金绞线工艺","ArrLJX014GYPZQD","ArrLJX014CS","101457159","LJX014","XLDLJX148"},
            {"LJX015","钢芯耐热铝合金型线绞线工艺","ArrLJX015GYPZQD","ArrLJX015CS","101457160","LJX015","XLDLJX158"},
            {"KBSQBDL","凯布斯企标电缆工艺","","","101457162","KBSQBDL","XLDKBSQBDL8"},
            {"OBZLCDDL","欧标直流充电用电缆工艺","","","101457163","OBZLCDDL","XLDOBCD018"},
            {"OBJLCDDL","欧标交流充电用电缆工艺","","","101457164","OBJLCDDL","XLDOBCD028"},
            {"BYZYDL","八益专用电缆工艺","ArrBYZYDLGYPZQD","ArrBYZYDLCS","101457170","BYZYDL","XLDBYZY018"},
            {"HDYBDL","核电仪表电缆工艺","ArrHDYBDLGYPZQD","ArrHDYBDLCS","101457171","HDYBDL","XLDHDYB018"},
            {"HDTXDL","核电通信电缆工艺","ArrHDTXDLGYPZQD","ArrHDTXDLCS","101457172","HDTXDL","XLDHDTX018"},
            {"DQDXDL","电气化铁路27.5kV单相交流交联聚乙烯绝缘电缆工艺","ArrDQDXDLGYPZQD","ArrDQDXDLCS","101457173","DQDXDL","XLDDQDX018"},
            {"DC1500DL","DC1500V直流电缆工艺","ArrDC1500DLGYPZQD","ArrDC1500DLCS","101457174","DC1500DL","XLDDC1500018"},
            {"TXDL","通信电缆工艺","ArrTXDLGYPZQD","ArrTXDLCS","101457175","TXDL","XLDTX018"},
            {"HDTZDL","核电同轴电缆工艺","ArrHDTZDLGYPZQD","ArrHDTZDLCS","101457176","HDTZDL","XLDHDTZ018"},
            {"FSLAZDL","氟塑料安装线","ArrFSLAZDLGYPZQD","ArrFSLAZDLCS","101457178","FSLAZDL","XLDFSLAZ018"},
            {"DFDLZYGY","东方电缆自研工艺","","","101457177","DFDLZYGY","XLDDFDLZYGY018"},
            {"YDYDJJLYXDL","移动用丁腈聚氯乙烯电缆工艺","ArrYDYDJJLYXDLGYPZQD","ArrYDYDJJLYXDLCS","101457179","YDYDJJLYXDL","XLDYD018"},
            {"YDYDJJLYXBDL","移动用丁腈聚氯乙烯扁电缆工艺","ArrYDYDJJLYXBDLGYPZQD","ArrYDYDJJLYXBDLCS","101457180","YDYDJJLYXBDL","XLDYD028"},
            {"YDYTXTRDL","移动用弹性体软电缆工艺","ArrYDYTXTRDLGYPZQD","ArrYDYTXTRDLCS","101457181","YDYTXTRDL","XLDYD038"},
            {"HKHTYHFJHWJYDXDL","航空航天用含氟聚合物绝缘电线电缆工艺","ArrHKHTYHFJHWJYDXDLGYPZQD","ArrHKHTYHFJHWJYDXDLCS","101457182","HKHTYHFJHWJYDXDL","XLDHKHT018"},
            {"ZYJLHDDL","中压交流海底电缆工艺","ArrZYJLHDDLGYPZQD","ArrZYJLHDDLCS","101457183","ZYJLHDDL","XLDHD018"},
            {"CGYJLHDDL","超高压交流海底电缆工艺","ArrCGYJLHDDLGYPZQD","ArrCGYJLHDDLCS","101457184","CGYJLHDDL","XLDHD028"},
            {"ZLHDDL","直流海底电缆工艺","ArrZLHDDLGYPZQD","ArrZLHDDLCS","101457185","ZLHDDL","XLDHD038"}
        };

        /// <summary>
        /// Grid that the base class drives through ModuleGV; its numeric factor columns are
        /// appended at run time by AddColumn during InitGridView.
        /// </summary>
        protected gtGridView grdContentGrid;
        /// <summary>
        /// Hidden field holding the first factor ID loaded by InitGridView; it is passed to the
        /// card form as FirstYZID both from row links and from the New and Copy parameters.
        /// </summary>
        protected HiddenField txtFirstYZID;
        /// <summary>
        /// Hidden field holding the comma-separated "ID|name(suffix)" factor list built by
        /// InitGridView; it feeds the factor filter in GetSQL and BeforeDelete and is passed on as
        /// TJYZList.
        /// </summary>
        protected HiddenField SelectedYzList;
        /// <summary>
        /// Sets up the base page, picks the price table on first load, fills the category map, and
        /// then either runs the first query or blocks New and Copy until a query has a price table.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // 对应菜单权限表的编号,业务模块
            this.UMID = 100860150;
            UMName = "按线缆特征类型特征调报价";

            //主工具栏
            this.CurMaster = this.Master;
            //表格控件
            this.ModuleGV = this.grdContentGrid;
            //当前数据操作对象
            this.CurEntity = this.entity;
            // The base class works on CurEntity and CurQueryEntity, so both must be assigned
            // before InitPage and before any query is run.
            this.CurQueryEntity = this.queryentity;
            //查看详细资料的URL
            this.sURLTarget = "TZYZBJJInfo.aspx";
            this.sQueryURLTarget = "TZYZBJJQuery.aspx";
            //模态对话框的大小设置
            this.PageHeight = 600;
            this.PageWidth = 750;
            //删除时的关键字段
            DataKeyNames = new string[] { 
                "XLXSBJDYZZJ_JGBID","minYZID","XLXSBJDYZZJ_TZLX", "XLXSBJDYZZJ_TZ","XLXSBJDYZZJ_GYFLBM"};
            // The data keys carry the grouping columns plus minYZID, which BeforeDelete and the
            // row links read. The price table ID stays a key but its column is hidden, because the
            // query fills it from one parameter and it is the same on every row.
            grdContentGrid.FindColumnByFieldName("XLXSBJDYZZJ_JGBID").Visible = false;
            //第一次加载页面时的操作
            if (!IsPostBack)
            {
                // An explicit JGBID page parameter wins; otherwise GetDefaultJGBID supplies the
                // lowest matching table ID, or an empty string when there is none.
                if(!PageParam.GetRTrimString("JGBID").Equals(""))
                    this.CurQueryEntity.FieldByName("JGBID").Value = PageParam.GetRTrimString("JGBID");
                else
                    this.CurQueryEntity.FieldByName("JGBID").Value = GetDefaultJGBID();
            }
            // Fills the static map only while it is empty. Rows whose code at index 5 is already
            // present are skipped, so the first row's name wins for a repeated code: "CYDYDL"
            // appears twice and keeps the name from its earlier row.
            if (CategoryNames.Count <= 0) 
            {
                for (int i = 0; i < ArrGYFL.GetLength(0); i++)
                {
                    // This guard keeps Add from throwing ArgumentException when a code at index 5
                    // is repeated in the array.
                    if (!CategoryNames.ContainsKey(ArrGYFL[i, 5]))
                    {
                        CategoryNames.Add(ArrGYFL[i, 5], ArrGYFL[i, 1]);
                    }
                }
            }
            // InitPage runs after the entities, grid and default JGBID are set, and the query
            // below relies on that setup.
            InitPage();

            //从卡片返回列表的操作
            if (!IsPostBack)
            {
                // When the page is opened with a JGBID, for example on return from the card, the
                // list loads at once; otherwise it loads only if IsDefaultExecute is set.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    Master_OnStandardQuery(null, null);
                }
                else if(IsDefaultExecute)
                {
                   Master_OnStandardQuery(null, null);
                }
                else
                {
                    // Without a query, New and Copy only show an alert in the browser, so the card
                    // form cannot open before a price table is chosen.
                    this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                    this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
                }
            }
        }

        /// <summary>
        /// 重载方法，实现标准工具栏的查询功能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        { 
            //设置对象的查询条件
            InitEntityByCondition();

            //设置对象的查询语句
            this.entity.EntityTable.QuerySelSql = GetSQL();
            // GetSQL has already built the factor columns and added named parameters to entity, so
            // the base query runs against the pivoted statement.
            base.Master_OnStandardQuery(sender, e);//实现该方法

            //绑定数据集对象当前页到界面控件里
            this.entity.GridDataBind(this.grdContentGrid, this.tSession);

            // An empty JGBID makes GetSQL return no rows, so New and Copy are blocked with an
            // alert; otherwise they open the card form in insert or copy mode and cancel the
            // postback.
            if (this.CurQueryEntity.FieldByName("JGBID").Value.Trim().Equals(""))
            {
                this.Master.StandardNewButton.OnClientClick = "alert('请先查询调价表！');";
                this.Master.StandardCopyButton.OnClientClick = "alert('请先查询调价表！');";
            }
            else
            {
                this.Master.StandardNewButton.OnClientClick = "OpenCardForm('INSERT');return false;";
                this.Master.StandardCopyButton.OnClientClick = "OpenCardForm('COPY');return false;";
            }
            InitControl();

            // These parameters are built after GetSQL has refreshed both hidden fields, so the new
            // form receives the same factor list and first factor as the columns now shown.
            TPageParams pp = new TPageParams();
            pp.AddString("XLXSBJDYZZJ_JGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            pp.AddString("TJYZList", SelectedYzList.Value.Trim());
            pp.AddString("FirstYZID", txtFirstYZID.Value.Trim());
            this.SetNewFormParam(pp);
        }
        /// <summary>
        /// 删除报价资料的检查
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The factor ID list comes from the hidden field built during the last query, so the
            // delete covers exactly the factors shown as columns.
            string mYZIDList = TZYZBJAInfo.GetYZIDList(SelectedYzList.Value.Trim());
            // One grid row is an aggregate over one price table, feature type, feature and
            // category code. The delete therefore removes every underlying record in that group
            // for the listed factors, not just a single record.
            entity.EntityTable.DeleteSql = @" delete from XLXSBJDYZZJ  where "
                + @" XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID  " 
                + @" and XLXSBJDYZZJ_TZLX =:XLXSBJDYZZJ_TZLX "
                + @" and XLXSBJDYZZJ_TZ =:XLXSBJDYZZJ_TZ"
                + @" and XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM and "
                + CMISproDataBase.GetWhereEqual("XLXSBJDYZZJ_YZID", mYZIDList); 
            // The values come from the selected row's data keys, trimmed, and bind to the named
            // parameters above; SelectedDataKey is null when no row is selected, so this step
            // needs a selection.
            entity.Param.Add("XLXSBJDYZZJ_JGBID", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZJ_JGBID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZJ_TZLX", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZJ_TZLX"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZJ_TZ", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZJ_TZ"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZJ_GYFLBM", this.grdContentGrid.SelectedDataKey["XLXSBJDYZZJ_GYFLBM"].ToString().Trim());
            // The base step runs only after DeleteSql and all four parameters are in place, so it
            // executes the grouped delete built here.
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 点击删除按钮后的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete step reports failure, nothing is reloaded and false is passed
            // back.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            else
            {
                // Rebuilds the same query and rebinds so the deleted group disappears. Clearing
                // SelectedIndex stops the old index from pointing at a row that has moved into its
                // place.
                InitEntityByCondition();//初始化查询条件
                this.entity.EntityTable.QuerySelSql = GetSQL();//设置sql                
                this.entity.GridDataBind(this.grdContentGrid, this.tSession);//绑定数据
                this.grdContentGrid.SelectedIndex = -1;
                return true;
            }
        }

        /// <summary>
        /// 给gridview加超链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry keys, so header, footer and pager rows go straight to the base
            // binding. For data rows, the fifth cell's code is replaced by its category name when
            // the static map has it, and is left as the code otherwise.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Builds the detail link parameters from this row's data keys. minYZID, the
                // smallest factor ID in the group, is sent as the factor ID, along with the whole
                // factor list and the first factor.
                LinkPageParam.AddString("XLXSBJDYZZJ_JGBID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZJ_JGBID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZJ_TZLX", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZJ_TZLX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZJ_TZ", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZJ_TZ"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZJ_GYFLBM", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZJ_GYFLBM"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZJ_YZID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["minYZID"].ToString().Trim());
                LinkPageParam.AddString("TJYZList", SelectedYzList.Value.Trim());
                LinkPageParam.AddString("FirstYZID", txtFirstYZID.Value.Trim());

                //根据分类编码取得分类名称
                if (CategoryNames.ContainsKey(e.Row.Cells[4].Text.Trim()))
                    e.Row.Cells[4].Text = CategoryNames[e.Row.Cells[4].Text.Trim()];
            }
            //调用基类的方法绑定单表字段
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// 重载翻页的方法，先来绑定数据，再实现自已的功能，注意加上SQL基类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Paging re-runs the query, so the SQL and parameters must be rebuilt before the base
            // handler binds the new page. The selection is cleared because its index belongs to
            // the old page.
            InitEntityByCondition();//初始化查询条件
            this.entity.EntityTable.QuerySelSql = GetSQL();//设置sql
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
           
        }
        /// <summary>
        /// 检查模块权限的方法
        /// </summary>
        /// <param name="sUMID"></param>
        /// <returns></returns>
        private bool CheckModule(string sUMID)
        {
            // Access needs both an active module and the user's Open right for that module ID; if
            // either is missing, the result is false.
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight tmpRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return (DSActiveModule.IsActiveModule(iUMID) && tmpRight.Open);
        }

        /// <summary>
        /// 取报价资料的默认编号
        /// </summary>
        /// <returns></returns>
        private string GetDefaultJGBID()
        {
            // Picks the lowest JGBID among tables with MXBH 'BJD' and TJYS 'J', by sorting
            // ascending and taking the first row.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("SELECT XLXSJGB_JGBID from  XLXSJGB where XLXSJGB_MXBH='BJD' and XLXSJGB_TJYS='J' order by XLXSJGB_JGBID");
            DataSet ds = db.OpenDataSet(sql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            // No matching table gives an empty string; an empty JGBID later makes the query return
            // nothing and keeps New and Copy blocked.
            return "";
        }
        /// <summary>
        /// 取绑定GridView的SQL
        /// </summary>
        /// <returns></returns>
        private string GetSQL()
        {
            // InitGridView runs first because it loads dsTJYS1, which both loops below read, and
            // it also adds the factor columns to the grid and refreshes the hidden fields.
            InitEntityByCondition();
            InitGridView();
            
            // Derived from the list InitGridView has just rebuilt, so the row filter matches the
            // factor columns in the grid.
            string mYZIDList = TZYZBJAInfo.GetYZIDList(SelectedYzList.Value.Trim());

            StringBuilder sql = new StringBuilder();
            // In the outer select, the price table ID is repeated from the parameter, and two
            // fixed feature codes get fixed labels in TZ; every other feature passes through
            // unchanged.
            sql.AppendLine(" select :pJGBID as XLXSBJDYZZJ_JGBID, XLXSBJDYZZJ_TZLX as TZLX,case when XLXSBJDYZZJ_TZ='3-50-03' then '铝塑复合带屏蔽' when  XLXSBJDYZZJ_TZ='3-50-04' then '铜丝疏绕屏蔽' else XLXSBJDYZZJ_TZ end  as TZ, ");
            sql.AppendLine(" XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM,XLXSBJDYZZJ_GYFLBM as GYFL,XLXSBJDYZZJ_XHBBH ");
            sql.AppendLine(" ,minYZID");
            // Adds one outer column TZYZ_{id} per factor row, in the order InitGridView loaded
            // them, which matches the grid columns it added.
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                sql.AppendLine(string.Format(",TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sql.AppendLine(" from ");
            sql.AppendLine(" ( ");
            // The inner query groups by table, feature type, feature, category and XHBBH, and
            // keeps the smallest factor ID in each group as minYZID.
            sql.AppendLine(" select  XLXSBJDYZZJ_JGBID,XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM, min(XLXSBJDYZZJ_YZID) as minYZID,XLXSBJDYZZJ_XHBBH ");
            for (int i = 0; i < dsTJYS1.Tables[0].Rows.Count; i++)
            {
                // Pivots the values: each sum keeps only the values whose factor ID matches. A
                // group with 1.5 for factor A and 2 for factor B yields TZYZ_A = 1.5 and TZYZ_B =
                // 2, and a factor with no record in the group yields 0.
                sql.AppendLine(string.Format(",sum(CASE XLXSBJDYZZJ_YZID WHEN '{0}' THEN XLXSBJDYZZJ_YZZ ELSE 0 END) as TZYZ_{0}", dsTJYS1.Tables[0].Rows[i][0].ToString().Trim()));
            }
            sql.AppendLine(" from XLXSBJDYZZJ");
            // With no price table the condition is always false, so the statement still returns
            // the full column set but no rows.
            if (string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGBID").Value.Trim()))
            {
                sql.AppendLine(" where 1<>1 ");
            }
            else
            {
                sql.AppendLine(" where XLXSBJDYZZJ_JGBID = :pJGBID ");
            }
            // The feature type filter and its parameter are added only when a feature type has
            // been entered.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("TZLX").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJDYZZJ_TZLX = :pTZLX ");
                entity.Param.Add("pTZLX", this.CurQueryEntity.FieldByName("TZLX").Value.Trim());
            }
            // The factor filter is added only when the hidden list is not empty; with no factors,
            // all factor IDs of the table are grouped.
            if (!string.IsNullOrEmpty(mYZIDList))
            {
                sql.AppendLine(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZJ_YZID", mYZIDList));
            }
            sql.AppendLine(" group by XLXSBJDYZZJ_JGBID,XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM,XLXSBJDYZZJ_XHBBH ");
            sql.AppendLine(" ) a ");
            sql.AppendLine(" where 1=1 ");
            sql.AppendLine(" order by XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM  ");
            // pJGBID is always added, even when empty, because the outer select references it on
            // every path.
            entity.Param.Add("pJGBID", this.CurQueryEntity.FieldByName("JGBID").Value.Trim());
            return sql.ToString();
        }

        /// <summary>
        /// Loads the factor definitions of the current price table, optionally narrowed by the
        /// TJYZID page parameter. For each factor it adds a numeric grid column and appends an
        /// entry to the hidden factor list.
        /// </summary>
        private void InitGridView()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
            sql.Add("  from XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='J' ");
            sql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("TJYZID")))
            {
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", PageParam.GetRTrimString("TJYZID").Trim()));
            }
            sql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
            // Uses the query entity's JGBID, so Page_Load or InitEntityByCondition must have set
            // it before this runs.
            sql.ParamByName("pJGBID").Value = this.CurQueryEntity.FieldByName("JGBID").Value.Trim();
            DataSet ds = db.OpenDataSet(sql);
            // Kept in the field so that GetSQL's column loops see the same rows as the columns
            // added here.
            dsTJYS1 = ds;
            // Cleared so that repeated queries rebuild the list instead of appending to an old
            // one.
            SelectedYzList.Value = "";
            //模式 [MX] '--明细, [DX] '--单项百分比,[JJ] '--绝技
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The first factor in ID order becomes FirstYZID.
                if (i == 0) txtFirstYZID.Value = ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string s = "";
                int decimalPlace = 2;
                // The suffix and decimal places depend on JJFS. "JJ" gives "(元)" with 2 places,
                // "MX" or "DX" gives "(X)" with 4 places, and any other value gives "(%)" with 2
                // places.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                {
                    s = "(元)";
                    decimalPlace = 2;
                }
                else if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") ||
                    ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                {
                    s = "(X)";
                    decimalPlace = 4;
                }
                else
                {
                    s = "(%)";
                    decimalPlace = 2;
                }
                // The header drops "(X)" but keeps the other suffixes; every factor column is 80
                // wide.
                AddColumn("TZYZ_" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(),
                    ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + s.Replace("(X)",""), decimalPlace, 80);

                // Each entry is the ID, a bar, then the name with its suffix, followed by a comma.
                // For factors 01 (JJ, named P) and 02 (DX, named Q) the list becomes
                // "01|P(元),02|Q(X)" once the trailing comma is trimmed.
                SelectedYzList.Value = SelectedYzList.Value + ds.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()
                    + "|" + ds.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + s + ",";
            }
            // Removes only the final comma; when no factor rows were read, the list stays empty.
            SelectedYzList.Value = SelectedYzList.Value.TrimEnd(',');
        }

        /// <summary>
        /// Adds a bound column plus a check box edit column for the field. Each edit column is
        /// inserted at index 0 of ColumnsEx, so there the later additions come before the earlier
        /// ones.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField column;
            column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(column);

            gtGridView_Column gtColumn = new gtGridView_Column();
            gtColumn.DataField = sDataField;
            gtColumn.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, gtColumn);
        }

        /// <summary>
        /// Text variant: the same column pairing, with a text edit column that shows a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField column;
            column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(column);

            gtGridView_Column gtColumn = new gtGridView_Column();
            gtColumn.DataField = sDataField;
            gtColumn.EditType = TEditType.Text;
            gtColumn.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, gtColumn);
        }

        /// <summary>
        /// Numeric variant, used for the factor columns: cells are right-aligned, and the edit
        /// column is a number editor with the given decimal places and a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField column;
            column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = Width;
            column.HeaderStyle.Width = Width;
            column.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(column);
            
            gtGridView_Column gtColumn = new gtGridView_Column();
            gtColumn.DataField = sDataField;
            gtColumn.EditType = TEditType.Number;
            gtColumn.ShowHint = true;
            gtColumn.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, gtColumn);
        }

        /// <summary>
        /// Date variant: the width is 125 for time values and 72 for other kinds, set on both the
        /// cells and the header.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField column;
            column = new BoundField();
            column.DataField = sDataField;
            column.HeaderText = HeadText;
            column.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.Time ? 125 : 72;
            column.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.Time ? 125 : 72;
            this.grdContentGrid.Columns.Add(column);

            gtGridView_Column gtColumn = new gtGridView_Column();
            gtColumn.DataField = sDataField;
            gtColumn.EditType = TEditType.DateTime;
            gtColumn.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, gtColumn);
        }

    }
}

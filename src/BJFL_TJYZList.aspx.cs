/*
 * Shows every BJD-model adjustment factor for the quote category named by the BJFLID page
 * parameter, with SY set to Y or N for whether that category has selected it, and lets the user
 * toggle a factor by double-clicking its row. Each toggle is checked against ordering and
 * dependency rules by the private helper queries and written to XLXSBJFLYZ. When the category has
 * a non-blank XLXSBJFL_TZQCPBJGS formula, the toggle is followed by regenerating that formula
 * through GetJSGS. The static methods build the formula text from the category's factors, and the
 * two buttons store or blank it in XLXSBJFL and then refresh the grid and form.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class BJFL_TJYZList : SingleGridBase
    {
        protected gtTextBox SurchargeFormulaBox;
        protected gtButton EnableFormulaButton;
        protected gtButton ClearFormulaButton;
        protected gtGridView ContentGrid;

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)(base.Master); }
        }
        /// <summary>
        /// Entity whose QuerySelSql and Param are filled by GetQuerySql before every grid bind; the
        /// base page receives it as CurEntity.
        /// </summary>
        private QuoteCategoryFactorAdjust entity = new QuoteCategoryFactorAdjust();

        /// <summary>
        /// Runs on every request: page identity, grid, entity and key are assigned before InitPage,
        /// and every master toolbar action is switched off, so the row double-click and the two
        /// formula buttons are the only ways to change data here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860023;
            UMName = "线缆销售报价分类";

            CurMaster = Master;        
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;
            DataKeyNames = new String[] { "YZID" }; //中间Grid主键
            Master.EnableNewBtn = false;//不允许新增
            Master.EnableCopyBtn = false;//不允许复制
            Master.EnableViewBtn = false;//不允许查看
            Master.EnableEditBtn = false;//不允许修改
            Master.EnableDeleteBtn = false;//不允许删除
            Master.EnableQueryBtn = false;//不允许查询
            // 绑定数据
            InitPage();
            // Only the first load reads the stored formula into the text box and binds the grid;
            // postbacks rely on the handlers below to rebind.
            if (!IsPostBack)
            {
                InitTZQCPBJGS();
                Master_OnStandardQuery(null, null);
            }
        }
        /// <summary>
        /// Lets the base query run first, then replaces the query text with GetQuerySql and binds
        /// ContentGrid with it.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            entity.GridDataBind(this.ContentGrid, tSession);
        }
        #region 列表数据绑定
        /// <summary>
        /// Resets the query text and clears the selection before the base paging handler; the
        /// double-click and button handlers call this with null arguments as a plain grid refresh.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        /// <summary>
        /// Lists every factor of model BJD left-joined to this category's selections. SY is Y when
        /// a selection row exists, and BZ, WHRID, WHR and WHSJ come from the selection row when
        /// present, otherwise from the factor itself. The TZZDXJ row supplies the same eight
        /// columns as the main select, with sequence 9999.
        /// </summary>
        private string GetQuerySql()
        {
            // Stays empty unless IsXSTZZDXJ holds, so the union clause simply drops out of the
            // query text; its SY is Y only when the stored formula already contains TZZDXJ.
            string sql = string.Empty;
            //考虑因子被删除，但XLXSBJFL中还能搜到因子值的情况
            if (IsXSTZZDXJ(this.PageParam.GetRTrimString("BJFLID")))
                if (IsTZZDXJContained(this.PageParam.GetRTrimString("BJFLID")))
                    sql = "union all select 'TZZDXJ','调整最低限价','Y','系统自动生成','SUPERVISOR','超级用户',GETDATE(),9999";
                else
                    sql = "union all select 'TZZDXJ','调整最低限价','N','系统自动生成','SUPERVISOR','超级用户',GETDATE(),9999";
            string retSql = @" select XLXSTZYZ_YZID as YZID,XLXSTZYZ_YZMC as YZMC, 
case when XLXSBJFLYZ_YZID is null then 'N' else 'Y' end as SY, 
case when XLXSBJFLYZ_YZID is null then XLXSTZYZ_BZ else XLXSBJFLYZ_BZ end as BZ, 
case when XLXSBJFLYZ_YZID is null then XLXSTZYZ_WHRID else XLXSBJFLYZ_WHRID end as WHRID, 
case when XLXSBJFLYZ_YZID is null then XLXSTZYZ_WHR else XLXSBJFLYZ_WHR end as WHR, 
case when XLXSBJFLYZ_YZID is null then XLXSTZYZ_WHSJ else XLXSBJFLYZ_WHSJ end as WHSJ, 
XLXSTZYZ_XSXH from XLXSTZYZ left join XLXSBJFLYZ on XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID  
where XLXSTZYZ_MXBH='BJD' " + sql + " order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID";

            // The bind value for :pBJFLID travels on the entity's Param collection, not in the SQL
            // text.
            this.entity.Param.Add("pBJFLID", this.PageParam.GetRTrimString("BJFLID"));
            return retSql;
        }

        //是否可以取消sYZID的勾选
        private bool CanYZIDSave(TDatabase dberp, SqlBuilder sql, string sBJFLID, string sYZID)
        {
            //规则：如果不是启用公式的分类，则所选的所有因子先加价后加点/扣点，或者先加点/扣点后加价
            if (IsQYGS(sBJFLID)) return true;

            // Maps each selected factor id to its XLXSTZYZ_JJFS in XLXSTZYZ_XSXH order, leaving
            // out sYZID when it is given and factors whose XLXSTZYZ_BCYTJ is Y. Passing the id
            // being unchecked tests the selection as it would be after removal; passing an empty
            // string tests it as stored. A category with an enabled formula returns true before
            // any of this.
            Dictionary<string, string> BJFLYZJJFS = new Dictionary<string, string>();
            BJFLYZJJFS.Clear();
            DataSet attrData = new DataSet();
            sql.Clear();
            sql.Add(" select XLXSBJFLYZ_YZID,XLXSTZYZ_JJFS from XLXSBJFLYZ ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID ");
            sql.Add(" where XLXSBJFLYZ_BJFLID =:pBJFLID ");
            if (!sYZID.Equals(""))
            {
                sql.Add(" and XLXSBJFLYZ_YZID <> :pYZID ");
                sql.ParamByName("pYZID").Value = sYZID;
            }
            //增加不参与统计的逻辑
            sql.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
            sql.Add(" order by XLXSTZYZ_XSXH ");
            sql.ParamByName("pBJFLID").Value = sBJFLID;
            // dberp and sql come from the caller, so when the caller has opened a transaction this
            // query runs on the same database object that has just inserted or updated.
            attrData = dberp.OpenDataSet(sql);
            for(int i=0;i<attrData.Tables[0].Rows.Count;i++)
            {
                BJFLYZJJFS.Add(attrData.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), 
                    attrData.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim());
            }

            //已经选择的因子按顺序整理
            List<string> xz = new List<string>();
            // xz records runs of modes in order: 0 starts a run of JJ factors and 1 starts a run
            // of any other mode, while consecutive factors of the same kind add nothing.
            xz.Clear();
            foreach (KeyValuePair<string, string> kv in BJFLYZJJFS)
            {
                if(kv.Value.Equals("JJ"))
                {
                    if (xz.Count == 0)
                    {
                        xz.Add("0");
                    }
                    else if (xz[xz.Count - 1] == "1")
                    {
                        xz.Add("0");
                    }
                    else if (xz[xz.Count - 1] == "0")
                    {
                    }
                }
                else //非加价调价方式：记录扣点
                {
                    if (xz.Count == 0)
                    {
                        xz.Add("1");
                    }
                    else
                    {
                        if (xz[xz.Count - 1] == "1")
                            continue;
                        else if (xz[xz.Count - 1] == "0")
                            xz.Add("1");
                    }
                }
            }

            // Three or more runs means JJ factors sit on both sides of other modes, or the
            // reverse. Example: JJ, JD, JJ gives 0,1,0 and fails; JJ, JJ, KD gives 0,1 and passes;
            // an empty selection gives no runs and passes.
            if (xz.Count >= 3) 
                return false;
            return true;
        }

        //获取调价因子与公式（键：因子ID  值：调价方式）
        public static List<SequencedItem> GetBJFLYZXX(string sBJFLID,out Dictionary<string,string> YZJJFS)
        {
            // Builds one SequencedItem from the XLXSTZYZ row of each selected factor, plus a
            // synthetic TZZDXJ item when the stored formula contains that text. YZJJFS maps each
            // item id to its mode for GetJSGS. Count starts out as the factor id and is later
            // rewritten into expression text by GetJSGS.
            YZJJFS = new Dictionary<string, string>();
            List<SequencedItem> bJFLYZXXData = new List<SequencedItem>();
            List<CategoryFactorInfo> xLXSBJFLYZXXData = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            AdjustFactorInfo tZYZXX;
            SequencedItem bJFLYZXX;
            if (xLXSBJFLYZXXData.Count > 0)
            {
                //1、选择了的因子
                foreach (CategoryFactorInfo x in xLXSBJFLYZXXData)
                {
                    tZYZXX = XLBJDUtils.GetYZXXByYZID(x.FactorId);
                    bJFLYZXX = new SequencedItem();
                    bJFLYZXX.ItemId = tZYZXX.XLXSTZYZ_YZID;
                    bJFLYZXX.Sequence = CMISproConvert.StrToFloat(tZYZXX.XLXSTZYZ_XSXH);
                    bJFLYZXX.Kind = tZYZXX.XLXSTZYZ_TJLX;
                    bJFLYZXX.TargetItemId = tZYZXX.XLXSTZYZ_TJYZID;
                    bJFLYZXX.TYZZYZID = tZYZXX.XLXSTZYZ_TYZZYZID;
                    bJFLYZXX.Mode = tZYZXX.XLXSTZYZ_JJFS;
                    bJFLYZXX.Count = tZYZXX.XLXSTZYZ_YZID;
                    bJFLYZXXData.Add(bJFLYZXX);

                    YZJJFS[bJFLYZXX.ItemId] = bJFLYZXX.Mode;//调价因子和公式
                }
            }
            //2、填入调价因子
            if (IsTZZDXJContained(sBJFLID))
            {
                string sTZQCPBJGS = string.Empty;
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(dberp);
                sql.Clear();
                sql.Add("select XLXSBJFL_TZQCPBJGS from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
                sql.ParamByName("pBJFLID").Value = sBJFLID;
                DataSet attrData = dberp.OpenDataSet(sql);
                if (attrData.Tables[0].Rows.Count > 0)
                {
                    //调整最低限价：基础因子单价或者净单价（BJD06）的调因子值（加点或者扣点）加0.5
                    double xh = 0;
                    string yzid4BJD06 = "TZZDXJ";
                    sTZQCPBJGS = attrData.Tables[0].Rows[0][0].ToString().Trim();
                    // Walks backwards from TZZDXJ in the stored formula, checking each earlier BJ
                    // occurrence nearest first and taking its four characters as a factor id,
                    // until one is a Kind 1 factor that targets itself. Example: for text ending
                    // *(1+BJ07/100))*(1+TZZDXJ/100), with BJ07 at XSXH 12, the item gets 12.5; if
                    // nothing qualifies, it keeps 0.
                    int index=sTZQCPBJGS.IndexOf("TZZDXJ");
                    int j = sTZQCPBJGS.Substring(0, index).LastIndexOf("BJ");
                    while(j!=-1)
                    {
                        string t = sTZQCPBJGS.Substring(j, 4);
                        if (XLBJDUtils.GetYZXXByYZID(t).XLXSTZYZ_TJLX == "1" && XLBJDUtils.GetYZXXByYZID(t).XLXSTZYZ_TJYZID.Equals(t))
                        {
                            xh = CMISproConvert.StrToFloat(XLBJDUtils.GetYZXXByYZID(t).XLXSTZYZ_XSXH, 0) + 0.5;
                            break;
                        }
                        j = sTZQCPBJGS.Substring(0, j).LastIndexOf("BJ");
                    }

                    // The synthetic item is Kind 1, mode JD and its own target, so GetJSGS appends
                    // it as *(1+TZZDXJ/100).
                    bJFLYZXX = new SequencedItem();
                    bJFLYZXX.ItemId = yzid4BJD06;
                    bJFLYZXX.Sequence = xh;
                    bJFLYZXX.Kind = "1";
                    bJFLYZXX.TargetItemId = yzid4BJD06;
                    bJFLYZXX.TYZZYZID = "";
                    bJFLYZXX.Mode = "JD";
                    bJFLYZXX.Count = yzid4BJD06;
                    bJFLYZXXData.Add(bJFLYZXX);

                    YZJJFS[bJFLYZXX.ItemId] = bJFLYZXX.Mode;//调价因子和公式
                }
            }

            // Sequence decides where the TZZDXJ item lands among real factors, and the resulting
            // list order is the order in which GetJSGS merges terms for a shared target.
            bJFLYZXXData.Sort(new BJFLYZXXComparer());

            return bJFLYZXXData;
        }

        //根据相应规则获取计算公式
        public static string GetJSGS(string sBJFLID)
        {
            //0、获得YZID与JJFS的对应关系
            Dictionary<string, string> YZJJFS = new Dictionary<string, string>();
            // YZJJFS lets step 1 find the mode of a factor named as another item's TYZZYZID, but
            // only when that factor is itself selected.
            List<SequencedItem> bJFLYZXXData = GetBJFLYZXX(sBJFLID,out YZJJFS); 

            // Every formula starts from the literal JGBBJ and is wrapped once for each adjustment
            // target.
            string jsgs = "JGBBJ";

            //1、调价因子附加条件替换YZID为表达式(包含调价因子和基础因子)
            //TYZZYZID --附加条件里的YZID，YZZGS --用YZZGS来拼接，解决扣点的符号问题
            foreach (SequencedItem x in bJFLYZXXData)
            {
                if (!string.IsNullOrEmpty( x.TYZZYZID) && x.Kind == "1" && YZJJFS.ContainsKey(x.TYZZYZID))
                {
                    // Rewrites the item's own term using the referenced factor's mode; for
                    // example, Count BJ07 with TYZZYZID BJ03 of mode JD becomes BJ07*(1+BJ03/100).
                    x.Count = GetJSGSbyJJFS(x.Count, x.TYZZYZID, YZJJFS[x.TYZZYZID]);
                }
            }

            //2、所有的调价因子进行合并，连续几个的用()(+)形式连接
            Dictionary<string, SequencedItem> tzyzxx = new Dictionary<string, SequencedItem>();
            // Groups Kind 1 items by TargetItemId: the first item for a target is kept and later
            // ones are folded into its Count as (a+b), so each group is applied once with the
            // first item's Mode. Items of any other Kind never reach the formula. Because the list
            // holds shared objects, these rewrites change the list items themselves.
            foreach (SequencedItem x in bJFLYZXXData)
            {
                if (x.Kind == "1")
                {
                    if (tzyzxx.ContainsKey(x.TargetItemId))
                    {
                        tzyzxx[x.TargetItemId].Count = "(" + tzyzxx[x.TargetItemId].Count + "+" + x.Count + ")";
                    }
                    else
                    {
                        tzyzxx[x.TargetItemId] = x;
                    }
                }
            }
            // Each group wraps the running formula in turn. Example: a group with Count BJ07 and
            // mode JD followed by the TZZDXJ item turns JGBBJ into
            // JGBBJ*(1+BJ07/100)*(1+TZZDXJ/100).
            foreach (SequencedItem x in tzyzxx.Values)
            {
                jsgs = GetJSGSbyJJFS(jsgs, x);
            }

            return jsgs;
        }

        //将sformula和对应条件sJJFS拼接成公式
        public static string GetJSGSbyJJFS(string sformula, string sYZZGS, string sJJFS)
        {
            //处理调价方式
            switch (sJJFS)
            {
                // Each mode only wraps text, with nothing evaluated here. Example: (P, 5, KD)
                // gives P/(1-5/100), and an unlisted mode such as SX returns the formula
                // unchanged.
                case "JD"://前项后点加
                    return sformula + "*(1+" + sYZZGS + "/100)";
                case "KD"://前项后点扣
                    return sformula + "/(1-" + sYZZGS + "/100)";
                case "DD":
                    return sformula + "/(1+" + sYZZGS + "/100)";
                case "MD":
                    return sformula + "*(1-" + sYZZGS + "/100)";
                case "JJ":
                    // JJ is the one mode that adds and also parenthesises the whole result.
                    return "(" + sformula + "+" + sYZZGS + ")";
                case "MX":
                    return sformula + "*" + sYZZGS;
                case "DX":
                    return sformula + "/(" + sYZZGS + ")";
                default: return sformula;
            }
        }
        /// <summary>
        /// The item's Count is the term and its Mode chooses the wrapping.
        /// </summary>
        public static string GetJSGSbyJJFS(string sformula, SequencedItem bJFLYZXX)
        {
            return GetJSGSbyJJFS(sformula, bJFLYZXX.Count, bJFLYZXX.Mode);
        }

        //按参数查询记录是否存在（参数依次为:p0、:p1...）
        private static bool ExistsRecord(string sqlText, params string[] values)
        {
            // Binds values by position to :p0, :p1 and so on, so the SQL text must name its
            // parameters that way; each call opens its own SqlBuilder on DBERP.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            sql.Add(sqlText);
            for (int i = 0; i < values.Length; i++)
                sql.ParamByName("p" + i).Value = values[i];
            DataSet attrData = dberp.OpenDataSet(sql);
            return attrData.Tables[0].Rows.Count > 0;
        }

        //是否启用公式
        private bool IsQYGS(string sBJFLID)
        {
            // Null is turned into a single space, so under SQL Server's trailing-space comparison
            // both null and blank text count as no formula.
            if (ExistsRecord("select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:p0 and isnull(XLXSBJFL_TZQCPBJGS,' ') <> ' ' ", sBJFLID))
                return true;
            return false;
        }
        //是否有上下-除乘
        private bool HasSXJJFS(string sBJFLID)
        {
            // Loads each selected factor's definition and stops at the first whose mode is SX.
            List<CategoryFactorInfo> xLXSBJFLYZXXData = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            AdjustFactorInfo tZYZXX;
            if (xLXSBJFLYZXXData.Count > 0)
            {
                foreach (CategoryFactorInfo x in xLXSBJFLYZXXData)
                {
                    tZYZXX = XLBJDUtils.GetYZXXByYZID(x.FactorId);
                    if (tZYZXX.XLXSTZYZ_JJFS.Equals("SX"))//有上点除下点乘调价方式
                        return true;
                }
            }
            return false;
        }
        //是否选择了调价因子值方式在选择的因子集合中BJD
        private bool HasTYZZYZChecked(string sBJFLID, string sYZID)
        {
            // True when the factor that sYZID names as its TYZZYZID is currently selected for the
            // category; the double-click handler then refuses to uncheck sYZID.
            AdjustFactorInfo tZYZXX = XLBJDUtils.GetYZXXByYZID(sYZID);
            List<CategoryFactorInfo> xLXSBJFLYZXXData = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            if (xLXSBJFLYZXXData.Count > 0)
            {
                foreach (CategoryFactorInfo x in xLXSBJFLYZXXData)
                {
                    if (tZYZXX.XLXSTZYZ_TYZZYZID.Equals(x.FactorId))
                        return true;
                }
            }
            return false;
        }
        //判断是否选择的因子被别的因子当做调价因子值方式
        private bool TYZZYZIsUsed(string sBJFLID, string sYZID)
        {
            // A BJD factor of Kind 1 may always be checked; any other factor only when some
            // selected factor names it as its TYZZYZID.
            AdjustFactorInfo tZYZXX = XLBJDUtils.GetYZXXByYZID(sYZID);
            if (tZYZXX.XLXSTZYZ_MXBH == "BJD" && tZYZXX.XLXSTZYZ_TJLX == "1") return true;//价格因子静态创建隐含着创建了一个 默认 调价因子值方式的 因子
            List<CategoryFactorInfo> xLXSBJFLYZXXData = XLBJDUtils.GetBJFLYZXXByBJFLID(sBJFLID);
            if (xLXSBJFLYZXXData.Count > 0)
            {
                foreach (CategoryFactorInfo x in xLXSBJFLYZXXData)
                {
                    tZYZXX = XLBJDUtils.GetYZXXByYZID(x.FactorId);
                    if (tZYZXX.XLXSTZYZ_TYZZYZID.Equals(sYZID))
                        return true;
                }
            }
            return false;
        }
        //是否选择了指定最低限价
        private bool IsXSTZZDXJ(string sBJFLID)
        {
            // Requires both XSTZZDXJ set to Y and a non-blank formula; only then does GetQuerySql
            // add the TZZDXJ row.
            if (ExistsRecord("select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:p0 and XLXSBJFL_XSTZZDXJ ='Y' and isnull(XLXSBJFL_TZQCPBJGS,' ') <> ' ' ", sBJFLID))
                return true;
            return false;
        }
        //判断是否包含调整最低限价
        public static bool IsTZZDXJContained(string sBJFLID)
        {
            // A plain substring match on the stored formula text.
            if (ExistsRecord("select 1 from XLXSBJFL where XLXSBJFL_TZQCPBJGS like '%TZZDXJ%' and XLXSBJFL_BJFLID=:p0", sBJFLID))
                return true;
            return false;
        }
        //初始化启用公式的内容
        private void InitTZQCPBJGS()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            sql.Clear();
            // Null comes back as a single space, and that is what the text box shows for a
            // category without a formula.
            sql.Add("select isnull(XLXSBJFL_TZQCPBJGS,' ') as TZQCPBJGS from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID ");
            sql.ParamByName("pBJFLID").Value = this.PageParam.GetRTrimString("BJFLID");
            DataSet attrData = dberp.OpenDataSet(sql);
            if (attrData.Tables[0].Rows.Count > 0)
                this.SurchargeFormulaBox.Text = attrData.Tables[0].Rows[0]["TZQCPBJGS"].ToString();
        }

        //双击显隐
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Toggles the factor in the row at ContentGrid.SelectedIndex.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            string strBJFLID = PageParam.GetRTrimString("BJFLID");
            string strYZID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["YZID"].ToString().Trim();

            //勾选的是调整最低限价
            if (strYZID.Equals("TZZDXJ"))
            {
                // TZZDXJ is toggled through the formula text, never through a XLXSBJFLYZ row.
                if (IsTZZDXJContained(strBJFLID))
                {
                    sql.Clear();
                    // Removing it blanks the stored formula and rebuilds it from the selected
                    // factors through btnQYGS_Click; GetJSGS no longer finds TZZDXJ and so adds no
                    // TZZDXJ item. If btnQYGS_Click refuses because of an SX factor, the formula
                    // stays blank.
                    sql.Add("update XLXSBJFL set XLXSBJFL_TZQCPBJGS=' ' where XLXSBJFL_BJFLID=:pBJFLID");
                    sql.ParamByName("pBJFLID").Value = strBJFLID;
                    dberp.ExecSQL(sql);
                    btnQYGS_Click(null, null);
                }
                else
                {
                    // Wraps the formula currently in the text box, not the stored one:
                    // JGBBJ*(1+BJ07/100) becomes (JGBBJ*(1+BJ07/100))*(1+TZZDXJ/100).
                    string retgs = "(" + SurchargeFormulaBox.Text.Trim() + ")*(1+TZZDXJ/100)";
                    sql.Clear();
                    sql.Add("update XLXSBJFL set XLXSBJFL_TZQCPBJGS=:pTZQCPBJGS where XLXSBJFL_BJFLID=:pBJFLID");
                    sql.ParamByName("pTZQCPBJGS").Value = retgs;
                    sql.ParamByName("pBJFLID").Value = strBJFLID;
                    dberp.ExecSQL(sql);
                    this.SurchargeFormulaBox.Text = retgs;
                    this.moduleGV_PageIndexChanging(null, null);
                    this.FormAreaUpdate();
                }
            }
            else //调价因子
            {
                #region 取消勾选的判断
                // An existing selection row means the factor is being unchecked; each rule below
                // returns with a message before anything is deleted.
                if (ExistsRecord("select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:p0 and XLXSBJFLYZ_YZID=:p1", strBJFLID, strYZID))
                {
                    if(HasTYZZYZChecked(strBJFLID,strYZID))
                    {
                        ShowMessage("请先取消勾选当前因子的调因子值方式指定的因子！");
                        return;
                    }
                    if (ExistsRecord("select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:p0 and XLXSBJFL_JMBGSYZID=:p1", strBJFLID, strYZID))
                    {
                        ShowMessage("当前选择因子已被指定为“截面比公式适用因子”，不允许取消勾选！");
                        return;
                    }
                    // strYZID is excluded so the order rule is tested on the selection as it would
                    // stand after the delete.
                    if (!CanYZIDSave(dberp, sql, strBJFLID, strYZID))
                    {
                        ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许去除！请至“100860005|线缆销售报价单因子”模块调整因子顺序或者重新选择因子！");
                        return;
                    }
                    //执行
                    sql.Clear();
                    sql.Add("delete from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=:pYZID");
                    sql.ParamByName("pBJFLID").Value = strBJFLID;
                    sql.ParamByName("pYZID").Value = strYZID;
                    dberp.ExecSQL(sql);
                }
                #endregion
                #region 勾选的判断
                else
                {
                    // No selection row means the factor is being checked.
                    if (!TYZZYZIsUsed(strBJFLID, strYZID))
                    {
                        ShowMessage("当前报价分类未选择调因子值方式为当前选择因子的调价格因子，不允许勾选！");
                        return;
                    }
                    if (IsQYGS(strBJFLID) && ExistsRecord("select 1 from XLXSTZYZ  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:p0 and XLXSTZYZ_JJFS = 'SX'  ", strYZID))
                    {
                        ShowMessage("当前报价分类已启用公式，不允许选择调价方式为“上点除、下点乘”的因子！");
                        return;
                    }
                    // The row is inserted first and the order rule is checked afterwards with
                    // nothing excluded, all in one transaction; a failing check throws into the
                    // catch, and the rollback removes the new row.
                    try
                    {
                        dberp.BeginTrans();
                        sql.Clear();
                        sql.Add("insert into XLXSBJFLYZ(XLXSBJFLYZ_BJFLID,XLXSBJFLYZ_YZID,XLXSBJFLYZ_BZ,XLXSBJFLYZ_WHR,XLXSBJFLYZ_WHRID,XLXSBJFLYZ_WHSJ)");
                        sql.Add(" values(:XLXSBJFLYZ_BJFLID,:XLXSBJFLYZ_YZID,:XLXSBJFLYZ_BZ,:XLXSBJFLYZ_WHR,:XLXSBJFLYZ_WHRID,:XLXSBJFLYZ_WHSJ)");
                        sql.ParamByName("XLXSBJFLYZ_BJFLID").Value = strBJFLID;
                        sql.ParamByName("XLXSBJFLYZ_YZID").Value = strYZID;
                        sql.ParamByName("XLXSBJFLYZ_BZ").Value = "";
                        sql.ParamByName("XLXSBJFLYZ_WHR").Value = this.tSession.UserName;
                        sql.ParamByName("XLXSBJFLYZ_WHRID").Value = this.tSession.UserId;
                        sql.ParamByName("XLXSBJFLYZ_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);
                        if (!CanYZIDSave(dberp, sql, strBJFLID, ""))
                        {
                            throw new Exception();

                        }
                        dberp.CommitTrans();
                    }
                    catch 
                    {
                        ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许添加！请至“100860005|线缆销售报价单因子”模块调整因子顺序或者重新选择因子！");
                        dberp.RollbackTrans();
                    }
                }
                #endregion
                //清除指定缓存XLXSBJFLYZ
                CacheNotify.TableIsUpdated("DBERP", "XLXSBJFLYZ");

                //判断当前分类是否启用公式
                if (IsQYGS(strBJFLID))
                {
                    // With a formula enabled, the formula is regenerated to match the new
                    // selection, and that handler also refreshes the grid and form.
                    btnQYGS_Click(null, null);
                }
                else //刷新当前列表和主表
                {
                    this.moduleGV_PageIndexChanging(null, null);
                    this.FormAreaUpdate();
                }
            }
        }

        //启用公式 TXLXSBJFL_TZQCPBJGS
        protected void btnQYGS_Click(object sender, EventArgs e)
        {
            // Refuses when any selected factor uses mode SX; otherwise it stores GetJSGS's result
            // as the category formula, shows it and refreshes.
            string strBJFLID = PageParam.GetRTrimString("BJFLID");
            if (HasSXJJFS(strBJFLID))
            {
                ShowMessage("当前报价分类使用的调价因子存在“上点除，下点乘”调价方式，不允许启用公式！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            string jsgs = GetJSGS(strBJFLID);
            sql.Clear();
            sql.Add("update XLXSBJFL set XLXSBJFL_TZQCPBJGS=:pTZQCPBJGS where XLXSBJFL_BJFLID=:pBJFLID");
            sql.ParamByName("pTZQCPBJGS").Value = jsgs;
            sql.ParamByName("pBJFLID").Value = strBJFLID;
            dberp.ExecSQL(sql);
            this.SurchargeFormulaBox.Text = jsgs;
            this.moduleGV_PageIndexChanging(null, null);
            this.FormAreaUpdate();
        }
        //清空公式 
        protected void btnQKGS_Click(object sender, EventArgs e)
        {
            string strBJFLID = PageParam.GetRTrimString("BJFLID");
            if (!IsQYGS(strBJFLID))
            {
                ShowMessage("未启用公式！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);
            // An enabled formula exempts the category from the order rule, so the rule is checked
            // after the blanking update in the same transaction, and a failure rolls the formula
            // back.
            try
            {
                dberp.BeginTrans();
                sql.Clear();
                sql.Add("update XLXSBJFL set XLXSBJFL_TZQCPBJGS=' ' where XLXSBJFL_BJFLID=:pBJFLID");
                sql.ParamByName("pBJFLID").Value = strBJFLID;
                dberp.ExecSQL(sql);
                if (!CanYZIDSave(dberp, sql, strBJFLID, ""))
                {
                    throw new Exception();
                }
                dberp.CommitTrans();
                // The text box is emptied only after commit; on rollback it keeps showing the
                // formula.
                this.SurchargeFormulaBox.Text = "";
            }
            catch 
            {
                ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许清空公式！请至“100860005|线缆销售报价单因子”模块调整因子顺序或者重新选择因子！");
                dberp.RollbackTrans();
            }
            // The grid and form are refreshed whether the clear succeeded or not.
            this.moduleGV_PageIndexChanging(null, null);
            this.FormAreaUpdate();
        }
    }
}

/*
 * Lets a user link or unlink price-adjustment factors of model JZJ to the price table whose ID
 * arrives as the page parameter JGBID, and keep that table's calculation formula in XLXSJGB_JSGS.
 * The grid lists the factors and shows SY as Y when a factor is linked; a double-click on a row
 * toggles the link in XLXSJGBYZ. While no formula is stored, CanYZIDSave requires the JJ factors
 * to form one block in the calculation order. While a formula is stored, factors with method SX
 * are refused instead, and each toggle rebuilds the formula through GetJSGS and GetJSGSbyJJFS.
 */
using BraraRia.N_MISPRO.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using CMisproSessionEntity=BraraRia.N_MODEL.Business.CMisproSessionEntity;
using EntityManager=BraraRia.N_MODEL.Page.EntityManager;
using BraraRia.N_MISPRO.Caching;

namespace BraraRia.CableSalesQuote
{
    public class CablePriceFactorPage : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected gtTextBox txtJSGS;
        protected gtButton btnQYGS;
        protected gtButton btnQKGS;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Created fresh with each page instance, so its query SQL must be set again on every
        /// request before the grid binds.
        /// </summary>
        private PriceFactorEntity entity = new PriceFactorEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860018;       //模块号
            this.UMName = "线缆销售报价价格目录";   //模块中文名

            this.CurMaster = this.Master;
            this.ModuleGV = ContentGrid;
            CurEntity = (EntityManager)entity;
            this.PageHeight = 600;       //弹出页面高度
            this.PageWidth = 750;        //弹出页面宽度
            // RowDoubleClick reads this key from the clicked row to know which factor to toggle.
            this.DataKeyNames = new string[] { "YZID" };  //主键
            this.Master.EnableNewBtn = false;		    //禁止新增按钮功能
            this.Master.EnableCopyBtn = false;		    //禁止拷贝按钮功能
            this.Master.EnableViewBtn = false;		    //禁止查看按钮功能
            this.Master.EnableEditBtn = false;		    //禁止编辑按钮功能
            this.Master.EnableDeleteBtn = false;		//禁止删除按钮功能
            this.Master.EnableQueryBtn = false;		    //禁止定义查询按钮功能

            this.InitPage();
            // On the first request only, the stored formula is copied into the text box and the
            // grid is bound; postbacks rely on the event handlers to rebind.
            if (!this.IsPostBack)
            {
                this.InitJSGS();
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, System.EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            // The query is assigned before binding because the base query handler does not know
            // this page's SQL.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, this.tSession);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is set again because entity is new on this request, and the selection is
            // cleared so a row index from the old page is not reused.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetQuerySql()
        {
            // The left join keeps every factor row; when a factor is linked to this price table,
            // its remark and maintainer columns come from the link row, otherwise from the factor
            // itself.
            string sSql = " select XLXSTZYZ_YZID as YZID,XLXSTZYZ_YZMC as YZMC, "
                            + " case when XLXSJGBYZ_YZID is null then 'N' else 'Y' end as SY, "
                            + " case when XLXSJGBYZ_YZID is null then XLXSTZYZ_BZ else XLXSJGBYZ_BZ end as BZ, "
                            + " case when XLXSJGBYZ_YZID is null then XLXSTZYZ_WHRID else XLXSJGBYZ_WHRID end as WHRID, "
                            + " case when XLXSJGBYZ_YZID is null then XLXSTZYZ_WHR else XLXSJGBYZ_WHR end as WHR, "
                            + " case when XLXSJGBYZ_YZID is null then XLXSTZYZ_WHSJ else XLXSJGBYZ_WHSJ end as WHSJ"
                            + " from XLXSTZYZ left join XLXSJGBYZ on XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID"
                            + " where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS<>'2' and XLXSTZYZ_TJYS<>'6' and XLXSTZYZ_TJYS<>'7' ";

            // Binds the price table ID used in the join, so SY is computed for this price table
            // only.
            entity.Param.Add("pJGBID", this.PageParam.GetRTrimString("JGBID"));

            if (XLBJDUtils.IsJGEJGB(this.PageParam.GetRTrimString("JGBID")))
            {
            }

            sSql += " order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID";
            return sSql;
        }
        #region private methods
        private void InitJSGS()
        {
            // A null formula is read back as a single space.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select isnull(XLXSJGB_JSGS,' ') as XLXSJGB_JSGS from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
            sql.ParamByName("pJGBID").Value = this.PageParam.GetRTrimString("JGBID");
            DataSet dsTmp = db.OpenDataSet(sql);
            if (dsTmp.Tables[0].Rows.Count > 0)
                this.txtJSGS.Text = dsTmp.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString();
        }
        private bool CanYZIDSave(TDatabase dberp, SqlBuilder sql, string sJGBID, string sYZID)
        {
            // The ordering rule is enforced only while no formula is set, so an enabled formula
            // lets any save through.
            if (IsQYGS(sJGBID))
                return true;
            Dictionary<string, string> YZIDJJList = new Dictionary<string, string>();
            YZIDJJList.Clear();
            DataSet ds = new DataSet();
            sql.Clear();
            // Loads the factors still linked to the price table, ordered by calculation order,
            // leaving out the factor about to be removed (when sYZID is given) and factors flagged
            // BCYTJ = Y.
            sql.Add(" select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS from XLXSJGBYZ ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSJGBYZ_YZID ");
            sql.Add(" where XLXSJGBYZ_JGBID =:pJGBID ");
            if (!sYZID.Equals(""))
            {
                sql.Add(" and XLXSJGBYZ_YZID <> :pYZID ");
                sql.ParamByName("pYZID").Value = sYZID;
            }
            sql.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
            sql.Add(" order by XLXSTZYZ_XSXH ");
            sql.ParamByName("pJGBID").Value = sJGBID;
            ds = dberp.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Dictionary.Add throws if the same factor ID comes back twice in the result.
                YZIDJJList.Add(ds.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim());
            }

            // Records runs of equal kinds, with 0 for a JJ factor and 1 for any other method.
            // Consecutive factors of the same kind add nothing, so only changes between kinds grow
            // the list.
            List<String> resultSB = new List<string>();
            resultSB.Clear();
            foreach (KeyValuePair<string, string> kvPair in YZIDJJList)
            {
                if (kvPair.Value.Equals("JJ"))
                {
                    if (resultSB.Count == 0)
                    {
                        resultSB.Add("0");
                    }
                    else if (resultSB[resultSB.Count - 1] == "1")
                    {
                        resultSB.Add("0");
                    }
                    else if (resultSB[resultSB.Count - 1] == "0")
                    {
                    }
                }
                else
                {
                    if (resultSB.Count == 0)
                    {
                        resultSB.Add("1");
                    }
                    else
                    {
                        if (resultSB[resultSB.Count - 1] == "1")
                        {
                            continue;
                        }
                        else if (resultSB[resultSB.Count - 1] == "0")
                        {
                            resultSB.Add("1");
                        }
                    }
                }
            }

            // Three or more runs means the JJ factors sit between other factors. Example: JD, JJ,
            // KD gives 1, 0, 1 and is refused, while JJ, JJ, JD gives 0, 1 and is allowed. No
            // linked factors gives an empty list and is allowed.
            if (resultSB.Count >= 3)
            {
                return false;
            }
            return true;
        }
        private bool IsQYGS(string sJGBID)
        {
            // A formula counts as enabled when XLXSJGB_JSGS is neither null nor a single space,
            // which is the value btnQKGS_Click writes when it clears the formula.
            if (ExistsRecord("select 1 from XLXSJGB where XLXSJGB_JGBID=:pJGBID and isnull(XLXSJGB_JSGS,' ') <> ' ' ", "pJGBID", sJGBID))
                return true;
            return false;
        }
        private static bool ExistsRecord(string sSql, string sParamName, string sValue)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(sSql);
            // A null value is bound as an empty string.
            sql.ParamByName(sParamName).Value = sValue ?? "";
            DataSet ds = db.OpenDataSet(sql);
            return ds.Tables[0].Rows.Count > 0;
        }
        private bool HasSXJJFS(string sJGBID)
        {
            // Used to refuse enabling a formula when any linked factor has adjustment method SX.
            List<JgbYzRecord> sList = XLBJDUtils.GetPriceGroupProcessesById(sJGBID);
            if (sList.Count > 0)
            {
                foreach (JgbYzRecord o in sList)
                {
                    AdjustFactorInfo yz = XLBJDUtils.GetYZXXByYZID(o.YzId);
                    if (yz.XLXSTZYZ_JJFS.Equals("SX"))
                        return true;
                }
            }
            return false;
        }
        #endregion
        #region public methods
        public static List<PriceFactorItem> GetJGBYZXX(string sJGBID, out Dictionary<string, string> YZJJFS)
        {
            // YZJJFS maps each factor ID to its adjustment method. It is written with the indexer,
            // so a repeated ID keeps the last method.
            YZJJFS = new Dictionary<string, string>();
            List<PriceFactorItem> YZXXList = new List<PriceFactorItem>();
            List<JgbYzRecord> sList = XLBJDUtils.GetPriceGroupProcessesById(sJGBID);
            if (sList.Count > 0)
            {
                foreach (JgbYzRecord o in sList)
                {
                    AdjustFactorInfo yz = XLBJDUtils.GetYZXXByYZID(o.YzId);
                    PriceFactorItem YZXX = new PriceFactorItem();
                    YZXX.FactorId = yz.XLXSTZYZ_YZID;
                    YZXX.CalcOrder = CMISproConvert.StrToFloat(yz.XLXSTZYZ_XSXH);
                    YZXX.AdjustType = yz.XLXSTZYZ_TJLX;
                    YZXX.AdjustFactorId = yz.XLXSTZYZ_TJYZID;
                    YZXX.AdjustMethod = yz.XLXSTZYZ_JJFS;
                    // FactorValue starts as the bare factor ID; GetJSGS may later widen it into a
                    // sum.
                    YZXX.FactorValue = yz.XLXSTZYZ_YZID;
                    YZXXList.Add(YZXX);
                    YZJJFS[YZXX.FactorId] = YZXX.AdjustMethod;
                }
            }
            // Sorts by calculation order, with ties broken by factor ID, so the formula is built
            // in calculation order.
            YZXXList.Sort(new XLXSJGBYZXXComparer());
            return YZXXList;
        }
        public static string GetJSGS(string sJGBID)
        {
            Dictionary<string, string> YZJJFS = new Dictionary<string, string>();
            List<PriceFactorItem> YZXXList = GetJGBYZXX(sJGBID, out YZJJFS);
            string JGBJJ = "JGBJJ";
            // Groups factors by their adjustment factor ID. The first item of each group is stored
            // itself and its FactorValue is extended in place, so that item in YZXXList is changed
            // too. Example: A and B share T1 and C has T2, so T1 becomes "(A+B)" and T2 stays "C".
            Dictionary<string, PriceFactorItem> TJYZReplace = new Dictionary<string, PriceFactorItem>();
            foreach (PriceFactorItem jgyz in YZXXList)
            {
                PriceFactorItem p = jgyz;
                if (TJYZReplace.ContainsKey(p.AdjustFactorId))
                {
                    TJYZReplace[p.AdjustFactorId].FactorValue = "(" + TJYZReplace[p.AdjustFactorId].FactorValue + "+" + p.FactorValue + ")";
                }
                else
                {
                    TJYZReplace[p.AdjustFactorId] = p;
                }
            }
            foreach (PriceFactorItem p in TJYZReplace.Values)
            {
                // Each group applies the method of its first item to the running formula, taken in
                // the order the dictionary yields its values. Continuing the example with JD for
                // T1 and JJ for T2, this gives "(JGBJJ*(1+(A+B)/100)+C)".
                JGBJJ = GetJSGSbyJJFS(JGBJJ, p.FactorValue, p.AdjustMethod);
            }
            return JGBJJ;
        }
        /// <summary>
        /// Wraps the formula built so far with one factor term according to the method code. The
        /// percentage methods divide the term by 100. An unknown code, such as SX, leaves the
        /// formula unchanged. Example: JD with term X turns F into "F*(1+X/100)".
        /// </summary>
        public static string GetJSGSbyJJFS(string sformula, string sYZZGS, string sJJFS)
        {
            switch (sJJFS)
            {
                case "JD": return sformula + "*(1+" + sYZZGS + "/100)";
                case "KD": return sformula + "/(1-" + sYZZGS + "/100)";
                case "DD": return sformula + "/(1+" + sYZZGS + "/100)";
                case "MD": return sformula + "*(1-" + sYZZGS + "/100)";
                case "JJ": return "(" + sformula + "+" + sYZZGS + ")";
                case "MX": return sformula + "*" + sYZZGS;
                case "DX": return sformula + "/(" + sYZZGS + ")";
                default: return sformula;
            }
        }
        #endregion

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            string JGBID = this.PageParam.GetRTrimString("JGBID");
            // The key of the selected row identifies the factor that was double-clicked.
            string YZID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["YZID"].ToString().Trim();

            bool isExist = false;
            // The factor is already linked if it appears in the price table's factor list, so the
            // double-click removes it; otherwise the double-click adds it.
            List<JgbYzRecord> sList = XLBJDUtils.GetPriceGroupProcessesById(JGBID);
            foreach (JgbYzRecord o in sList)
            {
                if (o.YzId.Equals(YZID))
                {
                    isExist = true;
                    break;
                }
            }

            if (isExist)
            {

                // The check leaves out the factor being removed, so it judges the factor order
                // that would remain after the delete.
                if (!CanYZIDSave(db, sql, JGBID, YZID))
                {
                    ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许去除！请至“100860004|线缆销售价格表因子”模块调整因子顺序或者重新选择因子！");
                    return;
                }
                sql.Clear();
                sql.Add("delete from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=:pYZID");
                sql.ParamByName("pJGBID").Value = JGBID;
                sql.ParamByName("pYZID").Value = YZID;
                db.ExecSQL(sql);
            }
            else
            {
                // With a formula enabled, an SX factor cannot be linked, because GetJSGSbyJJFS has
                // no term for SX and btnQYGS_Click refuses SX.
                if (IsQYGS(JGBID) && ExistsRecord("select 1 from XLXSTZYZ  where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_JJFS = 'SX'  ", "pYZID", YZID))
                {
                    ShowMessage("当前价格表已启用公式，不允许选择调价方式为“上点除、下点乘”的因子！");
                    return;
                }

                try
                {
                    // The insert happens first and the ordering check runs afterwards through the
                    // same db inside the transaction, so the check includes the new factor. A
                    // failed check throws to reach the rollback.
                    db.BeginTrans();
                    sql.Clear();
                    sql.Add("insert into XLXSJGBYZ(XLXSJGBYZ_JGBID,XLXSJGBYZ_YZID,XLXSJGBYZ_BZ,XLXSJGBYZ_WHR,XLXSJGBYZ_WHRID,XLXSJGBYZ_WHSJ)");
                    sql.Add(" values(:XLXSJGBYZ_JGBID,:XLXSJGBYZ_YZID,:XLXSJGBYZ_BZ,:XLXSJGBYZ_WHR,:XLXSJGBYZ_WHRID,:XLXSJGBYZ_WHSJ)");
                    sql.ParamByName("XLXSJGBYZ_JGBID").Value = JGBID;
                    sql.ParamByName("XLXSJGBYZ_YZID").Value = YZID;
                    sql.ParamByName("XLXSJGBYZ_BZ").Value = "";
                    sql.ParamByName("XLXSJGBYZ_WHR").Value = this.tSession.UserName;
                    sql.ParamByName("XLXSJGBYZ_WHRID").Value = this.tSession.UserId;
                    sql.ParamByName("XLXSJGBYZ_WHSJ").Value = DateTime.Now;
                    db.ExecSQL(sql);
                    if (!CanYZIDSave(db, sql, JGBID, ""))
                    {
                        throw new Exception();
                    }
                    db.CommitTrans();
                }
                catch
                {
                    ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许添加！请至“100860004|线缆销售价格表因子”模块调整因子顺序或者重新选择因子！");
                    db.RollbackTrans();
                }
            }
            // Reached after a delete, a commit or a rollback. The early returns for refused
            // requests skip it.
            BraraRia.N_MISPRO.Caching.CacheNotify.TableIsUpdated("DBERP", "XLXSJGBYZ");
            if (IsQYGS(JGBID))
            {
                // While a formula is enabled, it is rebuilt from the changed factor set, which
                // also refreshes the grid. This can still be refused if an SX factor is linked.
                btnQYGS_Click(null, null);
            }
            else
            {
                // Reuses the paging handler to reset the query and selection before the base
                // handler runs, then refreshes the form area.
                moduleGV_PageIndexChanging(null, null);
                this.FormAreaUpdate();
            }
        }
        protected void btnQYGS_Click(object sender, EventArgs e)
        {
            string JGBID = this.PageParam.GetRTrimString("JGBID");
            // Enabling a formula is refused while any linked factor uses SX.
            if (HasSXJJFS(JGBID))
            {
                ShowMessage("当前价格表使用的调价因子存在“上点除，下点乘”调价方式，不允许启用公式！");
                return;
            }
            string sJSGS = GetJSGS(JGBID);
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // Overwrites any earlier formula with the one built from the current factors.
            sql.Add("update XLXSJGB set XLXSJGB_JSGS=:pJSGS where XLXSJGB_JGBID=:pJGBID");
            sql.ParamByName("pJSGS").Value = sJSGS;
            sql.ParamByName("pJGBID").Value = JGBID;
            db.ExecSQL(sql);
            this.txtJSGS.Text = sJSGS;
            moduleGV_PageIndexChanging(null, null);
            this.FormAreaUpdate();
        }
        protected void btnQKGS_Click(object sender, EventArgs e)
        {
            string JGBID = this.PageParam.GetRTrimString("JGBID");
            if (!IsQYGS(JGBID))
            {
                ShowMessage("未启用公式！");
                return;
            }
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                sql.Clear();
                // A single space is the value IsQYGS treats as no formula.
                sql.Add("update XLXSJGB set XLXSJGB_JSGS=' ' where XLXSJGB_JGBID=:pJGBID");
                sql.ParamByName("pJGBID").Value = JGBID;
                db.ExecSQL(sql);
                // The ordering rule is checked after the update, and a failure rolls back the
                // clear, so the text box is emptied only after the commit.
                if (!CanYZIDSave(db, sql, JGBID, ""))
                {
                    throw new Exception();
                }
                db.CommitTrans();
                this.txtJSGS.Text = "";
            }
            catch
            {
                ShowMessage("当前选择因子不满足“加价因子必须全部在加点/扣点因子之前或者之后”规则，不允许清空公式！请至“100860004|线缆销售价格表调价因子”模块调整因子顺序或者重新选择因子！");
                db.RollbackTrans();
            }
            moduleGV_PageIndexChanging(null, null);
            this.FormAreaUpdate();
        }

        /// <summary>
        /// Casts the page's master so Page_Load can switch off the toolbar buttons.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }
    }
    /// <summary>
    /// One linked factor as GetJGBYZXX reads it, used by GetJSGS to build the formula.
    /// </summary>
    public class PriceFactorItem
    {
        //因子ID
        private string _YZID;
        public string FactorId
        {
            get { return _YZID; }
            set { _YZID = value; }
        }
        //计算序号
        private double _JSXH;
        public double CalcOrder
        {
            get { return _JSXH; }
            set { _JSXH = value; }
        }
        //调价类型
        private string _TJLX;
        public string AdjustType
        {
            get { return _TJLX; }
            set { _TJLX = value; }
        }
        //调价因子ID
        private string _TJYZID;
        public string AdjustFactorId
        {
            get { return _TJYZID; }
            set { _TJYZID = value; }
        }
        //调价方式JD/KD/JJ/MD/DD/MX/DX
        private string _JJFS;
        public string AdjustMethod
        {
            get { return _JJFS; }
            set { _JJFS = value; }
        }
        //因子公式  当前因子ID或者(因子公式+因子ID)
        private string _YZZGS;
        public string FactorValue
        {
            get { return _YZZGS; }
            set { _YZZGS = value; }
        }
    }
    public class XLXSJGBYZXXComparer : IComparer<PriceFactorItem>
    {
        /// <summary>
        /// Orders by CalcOrder and, for equal values, by FactorId, so the result does not depend on
        /// the input order.
        /// </summary>
        public int Compare(PriceFactorItem x, PriceFactorItem y)
        {
            if (x.CalcOrder == y.CalcOrder)
                return x.FactorId.CompareTo(y.FactorId);
            return x.CalcOrder.CompareTo(y.CalcOrder);
        }
    }
}

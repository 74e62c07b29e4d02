/*
 * Lets the user map the columns of an imported external price list to column type codes, with one
 * grid row per column, the column number and a type code from 1–9 or A–P. Page_Load reads the
 * external and internal quote ids from the page parameters and looks up the naming for code "O".
 * On the first request it sets the entity filter and binds the grid. On OK, DataLogicValid rejects
 * duplicate or conflicting codes. Master_OnOK then checks that the imported values are numeric for
 * the quantity and price codes, and rewrites all codes in one transaction. The dropdown and
 * row-binding handlers show each code with its name.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_COMPRESS;
using BraraRia.CableSalesQuote;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utils;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.bsDictory;
using BraraRia.N_MISPROAS.Model.Organize;
using BraraRia.N_MISPROAS.Utils;
using BraraRia.N_MISPROAS.Model.Data;
using BraraRia.N_WORKFLOW.Utils.Utils;
namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDLMList : OperationBase
    {
        protected BraraRia.N_CONTROL.gtPageControl Tab;
        protected BraraRia.N_CONTROL.gtPagePanel DetailPanel;
        protected System.Web.UI.UpdatePanel DetailUpdatePanel;
        protected BraraRia.N_CONTROL.gtAjaxGridView QueryGrid;

        //外部栏目表的实体
        XLBJD_WBBJDLMEntity entity = new XLBJD_WBBJDLMEntity();
        //外部表价单ID
        string sWBBJDID = "";
        //表价单ID
        string sBJDID = "";
        //截面比公式编码
        string sJMBGSBM = "";
        public BraraRia.N_MODEL.Page.MasterOperation Master
        {
            // The cast throws InvalidCastException unless the page's master is a MasterOperation.
            get { return (BraraRia.N_MODEL.Page.MasterOperation)this.Page.Master; }

        }

        /// <summary>
        /// The three string fields are recomputed on every request, postbacks included, because the
        /// dropdown handler, the row binding and Master_OnOK all read them within the same request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";

            Tabs = Tab;
            CurMaster = Master;
 
            PageWidth = 750;
            PageHeight = 600;

            Master.BtnReportVisible = false;  //不打印
 

            //设置查询列表墙组件调用
            base.AddListSetMap(new ListSet(DetailPanel.ID, null, QueryGrid, entity, DetailUpdatePanel));

            // Runs after the grid is registered through AddListSetMap, so the base page knows the
            // grid and its entity when it initialises. The grid is then made editable, with its
            // own toolbar hidden.
            InitPage();
            QueryGrid.EnabledToolBar = false;
            QueryGrid.ReadOnly = false;

            Master.BtnQueryVisible = false;  //查询

            sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            // An empty SELBJDID becomes a single space " ", so sBJDID is never empty. For example,
            // SELBJDID "" gives sBJDID " ", and that value goes both to the category lookup and to
            // the XLWBBJDLM_BJDID SQL parameter in Master_OnOK.
            sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");

            //根据表价单ID获取表价单分类信息
            ComponentCategoryInfo mBJFLXX = XLBJDUtils.GetBJFLXXByBJDID(sBJDID);
            // Only a non-blank, trimmed formula code is kept. Otherwise sJMBGSBM stays "", and
            // code "O" is labelled with the default text "截面比公式".
            if (!string.IsNullOrEmpty(mBJFLXX.XLXSBJFL_JMBGSBM.Trim()))
            {
                sJMBGSBM = mBJFLXX.XLXSBJFL_JMBGSBM.Trim();
            }

            // On the first request, Master_OnQuery sets the entity's filter keys, and only then is
            // the grid bound. The IntiControl call does nothing.
            if (!IsPostBack)
            {
                IntiControl();
                Master_OnQuery();
                GridDataBind();


            }
        }

        /// <summary>
        /// The keys must be on the entity before base.Master_OnQuery runs, so that the base query
        /// loads only the columns of this external quote and this quote.
        /// </summary>
        protected override void Master_OnQuery()
        {
            entity.OuterQuotationId = sWBBJDID;//外部表价单ID
            entity.sBJDID = sBJDID;//表价单ID
            base.Master_OnQuery();
        }

        /// <summary>
        /// Adds nothing to the base binding.
        /// </summary>
        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// Only rows in QueryGrid.NewRows are checked, and rows with a blank type are skipped. Each
        /// distinct code is collected once, and every further occurrence is added to DistinctStr.
        /// For example, codes 5, 5, A, A give zdlmlxlist {5, A} and DistinctStr "报价数量A".
        /// </summary>
        protected override bool DataLogicValid()
        {
            bool mf = base.DataLogicValid();
            if (!mf) return mf;

            List<string> zdlmlxlist = new List<string>();
            zdlmlxlist.Clear();
            string DistinctStr = "";
            // Indexed by the numeric type code, so only codes 1 to 9 map to a name here. Index 0
            // is unused, and letter codes such as "A" are listed by their code instead of a name
            // from this table.
            string[] GridName = { "", "报价产品", "电压等级", "标准", "计量单位", "报价数量", "报价", "备注", "型号/型号-规格", "规格" };
            foreach (GridViewRow GV in QueryGrid.NewRows)
            {
                if (QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim().Equals("")==false)
                {
                    if (zdlmlxlist.Contains(QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim()) == false)
                    {
                        zdlmlxlist.Add(QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim());
                    }
                    else
                    {
                        string sDup = QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim();
                        // The single-character and '1'–'9' test keeps the StrToInt result within
                        // 1..9, so the index always falls inside the ten-entry GridName array.
                        DistinctStr += (sDup.Length == 1 && sDup[0] >= '1' && sDup[0] <= '9') ? GridName[CMISproConvert.StrToInt(sDup)] : sDup;
                    }
                }
            }

            // Any duplicate stops validation here, before the combination rules below are checked.
            if (!DistinctStr.Trim().Equals(""))
            {
                ShowMessage("报价单栏目不允许重复：" + DistinctStr);
                return false;
            }

            //大于0的情况
            if(zdlmlxlist.Count > 0)
            {
                //报价产品的情况
                if(zdlmlxlist.Contains("1"))
                {
                    // When code 1 is present, neither 8 nor 9 may appear with it.
                    if(zdlmlxlist.Contains("8"))
                    {
                        ShowMessage("报价产品与型号不允许同时出现！");
                        return false;
                    }
                    if (zdlmlxlist.Contains("9"))
                    {
                        ShowMessage("报价产品与规格不允许同时出现！");
                        return false;
                    }
                }
                else
                {
                    // Without code 1, the rule depends on HasAnyQuoteLinkRecords. If it returns
                    // true, at least one of 8, 9 or N is needed, and both 8 and 9 are needed
                    // unless N is present. For example, {N} passes, {8, N} passes and {8} fails
                    // with the "型号和规格必须同时存在" message.
                    if(XLBJDUtils.HasAnyQuoteLinkRecords() == true)//存在需要输出外物编码
                    {
                        if (zdlmlxlist.Contains("8")==false && zdlmlxlist.Contains("9") == false && zdlmlxlist.Contains("N") == false)
                        {
                            ShowMessage("缺少报价产品或者型号、规格或者国网物料编码！");
                            return false;
                        }

                        if(zdlmlxlist.Contains("N")==false)
                        {
                            if(zdlmlxlist.Contains("8") == false || zdlmlxlist.Contains("9") == false)
                            {
                                ShowMessage("型号和规格必须同时存在！");
                                return false;
                            }
                        }

                    }
                    else//不存在需要输出国物编码
                    {
                        // Without code 1 and without link records, both 8 and 9 must be present.
                        // For example, {9} fails the second check and {8, 9} passes.
                        if (zdlmlxlist.Contains("8") == false && zdlmlxlist.Contains("9")==false)
                        {
                            ShowMessage("缺少报价产品或者型号、规格！");
                            return false;
                        }

                        if (zdlmlxlist.Contains("8") == false || zdlmlxlist.Contains("9") == false)
                        {
                            ShowMessage("型号和规格必须同时存在！");
                            return false;
                        }
                    }
                }
            }
           

            // This is also reached when no row has a type, because the combination rules apply
            // only to a non-empty code list.
            return true;
        }

        /// <summary>
        /// Any MLFZH value other than "0" replaces the external quote id with the result of
        /// GetBidIdsByMlfzh. That replaced WBBJDID is then used in the where clause of both the
        /// SELECT and every update below.
        /// </summary>
        protected override bool Master_OnOK()
        {
            bool mf = base.Master_OnOK();
            if (!mf) return mf;
            string WBBJDID = sWBBJDID;
            if (!PageParam.GetRTrimString("MLFZH").Equals("0"))
            {
                WBBJDID = XLWBBJDUtils.GetBidIdsByMlfzh(sBJDID, PageParam.GetRTrimString("MLFZH"));
            }

            TDatabase db;
            SqlBuilder m_Dat;
            //创建数据库连接对象
            db = TContextDatabases.GetDatabase("DBERP");
            // One SqlBuilder is reused for every statement, so Clear must come before each new
            // statement.
            m_Dat = new SqlBuilder(db);

            try
            {
                // Everything from here to the commit, the numeric check included, runs inside this
                // transaction. Each early return rolls it back first.
                db.BeginTrans();

                #region  判断栏目下计算相关的字段是否填写为数字
                string strLMBH = "";//栏目编号
                string strZDLMLX = "";//指定栏目类型
                Dictionary<string, string> condition = new Dictionary<string, string>();
                condition.Clear();
                // The dictionary maps column number to type code. A column number repeated in
                // NewRows makes Add throw, which lands in the catch below and rolls everything
                // back.
                foreach (GridViewRow GV in QueryGrid.NewRows)
                {
                    if (QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim().Equals("") == false)
                    {
                        strLMBH = QueryGrid.GetValueByFieldName("XLWBBJDLM_LMBH", GV).ToString().Trim();
                        strZDLMLX = QueryGrid.GetValueByFieldName("XLWBBJDLM_ZDLMLX", GV).ToString().Trim();
                        condition.Add(strLMBH, strZDLMLX);
                    }
                }

                // Only columns typed 5, 6 or B are selected. For example, condition {"3":"5",
                // "7":"6", "2":"1"} builds " SELECT XLWBBJDNR_LMNR3, XLWBBJDNR_LMNR7 FROM
                // XLWBBJDNR where 1=1 and …".
                if (condition.ContainsValue("5") == true || condition.ContainsValue("6") == true||condition.ContainsValue("B")==true)
                {
                    m_Dat.Clear();
                    m_Dat.Add(" SELECT  ");
                    string strLMBHs = "";
                    foreach (string str in condition.Keys)
                    {
                        if (condition[str].Equals("5") == true || condition[str].Equals("6") == true || condition[str].Equals("B")== true)
                        {
                            // The column number is spliced into the SQL text as part of a column
                            // name, which cannot be passed as a parameter. Only letters, digits
                            // and underscores are therefore accepted here.
                            if (!IsColumnSuffix(str.Trim()))
                            {
                                db.RollbackTrans();
                                ShowMessage("栏目编号无效：" + str.Trim());
                                return false;
                            }
                            strLMBHs += String.Format(" XLWBBJDNR_LMNR{0},", str.Trim());
                        }
                    }
                    // At least one key matched in the loop above, so the list is never empty after
                    // the trailing comma is removed.
                    strLMBHs = strLMBHs.TrimEnd(',');
                    m_Dat.Add(strLMBHs);
                    m_Dat.Add(" FROM XLWBBJDNR where 1=1 ");
                    m_Dat.Add(" and " + CMISproDataBase.GetWhereEqual("XLWBBJDNR_WBBJDID", WBBJDID));
                    DataSet ds = db.OpenDataSet(m_Dat);
                    // Every cell of every returned row is tested. The first non-numeric value
                    // stops the save. Stripping the XLWBBJDNR_LMNR prefix from the column name
                    // gives back the condition key, which picks the type label for the message.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        for (int j = 0; j < ds.Tables[0].Columns.Count; j++)
                        {
                            if (CableExternalQuoteDetailList.IsNumeric(ds.Tables[0].Rows[i][j].ToString().Trim()) == false)
                            {
                                string strLMNR = ds.Tables[0].Columns[j].ColumnName.Replace("XLWBBJDNR_LMNR", "");
                                string strLMLXNAME = "";
                                if (condition[strLMNR].Equals("5") == true)
                                    strLMLXNAME = "5|报价数量";
                                if (condition[strLMNR].Equals("6") == true)
                                    strLMLXNAME = "6|报价";
                                if (condition[strLMNR].Equals("B") == true)
                                    strLMLXNAME = "B|意向价";
                                if (condition[strLMNR].Equals("G") == true)
                                    strLMLXNAME = "G|产品报价限价";
                                if (condition[strLMNR].Equals("H") == true)
                                    strLMLXNAME = "H|报价金额限价";
                                ShowMessage(String.Format("存在明细记录在【栏目{0}】下的导入内容非数值，不允许指定为【{1}】！", strLMNR, strLMLXNAME));
                                // Rolls back the transaction that is already open before
                                // returning.
                                db.RollbackTrans();
                                return false;
                            }
                        }
                    }
                }
                
               
                #endregion

                // First every type for this external quote and quote is reset to ''. Then only the
                // rows with a non-blank type are written back, so a column cleared in the grid
                // ends up blank in the table.
                m_Dat.Clear();
                m_Dat.Add(" update XLWBBJDLM set XLWBBJDLM_ZDLMLX = '' where  1 = 1 ");
                m_Dat.Add(" and " + CMISproDataBase.GetWhereEqual("XLWBBJDLM_WBBJDID", WBBJDID)+"and  XLWBBJDLM_BJDID =:XLWBBJDLM_BJDID  ");
                m_Dat.ParamByName("XLWBBJDLM_BJDID").Value = sBJDID;
                db.ExecSQL(m_Dat);
                // Each statement is keyed by external quote, sBJDID (possibly " ") and column
                // number, and writes the trimmed code.
                foreach (var v in condition)
                {
                    m_Dat.Clear();
                    m_Dat.Add(" update XLWBBJDLM set XLWBBJDLM_ZDLMLX = :XLWBBJDLM_ZDLMLX where  1 = 1 ");
                    m_Dat.Add(" and " + CMISproDataBase.GetWhereEqual("XLWBBJDLM_WBBJDID", WBBJDID) + " and XLWBBJDLM_BJDID =:XLWBBJDLM_BJDID and XLWBBJDLM_LMBH = :XLWBBJDLM_LMBH ");
                    m_Dat.ParamByName("XLWBBJDLM_ZDLMLX").Value = v.Value.Trim();
                    m_Dat.ParamByName("XLWBBJDLM_BJDID").Value = sBJDID;
                    m_Dat.ParamByName("XLWBBJDLM_LMBH").Value = v.Key.Trim();
                    db.ExecSQL(m_Dat);
                }
                //提交事务
                db.CommitTrans();
                //关闭窗体
                CloseWindow();
            }
            catch (Exception ex)
            {
                // Any exception, including a duplicate column number from condition.Add, undoes
                // all updates, shows its message and blocks the OK.
                db.RollbackTrans();
                ShowMessage(ex.Message);
                return false;
            }

            // Here mf is the true result of base.Master_OnOK.
            return mf;

        }

        void IntiControl()
        {
        }

        /// <summary>
        /// Returns true only for a non-empty string made entirely of letters, digits or '_'. For
        /// example, "12" and "A_1" pass, while "" and "1 2" fail. char.IsLetterOrDigit also accepts
        /// non-Latin Unicode letters.
        /// </summary>
        private static bool IsColumnSuffix(string s)
        {
            if (string.IsNullOrEmpty(s)) return false;
            foreach (char c in s)
            {
                if (!char.IsLetterOrDigit(c) && c != '_') return false;
            }
            return true;
        }


        protected void QueryGrid_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            if (e.EventFieldName == "WLJH_GYSID")
            {

            }
        }

        /// <summary>
        /// Each item's text is the name and its value is the code stored in XLWBBJDLM_ZDLMLX. The
        /// leading empty item leaves a column unassigned, and such a column is skipped by both
        /// DataLogicValid and Master_OnOK. The label for "O" follows the same rule as in
        /// Grid_RowDataBound.
        /// </summary>
        protected void QueryGrid_OnGetDropDownColumnItems(object sender, GetDropDownColumnItemsEventArgs e)
        {
            if (e.EventFieldName == "XLWBBJDLM_ZDLMLX")//处理指定栏目类型
            {
                string sJMBGMC = "截面比公式";
                if (!string.IsNullOrEmpty(sJMBGSBM)) sJMBGMC = sJMBGSBM;
                e.DropDownItems.Add(new ListItem("", ""));
                e.DropDownItems.Add(new ListItem("报价产品", "1"));
                e.DropDownItems.Add(new ListItem("电压等级", "2"));
                e.DropDownItems.Add(new ListItem("标准", "3"));
                e.DropDownItems.Add(new ListItem("计量单位", "4"));
                e.DropDownItems.Add(new ListItem("报价数量", "5"));
                e.DropDownItems.Add(new ListItem("报价", "6"));
                e.DropDownItems.Add(new ListItem("备注", "7"));
                e.DropDownItems.Add(new ListItem("型号/型号-电压", "8"));
                e.DropDownItems.Add(new ListItem("规格", "9"));
                e.DropDownItems.Add(new ListItem("颜色", "A"));
                e.DropDownItems.Add(new ListItem("外购", "F"));
                e.DropDownItems.Add(new ListItem("意向价", "B"));
                e.DropDownItems.Add(new ListItem("印字", "C"));
                e.DropDownItems.Add(new ListItem("原始产品", "D"));
                e.DropDownItems.Add(new ListItem("包号", "E"));
                e.DropDownItems.Add(new ListItem("产品报价限价", "G"));
                e.DropDownItems.Add(new ListItem("报价金额限价", "H"));
                e.DropDownItems.Add(new ListItem("组合产品目录", "I"));
                e.DropDownItems.Add(new ListItem("产品目录", "J"));
                e.DropDownItems.Add(new ListItem("配网清单ID", "K"));
                e.DropDownItems.Add(new ListItem("物料名称", "L"));
                e.DropDownItems.Add(new ListItem("描述", "M"));
                e.DropDownItems.Add(new ListItem("国网物料编码", "N"));
                e.DropDownItems.Add(new ListItem(sJMBGMC, "O"));
                e.DropDownItems.Add(new ListItem("临时表价", "P"));
            }
        }
        #region 
        /// <summary>
        /// For data rows, a cell holding a bare code is rewritten as "code|name", for example "5"
        /// becomes "5|报价数量". After one match, the text no longer equals any single code, so the
        /// later checks leave it alone. Codes not listed keep their raw text, and the base handler
        /// runs last, on the rewritten cell.
        /// </summary>
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("1") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "1|报价产品";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("2") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "2|电压等级";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("3") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "3|标准";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("4") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "4|计量单位";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("5") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "5|报价数量";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("6") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "6|报价";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("7") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "7|备注";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("8") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "8|型号/型号-电压";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("9") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "9|规格";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("A") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "A|颜色";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("F") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "F|外购";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("B") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "B|意向价";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("C") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "C|印字";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("D") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "D|原始产品";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("E") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "E|包号";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("G") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "G|产品报价限价";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("H") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "H|报价金额限价";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("I") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "I|组合产品目录";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("J") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "J|产品目录";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("K") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "K|配网清单ID";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("L") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "L|物料名称";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("M") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "M|描述";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("N") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "N|国网物料编码";
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("O") == true)
                {
                    string sJMBGMC = "截面比公式";
                    if (!string.IsNullOrEmpty(sJMBGSBM)) sJMBGMC = sJMBGSBM;
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "O|" + sJMBGMC;
                }
                if (QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text.Trim().Equals("P") == true)
                    QueryGrid.GetCellByFieldName("XLWBBJDLM_ZDLMLX", e.Row).Text = "P|临时表价";
            }
            base.Grid_RowDataBound(sender, e);
        }
        #endregion
    }


    /// <summary>
    /// Maps table XLXSBJCL in DBERP under node 100860057. The class declares no members, so all of
    /// its behaviour comes from EntityManager and this attribute.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJCL", Umid = 100860057,
                       IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class SalesQuoteProcessEntity : EntityManager
    {
        public SalesQuoteProcessEntity()
        {
        }
    }


    /// <summary>
    /// Maps table XLXSBJDMX in DBERP under node 100860000. Like the entity above, it adds no
    /// members to EntityManager.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000,
                       IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class NegativeListPriceAnalysisEntity : EntityManager
    {
        public NegativeListPriceAnalysisEntity()
        {
        }
    }

}

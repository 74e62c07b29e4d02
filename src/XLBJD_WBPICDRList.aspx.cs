/*
 * Shows the external quotation records that were imported from pictures for the current quotation,
 * and lets the user import more, view or re-import their content, open their detail module, or
 * delete them. Page_Load configures the SingleGridBase base (module id, grid, entity, data keys),
 * turns off the standard toolbar and binds the grid on the first request only. Every query or
 * refresh rebuilds the SQL through GetQuerySql, which filters on the BJDID page parameter. Dialogs
 * report back through the hidden fields txtSource and txtOpen and the buttons btnOpenMXJL and
 * btnAutoClose, whose server handlers act only on the values "OPEN" and "CLOSE". Confirmations
 * take two round trips: the first click asks, and the postback that carries the answer runs the
 * handler again.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.web.ueditor;
using PdfSharp.Drawing;
using System.Drawing.Imaging;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBPICDRList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        protected BraraRia.N_CONTROL.gtToolButton btnDR;
        protected BraraRia.N_CONTROL.gtToolButton btnWBBJDNR;
        protected BraraRia.N_CONTROL.gtToolButton btnWBBJDMX;
        protected BraraRia.N_CONTROL.gtToolButton btnSCDRNR;
        protected BraraRia.N_CONTROL.gtButton btnCallBack;
        protected BraraRia.N_CONTROL.gtButton btnOpen;
        protected BraraRia.N_CONTROL.gtButton btnOpenMXJL;
        protected System.Web.UI.WebControls.HiddenField txtOpen;
        protected System.Web.UI.WebControls.HiddenField txtSource;
        protected BraraRia.N_CONTROL.gtButton btnAutoClose;
        protected BraraRia.N_CONTROL.gtGridView ContentGrid;
        protected System.Web.UI.WebControls.Table ButtonTable;
        /// <summary>
        /// Shared by querying, binding and paging: GetQuerySql stores the SQL in
        /// EntityTable.QuerySelSql and the pBJDID value in entity.Param, then GridDataBind reads
        /// both.
        /// </summary>
        private XLBJD_WBPICDR entity = new XLBJD_WBPICDR();
        /// <summary>
        /// Hides the base Master with a typed cast of Page.Master, so the toolbar switches below
        /// can be set; the cast throws if the page runs under a master of another type.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings run on every request, postbacks included, and are all assigned before
            // InitPage() is called.
            UMID = 100860053;
            UMName = "按外部报价单图片导入";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = (EntityManager)entity;
            PageHeight = 600;
            PageWidth = 750;
            // Each button handler reads the selected row through
            // ContentGrid.DataKeys[SelectedIndex] by these two names, so both must stay listed
            // here and in the query's SELECT.
            DataKeyNames =
                new[] { "XLWBBJDML_WBBJDID", "XLWBBJDML_BJDID" };


            // Every standard master toolbar action is disabled; the page offers only its own
            // buttons.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableQueryBtn = false;

            InitPage();

            // The grid is bound only on the first request; later changes are shown through
            // btnCallBack_Click, which rebinds.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL is rebuilt before the base query so the current BJDID parameter is used, and
            // then the grid is bound with the session.
            entity.EntityTable.QuerySelSql = GetQuerySql();

            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }

            base.moduleGV_RowDataBound(sender, e);

        }

        protected override void moduleGV_PageIndexChanging(Object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt here too, because paging rebinds the grid. The selection is
            // cleared since SelectedIndex counts rows on the current page, so a kept index would
            // select a different record on the new page.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

        }

        /// <summary>
        /// 导入外部报价图片
        /// </summary>
        protected void btnDR_OnClick(object sender, EventArgs e)
        {


            // Opens the picture import dialog for the current quotation. The client id of
            // btnCallBack is handed over so that button can be triggered, and its handler reloads
            // the grid.
            var pageParams = new TPageParams
            {
                UrlPath = "XLBJD_WBPICDRInfo.aspx",
            };

            pageParams.AddString("BJDID", PageParam.GetRTrimString("BJDID"));


            OpenDialogClickBtn(pageParams, btnCallBack.ClientID);

        }

        /// <summary>
        /// 查看
        /// </summary>
        protected void btnWBBJDNR_Click(object sender, EventArgs e)
        {
            // Each row action starts with this guard, because the DataKeys lookup below needs a
            // selected row.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
        
                return;
            }
            string WBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();


            var pageParams = new TPageParams
            {
                UrlPath = "XLBJD_WBPICNRInfo.aspx",
            };

            // These keys carry the XLWBBJDML_ prefix, unlike the detail module's WBBJDID/SELBJDID.
            // The quotation id comes from the page parameter, not from the selected row.
            pageParams.AddString("XLWBBJDML_BJDID", PageParam.GetRTrimString("BJDID"));
            pageParams.AddString("XLWBBJDML_WBBJDID", WBBJDID);

            // Opens the content page in edit mode.
            pageParams.CallAction = TPageCallAction.Edit;

            var txtSouId = txtSource.ClientID;
            // The dialog's return value goes into txtSource, or a single space when it returns
            // null or undefined, and then btnOpenMXJL is clicked. Its server handler opens the
            // detail module only for "OPEN", so any other result ends the callback without action.
            var fun =
               "function CallBackOpenMXFun(returnValue) { " +
               "if (returnValue!='undefined'&&returnValue!=null) { " +
               " document.getElementById('" + txtSouId + "').value = returnValue; " +
               "document.getElementById('" + btnOpenMXJL.ClientID.ToString() + "').click(); " +
               "} else { " +
               " document.getElementById('" + txtSouId + "').value = ' '; " +
               "document.getElementById('" + btnOpenMXJL.ClientID.ToString() + "').click();" +
               "}; " +
               "    };";

            OpenDialogWithCallBack(pageParams, "CallBackOpenMXFun", fun);


        }

        //显示外部报价单名录的菜单
        protected void btnWBBJDNR_OnDropDown(object sender, EventArgs e)
        {
            //重置菜单
            btnWBBJDNR.Nodes.Clear();
            // The menu is cleared before the guard, so an empty selection or an early return
            // leaves no old menu item behind.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }

            string WBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            // An empty row BJDID becomes a single space before it is quoted into SQL. For example,
            // a row with BJDID "" is tested as XLXSBJDMX_BJDID = ' '.
            string BJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim();

            // The re-import item is offered only when a sales quotation detail row already exists
            // for this external quote id and quotation id pair. If none exists, the user is sent
            // to the content view to do a first import.
            string strpd = "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where 1 = 1 and XLXSBJDMX_WBBJDID= '" + WBBJDID.Replace("'", "''") + "'  and XLXSBJDMX_BJDID= '" + BJDID.Replace("'", "''") + "'";
            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format(strpd, new object[0])))
            {
                ShowMessage("当前记录未被导入，请直接点击“查看导入内容”进行产品栏目设置后导入！");
                return;
            }
            // The node value "0" is the one case that btnWBBJDNR_MenuItemClick handles.
            btnWBBJDNR.Nodes.Add(new gtTreeNode("0", "重新导入报价单明细"));
            MenuAreaUpdate();

        }

        /// <summary>
        /// The confirmation round trip works like this. With no answer yet, the handler registers
        /// the question, asks and returns. The answer postback runs it again: "N" clears and stops,
        /// while "Y" clears and goes on to the switch. Any other answer goes on without clearing.
        /// </summary>
        protected void btnWBBJDNR_MenuItemClick(object sender, string value)
        {
            //等待提示
            Confirm.Register("IsQD", "重新导入将覆盖报价单明细，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
            }


            // Unknown menu values fall into default and do nothing.
            switch (value)
            {
                default:
                    break;
                case "0":
                    string msg = "";
                    // Re-import is handed to XLBJD_WBBJDDRList.Reimport. It receives two options
                    // of module 100860000, the page's quotation parameters, the selected row's two
                    // keys, the page's BJDID and the session. Any message comes back through msg.
                    XLBJD_WBBJDDRList.Reimport(GetOption(100860000, "BJU002")
                        , GetOption(100860000, "BJU003")
                        , PageParam.GetRTrimString("BJLY")
                        , PageParam.GetRTrimString("BJFLID")
                        , PageParam.GetRTrimString("BJDHQLY")
                        , PageParam.GetRTrimString("BJRQ")
                        , PageParam.GetRTrimString("JGBID")
                        , PageParam.GetRTrimString("JGCIDS")
                        , PageParam.GetRTrimString("XSQYID")
                        , PageParam.GetRTrimString("HSBZ")
                        , PageParam.GetRTrimString("TBJCLID")
                        , PageParam.GetRTrimString("LBJCLID")
                        , PageParam.GetRTrimString("TJ")
                        , PageParam.GetRTrimString("LJ")
                        , PageParam.GetRTrimString("NeedUpdBJDHQCLCB")
                        , PageParam.GetRTrimString("JCLLX")
                        , PageParam.GetRTrimString("LJJCLLX")
                        , PageParam.GetRTrimString("PJLX")
                        , PageParam.GetRTrimString("FKQXNR")
                        , PageParam.GetRTrimString("SYDWID")
                        , PageParam.GetRTrimString("CPBJMRXSWS")

                        , ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim()
                        , ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim()
                        , PageParam.GetRTrimString("BJDID")
                        , tSession
                        , ref msg
                        );
                    // An empty msg means there is nothing to show to the user.
                    if (!msg.Equals(""))
                    {
                        ShowMessage(msg);
                    }
                    break;
            }
        }

        /// <summary>
        /// 外部报价单明细
        /// </summary>
        protected void btnWBBJDMX_Click(object sender, EventArgs e)
        {
            // Opens the detail module only after two checks, in this order: a column with a
            // non-blank ZDLMLX type exists, and then external detail rows exist. Each failed check
            // stops with its own message.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string WBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            // An empty row BJDID is replaced by a single space, the same way as in the menu
            // drop-down.
            string BJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim();

            // isnull(...,' ') <> ' ' skips both NULL and blank column types, so a column counts
            // only when a type has been assigned.
            string paramSql = string.Format("select top 1 XLWBBJDLM_LMBH from XLWBBJDLM where XLWBBJDLM_WBBJDID='{0}' and XLWBBJDLM_BJDID='{1}' and isnull(XLWBBJDLM_ZDLMLX,' ')<>' ' ", WBBJDID.Replace("'", "''"), BJDID.Replace("'", "''"));
            if (!CMISproDataBase.ExistsRecord("DBERP", paramSql))
            {
                ShowMessage("请先在查看导入内容中指定报价单栏目！");
                return;
            }

            paramSql = string.Format("select top 1 XLWBBJDMX_WBBJDID from XLWBBJDMX where XLWBBJDMX_WBBJDID='{0}' and XLWBBJDMX_BJDID='{1}' ", WBBJDID.Replace("'", "''"), BJDID.Replace("'", "''"));
            if (!CMISproDataBase.ExistsRecord("DBERP", paramSql))
            {
                ShowMessage("请先在查看导入内容中生成外部报价单明细！");
                return;
            }

            var pageParams = new TPageParams
            {
                UrlPath = "CableExternalQuoteDetailList.aspx",
            };

            // The page parameters are passed through unchanged; btnOpen_Click forwards the same
            // set to the same page.
            pageParams.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
            pageParams.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            pageParams.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            pageParams.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
            pageParams.AddString("JGCIDS", PageParam.GetRTrimString("JGCIDS"));
            pageParams.AddString("BJLY", PageParam.GetRTrimString("BJLY"));
            pageParams.AddString("XSQYID", PageParam.GetRTrimString("XSQYID"));
            pageParams.AddString("PJLX", PageParam.GetRTrimString("PJLX"));
            pageParams.AddString("FKQXNR", PageParam.GetRTrimString("FKQXNR"));
            pageParams.AddString("SYDWID", PageParam.GetRTrimString("SYDWID"));
            pageParams.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
            pageParams.AddString("JCLLX", PageParam.GetRTrimString("JCLLX"));
            pageParams.AddString("LJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
            pageParams.AddString("NeedUpdBJDHQCLCB", PageParam.GetRTrimString("NeedUpdBJDHQCLCB"));
            pageParams.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
            pageParams.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
            pageParams.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
            pageParams.AddString("TJ", PageParam.GetRTrimString("TJ"));
            pageParams.AddString("LJ", PageParam.GetRTrimString("LJ"));
            pageParams.AddString("CPBJMRXSWS", PageParam.GetRTrimString("CPBJMRXSWS"));
            pageParams.AddString("YXLRBJCP", PageParam.GetRTrimString("YXLRBJCP"));

            pageParams.AddString("WBBJDID", WBBJDID);
            pageParams.AddString("SELBJDID", BJDID);
            // The client id of txtOpen is passed so the module can set its value;
            // btnAutoClose_Click closes this window only when that value is "CLOSE".
            pageParams.AddString("txtOpen", txtOpen.ClientID);

            // Opens module 100860043. The client id of btnAutoClose is given as the button to
            // trigger afterwards.
            OpenFuncModuleDialog(100860043, pageParams, btnAutoClose.ClientID);
        }

        /// <summary>
        /// Opens the same module as btnWBBJDMX_Click but without its two checks. It is reached
        /// directly, or through btnOpenMXJL_Click when the content dialog returned "OPEN".
        /// </summary>
        protected void btnOpen_Click(object sender, EventArgs e)
        {
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");

                return;
            }
            string WBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();


            string BJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim().Equals("") ? " " : ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim();

            var pageParams = new TPageParams
            {
                UrlPath = "CableExternalQuoteDetailList.aspx",
            };

            pageParams.AddString("BJRQ", PageParam.GetRTrimString("BJRQ"));
            pageParams.AddString("BJFLID", PageParam.GetRTrimString("BJFLID"));
            pageParams.AddString("BJDID", PageParam.GetRTrimString("BJDID"));
            pageParams.AddString("JGBID", PageParam.GetRTrimString("JGBID"));
            pageParams.AddString("JGCIDS", PageParam.GetRTrimString("JGCIDS"));
            pageParams.AddString("BJLY", PageParam.GetRTrimString("BJLY"));
            pageParams.AddString("XSQYID", PageParam.GetRTrimString("XSQYID"));
            pageParams.AddString("PJLX", PageParam.GetRTrimString("PJLX"));
            pageParams.AddString("FKQXNR", PageParam.GetRTrimString("FKQXNR"));
            pageParams.AddString("SYDWID", PageParam.GetRTrimString("SYDWID"));
            pageParams.AddString("HSBZ", PageParam.GetRTrimString("HSBZ"));
            pageParams.AddString("JCLLX", PageParam.GetRTrimString("JCLLX"));
            pageParams.AddString("LJJCLLX", PageParam.GetRTrimString("LJJCLLX"));
            pageParams.AddString("NeedUpdBJDHQCLCB", PageParam.GetRTrimString("NeedUpdBJDHQCLCB"));
            pageParams.AddString("BJDHQLY", PageParam.GetRTrimString("BJDHQLY"));
            pageParams.AddString("TBJCLID", PageParam.GetRTrimString("TBJCLID"));
            pageParams.AddString("LBJCLID", PageParam.GetRTrimString("LBJCLID"));
            pageParams.AddString("TJ", PageParam.GetRTrimString("TJ"));
            pageParams.AddString("LJ", PageParam.GetRTrimString("LJ"));
            pageParams.AddString("CPBJMRXSWS", PageParam.GetRTrimString("CPBJMRXSWS"));
            pageParams.AddString("YXLRBJCP", PageParam.GetRTrimString("YXLRBJCP"));



            pageParams.AddString("WBBJDID", WBBJDID);
            pageParams.AddString("SELBJDID", BJDID);
            pageParams.AddString("txtOpen", txtOpen.ClientID);
            

            OpenFuncModuleDialog(100860043, pageParams, btnAutoClose.ClientID);
        }

        protected void btnOpenMXJL_Click(object sender, EventArgs e)
        {
            // Any other value, including the single space written when the dialog returns nothing,
            // leaves the page as it is.
            if (txtSource.Value.Trim().Equals("OPEN"))
            {
                btnOpen_Click(null, null);
            }
        }

        /// <summary>
        /// 退出
        /// </summary>
        protected void btnAutoClose_Click(object sender, EventArgs e)
        {
            // Closes this page only when the detail module has put "CLOSE" into txtOpen.
            if (txtOpen.Value.Trim().Equals("CLOSE"))
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Deletes the imported content of the selected record. When the row has a quotation id,
        /// deletion is refused if a sales quotation detail row already uses the pair. Both branches
        /// then confirm and delete the same four tables inside one transaction.
        /// </summary>
        protected void btnSCDRNR_Click(object sender, EventArgs e)
        {
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            string WBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            // Unlike the other handlers, an empty value is kept as "". It decides the branch and
            // is also bound as the delete parameter, so rows whose BJDID is empty are the ones
            // removed.
            string BJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim();

            // The statements below use :name parameters filled through ParamByName, rather than
            // text concatenated into the SQL.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            if (BJDID.Equals(""))
            {
                #region


                Confirm.Register("IsQD", "是否确认删除导入内容？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // Returning here for the question skips the grid refresh at the end; the answer
                // postback runs the handler again.
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    //不能删除时的询问消息
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else
                {
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }

                }

                // The header, column, content and detail rows are deleted in that order within one
                // transaction. Any exception rolls all four back and shows the error text.
                try
                {
                    //删除操作
                    db.BeginTrans();
                    sql.Clear();
                    sql.Add("delete from XLWBBJDML ");
                    sql.Add("  where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);

                    sql.Clear();
                    sql.Add("delete from XLWBBJDLM ");
                    sql.Add("  where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);


                    sql.Clear();
                    sql.Add("delete from XLWBBJDNR ");
                    sql.Add("  where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);

                    sql.Clear();
                    sql.Add("delete from XLWBBJDMX ");
                    sql.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);


                    db.CommitTrans();

                }
                catch (Exception ex)
                {
                    ShowMessage("删除失败！" + ex);
                    db.RollbackTrans();
                }



                #endregion
            }
            else
            {

                String paramSql;
                paramSql = "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where 1 = 1 and XLXSBJDMX_WBBJDID= '" + WBBJDID.Replace("'", "''") + "'  and XLXSBJDMX_BJDID= '" + BJDID.Replace("'", "''") + "'";
                // A sales quotation detail row for this pair means the content has already been
                // imported, so it stays.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format(paramSql, new object[0])))
                {
                    ShowMessage("已经导入报价单，不允许删除！");
                    return;
                }



                Confirm.Register("IsQD", "是否确认删除导入内容？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    //不能删除时的询问消息
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else
                {
                    if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }

                }

                // These are the same four deletes as in the empty-BJDID branch, with the same
                // rollback on failure.
                try
                {
                    //删除操作
                    db.BeginTrans();
                    sql.Clear();
                    sql.Add("delete from XLWBBJDML ");
                    sql.Add("  where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);

                    sql.Clear();
                    sql.Add("delete from XLWBBJDLM ");
                    sql.Add("  where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);


                    sql.Clear();
                    sql.Add("delete from XLWBBJDNR ");
                    sql.Add("  where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);

                    sql.Clear();
                    sql.Add("delete from XLWBBJDMX ");
                    sql.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                    sql.ParamByName("pWBBJDID").Value = WBBJDID;
                    sql.ParamByName("pBJDID").Value = BJDID;
                    db.ExecSQL(sql);


                    db.CommitTrans();

                }
                catch (Exception ex)
                {
                    ShowMessage("删除失败！" + ex);
                    db.RollbackTrans();
                }

            }


            // The grid is refreshed after a delete, whether it succeeded or failed, but not after
            // a refusal or a pending question.
            btnCallBack_Click(null, null);
        }

        protected void btnCallBack_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler so the refresh also rebuilds the SQL and clears the
            // selection.
            moduleGV_PageIndexChanging(null, null);
        }

        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // A double click takes the checked path, so a record without columns or details shows
            // a message instead of the module.
            btnWBBJDMX_Click(null, null);
        }

        //取得查询语句
        private string GetQuerySql()
        {
            // Only rows with source 'BJTP' that belong to the page's BJDID are listed, sorted by
            // external quote id so the page order stays stable. The parameter value is added to
            // entity.Param each time the SQL is built.
            StringBuilder strSql = new StringBuilder();

            strSql.AppendLine("SELECT XLWBBJDML_WBBJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_PICNAME,XLWBBJDML_DRSJ,XLWBBJDML_BJDID,");
            strSql.AppendLine(" XLWBBJDML_WHR,XLWBBJDML_WHSJ ");
            strSql.AppendLine(" from XLWBBJDML ");
            strSql.AppendLine(" where 1=1 ");
            strSql.AppendLine("  and XLWBBJDML_SJLY = 'BJTP' ");
            strSql.AppendLine("  and XLWBBJDML_BJDID =:pBJDID ");
            entity.Param.Add("pBJDID", PageParam.GetRTrimString("BJDID"));
            strSql.AppendLine(" order by XLWBBJDML_WBBJDID ");

            return strSql.ToString();
        }


    }
}

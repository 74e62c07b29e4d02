/*
 * Lists reel unit weights for quoted products, keyed by four columns: model, voltage level,
 * specification and standard. Every query path first calls InitEntityByCondition, then rebuilds
 * the SQL from the query entity, then hands control to the SingleGridBase logic. Rows carry their
 * keys into links, and the selected row carries them into deletes. Import works in two steps: a
 * dialog writes a file path into a hidden field, and the refresh button offers that file for
 * download. A blank Excel template can be generated from the menu.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.CableSalesQuote
{
    public class ReelUnitWeightList : SingleGridBase
    {
        protected Table ButtonTable;
        protected gtToolButton btnDR;
        protected gtButton btnRefer;
        protected gtGridView ContentGrid;
        protected HiddenField txtExportFileURL;

        /// <summary>
        /// Holds the SQL text and the named parameters that GetQuerySelSQL fills before each bind.
        /// </summary>
        private ReelUnitWeightEntity entity = new ReelUnitWeightEntity();
        private QuoteProductQueryModel queryentity = new QuoteProductQueryModel();
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860132;
            UMName = "报价产品盘具单位重量";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            sURLTarget = "BJCPPJDWZLInfo.aspx";
            sQueryURLTarget = "BJCPPJDWZLQuery.aspx";
            PageHeight = 600;
            PageWidth = 750;
            // The refresh button's client ID is given to the base class as the control to trigger
            // after a dialog closes.
            sRefreshClientID = btnRefer.ClientID;

            // These four key columns must match the DataKeys read in RowDataBound and BeforeDelete
            // and the query's order by. A missing column would make those lookups fail.
            DataKeyNames = new string[] { "XLBJPJDWZL_XLXHID", "XLBJPJDWZL_DYDJID", "XLBJPJDWZL_XLGGID", "XLBJPJDWZL_XLBZID" };

            InitPage();

            // Only the first load queries; on postbacks the grid keeps its view state until an
            // event rebinds it.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL must be set before the base call runs the query, and the grid is bound with
            // that result afterward.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL();
            // The selected index points into the old page, so it is cleared; otherwise a row on
            // the new page would look selected.
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no DataKeys entry, so only data rows load the
            // four key values into LinkPageParam before the base builds the row.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLBJPJDWZL_XLXHID", ContentGrid.DataKeys[e.Row.RowIndex]["XLBJPJDWZL_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLBJPJDWZL_DYDJID", ContentGrid.DataKeys[e.Row.RowIndex]["XLBJPJDWZL_DYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLBJPJDWZL_XLGGID", ContentGrid.DataKeys[e.Row.RowIndex]["XLBJPJDWZL_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLBJPJDWZL_XLBZID", ContentGrid.DataKeys[e.Row.RowIndex]["XLBJPJDWZL_XLBZID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Requires a selected row, since SelectedDataKey is null when nothing is selected. The
            // OLD_ parameters identify the record to delete by all four keys.
            entity.Param.Add("OLD_XLBJPJDWZL_XLXHID", ContentGrid.SelectedDataKey["XLBJPJDWZL_XLXHID"].ToString().Trim());
            entity.Param.Add("OLD_XLBJPJDWZL_DYDJID", ContentGrid.SelectedDataKey["XLBJPJDWZL_DYDJID"].ToString().Trim());
            entity.Param.Add("OLD_XLBJPJDWZL_XLGGID", ContentGrid.SelectedDataKey["XLBJPJDWZL_XLGGID"].ToString().Trim());
            entity.Param.Add("OLD_XLBJPJDWZL_XLBZID", ContentGrid.SelectedDataKey["XLBJPJDWZL_XLBZID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // Reuses the paging handler to rebuild the query and clear the selection before the
            // base refreshes after the delete.
            moduleGV_PageIndexChanging(null, null);
            return base.Master_AfterDeleteAction(sender, e);
        }
        private string GetQuerySelSQL()
        {
            // Clearing first stops parameters from an earlier query from being bound to this one.
            entity.Param.Clear();
            StringBuilder sSQL = new StringBuilder();
            // Model and standard are shown as the trimmed ID, a bar and the name, for example
            // "YJV|name". A missing name from the left join becomes a space.
            sSQL.AppendLine("select XLBJPJDWZL_XLXHID,RTRIM(XLBJPJDWZL_XLXHID)||'|'||isnull(XLXHB_XLXHMC,' ') as XLXHID,  ");
            sSQL.AppendLine(" XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID, RTRIM(XLBJPJDWZL_XLBZID)||'|'||isnull(XLBZ_XLBZLXMC,' ') as XLBZID,  ");
            sSQL.AppendLine(" XLBJPJDWZL_PJDWZL,XLBJPJDWZL_BJCPJLDW, XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ ");
            sSQL.AppendLine(" from XLBJPJDWZL ");
            sSQL.AppendLine(" left join XLXHB on XLXHB_XLXHID=XLBJPJDWZL_XLXHID  ");
            sSQL.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLBJPJDWZL_XLBZID  ");
            // The constant condition lets each filter below begin with "and", however many filters
            // apply.
            sSQL.AppendLine(" where 1=1 ");

            if (CurQueryEntity.FieldByName("XLBJPJDWZL_XLXHID").Value.ToString().Trim() != "")
            {
                // isnull maps null columns to a space, so the comparison is made against a value
                // instead of null.
                sSQL.AppendLine(" and  isnull(XLBJPJDWZL_XLXHID,' ') = :XLBJPJDWZL_XLXHID ");
                entity.Param.Add("XLBJPJDWZL_XLXHID", CurQueryEntity.FieldByName("XLBJPJDWZL_XLXHID").Value.ToString().Trim());
            }

            if (CurQueryEntity.FieldByName("XLBJPJDWZL_DYDJID").Value.ToString().Trim() != "")
            {
                sSQL.AppendLine(" and  isnull(XLBJPJDWZL_DYDJID,' ') = :XLBJPJDWZL_DYDJID ");
                entity.Param.Add("XLBJPJDWZL_DYDJID", CurQueryEntity.FieldByName("XLBJPJDWZL_DYDJID").Value.ToString().Trim());
            }

            if (CurQueryEntity.FieldByName("XLBJPJDWZL_XLGGID").Value.ToString().Trim() != "")
            {
                // Specification matches by substring: an entry of 3x4 becomes %3x4% and finds
                // every specification containing it.
                sSQL.AppendLine(" and  isnull(XLBJPJDWZL_XLGGID,' ') like :XLBJPJDWZL_XLGGID ");
                entity.Param.Add("XLBJPJDWZL_XLGGID", "%" + CurQueryEntity.FieldByName("XLBJPJDWZL_XLGGID").Value.ToString().Trim() + "%");
            }
            if (CurQueryEntity.FieldByName("XLBJPJDWZL_XLBZID").Value.ToString().Trim() != "")
            {
                sSQL.AppendLine(" and  isnull(XLBJPJDWZL_XLBZID,' ') = :XLBJPJDWZL_XLBZID ");
                entity.Param.Add("XLBJPJDWZL_XLBZID", CurQueryEntity.FieldByName("XLBJPJDWZL_XLBZID").Value.ToString().Trim());
            }

            // Sorting on the four keys keeps the row order stable across pages.
            sSQL.AppendLine(" order by XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID");

            return sSQL.ToString();
        }

        #region 导入，导出
        /// <summary>
        /// The hidden field's client ID goes to the import dialog so the dialog can write the
        /// result file path back into it.
        /// </summary>
        protected void btnDR_OnClick(object sender, EventArgs e)
        {
            //往导入页面导出文件名
            TPageParams ximPageParams = new TPageParams();
            ximPageParams.UrlPath = "BJCPPJDWZL_DR.aspx";
            ximPageParams.AddString("ClientExportFileURL", txtExportFileURL.ClientID.Trim());
            OpenDialog(ximPageParams);
        }

        protected void btnDR_MenuItemClick(object sender, string ItemIndex)
        {
            // Throws FormatException if ItemIndex is not an integer. Item 0 builds the template;
            // other indexes do nothing here.
            Int32 itemIndex = Int32.Parse(ItemIndex);

            switch (itemIndex)
            {
                case 0:
                    ////下载模板文件
                    btnDC(sender, null);
                    break;
                case 1:
                    //导入文件
                    break;
                default:
                    break;
            }
        }
        protected void btnDC(object sender, EventArgs e)
        {
            //获取导出临时文件名称
            string FileName = "模版导出.xls";

            // A new GUID before the name keeps each export's temp file distinct, so concurrent
            // downloads don't overwrite each other.
            string sTempPath = FileService.CombineTempPath(Guid.NewGuid().ToString() + FileName);
            //创建数据表
            DataTable dt = new DataTable();
            dt.TableName = "sheet1";//导出Xls页名称
            dt.Columns.Add(new DataColumn("型号", typeof(string)));
            dt.Columns.Add(new DataColumn("电压等级", typeof(string)));
            dt.Columns.Add(new DataColumn("规格", typeof(string)));
            dt.Columns.Add(new DataColumn("标准", typeof(string)));
            dt.Columns.Add(new DataColumn("盘具单位重量", typeof(float)));
            dt.Columns.Add(new DataColumn("报价产品计量单位", typeof(string)));
            //把数据表放到数据集中
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            string sMsg = "";

            //设置导出列格式为字符串类型
            NpoiCellData cellData = new NpoiCellData();
            cellData.CellComment = new Dictionary<string, string>();//设置单元格批注
            NpoiSheetData sheetData = new NpoiSheetData();
            sheetData.ColumnType = new Dictionary<string, NpoiColumnType>();//设置列类型
            // Letters map to the columns in the order they were added. Only E, the reel unit
            // weight, is numeric.
            sheetData.ColumnType.Add("A", NpoiColumnType.String);
            sheetData.ColumnType.Add("B", NpoiColumnType.String);
            sheetData.ColumnType.Add("C", NpoiColumnType.String);
            sheetData.ColumnType.Add("D", NpoiColumnType.String);
            sheetData.ColumnType.Add("E", NpoiColumnType.Number);
            sheetData.ColumnType.Add("F", NpoiColumnType.String);

            sheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();//设置列样式
            NpoiColumnStyle style = new NpoiColumnStyle();
            // The "@" text format keeps IDs such as 0601 from being turned into numbers by Excel.
            style.DataFormat = "@";
            sheetData.ColumnStyle.Add("A", style);
            sheetData.ColumnStyle.Add("B", style);
            sheetData.ColumnStyle.Add("C", style);
            sheetData.ColumnStyle.Add("D", style);
            sheetData.ColumnStyle.Add("F", style);
            NpoiColumnStyle style2 = new NpoiColumnStyle();//数字类型设置样式
            // Two decimals with thousands separators: 1234.5 shows as 1,234.50.
            style2.DataFormat = "#,##0.00;-#,##0.00";
            sheetData.ColumnStyle.Add("E", style2);
            //设置冻结单元格
            sheetData.FreezePaneRows = 1;
            //写Execl
            TExcelData.CreateExcel_NPOI(sTempPath, ds, true, cellData, sheetData, ref sMsg);

            //提示导出是否成功
            if (string.IsNullOrEmpty(sMsg))
            {
                FileInfo fi = new FileInfo(sTempPath);
                // The handler is given the temp file name to read and a separate name for the
                // browser to save it as.
                string sURL = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + fi.Name + "&FileName=线缆销售报价单统计导入" + fi.Extension;
                // Adds a hidden zero-size div holding an iframe whose src is the download URL.
                // Loading it starts the download without leaving the page.
                string sExportScript = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '" +
                    sURL + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                AJAXRunScript(this, "OPENJLDC", sExportScript);
            }
            else
            {
                ShowMessage("导出模板失败！");
            }
        }

        protected void btnRefer_Click(object sender, EventArgs e)
        {
            // Resets the entity's query conditions, as every other query path does before work.
            InitEntityByCondition();

            // A non-empty value here is a path written by the import dialog.
            if (!string.IsNullOrEmpty(txtExportFileURL.Value))
            {
                // Forward slashes are turned into backslashes so FileInfo can read the path as a
                // Windows path.
                FileInfo fi = new FileInfo(txtExportFileURL.Value.Replace("/", "\\"));
                string sURL = this.Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + fi.Name +
                    "&FileName=报价产品盘具单位重量模板" + fi.Extension;
                string sExportScript = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '" +
                        sURL + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                // The download script runs only when the file exists; a stale or missing path is
                // dropped without a message.
                if (fi.Exists)
                {
                    AJAXRunScript(this, "OPENJLDC", sExportScript);
                }
                // Clearing the field stops the next refresh from offering the same file again.
                txtExportFileURL.Value = "";
            }
        }

        protected void btnReferJY_Click(object sender, EventArgs e)
        {
            // Does the same steps as btnRefer_Click: offer the file named in the hidden field,
            // then clear the field.
            InitEntityByCondition();

            if (!string.IsNullOrEmpty(txtExportFileURL.Value))
            {
                FileInfo fi = new FileInfo(txtExportFileURL.Value.Replace("/", "\\"));
                string sURL = this.Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + fi.Name +
                    "&FileName=报价产品盘具单位重量模板" + fi.Extension;
                string sExportScript = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '" +
                        sURL + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                if (fi.Exists)
                {
                    AJAXRunScript(this, "OPENJLDC", sExportScript);
                }
                txtExportFileURL.Value = "";
            }
        }
        #endregion
    }
}

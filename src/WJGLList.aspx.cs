/*
 * Shows a tree of document groups for the quote given by the BJDID page parameter, with a grid of
 * the files in the selected group. The tree's child nodes carry group ids read from one XLXSBJD
 * row, and GetQuerySQL and FileService both use the selected node's value. The grid is filled in
 * one of two ways. When QYWDXT finds the file-system setting, the SQL bind is made empty on
 * purpose and GetDataSet's table from FileService is bound afterwards. Otherwise SQL over WDSL and
 * WDWJ is bound. Both sources expose the same column names, which the data keys, row formatting
 * and DownloadFile read.
 */
using System;
using System.Text;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class WJGLList : TreeGridBase
    {
        protected System.Web.UI.WebControls.Table CustomButton;
        protected gtToolButton btnSelectFile;
        protected gtButton btnAtt;
        protected gtButton btnRefresh;
        protected gtGridView ContentGrid;
        protected HiddenField txtIsAttByClient;

        /// <summary>
        /// Shared with the base class through CurEntity. Each tree, query and paging handler
        /// rewrites its QuerySelSql before binding.
        /// </summary>
        WJGLEntity entity = new WJGLEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything above the IsGtPostBack check runs on every request, so the base class
            // sees these settings on its own postbacks too. InitPage and the first query run only
            // on a full load.
            UMID = 100860000;
            UMName = "文件管理";
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 900;
            Master.EnableQueryBtn = false;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableDeleteBtn = false;

            // RowDataBound and DownloadFile read these three keys, so both grid sources must
            // return these columns.
            DataKeyNames = new string[] { "WDWJ_WJID", "WDWJ_KZM", "WDWJ_MC" };
            /*树设置*/
            Master.LeftTreeView.DropMode = DDropMode.ddmClient;//设置在客户端拖动
            Master.LeftTreeView.CanDrop = false;
            Master.LeftTreeView.InitEvents(true, false, false, false);

            if (IsGtPostBack)
                return;
            /*初始化页面*/
            InitPage();

            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardTreeNodeBeforePopulate(object sender, gtTreeViewNodeEventArgs e)
        {
            base.Master_OnStandardTreeNodeBeforePopulate(sender, e);
        }
        protected override void Master_OnStandardTreeNodePopulate(object sender, gtTreeViewNodeEventArgs e)
        {
            base.Master_OnStandardTreeNodePopulate(sender, e);
        }

        /// <summary>
        /// In file-system mode the grid is bound to a query that returns no rows, which clears it.
        /// The real rows are bound in Master_OnStandardTreeNodeChanged.
        /// </summary>
        protected override void Master_OnStandardTreeNodeBeforeChanged(object sender, gtTreeViewNodeEventArgs e)
        {
            //新建文件磁盘管理系统配置
            if (QYWDXT())
            {
                // "1<>1" never matches, so the bind yields the schema with no rows.
                entity.EntityTable.QuerySelSql = "select top 1 WDWJ_WJID   from WDWJ where 1<>1 ";
            }
            else
            {
                entity.EntityTable.QuerySelSql = GetQuerySQL();
            }
            entity.GridDataBind(ContentGrid, tSession);
            ContentGrid.SelectedIndex = -1;

            base.Master_OnStandardTreeNodeBeforeChanged(sender, e);
        }

        protected override void Master_OnStandardTreeNodeChanged(object sender, gtTreeViewNodeEventArgs e)
        {
            // Runs after the base handler. In file-system mode it binds the FileService rows for
            // the selected node and clears the grid selection.
            base.Master_OnStandardTreeNodeChanged(sender, e);
            //新建文件磁盘管理系统配置
            if (QYWDXT())
            {
                DataSet dsGetDataSet = GetDataSet();
                //绑定数据
                entity.GridDataBind(ContentGrid, dsGetDataSet.Tables[0], dsGetDataSet.Tables[0].Rows.Count);
                ContentGrid.DataSource = dsGetDataSet;
                ContentGrid.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds the tree, then binds the grid in the same two-mode way as the tree handlers.
        /// QYWDXT is queried twice here, once before and once after the base query.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            BuildTree();
            //建文件磁盘管理系统配置
            entity.Param.Clear();

            if (QYWDXT())
            {
                entity.EntityTable.QuerySelSql = "select top 1 WDWJ_WJID   from WDWJ where 1<>1 ";
            }
            else
            {
                entity.EntityTable.QuerySelSql = GetQuerySQL();
            }
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, tSession);

            //新建文件磁盘管理系统配置
            if (QYWDXT())
            {
                DataSet dsGetDataSet = GetDataSet();
                //绑定数据
                entity.GridDataBind(ContentGrid, dsGetDataSet.Tables[0], dsGetDataSet.Tables[0].Rows.Count);
                ContentGrid.DataSource = dsGetDataSet;
            }
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // The name comes from the data keys rather than the cell, so it is the raw value,
                // and it is HTML-encoded before being put into the link markup.
                string fileName = ContentGrid.DataKeys[e.Row.RowIndex]["WDWJ_MC"].ToString();
                e.Row.Cells[0].Text = "<a href=\"javascript:attDoc();\">" + HttpUtility.HtmlEncode(fileName) + "</a>";

                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // The cell's text is parsed as a number and passed to ConvertWJDX with unit
                    // "B". The returned value replaces the text.
                    e.Row.Cells[2].Text = (CMISproConvert.ConvertWJDX(CMISproConvert.StrToFloat(e.Row.Cells[2].Text.ToString()), "B")).ToString();
                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void Master_OnStandardTreeNodeDragDrop(object sender, gtTreeViewDragEventArgs e)
        {
            base.Master_OnStandardTreeNodeDragDrop(sender, e);
        }

        /// <summary>
        /// Same two-mode binding as the query handler. The selection is reset so it does not carry
        /// over to a different row on the new page. btnRefresh_Click also calls this with null
        /// arguments to rebind.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //新建文件磁盘管理系统配置

            if (QYWDXT())
            {
                CurEntity.EntityTable.QuerySelSql = "select top 1 WDWJ_WJID   from WDWJ where 1<>1 ";
            }
            else
            {
                CurEntity.EntityTable.QuerySelSql = GetQuerySQL();
            }
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);

            if (QYWDXT())
            {
                DataSet dsGetDataSet = GetDataSet();
                //绑定数据
                entity.GridDataBind(ContentGrid, dsGetDataSet.Tables[0], dsGetDataSet.Tables[0].Rows.Count);
                ContentGrid.DataSource = dsGetDataSet;
            }
        }

        #region  树，上传，下载，查询

        /// <summary>
        /// 构造树
        /// </summary>
        private void BuildTree()
        {
            RefreshTree();
            this.Master.LeftTreeView.ExpandDepth = 2;
            TreeAreaUpdate();
        }

        /// <summary>
        /// Rebuilds the tree under a root node whose value is "root". Each child's value is a group
        /// id from the XLXSBJD row for BJDID. The node that was selected before is selected again
        /// by value if it still exists.
        /// </summary>
        protected void RefreshTree()
        {
            string cBJDID = PageParam.GetRTrimString("BJDID");
            //记录当前选中的节点
            string sSelectValue = "";
            if (CurSelectedNote != null)
            {
                sSelectValue = CurSelectedNote.Value;
            }
            Master.LeftTreeView.Nodes.Clear();
            gtTreeViewNode targetNode = null;
            #region 新建文件磁盘管理系统配置
            //创建根节点，需要显示根节点
            targetNode = TreeViewAddNode(null, "文件类型", "root", "", false, false, false);
            targetNode.ChildNodes.Clear();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            //初始化根节点下的子节点
            SqlBuilder tSql = new SqlBuilder(db);
            gtTreeViewNode WJLXgtTreeNode = null;
            tSql.Clear();
            tSql.Add(" select XLXSBJD_ZBDOCGRPID,XLXSBJD_QDDOCGRPID,XLXSBJD_ZBQKDOCGRPID,XLXSBJD_TBDOCGRPID,XLXSBJD_JGDOCGRPID from XLXSBJD ");
            tSql.Add(" where 1=1 and XLXSBJD_BJDID = :pBJDID ");
            tSql.ParamByName("pBJDID").Value = cBJDID;
            System.Data.DataSet dsMenus = db.OpenDataSet(tSql);
            // If no XLXSBJD row matches BJDID, only the root node is shown.
            if (dsMenus.Tables[0].Rows.Count > 0)
            {
                // A DBNull column gives "" from ToString. Empty and "0" ids are skipped, so with
                // ZBDOCGRPID "0" and QDDOCGRPID "15" only one child is added, with value "15".
                string WJLXgtZBWJ = dsMenus.Tables[0].Rows[0]["XLXSBJD_ZBDOCGRPID"].ToString().Trim();
                if (!WJLXgtZBWJ.Equals("")&&!WJLXgtZBWJ.Equals("0"))
                {
                    WJLXgtTreeNode = TreeViewAddNode(targetNode, "招标文件", WJLXgtZBWJ, "", true, false, false);
                }

                string WJLXgtBJQD = dsMenus.Tables[0].Rows[0]["XLXSBJD_QDDOCGRPID"].ToString().Trim();
                if (!WJLXgtBJQD.Equals("") && !WJLXgtBJQD.Equals("0"))
                {
                    WJLXgtTreeNode = TreeViewAddNode(targetNode, "报价清单", WJLXgtBJQD, "", true, false, false);
                }
                string WJLXgtTBWJ = dsMenus.Tables[0].Rows[0]["XLXSBJD_TBDOCGRPID"].ToString().Trim();
                if (!WJLXgtTBWJ.Equals("") && !WJLXgtTBWJ.Equals("0"))
                {
                    WJLXgtTreeNode = TreeViewAddNode(targetNode, "投标文件", WJLXgtTBWJ, "", true, false, false);
                }
				
				// Children are added in this fixed order, which differs from the column order of
				// the select.
				string WJLXgtZBXX = dsMenus.Tables[0].Rows[0]["XLXSBJD_ZBQKDOCGRPID"].ToString().Trim();
                if (!WJLXgtZBXX.Equals("") && !WJLXgtZBXX.Equals("0"))
                {
                    WJLXgtTreeNode = TreeViewAddNode(targetNode, "招标信息", WJLXgtZBXX, "", true, false, false);
                }
                string WJLXgtJGHZ = dsMenus.Tables[0].Rows[0]["XLXSBJD_JGDOCGRPID"].ToString().Trim();
                if (!WJLXgtJGHZ.Equals("") && !WJLXgtJGHZ.Equals("0"))
                {
                    WJLXgtTreeNode = TreeViewAddNode(targetNode, "计算结果", WJLXgtJGHZ, "", true, false, false);
                }
            }
            #endregion
            // With nothing selected before, this looks up "". If the old group id is gone, no node
            // ends up selected.
            gtTreeViewNode selectedNode = Master.LeftTreeView.FindNodeByValue(sSelectValue);
            if (selectedNode != null) selectedNode.Selected = true;
        }

        /// <summary>
        /// Builds SQL that returns no rows unless a group node is selected. For node value "15" the
        /// filter becomes "where 1&lt;&gt;1 or (WDSL_FZID = 15)". For the root, no node or a
        /// non-numeric value it stays "where 1&lt;&gt;1".
        /// </summary>
        private string GetQuerySQL()
        {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine(" select WDWJ_WJID,WDWJ_MC,WDWJ_KZM,WDWJ_DX,WDWJ_WHR, WDWJ_WHSJ ");
            sSql.AppendLine(" from WDSL ");
            sSql.AppendLine(" left join WDWJ on WDWJ_WJID = WDSL_WJID ");

            #region 新建文件磁盘管理系统配置
            sSql.AppendLine(" where 1<>1 ");//默认设置为空

            sSql.AppendLine("  ");
            decimal groupId;
            // The value is parsed as a decimal with the invariant culture and written back the
            // same way, so only a plain number reaches the SQL text.
            if (CurSelectedNote != null && !CurSelectedNote.Value.Equals("root")
                && decimal.TryParse(CurSelectedNote.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out groupId))
            {
                sSql.AppendLine(" or (WDSL_FZID = " + groupId.ToString(CultureInfo.InvariantCulture) + " )");
            }
            #endregion
            sSql.AppendLine(" order by WDWJ_WHSJ ");

            return sSql.ToString();
        }

        /// <summary>
        /// Works on the selected grid row and the selected tree node. It refuses to download unless
        /// the row's file id is among the files FileService returns for the node's group.
        /// </summary>
        private void DownloadFile()
        {
            if (ContentGrid.SelectedDataKey["WDWJ_MC"] == null) return;
            string fileName = ContentGrid.SelectedDataKey["WDWJ_MC"].ToString().Trim();
            string kzm = ContentGrid.SelectedDataKey["WDWJ_KZM"].ToString().Trim();
            //文件模型
            DocFileInfo[] files = FileService.GetFilesInfoOnlyAttach(CMISproConvert.StrToFloat(CurSelectedNote.Value));
            // An empty list is handled here, because the loop below would not run at all.
            if (!(files.Length > 0))
            {
                ShowMessage("文件不存在！");
                return;
            }
            else
            {
                double wjmx_wjid = CMISproConvert.StrToFloat(ContentGrid.SelectedDataKey["WDWJ_WJID"].ToString().Trim());
                // The not-found check fires only on the last index without a match. With ids 3 and
                // 7 and a selected id of 9, i=1 shows the message. With 7 selected, the break at
                // i=1 comes first.
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].FileId == wjmx_wjid)
                        break;
                    if (i == files.Length - 1)
                    {
                        ShowMessage("文件不存在！");
                        return;
                    }
                }
                string docId = ContentGrid.SelectedDataKey["WDWJ_WJID"].ToString().Trim();
                string tfileId = "0";
                // fileExtName carries the file name and fileExt the extension column, as the
                // download script takes them.
                string fileExtName = fileName;
                string fileExt = kzm;
                string eventHandle = AttachDocDlg.EncryptDownLoadAttachmentScript("", "", docId,tfileId, fileExtName, fileExt, false, false);
                // When the hidden field is "Y", the script first clears it, so the variant with
                // both flags true applies to this one download only.
                if (txtIsAttByClient.Value.Equals("Y"))
                {
                    eventHandle = "$get('" + txtIsAttByClient.ClientID + "').value = '';" + AttachDocDlg.EncryptDownLoadAttachmentScript("", "", docId, tfileId, fileExtName, fileExt, true, true);
                }
                AJAXRunScript(btnAtt, "OPEN", eventHandle);
            }
        }

        #endregion

        /// <summary>
        /// 判断是否使用文件系统
        /// </summary>
        /// <returns></returns>
        private Boolean QYWDXT()
        {
            // Any FBSXTPZ row with FBSXTPZ_WDXT='Y' switches the whole page to FileService mode.
            // The check hits the database on each call.
            if (CMISproDataBase.ExistsRecord("DBERP", "select top 1 FBSXTPZ_WDXT from FBSXTPZ where FBSXTPZ_WDXT='Y'"))
                return true;

            return false;
        }
        /// <summary>
        /// 获取DataSet
        /// </summary>
        /// <returns></returns>
        private DataSet GetDataSet()
        {
            string fileExt = "";
            string fileExtName = "";
            //文件模型
            DocFileInfo[] files = CurSelectedNote == null ? new DocFileInfo[0] : FileService.GetFilesInfoOnlyAttach((double)CMISproConvert.StrToInt(CurSelectedNote.Value));
            DataTable dt = new DataTable();//声明
            dt.Columns.Add("WDWJ_MC", typeof(string));//文件名称
            dt.Columns.Add("WDWJ_KZM", typeof(string));//扩展名
            dt.Columns.Add("WDWJ_WHSJ", typeof(DateTime));//上传时间
            dt.Columns.Add("WDWJ_DX", typeof(string));//文件大小
            dt.Columns.Add("WDWJ_WHR", typeof(string));//上传人
            dt.Columns.Add("WDWJ_WJID", typeof(double));//文件ID
            for (int i = 0; i < files.Length; i++)
            {
                DataRow dr = dt.NewRow();
                // Splits the stored file name, so "spec.v2.pdf" gives the name "spec.v2" and the
                // extension "pdf" without its dot.
                fileExt = System.IO.Path.GetFileNameWithoutExtension(files[i].FileName);
                fileExtName = System.IO.Path.GetExtension(files[i].FileName).TrimStart('.');
                dr["WDWJ_MC"] = fileExt;//文件名称
                dr["WDWJ_KZM"] = fileExtName;//扩展名
                dr["WDWJ_WHSJ"] = files[i].WHSJ;//上传时间
                dr["WDWJ_DX"] = files[i].FileSize;//文件大小
                dr["WDWJ_WHR"] = files[i].WHR;//上传人
                dr["WDWJ_WJID"] = files[i].FileId;//文件ID
                dt.Rows.Add(dr);//数据添加进行
            }
            // Only the table's DefaultView is sorted by upload time. The rows themselves stay in
            // the order FileService returned them.
            dt.DefaultView.Sort = "WDWJ_WHSJ ASC";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Rebuilds the tree, then reuses the paging handler with null arguments to rebind the
            // grid for the current node.
            BuildTree();
            moduleGV_PageIndexChanging(null, null);
        }

        protected void btnAtt_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, and the tree and query handlers reset
            // it to that value.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请先选择文件！");
                return;
            }
            DownloadFile();
        }


        public new MasterTreeGrid Master
        {
            get
            {
                // Hides the base Master with a typed cast, which throws InvalidCastException if
                // the page's master is not a MasterTreeGrid.
                return (MasterTreeGrid)base.Master;
            }
        }
    }
}

/*
 * Lets users choose how a price table's detail rows are sorted, opens a related export dialog, and
 * adds grid columns. The sort menu is rebuilt on each drop-down from the XLXSJGB row matched by
 * the price table ID and detail code. Picking an item saves that mode and reruns the standard
 * query, so the grid reloads in the new order. The AddColumn overloads pair each visible
 * BoundField with a gtGridView_Column that sets how the field is edited.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using Newtonsoft.Json;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        private PriceDetail entity = new PriceDetail();
        private PriceDetailListQuery qryEntity = new PriceDetailListQuery();
        /// <summary>
        /// Row lists keyed by a string ID; not read or written anywhere in this part of the class.
        /// </summary>
        Dictionary<string, List<DataRow>> indexXLXHID = new Dictionary<string, List<DataRow>>();
        Dictionary<string, List<DataRow>> indexXLGGID = new Dictionary<string, List<DataRow>>();
        Dictionary<string, List<DataRow>> indexDYDJID = new Dictionary<string, List<DataRow>>();
        /// <summary>
        /// Casts the page's master page, so it throws InvalidCastException if the page uses a
        /// different master type.
        /// </summary>
        public MasterSingleGrid Master { get { return ((MasterSingleGrid)((Page)this).Master); } }
        /// <summary>
        /// Both flags are static, so every instance of this page in the process shares them.
        /// </summary>
        private static string pendingSyncFlag = "";
        private static bool bALLD = false;
        /// <summary>
        /// Only the first matching row is read. If no row matches, the menu keeps its previous
        /// items and the menu area is not refreshed.
        /// </summary>
        protected void btnPXFS_DropDown(object sender, EventArgs e)
        {
            string sMXBH = DetailCodeField.Value.Trim();
            string JGBID = txtJGBID.Value.Trim();
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder qrySQL = new SqlBuilder(DBERP);
            qrySQL.Clear();
            qrySQL.Add(" select XLXSJGB_MXPXFS,XLXSJGB_JJLY,XLXSJGB_BJLY,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH = :pMXBH ");
            qrySQL.ParamByName("pJGBID").Value = JGBID;
            qrySQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet qryDS = DBERP.OpenDataSet(qrySQL);
            if (qryDS.Tables[0].Rows.Count > 0)
            {
                string sMXPXFS = qryDS.Tables[0].Rows[0]["XLXSJGB_MXPXFS"].ToString().Trim();
                string sJJLY = qryDS.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                string sBJLY = qryDS.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                string sJGBIDS = qryDS.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();

                sortModeButton.Nodes.Clear();
                // Mode A is always offered. The current mode's label gets a trailing "√" so the
                // menu shows which mode is active.
                if (sMXPXFS.Equals("A")) sortModeButton.Nodes.Add(new gtTreeNode("A", "序号√"));
                else sortModeButton.Nodes.Add(new gtTreeNode("A", "序号"));

                // Modes B–F are offered only when BJLY is not "D", and either JJLY is not "D" or
                // JGBIDS is non-empty. For example, mode "C" with JJLY "D" and empty JGBIDS leaves
                // only A, and A shows no check mark. With JJLY "D", JGBIDS "X1" and BJLY "" all
                // six modes appear.
                if ((!sJJLY.Equals("D") || !sJGBIDS.Equals("")) && !sBJLY.Equals("D"))
                {
                    if (sMXPXFS.Equals("B")) sortModeButton.Nodes.Add(new gtTreeNode("B", "型号+标准+规格序号+电压等级√"));
                    else sortModeButton.Nodes.Add(new gtTreeNode("B", "型号+标准+规格序号+电压等级"));

                    if (sMXPXFS.Equals("C")) sortModeButton.Nodes.Add(new gtTreeNode("C", "型号+电压等级+规格序号+标准√"));
                    else sortModeButton.Nodes.Add(new gtTreeNode("C", "型号+电压等级+规格序号+标准"));

                    if (sMXPXFS.Equals("D")) sortModeButton.Nodes.Add(new gtTreeNode("D", "标准+型号+规格序号+电压等级√"));
                    else sortModeButton.Nodes.Add(new gtTreeNode("D", "标准+型号+规格序号+电压等级"));

                    if (sMXPXFS.Equals("E")) sortModeButton.Nodes.Add(new gtTreeNode("E", "型号+电压等级+标准+规格√"));
                    else sortModeButton.Nodes.Add(new gtTreeNode("E", "型号+电压等级+标准+规格"));

                    if (sMXPXFS.Equals("F")) sortModeButton.Nodes.Add(new gtTreeNode("F", "型号+电压等级+芯数截面√"));
                    else sortModeButton.Nodes.Add(new gtTreeNode("F", "型号+电压等级+芯数截面"));
                }

                // Refreshes the menu area so the rebuilt items are shown.
                MenuAreaUpdate();
            }
        }
        /// <summary>
        /// The value is the key of the clicked node ("A" to "F"). The mode is saved before the
        /// query reruns, so the reload uses the new order.
        /// </summary>
        protected void btnPXFS_MenuItemClick(object sender, string value)
        {
            string sMXBH = DetailCodeField.Value.Trim();
            string JGBID = txtJGBID.Value.Trim();
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");

            JGBMLInfo.UpdateDetailSortOrder(DBERP, JGBID, sMXBH, value);
            Master_OnStandardQuery(null, null);

            FormAreaUpdate();
        }
        protected void btnBJZSDC_Click(object sender, EventArgs e)
        {
            // Fills CurQueryEntity from the current conditions before JGBID is read from it.
            InitEntityByCondition();
            string JGBID = base.CurQueryEntity.FieldByName("JGBID").Value.Trim();

            // Stops with a message if no price table has been queried, so the dialog never opens
            // without an ID.
            if (JGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
                return;
            }

            TPageParams param = new TPageParams();
            param.UrlPath = "XLJGB_BJZSDCList.aspx";
            param.AddString("JGBID", JGBID);
            OpenDialog(param);
        }
        /// <summary>
        /// Appends a visible column and registers the field for check-box editing. Each overload
        /// inserts its editor entry at index 0 of ColumnsEx, so ColumnsEx ends up in the reverse
        /// order of Columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField bc = new BoundField();

            bc.DataField = sDataField; bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(bc);

            gtGridView_Column iEntity = new gtGridView_Column();
            iEntity.DataField = sDataField;
            iEntity.EditType = TEditType.CheckBox;

            ContentGrid.ColumnsEx.Insert(0, iEntity);
        }
        /// <summary>
        /// Plain text column whose editor shows a hint.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField bc = new BoundField();

            bc.DataField = sDataField; bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            this.ContentGrid.Columns.Add(bc);

            gtGridView_Column iEntity = new gtGridView_Column();
            iEntity.DataField = sDataField;
            iEntity.EditType = TEditType.Text;
            iEntity.ShowHint = true;

            ContentGrid.ColumnsEx.Insert(0, iEntity);
        }
        /// <summary>
        /// Numeric column, right-aligned, edited with the given number of decimal places.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField bc = new BoundField();

            bc.DataField = sDataField; bc.HeaderText = HeadText;
            bc.ItemStyle.Width = Width;
            bc.HeaderStyle.Width = Width;
            bc.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
            this.ContentGrid.Columns.Add(bc);

            gtGridView_Column iEntity = new gtGridView_Column();
            iEntity.DataField = sDataField;
            iEntity.EditType = TEditType.Number;
            iEntity.ShowHint = true;
            iEntity.NumberDecimalPlace = NumberDecimalPlace;

            ContentGrid.ColumnsEx.Insert(0, iEntity);
        }
        /// <summary>
        /// Width depends on the kind: 125 for DateTime and 72 for any other kind, since date-only
        /// values need less room.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField bc = new BoundField();

            bc.DataField = sDataField; bc.HeaderText = HeadText;
            bc.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            bc.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72);
            this.ContentGrid.Columns.Add(bc);

            gtGridView_Column iEntity = new gtGridView_Column();
            iEntity.DataField = sDataField;
            iEntity.EditType = TEditType.DateTime;
            iEntity.DateTimeEditKins = DateTimeKind;

            ContentGrid.ColumnsEx.Insert(0, iEntity);
        }
    }
}

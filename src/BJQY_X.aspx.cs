/*
 * Backs a single-table query page with these criteria: a model ID text box with a checkbox, a spec
 * ID text box with a checkbox, a multi-select list filled from XLDYDJB and a combo filled from
 * XLBZ. Page_Load sets the module ID and name and hands the master, the query table and a
 * FreightModelQuery instance to the SingleQueryBase members. It fills the lists only on the first
 * request and calls InitPage on every request. The text-changed handler ticks chkXLXHIDJQPP
 * whenever the model text holds two or more comma-separated IDs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    public class FreightDistanceWeightQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel lblXLXHID;
        protected gtTextBox txtXLXHID;
        protected TableCell TableCell3;
        protected gtCheckBox chkXLXHIDJQPP;
        protected gtLabel lblXLGGID;
        protected gtTextBox txtXLGGID;
        protected TableCell TableCell2;
        protected gtCheckBox chkXLGGIDJQPP;
        protected gtLabel GtLabel9;
        protected gtCheckedDropDownList drpDYDJID;
        protected gtLabel lblXLBZID;
        protected gtComboBox cbxXLBZID;

        /// <summary>
        /// A fresh query entity is created for each page instance and assigned to CurQueryEntity on
        /// every load, postbacks included.
        /// </summary>
        private FreightModelQuery queryentity = new FreightModelQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860084;
            UMName = "按运距运重运距运件调运费";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            // The lists are loaded only on the first request, so a postback does not clear and
            // refill them and drop what the user picked.
            if (!this.IsPostBack)
            {
                InitControl();
            }
            this.InitPage();
        }

        private void InitControl()
        {
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Only rows whose XLDYDJB_TYBZ is not 'Y' are listed; isnull treats a null flag as
            // 'N', so rows with no flag are kept. ID and Name read the same column, so each item's
            // text equals its value.
            SQL.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH,ID ");
            DataSet ds = dberp.OpenDataSet(SQL);
            // Clearing first means a repeated call rebuilds the list instead of appending
            // duplicate items.
            drpDYDJID.Items.Clear();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string id = ds.Tables[0].Rows[i]["ID"].ToString().Trim();
                string name = ds.Tables[0].Rows[i]["Name"].ToString().Trim();
                drpDYDJID.Items.Add(new ListItem(name, id));
            }
        }

        protected void txtXLXHID_OnTextChanged(object Sender, EventArgs e)
        {
            // Empty text leaves the checkbox as it is, and this handler only ever ticks the box;
            // it never clears it.
            if (!txtXLXHID.Text.Trim().Equals(""))
            {
                string strIDs = txtXLXHID.Text.Trim();
                // Empty entries are dropped, so "A,,B" yields [A, B] with length 2 and ticks the
                // box. "A," yields [A] with length 1 and changes nothing.
                string[] id_list = strIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (id_list.Length >= 2)
                {
                    if (chkXLXHIDJQPP.Checked == false)
                    {
                        chkXLXHIDJQPP.Checked = true;
                    }
                }
            }
        }

        protected void chkXLXHIDJQPP_OnCheckedChanged(object Sender, EventArgs e)
        {
            string strIDs = txtXLXHID.Text.Trim();
            string[] id_list = strIDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (id_list.Length >= 2)
            {
                return;
            }
            else
            {
                // Passing null for the sender and the event args works because the text handler
                // reads neither.
                txtXLXHID_OnTextChanged(null, null);
            }
        }
        /// <summary>
        /// Casts the hosting master page; the cast throws if this page runs under a master of
        /// another type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get
            {
                return (MasterSingleQuery)this.Page.Master;
            }
        }

    }
}

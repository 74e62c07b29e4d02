/*
 * Query page for module 100860059 that lets the user pick a table ID, a cable model and one or
 * more DYDJ levels, and runs its query through a MaterialLossByModelQuery handed to
 * SingleQueryBase on every load. The table-ID and model combos are filled only on the first
 * request. The level list is filled then too and is rebuilt whenever the model selection changes,
 * restricted to levels recorded for that model. A query is refused while no table ID is chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class TZYZJJ6Query : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxJGBID;
        protected gtLabel lblCPYT;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList drpDYDJ;

        /// <summary>
        /// A new query entity is created per page instance and handed to the base class as
        /// CurQueryEntity on each load.
        /// </summary>
        private MaterialLossByModelQuery queryentity = new MaterialLossByModelQuery();
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        
        /// <summary>
        /// The Cur* properties are assigned before InitPage, which runs on every request, postbacks
        /// included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860059;
            UMName = "按型号电压等级调材料损耗";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            if (!IsPostBack)
            {
               InitControl();
            }
            InitPage();
        }

        /// <summary>
        /// The query is blocked with a message when the table-ID combo's value is blank after
        /// trimming; otherwise the base checks decide.
        /// </summary>
        protected override bool QueryLogicValid()
        {
            if (cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价表--不允许为空！");
                return false;
            }

            return base.QueryLogicValid();
        }

        private void InitControl()
        { 
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            // Only rows with MXBH 'JZJ' and TJYS '6' are offered, ordered by ID.
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='6' order by XLXSJGB_JGBID");
            DataSet dsTmp = db.OpenDataSet(sql);
             
            cbxJGBID.ClearItems();
            for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
            {
                 string tmOne = dsTmp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                 string tmTwo = dsTmp.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                 string tmThr = dsTmp.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                 string tmFou = dsTmp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

                 // Empty validity dates show as --. For example, ID A1 with no dates and no name
                 // gives the label A1|--至--, while the item value stays A1.
                 if (tmTwo.Equals("")) tmTwo = "--";
                     else tmTwo = CMISproConvert.ConvertDate(tmTwo);
                 if (tmThr.Equals("")) tmThr = "--";
                     else tmThr = CMISproConvert.ConvertDate(tmThr);

                 if (tmFou.Equals(""))
                   cbxJGBID.Items.Add(new ListItem(tmOne+"|"+ tmTwo + "至" + tmThr, tmOne));
                 else
                   cbxJGBID.Items.Add(new ListItem(tmOne + "|" + tmTwo + "至" + tmThr + "|" + tmFou, tmOne));

            
            }
           
            // Models whose TYBZ is 'Y' are left out. A null TYBZ counts as 'N', so the model is
            // kept.
            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", true);

            drpDYDJ.ClearItems();
            sql.Clear();
            sql.Add("select distinct XLXHDYDJ_DYDJID as ID,XLXHDYDJ_DYDJID as Name,XLDYDJB_XH from  XLXHDYDJ left join XLDYDJB on XLDYDJB_DYDJID = XLXHDYDJ_DYDJID ");
            sql.Add(" where 1=1 ");
            // With no model selected, no filter is added and levels of all models are listed. The
            // 1=1 lets the optional clause start with "and".
            if (!cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                sql.Add(" and XLXHDYDJ_XLXHID  = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            }
            sql.Add(" order by XLDYDJB_XH");
            dsTmp.Clear();
            dsTmp = db.OpenDataSet(sql);

            for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
            {
                // The item text comes from column 1 and the value from column 0, both the level
                // ID. XLDYDJB_XH only orders the list.
                drpDYDJ.Items.Add(new ListItem(dsTmp.Tables[0].Rows[i][1].ToString().Trim(), dsTmp.Tables[0].Rows[i][0].ToString().Trim()));
            }
          
        }

        /// <summary>
        /// This runs the same level query as InitControl. Clearing the selection and items first
        /// keeps the previous model's levels from remaining in the list.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e) {
            drpDYDJ.SelectedValue = "";
            drpDYDJ.ClearItems();
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select distinct XLXHDYDJ_DYDJID as ID,XLXHDYDJ_DYDJID as Name,XLDYDJB_XH from  XLXHDYDJ left join XLDYDJB on XLDYDJB_DYDJID = XLXHDYDJ_DYDJID ");
            sql.Add(" where 1=1 ");
            if (!cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                sql.Add(" and XLXHDYDJ_XLXHID  = :pXLXHID ");
                sql.ParamByName("pXLXHID").Value = cbxXLXHID.SelectedValue.Trim();
            }
            sql.Add(" order by XLDYDJB_XH");
            DataSet dsTmp = db.OpenDataSet(sql);

            for (int i = 0; i < dsTmp.Tables[0].Rows.Count; i++)
            {
                drpDYDJ.Items.Add(new ListItem(dsTmp.Tables[0].Rows[i][1].ToString().Trim(), dsTmp.Tables[0].Rows[i][0].ToString().Trim()));
            }
    
        }
     }
}

/*
 * Query form for the material loss adjustment. Page_Load gives the query table and a
 * MaterialLossQueryEntity to SingleQueryBase before InitPage runs. On the first request,
 * InitControl fills the price table list from XLXSJGB and adds two sort options. QueryLogicValid
 * blocks the query until a price table is chosen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	public partial class TZYZJJ7Query : SingleQueryBase
	{
		public new MasterSingleQuery Master
		{
			get{
				return (MasterSingleQuery)this.Page.Master;
			}
		}

		#region 查询条件实体
		private MaterialLossQueryEntity queryentity = new MaterialLossQueryEntity();
		#endregion


		protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID=100860065;
            this.UMName="按报价材料调材料损耗";

            CurMaster=Master;
            CurQueryTable=this.QueryTalbe;
            CurQueryEntity=queryentity;

            // The lists are filled only on the first request, so postbacks keep the user's
            // selections.
            if(!this.IsPostBack)
            {
                InitControl();
            }

            InitPage();
        }
        /// <summary>
        /// 查询条件逻辑检查
        /// </summary>
        protected override bool QueryLogicValid()
        {
			//合法性检查
			if(cbxPriceTable.SelectedValue.Trim().Equals(""))
			{
				// The selected value is trimmed, so a value made only of spaces also counts as no
				// price table.
				ShowMessage("调价表--不允许为空！");
				return false;
			}


            return base.QueryLogicValid();
        }

        #region 编辑窗体初始化
        /// <summary>
        /// 窗体控件初始化
        /// </summary>
        private void InitControl()
        {
            //--调价表
            TDatabase dberp=TContextDatabases.GetDatabase("DBERP");

            SqlBuilder OptSql=new SqlBuilder(dberp);
            // Only price tables with XLXSJGB_MXBH 'JZJ' and XLXSJGB_TJYS '7' are offered, ordered
            // by ID.
            OptSql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB where XLXSJGB_MXBH='JZJ' and XLXSJGB_TJYS='7' order by XLXSJGB_JGBID" );
			System.Data.DataSet dsTJYZ= dberp.OpenDataSet(OptSql);

			this.cbxPriceTable.ClearItems();
			for(int i=0;i<dsTJYZ.Tables[0].Rows.Count;i++)
			{
				string strID=dsTJYZ.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
				string strYXQS=dsTJYZ.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
				string strYXQZ=dsTJYZ.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
				string strMC=dsTJYZ.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();

				// A blank start or end date is shown as "--"; otherwise ConvertDate formats it.
				if(strYXQS.Equals(""))
					strYXQS="--";
				else
					strYXQS=CMISproConvert.ConvertDate(strYXQS);

				if(strYXQZ.Equals(""))
					strYXQZ="--";
				else
					strYXQZ=CMISproConvert.ConvertDate(strYXQZ);

				// The name is appended only when it is present. For example, ID "P01" with a blank
				// start date, a converted end date E and no name gives the text "P01|--至E", and
				// the value "P01".
				if(strMC.Equals(""))
					cbxPriceTable.Items.Add(new System.Web.UI.WebControls.ListItem(strID+"|"+strYXQS+"至"+strYXQZ, strID));
				else
					cbxPriceTable.Items.Add(new System.Web.UI.WebControls.ListItem(strID+"|"+strYXQS+"至"+strYXQZ+"|"+strMC, strID));
			}

			//--排序方式
			this.cbxPXFS.ClearItems();
			// Sort code 0 sorts by material code and code 1 by material name.
			this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("材料编码", "0"));
			this.cbxPXFS.Items.Add(new System.Web.UI.WebControls.ListItem("材料名称", "1"));
			
        }
        #endregion
	}
}

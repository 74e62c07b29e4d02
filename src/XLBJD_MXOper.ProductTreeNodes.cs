/*
 * Fills the children of a LeftQueryTree node from the JGBXHDYML rows of one JGBID. BuildCPYTChilds
 * adds one node per distinct row of HFLX 1, and BuildCPMLChilds one per distinct row of HFLX 2.
 * Both take the ID from the parent node: a node valued rootJGF uses the JGFID parameter with JGF
 * as the MXBH value. Any other node uses JGBID, with JGE or JGB as XLBJDUtils.IsJGEJGB decides.
 * Node values carry the HFYWBH code, <NULL> when it is blank, and a JGF| prefix under rootJGF. The
 * refresh button rebuilds only the HFLX 1 nodes under root1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BraraRia.N_WORKFLOW.Helper;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC2;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 正常营销报价单（导航方式）
    /// </summary>
    public partial class XLBJD_MXOper : OperationBase
    {
        private QuoteDetail entity = new QuoteDetail();
        private int sConColumnsCount = 16;
        private int sAddColumnsCount = 31;
        /// <summary>
        /// 产品目录
        /// </summary>
        Dictionary<string, string> CpmlDictionary = new Dictionary<string, string>();

        /// <summary>
        /// Casts the page's master to MasterOperation, so any other master throws
        /// InvalidCastException when this is read.
        /// </summary>
        public MasterOperation Master
        {
            get { return (MasterOperation)this.Page.Master; }
        }

        #region Control Events
        /// <summary>
        /// 构建产品用途子结点
        /// </summary>
        /// <param name="tn1"></param>
        private void BuildCPYTChilds(gtTreeViewNode tn1)
        {
            string sJGLX = "";
            string JGBID = PageParam.GetRTrimString("JGBID");
            if (tn1.Value.Equals("rootJGF"))
            {
                JGBID = PageParam.GetRTrimString("JGFID");
                sJGLX = "JGF";
            }
            else
            {
                // Parents other than rootJGF use JGBID, and IsJGEJGB chooses between JGE and JGB
                // as the MXBH filter.
                if(!XLBJDUtils.IsJGEJGB(JGBID))
                    sJGLX = "JGB";
                else
                    sJGLX = "JGE";
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select distinct ");
            sql.Add(" isnull(JGBXHDYML_HFYWBH,' ') as XLXHB_CPYT ,isnull(XLCPYT_CPYTMC,' ') as XLCPYT_CPYTMC,");
            // Option BJU072 is read three times and controls the DYDJFL column, the XLDYDJB join
            // and the extra sort key together. With the option off, the column is a constant blank
            // that trims to an empty string, so no node gets a DYDJFL prefix.
            if (GetOption("BJU072").Equals("Y"))
            {
                sql.Add(" isnull(XLDYDJB_DYDJFL,' ') as XLDYDJB_DYDJFL,");
            }
            else
            {
                sql.Add(" ' ' as XLDYDJB_DYDJFL,");
            }
            sql.Add(" isnull(XLCPYT_XSSX,-1) as PX ");
            sql.Add(" from  ");
            sql.Add(" JGBXHDYML ");
            sql.Add(" left join XLCPYT on XLCPYT_CPYT=JGBXHDYML_HFYWBH ");
            if (GetOption("BJU072").Equals("Y"))
            {
                sql.Add(" left join XLDYDJB on XLDYDJB_DYDJID=JGBXHDYML_DYDJID ");
            }
            sql.Add(" where JGBXHDYML_JGBID = :pJGBID and JGBXHDYML_MXBH = :pMXBH and JGBXHDYML_HFLX = '1' ");
            // Sorting by XLCPYT_XSSX and then by code places rows that share a code next to each
            // other, which the neighbour comparison in the loop relies on. A code with no XLCPYT
            // row sorts with XSSX -1.
            sql.Add(" order by isnull(XLCPYT_XSSX,-1),isnull(JGBXHDYML_HFYWBH,' ')");
            if (GetOption("BJU072").Equals("Y")){
                sql.Add(" ,isnull(XLDYDJB_DYDJFL,' ') ");
            }
            sql.ParamByName("pJGBID").Value = JGBID;
            sql.ParamByName("pMXBH").Value = sJGLX;
            DataSet ds = db.OpenDataSet(sql);

            #region 将产品用途和调价段构成树节点
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sDYD = "";
                // sDYD is set only when the row's code equals the code of the next or the previous
                // row. Example with rows (A,10kV), (A,35kV), (B,10kV): row 0 matches its successor
                // and gets 10kV, row 1 matches its predecessor and gets 35kV, and row 2 matches
                // neither and stays empty. This gives the values 10kV|A, 35kV|A and |B.
                if (i < ds.Tables[0].Rows.Count - 1)
                {
                    //如果两行的产品用途相同，则将调价段列出来
                    if (ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim() == ds.Tables[0].Rows[i + 1]["XLXHB_CPYT"].ToString().Trim())
                    {
                        sDYD = ds.Tables[0].Rows[i]["XLDYDJB_DYDJFL"].ToString().Trim();
                    }
                    else
                    {
                        if (i > 0)
                        {
                            if (ds.Tables[0].Rows[i - 1]["XLXHB_CPYT"].ToString().Trim() == ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim())
                            {
                                sDYD = ds.Tables[0].Rows[i]["XLDYDJB_DYDJFL"].ToString().Trim();
                            }
                        }
                    }
                }
                else
                {
                    if (i > 0)
                    {
                        if (ds.Tables[0].Rows[i - 1]["XLXHB_CPYT"].ToString().Trim() == ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim())
                        {
                            sDYD = ds.Tables[0].Rows[i]["XLDYDJB_DYDJFL"].ToString().Trim();
                        }
                    }
                }
                gtTreeViewNode n1;
                string sCYTMC = "";
                string sValue = "";

                sValue = sDYD + "|" + ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim();
                sCYTMC=sDYD + ds.Tables[0].Rows[i]["XLCPYT_CPYTMC"].ToString().Trim();

                // A blank code with no DYDJFL gives the value <NULL> with a fixed label. A blank
                // code with DYDJFL gives DYDJFL|<NULL>, shown as the DYDJFL alone. The third
                // branch reassigns the same value and text already computed above.
                if (sDYD.Equals("") && ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim().Equals(""))
                {
                    sValue = "<NULL>";
                    sCYTMC = "未指定产品用途";
                }
                else if (!sDYD.Equals("") && ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim().Equals(""))
                {
                    sValue = sDYD + "|<NULL>";
                    sCYTMC = sDYD;
                }
                else if (sDYD.Equals("") && !ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim().Equals(""))
                {
                    sValue = sDYD + "|" + ds.Tables[0].Rows[i]["XLXHB_CPYT"].ToString().Trim();
                    sCYTMC = sDYD + ds.Tables[0].Rows[i]["XLCPYT_CPYTMC"].ToString().Trim();
                }

                // The JGF| prefix keeps values under rootJGF apart from equal unprefixed values
                // under the other branch.
                if (sJGLX.Equals("JGF"))
                    sValue = "JGF|" + sValue;
                n1 = this.TreeViewAddNode(this.LeftQueryTree, tn1, sCYTMC, sValue, "", true, true, false);
            }
            #endregion
        }

        /// <summary>
        /// 构建产品目录树
        /// </summary>
        /// <param name="tn1"></param>
        private void BuildCPMLChilds(gtTreeViewNode tn1)
        {
            string sJGLX = "";
            string JGBID = PageParam.GetRTrimString("JGBID");
            if (tn1.Value.Equals("rootJGF"))
            {
                JGBID = PageParam.GetRTrimString("JGFID");
                sJGLX = "JGF";
            }
            else
            {
                if (!XLBJDUtils.IsJGEJGB(JGBID))
                    sJGLX = "JGB";
                else
                    sJGLX = "JGE";
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add("select distinct ");
            sql.Add(" isnull(JGBXHDYML_HFYWBH,' ') as CPMLID ,isnull(XLXSCPML_CPMLMC,' ') as  CPMLMC ,isnull(XLXSCPML_XSXH,-1) as XLXSCPML_XSXH ");
            sql.Add(" from  ");
            sql.Add(" JGBXHDYML ");
            sql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = JGBXHDYML_HFYWBH ");
            sql.Add("  where JGBXHDYML_JGBID = :pJGBID and JGBXHDYML_MXBH = :pMXBH and JGBXHDYML_HFLX = '2' ");
            // Codes with no XLXSCPML row sort with XSXH -1 and have a blank name.
            sql.Add(" order by isnull(XLXSCPML_XSXH,-1),isnull(JGBXHDYML_HFYWBH,' ') ");
            sql.ParamByName("pJGBID").Value = JGBID;
            sql.ParamByName("pMXBH").Value = sJGLX;
            DataSet ds = db.OpenDataSet(sql);

            #region 将产品目录构成树节点
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                gtTreeViewNode n1;
                string sCPML = "";
                string sValue = "";

                sValue = ds.Tables[0].Rows[i]["CPMLID"].ToString().Trim();
                sCPML = ds.Tables[0].Rows[i]["CPMLMC"].ToString().Trim();

                // A blank code becomes <NULL> with a fixed label in place of the empty name.
                if (sValue.Equals(""))
                {
                    sValue = "<NULL>";
                    sCPML = "未指定产品目录";
                }

                if (sJGLX.Equals("JGF"))
                    sValue = "JGF|" + sValue;
                n1 = this.TreeViewAddNode(this.LeftQueryTree, tn1, sCPML, sValue, "", true, true, false);
            }
            #endregion
        }

        #endregion
        protected void btnRefreshCPYT_Click(object sender, EventArgs e)
        {
            // Expects a node valued root1 to exist. Because root1 is not rootJGF, the rebuild
            // always reads JGBID. Clearing first keeps the rebuilt nodes from piling onto the old
            // ones, and UPQueryTree.Update is called only after the rebuild.
            gtTreeViewNode n1 = this.LeftQueryTree.FindNodeByValue("root1");
            n1.ChildNodes.Clear();
            BuildCPYTChilds(n1);
            this.UPQueryTree.Update();
        }
    }
}

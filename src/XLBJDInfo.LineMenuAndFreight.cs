/*
 * Supports the cable quote page with freight lookup, adjustment-factor arithmetic and the
 * detail-operations dropdown. GetYSFY first finds an active transport line whose detail rows all
 * reference the given node. It then reads a freight price keyed by supplier, freight item, weight
 * band and today's date. GetTYZZ applies a comma-separated chain of factors to a value in list
 * order. btnMXOper_DropDown rebuilds the menu from configuration, module checks and page state,
 * greys out the entry options when product entry is not allowed, and then refreshes the menu area.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using BraraRia;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.BaseClass.Page;
using BraraRia.N_WORKFLOW.BaseClass;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Control;
using BraraRia.N_COMPRESS.MemoryZip;
using BraraRia.N_COMPRESS.ComPress;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        /// <summary>
        /// Returns 0.00 when the supplier id is blank, when no matching line exists, or when no
        /// price row matches.
        /// </summary>
        public static double GetYSFY(string sYSJDID, string sGYSID, string sYFWLID, double fZZL)
        {
            double fResult = 0.00;
            if (sGYSID.Trim().Equals("")) return fResult;
            string sYSXLID = "";
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(Database);
            sql.Clear();
            sql.Add(" select YSXL_YSXLID from YSXL ");
            sql.Add(" left join YSXLMX on YSXLMX_YSXLID = YSXL_YSXLID  ");
            sql.Add(" where isnull(YSXL_TYBZ,'N') <> 'Y' ");
            // The two subqueries keep only lines that have at least one detail row for this node
            // and no detail row for any other node. The left join can repeat a line once per
            // detail row, but only the first row after ordering is used, so the lowest line id
            // wins.
            sql.Add(" and exists(select 1 from YSXLMX where YSXLMX_YSXLID = YSXL_YSXLID and YSXLMX_YSJDID = :pYSXLMX_YSJDID) ");
            sql.Add(" and not exists(select 1 from YSXLMX where YSXLMX_YSXLID = YSXL_YSXLID and YSXLMX_YSJDID <> :pYSXLMX_YSJDID) ");
            sql.Add(" order by YSXL_YSXLID");
            sql.ParamByName("pYSXLMX_YSJDID").Value = sYSJDID;
            DataSet tempDataSet = Database.OpenDataSet(sql);
            if (tempDataSet.Tables[0].Rows.Count > 0)
            {
                sYSXLID = tempDataSet.Tables[0].Rows[0][0].ToString().Trim();
                sql.Clear();
                sql.Add(" select CHJJJGBMX_WLJG from CHJJJGBMX ");
                sql.Add(" left join CHJJJGB on CHJJJGB_JGBLX = CHJJJGBMX_JGBLX and CHJJJGB_JGBBH = CHJJJGBMX_JGBBH and CHJJJGB_JGBQH = CHJJJGBMX_JGBQH  ");
                // The batch key holds the line id in characters 1 to 10 and the node id in
                // characters 11 to 20, matching the padding built below. Characters 21 to 30 are
                // joined to the weight band table.
                sql.Add("  left join YFJZQJ on YFJZQJ_WLID = CHJJJGBMX_WLID and YFJZQJ_YFJZQH = SUBSTRING(CHJJJGBMX_JJPC,21,10) ");
                sql.Add("  where CHJJJGBMX_JGBLX = 'YF' and CHJJJGBMX_JGBBH = :pCHJJJGBMX_JGBBH  ");
                sql.Add("   and CHJJJGBMX_WLID =:pCHJJJGBMX_WLID and  CHJJJGBMX_JJPC like :pCHJJJGBMX_JJPC   ");
                // The lower bound is inclusive and the upper bound exclusive. A weight of 5
                // therefore matches a band from 5 to 10, not a band from 0 to 5.
                sql.Add("   and YFJZQJ_YFJZSX > :pZZL and YFJZQJ_YFJZXX  <= :pZZL   ");
                // The price table must be valid today, and a null end date counts as open-ended.
                sql.Add("    and CHJJJGB_KSRQ<=:pRQ and IsNull(CHJJJGB_JSRQ,Convert(DateTime,'9999-12-31'))>=:pRQ ");
                sql.ParamByName("pCHJJJGBMX_JGBBH").Value = sGYSID;
                sql.ParamByName("pCHJJJGBMX_WLID").Value = sYFWLID;
                // For example, line "L1" and node "N5" give "L1" plus 8 spaces, "N5" plus 8
                // spaces, then "%". This matches any band suffix.
                sql.ParamByName("pCHJJJGBMX_JJPC").Value = sYSXLID.PadRight(10, ' ') + sYSJDID.PadRight(10, ' ') + "%";
                sql.ParamByName("pZZL").Value = fZZL;
                sql.ParamByName("pRQ").Value = DateTime.Now;
                tempDataSet = Database.OpenDataSet(sql);
                if (tempDataSet.Tables[0].Rows.Count > 0)
                {
                    // If several price rows match, the first returned row is used.
                    fResult = CMISproConvert.StrToFloat(tempDataSet.Tables[0].Rows[0][0].ToString().Trim());
                }
            }
            return fResult;
        }
        /// <summary>
        /// Checks for a substring inside any value, not for an equal value. An empty dictionary
        /// gives false, and an empty sValue gives true as soon as any value exists.
        /// </summary>
        public static bool dicValueContained(Dictionary<string, string> dic, string sValue)
        {
            foreach (var item in dic.Values)
            {
                if (item.Contains(sValue))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Ids missing from the dictionary are skipped, and the order matters. Starting at 100, a
        /// JD factor of 10 gives 110. A KD factor of 20 then gives 110 / 0.8 = 137.5. Any other
        /// mode with 5 then adds 5, giving 142.5.
        /// </summary>
        public static double GetTYZZ(string sTZYZZIDs, double dYZZ, Dictionary<string, double> dicTYZZYZIDValue)
        {
            // Ids are not trimmed, so " A" will not match a key "A".
            string[] arrTZYZZ = sTZYZZIDs.Split(new Char[] { ',' });
            for (int i = 0; i < arrTZYZZ.Length; i++)
            {
                if (dicTYZZYZIDValue.ContainsKey(arrTZYZZ[i]))
                {
                    if (XLBJDUtils.GetYZXXByYZID(arrTZYZZ[i]).XLXSTZYZ_JJFS == "JD")
                        dYZZ = dYZZ * (1 + dicTYZZYZIDValue[arrTZYZZ[i]] / 100);
                    else if (XLBJDUtils.GetYZXXByYZID(arrTZYZZ[i]).XLXSTZYZ_JJFS == "KD")
                    {
                        // A KD factor of exactly 100 would divide by zero, so the value is left
                        // unchanged instead.
                        if (dicTYZZYZIDValue[arrTZYZZ[i]] != 100)
                            dYZZ = dYZZ / (1 - dicTYZZYZIDValue[arrTZYZZ[i]] / 100);
                    }
                    else
                        dYZZ = dYZZ + dicTYZZYZIDValue[arrTZYZZ[i]];
                }
            }
            return dYZZ;
        }
        protected void btnMXOper_DropDown(object sender, EventArgs e)
        {
            //来自铜区间 固定费 结果调整到选择详情报价单列表
            bool bFromTQJGDDFList = PageParam.GetRTrimString("FromTQJGDFBJList").Equals("Y");
            //设置-客户需求-报价-报价单详情的操作按钮 读取报价单详情操作方式配置
            string strXLXSBJFLSZ2ID = "";
            // The comma-separated codes in this configuration decide which entry options appear
            // and in what order.
            BidFormConfig tempXLXSBJPZXX2 = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(tempXLXSBJPZXX2.DetailSelectionInfo))
                strXLXSBJFLSZ2ID = tempXLXSBJPZXX2.DetailSelectionInfo;
            //设置-客户需求-报价-分类设置 仅限录入产品
            ComponentCategoryInfo tempBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // Decides whether the entry and import options are disabled at the end of the handler.
            bool _YXLRBJCP = YXLRBJCP(tempBJFLXX.XLXSBJFL_LRBJCPWPID, txtWPID.Value.Trim());
            // The menu is rebuilt from scratch on every drop-down, so no nodes carry over from the
            // previous state.
            btnMXOper.Nodes.Clear();
            if (!strXLXSBJFLSZ2ID.Equals(""))
            {
                // This dictionary is only a catalogue of known codes. An option appears only if
                // the configuration lists its code, and a module-gated code is dropped when its
                // module is off.
                Dictionary<string, string> dicMXOper = new Dictionary<string, string>();
                dicMXOper.Add("ZJBJ", "按价格表录入");
                dicMXOper.Add("WJDR", "按内置格式导入");
                dicMXOper.Add("FZDR", "按复制内容导入");
                dicMXOper.Add("QDDR", "按材料清单导入");
                dicMXOper.Add("HTDR", "按合同标的价格导入");
                //线缆物料
                if (CheckModule("100860073"))
                {
                    dicMXOper.Add("WLDR", "按线缆物料导入");
                }
                if (CheckModule("100860043"))
                {
                    dicMXOper.Add("WBBJD", "按外部报价单导入");
                }
                if (CheckModule("100860053"))
                {
                    dicMXOper.Add("WBPIC", "按外部报价单图片导入");
                }
                dicMXOper.Add("GSDR", "按配置格式导入");
                if (CheckModule("100860099"))
                {
                    dicMXOper.Add("WXCJD", "按微信查价单导入");
                }
                if (CheckModule("102591003"))
                {
                    dicMXOper.Add("GWCP", "国网产品导入");
                }
                if (CheckModule("102591004"))
                {
                    dicMXOper.Add("BYDCP", "比亚迪产品导入");
                }
                if (CheckModule("102591005"))
                {
                    dicMXOper.Add("KHWLDR", "按客户物料导入");
                }
                // Nodes follow the configuration's order. Unknown codes are ignored, and a code
                // listed twice adds two nodes.
                string[] arr = strXLXSBJFLSZ2ID.Split(new Char[] { ',' });
                for (int i = 0; i < arr.Length; i++)
                {
                    string sCD = arr[i];
                    if (dicMXOper.ContainsKey(sCD))
                    {
                        btnMXOper.Nodes.Add(new gtTreeNode(sCD, dicMXOper[sCD]));
                    }
                }
                // This node is added outside the configured list, and only when the module is on
                // and a code is configured.
                if (CheckModule("100860043"))
                {
                    BidFormConfig _XLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860043);
                    if (!string.IsNullOrEmpty(_XLXSBJPZXX.DiscountEnterCode))
                        btnMXOper.Nodes.Add(new gtTreeNode(_XLXSBJPZXX.DiscountEnterCode, "型号 规格/型号-电压等级 规格", "WBBJD"));
                }
            }
            // The nodes from here on do not depend on the configuration string.
            if (bFromTQJGDDFList)
                btnMXOper.Nodes.Add(new gtTreeNode("TQJGDFDR", "按铜区间或固定费导入"));
            if (HasJGMB())
                btnMXOper.Nodes.Add(new gtTreeNode("JGMBDC", "按价格模板导出"));
            // TZBZ is always added; only its label changes.
            if (tempBJFLXX.XSXLBZMS())
                btnMXOper.Nodes.Add(new gtTreeNode("TZBZ", "调整线缆标准描述"));
            else
                btnMXOper.Nodes.Add(new gtTreeNode("TZBZ", "调整标准"));

            // The tax toggle is offered only while the checkbox is visible, and its label names
            // the mode opposite to the current one.
            if (TaxInclusiveCheck.Style["display"] != "none")
            {
                if (TaxInclusiveCheck.Checked)
                {
                    btnMXOper.Nodes.Add(new gtTreeNode("JZBJHS", "无税报价"));
                }
                else
                {
                    btnMXOper.Nodes.Add(new gtTreeNode("JZBJHS", "含税报价"));
                }
            }
            if (XLBJDUtils.ExistXSCPML())
            {
                btnMXOper.Nodes.Add(new gtTreeNode("GXCPML", "更新产品目录"));
            }

            // Matching items are disabled rather than removed. WLDR, WBBJD, WBPIC, JGMBDC, JZBJHS,
            // GXCPML and the configured discount node stay enabled.
            if (!_YXLRBJCP)
            {
                for (int i = 0; i < btnMXOper.Nodes.Count; i++)
                {
                    if (btnMXOper.Nodes[i].Value.Equals("ZJBJ")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("WJDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("FZDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("QDDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("HTDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("GSDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("WXCJD")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("GWCP")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("BYDCP")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("KHWLDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("TQJGDFDR")) btnMXOper.Nodes[i].Enabled = false;
                    if (btnMXOper.Nodes[i].Value.Equals("TZBZ")) btnMXOper.Nodes[i].Enabled = false;
                }
            }            
            // Called after all node changes so the rebuilt menu is rendered.
            MenuAreaUpdate();
        }
    }
}

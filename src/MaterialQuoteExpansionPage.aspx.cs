/*
 * Extends a material's list of price segments by a chosen number of new segments below its lowest
 * segment and above its highest, then adds matching quote groups to every price-table
 * configuration that lists that material. btnQD_Click checks the requested counts against the
 * stored segment count. It reads the current bounds and the average segment width, and inserts the
 * new segments with two-character codes built by the base-36 helpers. In the same transaction it
 * finds the configurations that name the material. For each one it either appends one group per
 * new code through AppendQuoteGroupsSingle, or builds every combination of the new codes with the
 * other materials' codes through Descartes and appends those through AppendQuoteGroupsMulti.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-card dialog page; Page_Load hands the base class this page's master and entity, and
    /// the confirm handler does all database work directly through SQL.
    /// </summary>
    public class MaterialQuoteExpansionPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table ExpansionTable;
        protected BraraRia.N_CONTROL.gtToolButton ConfirmButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected BraraRia.N_CONTROL.gtLabel ForwardLabel;
        /// <summary>
        /// Number of segments to add below the lowest existing segment; btnQD_Click reads it as a
        /// double and rejects negative values.
        /// </summary>
        protected BraraRia.N_CONTROL.gtNumTextBox txtMMD;
        protected BraraRia.N_CONTROL.gtLabel ForwardSegmentsLabel;
        protected BraraRia.N_CONTROL.gtLabel BackwardLabel;
        /// <summary>
        /// Number of segments to add above the highest existing segment; btnQD_Click reads it as a
        /// double and rejects negative values.
        /// </summary>
        protected BraraRia.N_CONTROL.gtNumTextBox txtNND;
        protected BraraRia.N_CONTROL.gtLabel BackwardSegmentsLabel;
        protected System.Web.UI.WebControls.HiddenField txtOldBJCLID;
        protected System.Web.UI.WebControls.HiddenField OldQuoteGroupField;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;
        /// <summary>
        /// Handed to the base class as CurEntity on every load.
        /// </summary>
        private MaterialQuoteRangeEntity entity = new MaterialQuoteRangeEntity();
        public MasterSingleCard Master
        {
            get
            {
                // Casts the page's master to MasterSingleCard; Page_Load uses it to switch the
                // toolbar buttons off.
                return (MasterSingleCard)Page.Master;
            }
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //弹出窗口元素通用页面法则
            UMID = 100860012;
            UMName = "线缆销售报价材料";
            // CurMaster and CurEntity are assigned on every request, postbacks included, before
            // InitPage runs.
            CurMaster = Master;
            CurEntity = entity;
            //设置弹出窗口的尺寸
            PageHeight = 400;
            PageWidth = 500;

            //隐藏节点工具栏按钮
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Called last, after identity, size and toolbar state are set.
            InitPage();
        }

        /// <summary>
        /// 确定按钮点击
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            #region 变量定义
            // The counts arrive as doubles and the loops below run while i is less than the value,
            // so a fractional count such as 2.5 produces three segments.
            double dForwardVal = txtMMD.Value;//向前附加
            double dBackwardVal = txtNND.Value;//向后附加
            if (dForwardVal < 0)
            {
                ShowMessage("向前增扩分段数不允许为负数！");
                return;
            }
            if (dBackwardVal < 0)
            {
                ShowMessage("向后增扩分段数不允许为负数！");
                return;
            }
            // Total number of new segments, checked against the limit of 250 together with the
            // segments already stored.
            double dEnd = dForwardVal + dBackwardVal;
            // The material whose segments are extended; every query and insert below uses this id.
            string BJCLID = PageParam.GetRTrimString("BJCLID");
            #endregion

            // iFlag records the last stage reached and is shown in the failure message, so a
            // failed run can be traced to a step.
            int iFlag = 0;
            string str36START = "";
            string str36END = "";
            double dHSJSTART = 0;
            double dHSJEND = 0;
            double dCLJSTART = 0;
            double dCLJEND = 0;
            double dENDHSJSTART = 0;
            double dENDHSJEND = 0;
            double dENDCLJSTART = 0;
            double dENDCLJEND = 0;
            double dHSJNEWPX = 0;
            double dCLJNEWPX = 0;
            // The count check and the segment reads below run before BeginTrans, outside the
            // transaction.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select count(XLXSCLHQFD_BJCLID) from XLXSCLHQFD where XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID ");
            SQL.ParamByName("XLXSCLHQFD_BJCLID").Value = BJCLID;
            // An aggregate count without grouping returns one row even when the material has no
            // segments, so the check adds the stored count to the requested total; for example,
            // 240 stored plus 5 forward and 6 backward gives 251 and is refused.
            DataSet DSC = dberp.OpenDataSet(SQL);
            if (DSC.Tables[0].Rows.Count > 0)
            {
                if (dEnd + CMISproConvert.StrToFloat(DSC.Tables[0].Rows[0][0].ToString().Trim()) > 250)
                {
                    ShowMessage("分段数不允许超过250！");
                    return;
                }
            }
            else
            {
                if (dEnd > 250)
                {
                    ShowMessage("分段数不允许超过250！");
                    return;
                }
            }
                       
            #region 加载 工程材料最小、最大分段
            iFlag = 1;
            #region 工程材料最小分段
            SQL.Clear();
            SQL.Add(" select XLXSCLHQFD_HSJGZ,XLXSCLHQFD_HSJGS,XLXSCLHQFD_CLJGZ,XLXSCLHQFD_CLJGS,");
            SQL.Add("  XLXSCLHQFD_HSJGZ-XLXSCLHQFD_HSJGS as HSJGPX,XLXSCLHQFD_CLJGZ-XLXSCLHQFD_CLJGS as CLJGPX,");
            // Rows are ordered by lower bound, so row 0 is the lowest segment and the last row is
            // the highest; HSJGPX and CLJGPX are each row's width, upper bound minus lower bound.
            SQL.Add(" XLXSCLHQFD_CLHQDH from XLXSCLHQFD where XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID order by XLXSCLHQFD_HSJGS ");
            SQL.ParamByName("XLXSCLHQFD_BJCLID").Value = BJCLID;
            DataSet dsClHQ = dberp.OpenDataSet(SQL);
            //材料走势线性（最大最小处理）
            #region
            if (dsClHQ.Tables[0].Rows.Count > 0)
            {
                //开始金额最小分段价格
                dHSJSTART = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[0]["XLXSCLHQFD_HSJGS"].ToString().Trim());
                //开始金额最大分段价格
                dHSJEND = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[0]["XLXSCLHQFD_HSJGZ"].ToString().Trim());
                //开始材料最小分段价格
                dCLJSTART = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[0]["XLXSCLHQFD_CLJGS"].ToString().Trim());
                //开始材料最大分段价格
                dCLJEND = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[0]["XLXSCLHQFD_CLJGZ"].ToString().Trim());

                //结束金额最小分段价格
                dENDHSJSTART = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[dsClHQ.Tables[0].Rows.Count - 1]["XLXSCLHQFD_HSJGS"].ToString().Trim());
                //结束金额最大分段价格
                dENDHSJEND = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[dsClHQ.Tables[0].Rows.Count - 1]["XLXSCLHQFD_HSJGZ"].ToString().Trim());
                //结束材料最小分段价格
                dENDCLJSTART = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[dsClHQ.Tables[0].Rows.Count - 1]["XLXSCLHQFD_CLJGS"].ToString().Trim());
                //结束材料最大分段价格
                dENDCLJEND = CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[dsClHQ.Tables[0].Rows.Count - 1]["XLXSCLHQFD_CLJGZ"].ToString().Trim());

                //开始材料行情代号
                str36START = dsClHQ.Tables[0].Rows[0]["XLXSCLHQFD_CLHQDH"].ToString().Trim();
                //结束材料行情代号
                str36END = dsClHQ.Tables[0].Rows[dsClHQ.Tables[0].Rows.Count - 1]["XLXSCLHQFD_CLHQDH"].ToString().Trim();
                //统计已生成金额拓展线性
                for (int i = 0; i < dsClHQ.Tables[0].Rows.Count; i++)
                {
                    // Widths are summed here and divided by the row count below; for example,
                    // widths 10, 12 and 14 give an average of 12, which becomes the width of every
                    // new segment.
                    dHSJNEWPX += CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[i]["HSJGPX"].ToString().Trim());
                    dCLJNEWPX += CMISproConvert.StrToFloat(dsClHQ.Tables[0].Rows[i]["CLJGPX"].ToString().Trim());
                }
                //计算平均落差
                dHSJNEWPX = NumberUtils.RoundX(dHSJNEWPX / dsClHQ.Tables[0].Rows.Count, XLBJDUtils.BJCLPriceDecimal);
                dCLJNEWPX = NumberUtils.RoundX(dCLJNEWPX / dsClHQ.Tables[0].Rows.Count, XLBJDUtils.BJCLPriceDecimal);
            }
            // Padding to two characters keeps codes in a fixed shape; with no rows both codes are
            // empty and become "00", and the bounds and widths stay 0.
            str36START = str36START.PadLeft(2, '0');
            str36END = str36END.PadLeft(2, '0');
            #endregion
            #endregion
            #endregion


            #region 向前增扩，向后增扩
            iFlag = 2;
            string str36Arr = "";
            // Collects every code inserted by either loop; after sorting it is the list of new
            // codes used to build quote groups.
            List<string> tmpClhqdh = new List<string>();
            tmpClhqdh.Clear();
            #endregion
            try
            {
                // Everything from here to CommitTrans is one transaction; any exception, including
                // those thrown on purpose below, rolls back the new segments and groups together.
                dberp.BeginTrans();
                
                #region 向前增扩各分段
                if (dForwardVal > 0)
                {
                    for (int i = 0; i < dForwardVal; i++)
                    {
                        // Codes step downward from the lowest code. While the start code is not
                        // above the end code, "00" wraps to "ZZ"; after the wrap the start is
                        // above the end, so plain decrementing continues. For example, a start of
                        // 01 yields 00, then ZZ, then ZY.
                        if (int36Convert10(str36START) <= int36Convert10(str36END))
                        {
                            if (str36START.Equals("00"))
                            {
                                str36Arr = "ZZ";
                            }
                            else
                            {
                                str36Arr = int10Convert36(int36Convert10(str36START) - 1).PadLeft(2, '0');
                            }
                        }
                        else
                        {
                            str36Arr = int10Convert36(int36Convert10(str36START) - 1).PadLeft(2, '0');
                        }
                        // The new code becomes the start for the next iteration.
                        str36START = str36Arr;

                        #region 插入分区信息
                        SQL.Clear();
                        SQL.Add(" insert into XLXSCLHQFD( ");
                        SQL.Add("          XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH, ");
                        SQL.Add("          XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ, ");
                        SQL.Add("          XLXSCLHQFD_WHRID,XLXSCLHQFD_WHR,XLXSCLHQFD_WHSJ ");
                        SQL.Add("          ) ");
                        SQL.Add("          values( ");
                        SQL.Add("          :XLXSCLHQFD_BJCLID,:XLXSCLHQFD_CLHQDH, ");
                        SQL.Add("          :XLXSCLHQFD_HSJGS,:XLXSCLHQFD_HSJGZ,:XLXSCLHQFD_CLJGS,:XLXSCLHQFD_CLJGZ, ");
                        SQL.Add("          :XLXSCLHQFD_WHRID,:XLXSCLHQFD_WHR,:XLXSCLHQFD_WHSJ ");
                        SQL.Add("          ) ");
                        SQL.ParamByName("XLXSCLHQFD_BJCLID").Value = BJCLID;
                        SQL.ParamByName("XLXSCLHQFD_CLHQDH").Value = str36Arr;
                        //向前插入
                        SQL.ParamByName("XLXSCLHQFD_HSJGS").Value = NumberUtils.RoundX(dHSJSTART - XLBJDUtils.ModifiedNum - dHSJNEWPX, 5);
                        SQL.ParamByName("XLXSCLHQFD_HSJGZ").Value = NumberUtils.RoundX(dHSJSTART - XLBJDUtils.ModifiedNum, 5);
                        SQL.ParamByName("XLXSCLHQFD_CLJGS").Value = NumberUtils.RoundX(dCLJSTART - XLBJDUtils.ModifiedNum - dCLJNEWPX, 5);
                        SQL.ParamByName("XLXSCLHQFD_CLJGZ").Value = NumberUtils.RoundX(dCLJSTART - XLBJDUtils.ModifiedNum, 5);
                        SQL.ParamByName("XLXSCLHQFD_WHRID").Value = tSession.UserId;
                        SQL.ParamByName("XLXSCLHQFD_WHR").Value = tSession.UserName;
                        SQL.ParamByName("XLXSCLHQFD_WHSJ").Value = DateTime.Now;
                        //迭代赋值
                        dHSJSTART = dHSJSTART - XLBJDUtils.ModifiedNum - dHSJNEWPX;
                        dCLJSTART = dCLJSTART - XLBJDUtils.ModifiedNum - dCLJNEWPX;
                        dberp.ExecSQL(SQL);
                        #endregion
                        tmpClhqdh.Add(str36Arr);
                    }
                }


                #endregion
                iFlag = 3;
                #region 向后增扩开始
                if (dBackwardVal > 0)
                {
                    for (int i = 0; i < dBackwardVal; i++)
                    {
                        // Backward codes count upward from the highest code, for example 0F, then
                        // 0G, then 0H.
                        str36END = int10Convert36(int36Convert10(str36END) + 1).PadLeft(2, '0');
                        str36Arr = str36END;

                        #region 插入分区信息
                        SQL.Clear();
                        SQL.Add(" insert into XLXSCLHQFD( ");
                        SQL.Add("          XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH, ");
                        SQL.Add("          XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ, ");
                        SQL.Add("          XLXSCLHQFD_WHRID,XLXSCLHQFD_WHR,XLXSCLHQFD_WHSJ ");
                        SQL.Add("          ) ");
                        SQL.Add("          values( ");
                        SQL.Add("          :XLXSCLHQFD_BJCLID,:XLXSCLHQFD_CLHQDH, ");
                        SQL.Add("          :XLXSCLHQFD_HSJGS,:XLXSCLHQFD_HSJGZ,:XLXSCLHQFD_CLJGS,:XLXSCLHQFD_CLJGZ, ");
                        SQL.Add("          :XLXSCLHQFD_WHRID,:XLXSCLHQFD_WHR,:XLXSCLHQFD_WHSJ ");
                        SQL.Add("          ) ");
                        SQL.ParamByName("XLXSCLHQFD_BJCLID").Value = BJCLID;
                        SQL.ParamByName("XLXSCLHQFD_CLHQDH").Value = str36Arr;
                        // The new segment starts ModifiedNum above the highest segment's upper
                        // bound and is one average width wide; with end 200, gap m and width 10,
                        // it spans 200+m to 210+m.
                        SQL.ParamByName("XLXSCLHQFD_HSJGS").Value = NumberUtils.RoundX(dENDHSJEND + XLBJDUtils.ModifiedNum, 5);
                        SQL.ParamByName("XLXSCLHQFD_HSJGZ").Value = NumberUtils.RoundX(dENDHSJEND + XLBJDUtils.ModifiedNum + dHSJNEWPX, 5);
                        SQL.ParamByName("XLXSCLHQFD_CLJGS").Value = NumberUtils.RoundX(dENDCLJEND + XLBJDUtils.ModifiedNum, 5);
                        SQL.ParamByName("XLXSCLHQFD_CLJGZ").Value = NumberUtils.RoundX(dENDCLJEND + XLBJDUtils.ModifiedNum + dCLJNEWPX, 5);
                        SQL.ParamByName("XLXSCLHQFD_WHRID").Value = tSession.UserId;
                        SQL.ParamByName("XLXSCLHQFD_WHR").Value = tSession.UserName;
                        SQL.ParamByName("XLXSCLHQFD_WHSJ").Value = DateTime.Now;
                        //迭代赋值
                        dENDHSJEND = dENDHSJEND + XLBJDUtils.ModifiedNum + dHSJNEWPX;
                        dENDCLJEND = dENDCLJEND + XLBJDUtils.ModifiedNum + dCLJNEWPX;
                        dberp.ExecSQL(SQL);
                        #endregion
                        tmpClhqdh.Add(str36Arr);
                    }
                }

                //排序后处理分组材料行情
                tmpClhqdh.Sort();
                #endregion




                #region 组合后续的分段价格表和批量导入调用
                iFlag = 4;
                string tempGroupKEY = "";
                string JGBPZTMP = "";
                int Error = 0;
                double dMaxZH = 0;
                string sMaxZH = "";
                DataSet dsJGBPZ = new DataSet();
                SQL.Clear();
                // Finds configurations whose comma-separated material list contains this material
                // as a whole entry. The list is wrapped in commas and matched against %,ID,%, so
                // for ID B2 the list A1,B2 matches but A1,B22 does not.
                SQL.Add("  select XLXSJGBPZ_BJCLIDS,XLXSJGBPZ_JGBPZDH,XLXSJGBPZ_CPMLID from XLXSJGBPZ where isnull(XLXSJGBPZ_BJCLIDS,' ') <>' ' ");
                SQL.Add("   and ',' || rtrim(XLXSJGBPZ_BJCLIDS)||',' like :pBJCLID ");
                SQL.Add("   order by XLXSJGBPZ_JGBPZDH ");
                SQL.ParamByName("pBJCLID").Value = "%,"+BJCLID+",%";
                dsJGBPZ = dberp.OpenDataSet(SQL);
                if (dsJGBPZ.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsJGBPZ.Tables[0].Rows.Count; i++)
                    {
                        tempGroupKEY = dsJGBPZ.Tables[0].Rows[i]["XLXSJGBPZ_BJCLIDS"].ToString().Trim();
                        JGBPZTMP = dsJGBPZ.Tables[0].Rows[i]["XLXSJGBPZ_JGBPZDH"].ToString().Trim();
                        string strtmp = dsJGBPZ.Tables[0].Rows[i]["XLXSJGBPZ_CPMLID"].ToString().Trim();
                        Error = 0;
                        //只有当前配置单号已被使用时，才执行
                        SQL.Clear();
                        // Only configurations that have at least one group row with a non-blank
                        // JGBID are extended; all others are left unchanged.
                        SQL.Add(" select top 1 XLXSJGBPZJGB_CLHQZH from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = :pJGBPZDH and isnull(XLXSJGBPZJGB_JGBID,' ')<>' ' ");
                        SQL.ParamByName("pJGBPZDH").Value = JGBPZTMP;
                        DataSet dsUsed = dberp.OpenDataSet(SQL);
                        if (dsUsed.Tables[0].Rows.Count > 0)
                        {
                            #region 判断 如果该基价单单独存在，则直接插入
                            iFlag = 5;
                            // A list naming one material gets one new group per new code; a longer
                            // list needs combinations with the other materials' codes.
                            string[] arPID = tempGroupKEY.Trim().Split(new string[] { @"," }, StringSplitOptions.RemoveEmptyEntries);
                            if (arPID.Length <= 1)
                            {
                                iFlag = 6;
                                if (!tempGroupKEY.Trim().Equals(""))
                                {
                                    // Only the new codes are passed, so groups are added for the
                                    // new segments alone.
                                    AppendQuoteGroupsSingle(dberp, SQL, JGBPZTMP, BJCLID, tmpClhqdh);
                                }
                                iFlag = 7;
                            }
                            else
                            {
                                iFlag = 8;
                                #region 获取最大材料行情组号，分组依据自定义定长：（小于10的前置0）
                                SQL.Clear();
                                SQL.Add(" select XLXSJGBPZJGB_CLHQZH from XLXSJGBPZJGB ");
                                SQL.Add(" where 1 = 1 and  XLXSJGBPZJGB_JGBPZDH=:pJGBPZDH  ");
                                SQL.Add(" order by XLXSJGBPZJGB_CLHQZH desc ");
                                SQL.ParamByName("pJGBPZDH").Value = JGBPZTMP;
                                // Rows come back in descending group-number order. sMaxZH takes
                                // the first one, and new numbers continue from it; dMaxZH holds
                                // the number of existing groups for the size check.
                                DataSet dsMax = dberp.OpenDataSet(SQL);
                                if (dsMax.Tables[0].Rows.Count > 0)
                                {
                                    dMaxZH = dsMax.Tables[0].Rows.Count;
                                    sMaxZH = dsMax.Tables[0].Rows[0]["XLXSJGBPZJGB_CLHQZH"].ToString().Trim();
                                }
                                else
                                {
                                    // A multi-material configuration with no group rows stops the
                                    // whole run, and everything is rolled back.
                                    throw new Exception("获取最大材料行情组号异常！");
                                }
                                #endregion

                                iFlag = 9;
                                #region 组合正交表
                                string[] tmpArrGroup = tempGroupKEY.Split(new string[] { @"," }, StringSplitOptions.RemoveEmptyEntries);
                                List<string[]> lst = new List<string[]>();
                                List<string> lstpid = new List<string>();
                                lst.Clear();
                                lstpid.Clear();
                                // One array of codes per listed material, in list order, so
                                // position i in every combination belongs to material lstpid[i].
                                string[][] GroupArr = new string[tmpArrGroup.Length][];
                                for (int i1 = 0; i1 < tmpArrGroup.Length; i1++)
                                {
                                    lstpid.Add(tmpArrGroup[i1]);
                                    #region 从工程材料中获取材料行情号
                                    SQL.Clear();
                                    SQL.Add("  select XLXSCLHQFD_CLHQDH,XLXSCLHQFD_BJCLID from XLXSCLHQFD where 1 = 1  ");
                                    SQL.Add("   and XLXSCLHQFD_BJCLID =:pBJCLID ");
                                    SQL.Add("   order by XLXSCLHQFD_HSJGS  ");
                                    SQL.ParamByName("pBJCLID").Value = tmpArrGroup[i1];
                                    DataSet dsTMP = dberp.OpenDataSet(SQL);
                                    if (dsTMP.Tables[0].Rows.Count > 0)
                                    {
                                        // The material being extended contributes only its new
                                        // codes, so every combination contains at least one new
                                        // segment; other materials contribute all their stored
                                        // codes, ordered by lower bound.
                                        if (tmpArrGroup[i1].Trim().Equals(BJCLID))
                                        {
                                            iFlag = 10;
                                            GroupArr[i1] = new string[tmpClhqdh.Count];
                                            for (int i2 = 0; i2 < tmpClhqdh.Count; i2++)
                                            {
                                                GroupArr[i1][i2] = tmpClhqdh[i2].Trim();
                                            }
                                        }
                                        else
                                        {
                                            iFlag = 11;
                                            GroupArr[i1] = new string[dsTMP.Tables[0].Rows.Count];
                                            for (int i2 = 0; i2 < dsTMP.Tables[0].Rows.Count; i2++)
                                            {
                                                GroupArr[i1][i2] = dsTMP.Tables[0].Rows[i2]["XLXSCLHQFD_CLHQDH"].ToString().Trim();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A listed material with no segments leaves its slot
                                        // unfilled; the loop stops, and the exception below rolls
                                        // everything back.
                                        Error = 1;
                                        break;
                                    }
                                    #endregion
                                }
                                if (1 == Error)
                                {
                                    throw new Exception("对应的基价价格表不存在材料行情组号！");
                                }


                                iFlag = 12;
                                for (int i3 = 0; i3 < GroupArr.Length; i3++)
                                {
                                    lst.Add(GroupArr[i3]);
                                }
                                // 笛卡尔积算法递归实现
                                List<string> sqlListTmp = new List<string>();
                                // For example, new codes [0G, 0H] and another material's [01, 02]
                                // give 0G,01, 0G,02, 0H,01 and 0H,02; the combinations arrive
                                // through sqlListTmp.
                                Descartes(lst, 0, sqlListTmp, string.Empty);
                                #endregion



                                iFlag = 13;
                                // Group numbers have four base-36 digits, which allows 36^4 =
                                // 1679616 values, so existing plus new groups must stay below that
                                // count.
                                if (sqlListTmp.Count + dMaxZH >= 1679616)
                                {
                                    throw new Exception("待生成的材料行情分组个数过多，当下最多只能存储1679615个！操作中止！");
                                }
                                AppendQuoteGroupsMulti(dberp, SQL, JGBPZTMP, sMaxZH, lstpid, sqlListTmp);
                            }
                            #endregion
                        }
                    }
                }
                #endregion





                // Commits only after every configuration is processed; a failure in any of them
                // also undoes the new segments.
                dberp.CommitTrans();


                ShowMessage("材料行情扩容成功！");
            }
            catch (Exception ex)
            {
                // The rollback undoes every insert from this click; the message shows iFlag and
                // the exception text.
                dberp.RollbackTrans();
                ShowMessage("扩容失败，请联系系统管理员，错误信息：" + iFlag.ToString() + "|" + ex);
                CloseWindow();
            }

            //执行客户端代码
            DialogOperationScript AddScript = new DialogOperationScript(this);
            //刷新页面
            AddScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
            // This and the refresh click above run after both success and failure. The client
            // script clicks the opener's button, whose id comes from the btnRefresh1CID parameter,
            // and then closes this dialog.
            AddScript.CloseSelf();
            AddScript.Execute();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without writing anything.
            CloseWindow();
        }


        #region 材料行情分组笛卡尔积处理
        /// <summary>
        /// 材料行情分组笛卡尔积实现
        /// </summary>
        /// <param name="list">所有要用于循环的数据</param>
        /// <param name="count">集合count ，初始为 0</param>
        /// <param name="result">传出的集合</param>
        /// <param name="data">中间过程集合</param>
        private static string Descartes(List<string[]> list, int count, List<string> result, string data)
        {
            //集合中的部分数据
            string TempZH = data;
            // Each call takes one level's array. For every element it either recurses with the
            // element and a comma appended to data, or, at the last level, adds the finished
            // combination to result. An empty array at any level yields no combinations through
            // that path, and the returned string only joins prefixes.
            string[] arr = list[count];
            foreach (var part in arr)
            {
                if (count + 1 < list.Count)
                {
                    //结果合集
                    TempZH += Descartes(list, count + 1, result, data + part + ",");
                }
                else
                {
                    // At the last level, data already holds one element from each earlier level,
                    // so each entry has list.Count codes separated by commas.
                    result.Add(data + part);
                }
            }
            return TempZH;
        }
        #endregion


        #region 线缆材料行情分类编号10/36进制转换
        /// <summary>
        /// int型转36进制
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string int10Convert36(int i)
        {
            string _str = "";
            int q;
            // Repeated division by 36 produces digits least significant first, using ASCII offsets
            // 48 for '0'–'9' and 65 for 'A'–'Z', and the string is reversed at the end. For
            // example, 46 gives "A" then "1", reversed to "1A"; 1295 gives "ZZ"; 0 gives "0".
            while (i > 35)
            {
                q = i % 36;
                _str += q > 9 ? Convert.ToChar(q - 10 + 65) : Convert.ToChar(q + 48);
                i = i / 36;
            }
            _str += i > 9 ? Convert.ToChar(i - 10 + 65) : Convert.ToChar(i + 48);

            char[] array = _str.ToCharArray();
            Array.Reverse(array);

            return new string(array);
        }
        /// <summary>
        /// 36进制转10进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int int36Convert10(string str)
        {
            int tempn = 0, sum = 0, i = 0;
            char[] array = str.ToCharArray();
            int temp = 0;
            // Reads digits right to left and multiplies each by 36 raised to its position; '0'–'9'
            // map to 0–9 and 'A'–'Z' to 10–35. For example, "1A" is 1×36 + 10 = 46, and an empty
            // string returns 0.
            for (int ii = array.Length - 1; ii >= 0; ii--)
            {
                char s = array[ii];
                tempn = 1;
                // tempn is rebuilt as 36 to the power temp by repeated multiplication for each
                // digit.
                for (int j = 0; j < temp; j++) tempn = tempn * 36;
                temp++;
                if (s >= '0' && s <= '9') i = Convert.ToInt32(s) - 48; else i = Convert.ToInt32(s) - 65 + 10;
                sum = sum + i * tempn;
            }
            return sum;
        }
        #endregion


        #region 线缆基价价格表批量生成
        /// <summary>
        /// 线缆基价价格表单个线缆材料扩容
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sJGBPZDH"></param>
        /// <param name="sBJCLID"></param>
        /// <param name="lst"></param>
        /// <exception cref="Exception"></exception>
        public void AppendQuoteGroupsSingle(TDatabase dberp, SqlBuilder SQL, string sJGBPZDH, string sBJCLID, List<string> lst)
        {
            string buffer = "";
            SQL.Clear();
            //索引顺序不要随意更改
            SQL.Add(" select XLXSJGBPZCLHQFD_JGBPZDH,XLXSJGBPZCLHQFD_CLHQZH,XLXSJGBPZCLHQFD_BJCLID from XLXSJGBPZCLHQFD ");
            SQL.Add(" where 1 = 1 and  XLXSJGBPZCLHQFD_JGBPZDH=:pJGBPZDH and XLXSJGBPZCLHQFD_BJCLID = :pBJCLID ");
            SQL.Add(" order by XLXSJGBPZCLHQFD_CLHQZH desc ");
            SQL.ParamByName("pJGBPZDH").Value = sJGBPZDH;
            SQL.ParamByName("pBJCLID").Value = sBJCLID;
            // Numbering starts from the first row of the descending group-number order for this
            // configuration and material; if there is no such row, nothing is appended.
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                buffer = ds.Tables[0].Rows[0]["XLXSJGBPZCLHQFD_CLHQZH"].ToString().Trim();
                // Refuses when the new numbers would reach 36^4, the first value that no longer
                // fits in four base-36 digits.
                if (int36Convert10(buffer) + lst.Count >= 1679616)
                {
                    throw new Exception(String.Format("配置单号【{0}】扩容长度已达最大1679615，不允许扩容！", sJGBPZDH));
                }

                foreach (var item in lst)
                {
                    // Next group number, padded to four digits: "000Z" (35) becomes "0010" (36).
                    // Each new code gets its own number, which is written to both the material
                    // mapping table and the group table.
                    buffer = int10Convert36(int36Convert10(buffer) + 1).PadLeft(4, '0');

                    SQL.Clear();
                    SQL.Add(" insert into XLXSJGBPZCLHQFD(XLXSJGBPZCLHQFD_JGBPZDH,XLXSJGBPZCLHQFD_CLHQZH,XLXSJGBPZCLHQFD_BJCLID,XLXSJGBPZCLHQFD_CLHQDH) ");
                    SQL.Add(" values(:XLXSJGBPZCLHQFD_JGBPZDH,:XLXSJGBPZCLHQFD_CLHQZH,:XLXSJGBPZCLHQFD_BJCLID,:XLXSJGBPZCLHQFD_CLHQDH) ");
                    SQL.ParamByName("XLXSJGBPZCLHQFD_JGBPZDH").Value = sJGBPZDH;
                    SQL.ParamByName("XLXSJGBPZCLHQFD_CLHQZH").Value = buffer;
                    SQL.ParamByName("XLXSJGBPZCLHQFD_BJCLID").Value = sBJCLID;
                    SQL.ParamByName("XLXSJGBPZCLHQFD_CLHQDH").Value = item;
                    // Mapping row linking this group number to the material and its new segment
                    // code.
                    dberp.ExecSQL(SQL);

                    //插入分组表
                    SQL.Clear();
                    SQL.Add("insert into XLXSJGBPZJGB(XLXSJGBPZJGB_JGBPZDH,XLXSJGBPZJGB_CLHQZH,XLXSJGBPZJGB_WHRID,XLXSJGBPZJGB_WHR,XLXSJGBPZJGB_WHSJ) ");
                    SQL.Add("values(:XLXSJGBPZJGB_JGBPZDH,:XLXSJGBPZJGB_CLHQZH,:XLXSJGBPZJGB_WHRID,:XLXSJGBPZJGB_WHR,:XLXSJGBPZJGB_WHSJ) ");
                    SQL.ParamByName("XLXSJGBPZJGB_JGBPZDH").Value = sJGBPZDH;
                    SQL.ParamByName("XLXSJGBPZJGB_CLHQZH").Value = buffer;
                    SQL.ParamByName("XLXSJGBPZJGB_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSJGBPZJGB_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSJGBPZJGB_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                }

            }
        }



        /// <summary>
        /// 线缆基价价格表多个线缆材料扩容
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sJGBPZDH"></param>
        /// <param name="sCLHQZH"></param>
        /// <param name="lstBJCL"></param>
        /// <param name="lstArr"></param>
        public void AppendQuoteGroupsMulti(TDatabase dberp, SqlBuilder SQL, string sJGBPZDH, string sCLHQZH, List<string> lstBJCL, List<string> lstArr)
        {
            foreach (var item in lstArr)
            {
                //递增材料行情组号
                sCLHQZH = int10Convert36(int36Convert10(sCLHQZH) + 1).PadLeft(4, '0');

                //插入分区组合信息
                //主要思路为：如果工程材料分段当前拓展了，则相关联的基价表所对应的材料需要重排序加入价格表中。
                #region 插入分区组合信息

                string str = item.Trim();
                // Combination entries follow the order of lstBJCL, so strArr[i] is stored against
                // lstBJCL[i] in its mapping row.
                var strArr = str.Split(new string[] { @"," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < strArr.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add(" insert into XLXSJGBPZCLHQFD(XLXSJGBPZCLHQFD_JGBPZDH,XLXSJGBPZCLHQFD_CLHQZH,XLXSJGBPZCLHQFD_BJCLID,XLXSJGBPZCLHQFD_CLHQDH) ");
                    SQL.Add(" values(:XLXSJGBPZCLHQFD_JGBPZDH,:XLXSJGBPZCLHQFD_CLHQZH,:XLXSJGBPZCLHQFD_BJCLID,:XLXSJGBPZCLHQFD_CLHQDH) ");
                    SQL.ParamByName("XLXSJGBPZCLHQFD_JGBPZDH").Value = sJGBPZDH;
                    SQL.ParamByName("XLXSJGBPZCLHQFD_CLHQZH").Value = sCLHQZH;
                    SQL.ParamByName("XLXSJGBPZCLHQFD_BJCLID").Value = lstBJCL[i];
                    SQL.ParamByName("XLXSJGBPZCLHQFD_CLHQDH").Value = strArr[i].Trim();
                    dberp.ExecSQL(SQL);
                }
                #endregion

                //插入分组表
                SQL.Clear();
                // One group row per combination, written after all of its material mapping rows.
                SQL.Add("insert into XLXSJGBPZJGB(XLXSJGBPZJGB_JGBPZDH,XLXSJGBPZJGB_CLHQZH,XLXSJGBPZJGB_WHRID,XLXSJGBPZJGB_WHR,XLXSJGBPZJGB_WHSJ) ");
                SQL.Add("values(:XLXSJGBPZJGB_JGBPZDH,:XLXSJGBPZJGB_CLHQZH,:XLXSJGBPZJGB_WHRID,:XLXSJGBPZJGB_WHR,:XLXSJGBPZJGB_WHSJ) ");
                SQL.ParamByName("XLXSJGBPZJGB_JGBPZDH").Value = sJGBPZDH;
                SQL.ParamByName("XLXSJGBPZJGB_CLHQZH").Value = sCLHQZH;
                SQL.ParamByName("XLXSJGBPZJGB_WHRID").Value = tSession.UserId;
                SQL.ParamByName("XLXSJGBPZJGB_WHR").Value = tSession.UserName;
                SQL.ParamByName("XLXSJGBPZJGB_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }
        }
        #endregion
    }
}

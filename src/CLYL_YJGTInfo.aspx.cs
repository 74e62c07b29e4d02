/*
 * A dialog page that composes and sends one mail, built on SingleCardBase with every master
 * toolbar button turned off. When opened as a new record, it fills the recipient and copy lists
 * from one of two sources: the stored AFFAIR mail named by AFID, which it also quotes as HTML, or
 * the tmpSJR and tmpCSR page parameters. Recipients are kept as comma-separated staff codes in
 * hidden fields. Their names are mirrored into read-only textboxes, ending with a full-width "；".
 * On send, btnOK_Click checks every code with CheckYJLL and mails either a reply or a notice that
 * links back to a workflow page. It then closes the dialog.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public class CLYL_YJGTInfo : SingleCardBase
    {
        protected Table Table1;
        protected gtToolButton btnOK;
        protected gtToolButton btnQX;
        protected gtLabel lblSJR;
        protected gtTextBox txtSJR;
        protected gtButton btnSJ;
        protected gtLabel lblCSR;
        protected gtTextBox txtCSR;
        protected gtButton btnCS;
        protected gtLabel GtLabel2;
        protected gtHTMLEditor txtGTNR;
        protected HiddenField txtSJRGH;
        protected HiddenField txtSJRID;
        protected HiddenField txtSJRMC;
        protected HiddenField txtCSRGH;
        protected HiddenField txtCSRID;
        protected HiddenField txtCSRMC;
        protected HiddenField txtTitle;

        #region 变量定义
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load.
        /// </summary>
        private MaterialUsageEntity entity = new MaterialUsageEntity();
        /// <summary>
        /// Master 页
        /// </summary>
        public MasterSingleCard Master
        {
            // The cast throws InvalidCastException if the page's master is not a MasterSingleCard.
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //模块ID
            this.UMID = 100860014;
            this.UMName = "线缆销售报价材料用量";
            //内容页对Master的引用
            this.CurMaster = Master;
            this.CurEntity = entity;
            //是否允许附件
            Master.EnableAttachBtn = false;
            PageWidth = 500;
            PageHeight = 400;

            Master.EnableCopyBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnablePrintBtn = false;

            base.InitPage();
            this.txtGTNR.ToolbarStartExpanded = false;
            // This runs on every load, postbacks included, so the disabled textboxes are always
            // rebuilt from the hidden name fields. For example, txtSJRMC "A,B" shows as "A,B；",
            // and an empty name field leaves the box blank.
            txtSJR.Text = "";
            if (!txtSJRMC.Value.Trim().Equals(""))
            {
                txtSJR.Text = txtSJRMC.Value.Trim() + "；";
            }
            txtCSR.Text = "";
            if (!txtCSRMC.Value.Trim().Equals(""))
            {
                txtCSR.Text = txtCSRMC.Value.Trim() + "；";
            }
        }
        #endregion

        #region 父类方法
        protected override void LoadRecord()
        {
           base.LoadRecord();
        }

        /// <summary>
        /// Without tmpSJR, recipients come from the AFFAIR mail via GetYJXX. With tmpSJR, they come
        /// from tmpSJR and tmpCSR, and the copy list is filled only when tmpCSR is non-empty.
        /// btnOK_Click tests tmpSJR the same way to pick which mail to send, so the two checks must
        /// stay in step.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            if (string.IsNullOrEmpty(base.PageParam.GetRTrimString("tmpSJR")))
            {
                this.GetYJXX(this.PageParam.GetRTrimString("AFID"));
            }
            else
            {
                txtSJRGH.Value = base.PageParam.GetRTrimString("tmpSJR").Trim();
                txtSJRMC.Value = this.GetUserNames(this.txtSJRGH.Value);
                txtSJR.Text = txtSJRMC.Value + "；";
                txtCSRGH.Value = base.PageParam.GetRTrimString("tmpCSR").Trim();
                if (!string.IsNullOrEmpty(txtCSRGH.Value))
                {
                    txtCSRMC.Value = this.GetUserNames(this.txtCSRGH.Value);
                    this.txtCSR.Text = txtCSRMC.Value + "；";
                }
            }
        }

        protected override void SetControlState()
        {
            // Both list boxes are disabled after the base sets control state, so users can only
            // change recipients through the selection dialogs.
            base.SetControlState();

            this.txtSJR.Enabled = false;
            this.txtCSR.Enabled = false;
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// Builds an encoded view-mode link. The path comes from the two-argument overload, WFID
        /// and WFINST are added as parameters, and UMID and FUNCID are added only when
        /// DSActiveModule maps the module id to a nonzero AMID. int.Parse(FUMID.ToString()) gives
        /// back the same int.
        /// </summary>
        private string getURL(int FUMID, string FWFID, string FWFINST)
        {
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = this.getURL(FUMID, FWFID.Trim());
            PageParams.CallAction = TPageCallAction.View;

            PageParams.AddString("WFID", FWFID.Trim());
            PageParams.AddString("WFINST", FWFINST);

            if (DSActiveModule.GetAMIDByUMID((int.Parse(FUMID.ToString()))) != 0)
            {
                PageParams.UMID = int.Parse(FUMID.ToString());
                PageParams.AddString("FUNCID", FUMID.ToString());
            }

            return Utils.GetEncodedUrl(FUMID, PageParams);
        }

        private string getURL(int UMID, string WFID)
        {
            return DSActiveModule.getAMPageURL(UMID, WFID);
        }

        /// <summary>
        /// 组装邮件地址用","分割
        /// </summary>
        private string getMailUser(string GHList)
        {
            string sMailUser = string.Empty;
            string[] sUser = GHList.Split(',');
            foreach (string sUserGH in sUser)
            {
                if (tSession.GetUser(sUserGH) != null)
                    sMailUser += string.Format("{0}<{1}>,", tSession.GetUser(sUserGH).Name, sUserGH);
            }
            return sMailUser;
        }
        //获取姓名
        private string GetUserNames(string sUserGH)
        {
            string sRtn = "";
            string[] sUserArray = sUserGH.Split(new char[] { ',' });
            string sGH;
            string sName;
            foreach (string str in sUserArray)
            {
                sGH = str;
                sName = StaffDirectory.GetRYXXByGH(sGH).XM;
                if (!sRtn.Equals(""))
                {
                    sRtn += ",";
                }
                sRtn += sName;
            }
            return sRtn;
        }

        //如果返回的结果是True，则可以接收邮件，否则不能接收邮件
        private bool CheckYJLL(string sGH)
        {
            // The user right is fetched even when the module turns out to be inactive; both
            // conditions must hold for true.
            UserRight UR = OpRightUtils.GetUserRight(sGH, 100232002);
            return DSActiveModule.IsActiveModule(100232002) && UR.Open;
        }
        /// <summary>
        /// 获取邮件详情
        /// </summary>
        private void GetYJXX(string AFID)
        {
            //邮件
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(DBERP);
            tSql.Clear();
            tSql.Add(" select AFFROMUSRID,AFUSRNAME,AFFROMTIME,AFTOUSERS,AFCOPYFOR,AFTITLE,AFCONTENT ");
            tSql.Add(" from AFFAIR where AFID=:pAFID ");
            tSql.ParamByName("pAFID").Value = AFID;
            DataSet ds = DBERP.OpenDataSet(tSql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                string AFUSRID = "";
                // A sender containing "@" is used as stored. Otherwise GetMCID turns the code into
                // "Name<code>", or into "" when no flagged staff row exists. In that case txtSJRGH
                // ends up empty, and btnOK_Click refuses to send.
                if (ds.Tables[0].Rows[0]["AFFROMUSRID"].ToString().IndexOf("@") != -1)
                    AFUSRID = ds.Tables[0].Rows[0]["AFFROMUSRID"].ToString().Trim();
                else
                    AFUSRID = this.GetMCID(ds.Tables[0].Rows[0]["AFFROMUSRID"].ToString().Trim());

                string AFFROMTIME = ds.Tables[0].Rows[0]["AFFROMTIME"].ToString().Trim();
                string AFTOUSERS = ds.Tables[0].Rows[0]["AFTOUSERS"].ToString().Trim();
                string AFCOPYFOR = ds.Tables[0].Rows[0]["AFCOPYFOR"].ToString().Trim();
                string AFTITLE = ds.Tables[0].Rows[0]["AFTITLE"].ToString().Trim();
                string AFCONTENT = ds.Tables[0].Rows[0]["AFCONTENT"].ToString().Trim();

                // The title is kept in a hidden field so btnOK_Click can build the reply subject
                // after postback.
                txtTitle.Value = AFTITLE;

                // The reply body starts with the quoted original, so the content check in
                // btnOK_Click passes unless the user clears it.
                txtGTNR.Value = GetQuote("#FFFF99", AFUSRID, AFFROMTIME, AFTOUSERS, AFCOPYFOR, AFTITLE, AFCONTENT);

                txtSJRGH.Value = this.GetYJYHGH(AFUSRID);
                txtSJRMC.Value = this.GetUserNames(this.txtSJRGH.Value);
                txtSJR.Text = txtSJRMC.Value + "；";
                // Example: To "N0<000>,N2<002>" and Cc "003" with sender "000" give "000,002,003"
                // from GetYJYHGH, and GetCSR reduces that to "002,003". An empty Cc leaves a
                // trailing comma, which GetYJYHGH skips.
                txtCSRGH.Value = this.GetCSR(this.GetYJYHGH(AFTOUSERS + "," + AFCOPYFOR), this.txtSJRGH.Value);
                if (!string.IsNullOrEmpty(txtCSRGH.Value))
                {
                    txtCSRMC.Value = this.GetUserNames(this.txtCSRGH.Value);
                    this.txtCSR.Text = txtCSRMC.Value + "；";
                }
            }
        }

        /// <summary>
        /// 获取不在收件人中的抄送人员
        /// </summary>
        private string GetCSR(string sCSR, string sSJR)
        {
            string sRtn = "";
            string[] sUserArray = sCSR.Split(new char[] { ',' });
            string sGH;
            foreach (string str in sUserArray)
            {
                sGH = str;
                if (!("," + sSJR + ",").Contains("," + sGH + ","))
                {
                    if (!sRtn.Equals(""))
                        sRtn += ",";
                    sRtn += sGH;
                }
            }
            return sRtn;
        }

        /// <summary>
        /// Only staff rows whose RSRYJBXX_USER is 'Y' count; a null there is read as ' ' and so
        /// excluded. Returns "Name&lt;code&gt;", or "" when no row matches.
        /// </summary>
        private string GetMCID(string sID)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql = new SqlBuilder(DBERP);
            tSql.Add("select rtrim(RSRYJBXX_RYMC) as MAILNAME  from RSRYJBXX ");
            tSql.Add("where RSRYJBXX_GH=:pGH and isnull(RSRYJBXX_USER,' ')='Y'");
            tSql.ParamByName("pGH").Value = sID;
            DataSet ds = DBERP.OpenDataSet(tSql);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return string.Format("{0}<{1}>", ds.Tables[0].Rows[0]["MAILNAME"].ToString().Trim(), sID);
            }
            else
                return "";
        }

        /// <summary>
        /// Takes the text after the first "&lt;" and strips trailing "&gt;". Entries without "&lt;"
        /// are kept whole, and blank entries are skipped. For example, "N1&lt;001&gt;,002,," gives
        /// "001,002", and "A&lt;b&lt;c&gt;" gives "b".
        /// </summary>
        private string GetYJYHGH(string sYJRY)
        {
            string sRtn = "";
            string[] ss = sYJRY.Split(new char[] { ',' });
            string sName;
            string[] sTmp;
            string s;
            foreach (string str in ss)
            {
                s = str;
                if (!s.Trim().Equals(""))
                {
                    sName = "";
                    sTmp = s.Split(new char[] { '<' });
                    if (sTmp.Length <= 1)
                    {
                        sName = sTmp[0];
                    }
                    else
                    {
                        sName = sTmp[1].TrimEnd(new char[] { '>' });
                    }
                    if (!sRtn.Equals(""))
                        sRtn += ",";
                    sRtn += sName;
                }
            }
            return sRtn;
        }

        //获得邮件前面的样式
        private string GetQuote(string backColor,
            string mailUserName,
            string mailFromTime,
            string mailToUsers,
            string mailCopyFor,
            string mailTitle,
            string mailContent)
        {
            // backColor is placed in every header div's style attribute.
            string strStyle = "background-color:" + backColor + ";padding-left:5px;padding-right:5px;word-break:break-all;";
            StringBuilder strB = new StringBuilder();
            strB.AppendLine("<br><br><br><br><font face=宋体 size=2>");
            strB.AppendLine("<div style='border:#000000 1px solid;width:95%'>");
            strB.AppendLine("<div align=center style='" + strStyle + ";border-bottom:#000000 1px solid;padding:5px'><strong>回复邮件</strong></div>");
            // Header values are HTML-encoded, but mailContent is appended unencoded, so its markup
            // renders as HTML below the header box.
            strB.AppendLine("<div style='" + strStyle + ";padding-top:5px'><strong>发件人：</strong>" + HttpUtility.HtmlEncode(mailUserName) + "</div>");
            strB.AppendLine("<div style='" + strStyle + "'>&nbsp;&nbsp;<strong>时间：</strong>" + HttpUtility.HtmlEncode(mailFromTime) + "</div>");
            strB.AppendLine("<div style='" + strStyle + "'><strong>收件人：</strong>" + HttpUtility.HtmlEncode(mailToUsers) + "</div>");
            strB.AppendLine("<div style='" + strStyle + "'>&nbsp;&nbsp;<strong>抄送：</strong>" + HttpUtility.HtmlEncode(mailCopyFor) + "</div>");
            strB.AppendLine("<div style='" + strStyle + ";border-bottom:#000000 1px solid;padding-bottom:5px'>&nbsp;&nbsp;<strong>主题：</strong>" + HttpUtility.HtmlEncode(mailTitle) + "</div>");
            strB.AppendLine("</div></font>");
            strB.AppendLine("<div style='padding:0px'><br>" + mailContent + "</div>");
            return strB.ToString();
        }
        #endregion

        #region 事件
        /// <summary>
        /// The checks run in order: recipients present, content present, then every recipient and
        /// copy code through CheckYJLL. The first failure shows a message and returns before any
        /// mail is sent.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtSJRGH.Value))
            {
                this.ShowMessage("收件人不允许为空！");
                return;
            }
            if (string.IsNullOrEmpty(txtGTNR.Value.Trim()))
            {
                this.ShowMessage("沟通内容不允许为空！");
                return;
            }
            // Codes are split without trimming each piece, so a space in the hidden value reaches
            // CheckYJLL as part of the code.
            string[] ss = txtSJRGH.Value.Trim().Split(new char[] { ',' });
            string sGH;
            foreach (string str in ss)
            {
                sGH = str;
                //检查是否具有邮件权限

                if (!this.CheckYJLL(sGH))
                {
                    this.ShowMessage(sGH + "|" + (tSession.GetUser(sGH) != null ? tSession.GetUser(sGH).Name : "") + "无[100232002|邮件]模块权限，无法接收您发送的邮件！");
                    return;
                }
            }
            if (!this.txtCSRGH.Value.Trim().Equals(""))
            {
                string[] ss1 = txtCSRGH.Value.Trim().Split(new char[] { ',' });
                foreach (string str in ss1)
                {
                    sGH = str;
                    //检查是否具有邮件权限

                    if (!this.CheckYJLL(sGH))
                    {
                        this.ShowMessage(sGH + "|" + (tSession.GetUser(sGH) != null ? tSession.GetUser(sGH).Name : "") + "无[100232002|邮件]模块权限，无法接收您发送的邮件！");
                        return;
                    }
                }
            }
            // No tmpSJR means reply mode, matching the branch in OnNewRecorder.
            if (string.IsNullOrEmpty(base.PageParam.GetRTrimString("tmpSJR")))
            {
                //发送邮件
                string sSub = "";
                // The prefix is added only when absent anywhere in the title, so "答复：X" stays as
                // it is and "X" becomes "答复：X".
                if (this.txtTitle.Value.Trim().IndexOf("答复：") > -1)
                    sSub = this.txtTitle.Value.Trim();
                else
                    sSub = "答复：" + this.txtTitle.Value.Trim();
                string sBJNR = this.txtGTNR.Value;
                string sSJR = this.getMailUser(this.txtSJRGH.Value.Trim());
                string sCSR = this.getMailUser(this.txtCSRGH.Value.Trim());
                CMISproSystemOperation.SendMail2(tSession, tSession.UserId, sSJR, sSub, sBJNR, sCSR, "", 0, "", "", true);
                this.ShowMessage(sSub + "邮件发送成功！");
                // Reply mode closes both the owner window and this dialog; the notice branch below
                // closes only this dialog.
                DialogOperationScript ds = new DialogOperationScript(this.Page);
                ds.CloseOwner();
                ds.CloseSelf();
                ds.Execute();
            }
            else
            {
                // Convert.ToInt32(MDID) throws FormatException when tmpMDID is empty or not
                // numeric. The subject embeds tmpBJDID as given.
                string MDID = base.PageParam.GetRTrimString("tmpMDID").Trim();
                string WFINST = base.PageParam.GetRTrimString("tmpWFINST").Trim();
                string WFID = base.PageParam.GetRTrimString("tmpWFID").Trim();
                string BJDID = base.PageParam.GetRTrimString("tmpBJDID").Trim();
                string sSub = "线缆销售报价【" + BJDID + "】材料用量沟通";
                string sBJNR = this.txtGTNR.Value;
                // The appended link calls top.GT_showModalDialog in the browser with the URL built
                // by the three-argument getURL.
                sBJNR += "<br/><br/>详见<a href=\"javascript:top.GT_showModalDialog('','" + this.getURL(Convert.ToInt32(MDID), WFID, WFINST) + "', 0, 0, null, window.parent);\">相关业务功能</a>";
                string sSJR = this.getMailUser(this.txtSJRGH.Value.Trim());
                string sCSR = this.getMailUser(this.txtCSRGH.Value.Trim());
                CMISproSystemOperation.SendMail2(tSession, tSession.UserId, sSJR, sSub, sBJNR, sCSR, "", 0, "", "", true);
                this.ShowMessage(sSub + "邮件发送成功！");
                DialogOperationScript ds = new DialogOperationScript(this.Page);
                ds.CloseSelf();
                ds.Execute();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without sending anything.
            DialogOperationScript ds = new DialogOperationScript(this.Page);
            ds.CloseSelf();
            ds.Execute();
        }

        protected void btnSJ_Click(object sender, EventArgs e)
        {
            // The picker writes id, code and name into the hidden recipient fields and the display
            // into txtSJR, targeting them by client id. The current codes are passed in too.
            // Page_Load later rebuilds txtSJR from txtSJRMC.
            StaffDirectory.OpenSelectRYBMDialog(false, true, false, false, txtSJRID.ClientID, txtSJRGH.ClientID, txtSJRMC.ClientID, "", "", "", "", this.txtSJR.ClientID, "", this.txtSJRID.ClientID, this.txtSJRGH.Value, "", "", false, true, "", "", this.btnSJ);
        }

        protected void btnCS_Click(object sender, EventArgs e)
        {
            // This works like btnSJ_Click but targets the copy fields and txtCSR.
            StaffDirectory.OpenSelectRYBMDialog(false, true, false, false, txtCSRID.ClientID, txtCSRGH.ClientID, txtCSRMC.ClientID, "", "", "", "", this.txtCSR.ClientID, "", this.txtCSRID.ClientID, this.txtCSRGH.Value, "", "", false, true, "", "", this.btnCS);
        }
        #endregion
    }
}

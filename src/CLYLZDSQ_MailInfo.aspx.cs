/*
 * Shows one AFFAIR mail record, looked up by AFID, as a quoted header block in an HTML editor, and
 * lets the user open a follow-up mail dialog. Page_Load sets the module identity and page size,
 * runs InitPage, and turns off every standard card action. LoadRecord adds AFID to the entity
 * before the base load, then GetYJXX reads AFFAIR, builds the quote with GetQuote and uses GetMCID
 * to turn a sender ID into "name<ID>". btnYJGT_Click checks the mail module right before opening
 * CLYL_YJGTInfo.aspx with the same AFID.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class CLYLZDSQ_MAILInfo : SingleCardBase
    {
        protected Table Table1;
        protected gtToolButton btnYJGT;
        protected gtHTMLEditor txtGTGC;
        protected HiddenField txtAFID;

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// The same instance becomes CurEntity in Page_Load and gets the AFID parameter in
        /// LoadRecord.
        /// </summary>
        private CLYLZDSQ_MAIL entity = new CLYLZDSQ_MAIL();

        protected void Page_Load(object sender, EventArgs e)
        {
            // These values and the page size are set before InitPage is called, so InitPage runs
            // with them in place.
            UMID = 100860064;
            UMName = "材料用量制定申请";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            InitPage();

            // With every standard action off, the mail button is the only thing the user can do
            // here.
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnablePrintBtn = false;
            Master.StandardHelpButton.Nodes[0].Enabled = false;

            txtGTGC.ToolbarStartExpanded = false;
        }

        protected override void LoadRecord()
        {
            // On the first request AFID comes from the page parameters. On a postback it comes
            // from the hidden field, which keeps its value between postbacks.
            if (IsPostBack == false)
                entity.Param.Add("AFID", PageParam.GetRTrimString("AFID").Trim());
            else
                entity.Param.Add("AFID", txtAFID.Value.Trim());

            //在CurEntity.OpenRecord之前设置
            base.LoadRecord();

            //此后为数据填充代码
            GetYJXX(txtAFID.Value.Trim());
        }

        private void GetYJXX(string AFID)
        {
            TDatabase V_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder V_SQL = new SqlBuilder(V_DB);
            V_SQL.Clear();
            V_SQL.Add(" select AFFROMUSRID,AFUSRNAME,AFFROMTIME,AFTOUSERS,AFCOPYFOR,AFTITLE,AFCONTENT ");
            V_SQL.Add(" from AFFAIR where AFID=:pAFID ");
            V_SQL.ParamByName("pAFID").Value = AFID;
            System.Data.DataSet V_DataSet;
            V_DataSet = V_DB.OpenDataSet(V_SQL);

            // If no AFFAIR row matches, the editor keeps its current value.
            if (V_DataSet.Tables[0].Rows.Count > 0)
            {
                //发件人
                string vValue1 = "";
                // A sender value that contains "@" is shown as it is. Any other value is looked up
                // as an employee number, and GetMCID returns an empty string when no user matches,
                // so the sender line is then blank.
                if (V_DataSet.Tables[0].Rows[0]["AFFROMUSRID"].ToString().IndexOf("@") != -1)
                    vValue1 = V_DataSet.Tables[0].Rows[0]["AFFROMUSRID"].ToString().Trim();
                else
                    vValue1 = GetMCID(V_DataSet.Tables[0].Rows[0]["AFFROMUSRID"].ToString().Trim());

                //发件时间
                string vValue2 = V_DataSet.Tables[0].Rows[0]["AFFROMTIME"].ToString().Trim();

                //需通知人
                string vValue3 = V_DataSet.Tables[0].Rows[0]["AFTOUSERS"].ToString().Trim();

                //需抄送人
                string vValue4 = V_DataSet.Tables[0].Rows[0]["AFCOPYFOR"].ToString().Trim();

                //通知标题
                string vValue5 = V_DataSet.Tables[0].Rows[0]["AFTITLE"].ToString().Trim();

                //通知内容
                string vValue6 = V_DataSet.Tables[0].Rows[0]["AFCONTENT"].ToString().Trim();

                // The quote block always uses a fixed pale yellow background.
                txtGTGC.Value = GetQuote("#FFFF99", vValue1, vValue2, vValue3, vValue4, vValue5, vValue6);
            }
        }

        /// <summary>
        /// 回复内容引用显示
        /// </summary>
        /// <param name="backColor">背景颜色</param>
        /// <param name="mailUserName">发件人</param>
        /// <param name="mailFromTime">邮件时间</param>
        /// <param name="mailToUsers">邮件接收人</param>
        /// <param name="mailCopyFor">邮件抄送人</param>
        /// <param name="mailTitle">邮件标题</param>
        /// <param name="mailContent">邮件内容</param>
        /// <returns></returns>
        private string GetQuote(string backColor, string mailUserName, string mailFromTime, string mailToUsers, string mailCopyFor, string mailTitle, string mailContent)
        {
            string stylePart = "background-color:" + backColor + ";padding-left:5px;padding-right:5px;word-break:break-all;";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<font face=宋体 size=2>");
            sb.AppendLine("<div style='border:#000000 1px solid;width:95%'>");
            // The header values are HTML-encoded, so markup inside names, times or titles is shown
            // as plain text.
            sb.AppendLine("<div style='" + stylePart + ";padding-top:5px'><strong>发件人：</strong>" + HttpUtility.HtmlEncode(mailUserName) + "</div>");
            sb.AppendLine("<div style='" + stylePart + "'>&nbsp;&nbsp;<strong>时间：</strong>" + HttpUtility.HtmlEncode(mailFromTime) + "</div>");
            sb.AppendLine("<div style='" + stylePart + "'><strong>收件人：</strong>" + HttpUtility.HtmlEncode(mailToUsers) + "</div>");
            sb.AppendLine("<div style='" + stylePart + "'>&nbsp;&nbsp;<strong>抄送：</strong>" + HttpUtility.HtmlEncode(mailCopyFor) + "</div>");
            // Only the subject row has a bottom border, which closes the boxed header above the
            // message body.
            sb.AppendLine("<div style='" + stylePart + ";border-bottom:#000000 1px solid;padding-bottom:5px'>&nbsp;&nbsp;<strong>主题：</strong>" + HttpUtility.HtmlEncode(mailTitle) + "</div>");
            sb.AppendLine("</div></font>");
            sb.AppendLine("<div style='padding:0px'><br>" + mailContent + "</div>");

            return sb.ToString();
        }

        /// <summary>
        /// Finds the RSRYJBXX row whose RSRYJBXX_GH equals sID and whose RSRYJBXX_USER is 'Y'. A
        /// null flag becomes a blank through isnull, so that row does not match.
        /// </summary>
        private string GetMCID(string sID)
        {
            TDatabase V_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder V_SQL = new SqlBuilder(V_DB);

            V_SQL.Add("select rtrim(RSRYJBXX_RYMC) as MAILNAME  from RSRYJBXX ");
            V_SQL.Add("where RSRYJBXX_GH=:pGH and isnull(RSRYJBXX_USER,' ')='Y'");
            V_SQL.ParamByName("pGH").Value = sID;
            System.Data.DataSet V_DataSet;
            V_DataSet = V_DB.OpenDataSet(V_SQL);

            if (V_DataSet.Tables[0].Rows.Count > 0)
            {
                // For example, MAILNAME "NAME" and sID "1001" give "NAME<1001>".
                return string.Format("{0}<{1}>", V_DataSet.Tables[0].Rows[0]["MAILNAME"].ToString().Trim(), sID);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 验证邮件通知权限
        /// </summary>
        /// <returns></returns>
        private bool CheckYJXJ(string sGH)
        {
            // The user's rights are read for module 100232002. Sending is allowed only when that
            // module is active and the user has its Insert right.
            UserRight vRight = OpRightUtils.GetUserRight(sGH, 100232002);
            return DSActiveModule.IsActiveModule(100232002) && vRight.Insert;
        }

        protected void btnYJGT_Click(object sender, EventArgs e)
        {
            // The check runs before any dialog parameters are built, so a user without the right
            // only sees the message.
            if (!CheckYJXJ(tSession.UserId))
            {
                ShowMessage("无[100232002|邮件]模块权限，无法发送邮件通知！");
                return;
            }

            TPageParams vParams = new TPageParams();
            vParams.UrlPath = "CLYL_YJGTInfo.aspx";
            vParams.CallAction = TPageCallAction.Add;
            // The dialog gets the MailInfo flag "Y" and the current AFID.
            vParams.AddString("MailInfo", "Y");
            vParams.AddString("AFID", txtAFID.Value.Trim());

            OpenDialog(vParams);
        }

    }
}

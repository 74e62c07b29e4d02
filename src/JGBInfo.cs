/*
 * A plain data holder for four string values, each exposed as a get/set property over a private
 * field. Unlike XLGGInfo it does not derive from ModelBase. Every field starts as an empty string,
 * so a new instance reads "" rather than null. Setters store whatever they are given, including
 * null, without any check or conversion.
 */
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Config;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Errors;
using BraraRia.N_MISPRO.IRead;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.XCBH;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Base;
using BraraRia.N_PUBLIC.Xml;
using BraraRia.N_WORKFLOW.Model;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 价格表
    /// </summary>
    public class JGBInfo
    {
        #region 模型属性字段

        private string _JGBID = "";
        private string _JGBMC = "";
        private string _YXQS = "";
        private string _YXQZ = "";
        #endregion

        #region 模型属性

        public string JGBID
        {
            get { return _JGBID; }
            set { _JGBID = value; }
        }
        public string JGBMC
        {
            get { return _JGBMC; }
            set { _JGBMC = value; }
        }
        public string YXQS
        {
            get { return _YXQS; }
            set { _YXQS = value; }
        }
        public string YXQZ
        {
            get { return _YXQZ; }
            set { _YXQZ = value; }
        }

        #endregion
    }

}

/*
 * A data model deriving from ModelBase that carries thirteen values, each a get/set property over
 * a private field. Every value is held as a string whatever it represents, so any numeric use
 * needs a conversion by the caller. The properties only pass values through, with no validation,
 * trimming or conversion. JGBInfo has a property with the same name and type as JGBID here.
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
    /// 线缆规格
    /// </summary>
    public class XLGGInfo: ModelBase
    {
        #region 模型属性字段
        /// <summary>
        /// Every field starts as an empty string, so a new instance reads "" rather than null until
        /// a setter stores something else. Setters accept null and store it unchanged, so code that
        /// reads these properties after an assignment from outside cannot assume a non-null value.
        /// </summary>
        private string _JGBID = "";
        private string _XLXHID = "";
        private string _DYDJID = "";
        private string _XLGGID = "";
        private string _CPJJ = "";
        private string _XLBZID = "";
        private string _XLBZMC = "";
        private string _XSTLJ = "";
        private string _TBJCLID = "";
        private string _LBJCLID = "";
        private string _TJ = "";
        private string _LJ = "";
        private string _WGCP = "";

        #endregion
        #region 模型属性
        public string JGBID
        {
            get { return _JGBID; }
            set { _JGBID = value; }
        }
        public string XLXHID
        {
            get { return _XLXHID; }
            set { _XLXHID = value; }
        }
        public string DYDJID
        {
            get { return _DYDJID; }
            set { _DYDJID = value; }
        }
        public string XLGGID
        {
            get { return _XLGGID; }
            set { _XLGGID = value; }
        }
        public string CPJJ
        {
            get { return _CPJJ; }
            set { _CPJJ = value; }
        }
        public string XLBZID
        {
            get { return _XLBZID; }
            set { _XLBZID = value; }
        }
        public string XLBZMC
        {
            get { return _XLBZMC; }
            set { _XLBZMC = value; }
        }
        public string XSTLJ
        {
            get { return _XSTLJ; }
            set { _XSTLJ = value; }
        }
        public string TBJCLID
        {
            get { return _TBJCLID; }
            set { _TBJCLID = value; }
        }
        public string LBJCLID
        {
            get { return _LBJCLID; }
            set { _LBJCLID = value; }
        }
        public string TJ
        {
            get { return _TJ; }
            set { _TJ = value; }
        }
        public string LJ
        {
            get { return _LJ; }
            set { _LJ = value; }
        }
        public string WGCP
        {
            get { return _WGCP; }
            set { _WGCP = value; }
        }

       #endregion
    }

}

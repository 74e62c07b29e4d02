/*
 * Declares six named-query fields, each as a name with a display title. Only JGBID passes a third
 * argument, false, which the other five calls leave out.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class WeightSurchargeQueryModel : TBaseNamedQuery
    {
        public WeightSurchargeQueryModel()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("XLBZID", "线缆标准");    
        }
    }
}

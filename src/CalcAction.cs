/*
 * Declares the actions a quote calculation can be run for; Insert is listed first, so it is value
 * 0 and the enum's default.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Public;
using Newtonsoft.Json;
using BraraRia.N_MODEL.WorkFlow;
using System.Web;
using BraraRia.N_MODEL.Engin;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
    public enum CalcAction
    {
        Insert,
        ReCalc,      //重算
        HSBZChange,   //换算标准变化
        Copy         //复制
    }


}

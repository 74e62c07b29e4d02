using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
namespace BraraRia.CableSalesQuote
{
   /// <summary>
  ///XLXSBJDMX的实体类
   ///</summary>
[TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860042, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
public class SalesQuoteDetailEntity:EntityManager
{}
}

/*
 * Registers two named query fields, YCLLX and YCLGZ, each passing false as AddFieldDefs' third
 * argument.
 */
using System.Web;


namespace BraraRia.CableSalesQuote
{
    public class ExternalWireImportModel : N_MODEL.Page.TBaseNamedQuery
    {
        public ExternalWireImportModel()
        {
            AddFieldDefs("YCLLX", "预处理类型", false);
            AddFieldDefs("YCLGZ", "预处理规则", false);
        }
    }
}

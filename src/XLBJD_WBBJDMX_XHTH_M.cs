using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_XHTH_M : TBaseNamedQuery
    {
        public XLBJD_WBBJDMX_XHTH_M()
        {
            // Query fields for the external model and the system model it is replaced by.
            AddFieldDefs("WBXLXHID", "外部型号");
            AddFieldDefs("XTXLXHID", "系统型号");
        }
    }
}

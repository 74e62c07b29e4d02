namespace BraraRia.CableSalesQuote
{
public partial class XLBJDDBList
{
protected global::System.Web.UI.WebControls.Table tblToolButton;
protected global::System.Web.UI.WebControls.TableRow TableRow1;
protected global::BraraRia.N_CONTROL.gtToolButton btnSubQuoteList;
protected global::BraraRia.N_CONTROL.gtToolButton btnTraceLink;
protected global::BraraRia.N_CONTROL.gtToolButton btnMainQuoteSelect;
protected global::BraraRia.N_CONTROL.gtToolButton btnDBBJD;
protected global::BraraRia.N_CONTROL.gtButton btnOPEN;
protected global::BraraRia.N_CONTROL.gtGridView grdGrid;
protected global::System.Web.UI.WebControls.HiddenField XJYFlag;
protected global::System.Web.UI.WebControls.HiddenField SJYFlag;
protected global::System.Web.UI.WebControls.HiddenField HJYFlag;
protected global::System.Web.UI.WebControls.HiddenField compareQuoteIdsField;
protected global::System.Web.UI.WebControls.HiddenField mainQuoteIdField;
protected global::System.Web.UI.WebControls.HiddenField txtBJFLID;
protected global::System.Web.UI.WebControls.HiddenField customerCodeField;
protected global::System.Web.UI.WebControls.HiddenField txtXM;
protected global::System.Web.UI.WebControls.HiddenField txtOPEN;
}
}

/*
 * Declares, for the XLBJDInfo page class, one protected field for each server control the page
 * works with, plus one private state field and a typed Master accessor. In the ASP.NET Web Forms
 * code-behind model, the class generated from the page markup derives from this class. That
 * generated class assigns each field whose name matches a control ID, which is why the fields are
 * protected rather than private. A field with no matching control in the markup stays null. Master
 * replaces the inherited property with one that returns the master page already cast to
 * MasterBDOBill.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.BFC;
using BraraRia.N_MODEL.C;
using BraraRia.N_MODEL.Page;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.ERP;
using BraraRia.N_MISPRO;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// CustomButton is a plain WebControls Table rather than one of the gt-prefixed types, so
        /// server code reaches its rows and cells through its Rows collection.
        /// </summary>
        protected Table CustomButton;
        /// <summary>
        /// The gtToolButton fields run down to btnZCJH, with one gtButton, btnRefresh1, placed
        /// among them. The order of field declarations has no effect on render order, which follows
        /// the markup.
        /// </summary>
        protected gtToolButton btnWJGL;
        protected gtToolButton btnBJSM;
        protected gtToolButton btnDZ;
        protected gtToolButton btnMXOper;
        protected gtToolButton btnAIZXQK;
        protected gtToolButton btnPLTJNEW;
        protected gtToolButton btnDRCS;
        protected gtToolButton btnBJCPJX;
        protected gtToolButton btnTBSJKSLR;
        protected gtToolButton btnBJLR;
        protected gtToolButton btnAGXJLUHZ;
        protected gtToolButton btnCLCB;
        protected gtToolButton btnLJ;
        protected gtToolButton btnFZGX;
        protected gtToolButton btnBJ;
        protected gtToolButton btnBDBJ;
        protected gtButton btnRefresh1;
        protected gtToolButton btnCLCYZD;
        protected gtToolButton btnYLZDFP;
        protected gtToolButton btnZDFX;
        protected gtToolButton btnBJFK;
        protected gtToolButton btnSend;
        protected gtToolButton btnQXSend;
        protected gtToolButton btnKHWL;
        protected gtToolButton btnCXJS;
        protected gtToolButton btnJSCQFJ;
        protected gtToolButton btnZCJH;
        /// <summary>
        /// From here to btnZDBZ the buttons are gtButton rather than gtToolButton. A field's
        /// declared type must be compatible with the type of the control that has the same ID in
        /// the markup, or ASP.NET reports a parser error when it builds the page.
        /// </summary>
        protected gtButton txtKHChange;
        protected gtButton btnReLoad;
        protected gtButton btnRefreshOper;
        protected gtButton btnRefreshGLBJD;
        protected gtButton btnRefreshCLHQTZ;
        protected gtButton btnRefreshWBBJD;
        protected gtButton btnRefreshBJDYZ;
        protected gtButton btnRefreshYFYZ1;
        protected gtButton btnRefreshYFYZ2;
        protected gtButton btnRefreshYFYZ3;
        protected gtButton btnRefreshBJSL;
        protected gtButton btnRefreshJGBBJTZ;
        protected gtButton btnRefreshJGBBJSC;
        protected gtButton btnRefreshBJSF;
        protected gtButton btnRefreshBJXF;
        protected gtButton btnRefreshBJJCL;
        protected gtButton btnRefreshLJJCL;
        protected gtButton btnRefreshBJXJ;
        protected gtButton btnRefreshBJPLTJ;
        protected gtButton btnRefreshPLTZBZ;
        protected gtButton btnRefreshKHWL;
        protected gtButton btnCODECLASS;
        protected gtButton btnRefreshYZZCheck;
        protected gtButton btnRefTLJ;
        protected gtButton btnPFZP;
        protected gtButton btnPFJE;
        protected gtButton btnShowFJXX;
        protected gtButton btnRefreshFKQXTJB;
        protected gtButton btnZDBZ;
        /// <summary>
        /// These three are standard TextBox controls, not HiddenField. They render as ordinary text
        /// inputs unless markup or styling hides them, and their Text is restored from the posted
        /// form on each postback.
        /// </summary>
        protected TextBox hidCustomerList;
        protected TextBox hidProjectList;
        protected TextBox hidAddressList;
        protected gtLabel GtLabel1;
        protected gtTextBox txtBJDID;
        protected gtButton lblBJDID;
        protected gtLabel lblBJRQ;
        protected gtDateTimeTextBox datQuotationDate;
        /// <summary>
        /// A LinkButton renders an anchor that posts the form back through client script, so a
        /// click does nothing when script is disabled. Some label positions in this block use
        /// LinkButton and others use gtLabel.
        /// </summary>
        protected LinkButton lblJGBID;
        protected gtLabel lblJGBIDMH;
        protected gtComboBox cbxJGBID;
        protected LinkButton lblTJ;
        protected gtLabel lblTJMH;
        protected gtNumTextBox txtTJ;
        protected LinkButton lblLJ;
        protected gtLabel lblLJMH;
        protected gtNumTextBox txtLJ;
        protected gtNumTextBox txtJY;
        /// <summary>
        /// HtmlAnchor renders a raw a element whose HRef and attributes can be set from server
        /// code. It raises ServerClick only when a handler is attached.
        /// </summary>
        protected HtmlAnchor aRefTLJ;
        /// <summary>
        /// An HtmlTableRow lets server code hide a whole row. With Visible set to false, the row
        /// and all its cells are left out of the HTML, so controls inside it are not rendered and
        /// post nothing back.
        /// </summary>
        protected HtmlTableRow trHQJCJY;
        protected gtLabel lblHQJCJY;
        protected gtLabel lblBJFL;
        protected gtComboBox CategoryCombo;
        protected gtLabel lblXSQYID;
        protected gtComboBox cbxXSQYID;
        protected LinkButton lblZJE;
        protected gtLabel lbllblZJEMH;
        protected gtNumTextBox txtZJE;
        protected HtmlTableCell Td1;
        protected gtLabel lblZZL;
        protected LinkButton linkZZL;
        protected gtLabel LinkZZLMH;
        protected gtNumTextBox txtZZL;
        protected gtButton lblZLGZCLS;
        protected gtLabel lblKB1;
        protected gtLabel lblSYDWID;
        protected LinkButton linkSYDWID;
        protected gtLabel linkSYDWIDMH;
        protected gtComboBox cbxSYDWID;
        protected gtComboBox cbxKHID;
        protected gtLabel lblXSJL;
        protected gtComboBox cbxXSJLMC;
        protected gtLabel lblKH;
        protected LinkButton linkKH;
        protected gtLabel linkKHMH;
        protected gtTextBox txtKHID;
        protected gtTextBox txtCustomer;
        protected gtLabel lblXSBMID;
        protected gtComboBox cbxXSBMID;
        protected gtLabel lblTXY;
        protected gtComboBox cbxTXY;
        protected gtAjaxComboBox acbxTXY;
        protected gtLabel lblKHLXR;
        protected gtTextBox txtKHLXR;
        protected gtLabel lblLXDH;
        protected gtTextBox txtLXDH;
        protected gtComboBox CustomerProvinceList;
        protected gtComboBox CustomerCityList;
        protected gtComboBox CustomerCountyList;
        protected HtmlTableRow trST;
        protected gtCheckBox chkYZB;
        protected gtLabel lblYZBRQ;
        protected gtDateTimeTextBox datYZBRQ;
        protected gtLabel lblJHJHRQS;
        protected gtDateTimeTextBox datJHJHRQS;
        protected gtLabel lblJHJHRQZ;
        protected gtDateTimeTextBox datJHJHRQZ;
        protected gtCheckBox chkZCJH;
        protected gtLabel lblFKQXNR;
        protected LinkButton linkFKQXNR;
        protected gtLabel linkFKQXNRMH;
        protected gtTextBox txtFKQXNR;
        protected gtComboBox cbxFKQXNR;
        protected gtButton lblFKQXTJB;
        protected gtLabel lblKHDH;
        protected LinkButton linkKHDH;
        protected gtLabel linkKHDHMH;
        protected gtTextBox txtKHDH;
        protected gtLabel lblXM;
        protected LinkButton linkXM;
        protected gtLabel linkXMMH;
        protected gtComboBox cbxKHSZDPRO;
        protected gtComboBox cbxKHSZDCITY;
        protected gtComboBox cbxKHSZDCOUNTY;
        protected gtTextBox txtXM;
        protected LinkButton lblPJLX;
        protected gtLabel lblPJLXMH;
        protected LinkButton lblFKSM;
        protected gtLabel lblFKSMMH;
        protected gtComboBox cbxPJLX;
        protected gtTextBox txtFKSM;
        protected gtLabel lblXXDZ;
        protected gtTextBox txtDetailAddress;
        protected gtLabel lblWPID;
        protected gtTextBox txtLCZT;
        protected gtLabel lblLRL;
        protected gtNumTextBox txtLRL;
        protected HtmlTableRow trYSDW;
        protected gtLabel lblYSJDID;
        protected gtComboBox cbxYSJDID;
        protected gtLabel lblGYSID;
        protected gtComboBox cbxGYSID;
        protected gtLabel lblYSFY;
        protected gtNumTextBox txtYSFY;
        protected LinkButton lblBZ;
        protected gtLabel lblBZMH;
        protected gtTextBox txtBZ;
        protected gtLabel lblCZJSXY;
        protected gtComboBox cbxCZJSXY;
        protected gtCheckBox chkKQZYZDBS;
        protected gtLabel lblFJS;
        protected gtNumTextBox txtFJS;
        protected gtCheckBox TaxInclusiveCheck;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        /// <summary>
        /// datWHSJ and txtDRSJ are gtDateTime, a different type from gtDateTimeTextBox fields such
        /// as datQuotationDate. Code that handles one of these types cannot assume it has the
        /// other's members.
        /// </summary>
        protected gtDateTime datWHSJ;
        protected gtLabel lblHJXX;
        protected gtTextBox txtBJDYZ;
        protected gtTextBox txtJZBJHS;
        protected gtTextBox txtTJYSList;
        protected gtTextBox txtJGBIDS;
        protected gtTextBox txtJGCIDS;
        protected gtTextBox txtBJLY;
        protected gtTextBox txtYZWPIDList;
        protected gtTextBox txtJGBTJYS;
        protected gtTextBox txtJSBLFS;
        protected gtTextBox txtReadOnlyYZ;
        protected gtTextBox txtBTYZ;
        protected gtTextBox txtXSJEYZ;
        protected gtTextBox txtFSYZ;
        protected gtTextBox txtZDWPIDList;
        protected gtTextBox txtTZJGBBJ;
        protected gtTextBox txtTZBJDHQLJ;
        protected gtNumTextBox txtZDXJJCL;
        protected gtNumTextBox txtLJJCL;
        protected gtTextBox txtPFYZID;
        protected gtTextBox txtBZPFYZID;
        protected gtDateTime txtDRSJ;
        protected gtTextBox txtFirstBJSL;
        protected gtTextBox txtFirstJLDW;
        /// <summary>
        /// HtmlGenericControl renders whatever tag the markup gives it. Server code can fill it
        /// through InnerHtml or its Controls collection; divFJXXLabel and divFJXX are both this
        /// type.
        /// </summary>
        protected HtmlGenericControl divFJXXLabel;
        protected gtLabel lblFJXX;
        protected HtmlGenericControl divFJXX;
        protected gtPager pgBar;
        protected HtmlGenericControl divBarQY;
        protected gtHTMLEditor txtHJXX;
        /// <summary>
        /// The grid is a gtAjaxGridView, and pgBar is a separate gtPager field. Declaring the two
        /// fields creates no link between them.
        /// </summary>
        protected gtAjaxGridView grdQuotationItems;
        /// <summary>
        /// The HiddenField controls from here to txtIsWebCtrl render as hidden inputs. Each Value
        /// round-trips through the browser as a plain string that the client can read or change.
        /// ValueChanged fires on postback when the posted value differs from the one last rendered.
        /// </summary>
        protected HiddenField txtWHRID;
        protected HiddenField txtZDZDLX;
        protected HiddenField txtWFID;
        protected HiddenField txtWPID;
        protected HiddenField txtWFINST;
        protected HiddenField txtHANDLER;
        protected HiddenField txtAWAITER;
        /// <summary>
        /// maxXH is a HiddenField, so any number it carries is stored as text and must be parsed
        /// before arithmetic. An empty Value does not parse as a number.
        /// </summary>
        protected HiddenField maxXH;
        /// <summary>
        /// ctrlState is a HiddenField and is distinct from the private State field below. The two
        /// share no storage just because of how they are declared.
        /// </summary>
        protected HiddenField ctrlState;
        protected HiddenField txtCLHQJGBID;
        protected HiddenField txtNEWBJDID;
        protected HiddenField txtJSCQDOCGRPID;
        protected HiddenField txtJSCQFJS;
        protected HiddenField IsXJY;
        protected HiddenField IsSJY;
        protected HiddenField IsHJY;
        protected HiddenField CanCopyMX;
        protected HiddenField txtXSSXFilter;
        protected HiddenField txtXLXHIDFilter;
        protected HiddenField txtXLGGIDFilter;
        protected HiddenField txtXLBZIDFilter;
        protected HiddenField txtDYDJIDFilter;
        protected HiddenField txtXLYSIDFilter;
        protected HiddenField txtBJCPFilter;
        protected HiddenField txtCPMLFilter;
        protected HiddenField txtZHCPMLFilter;
        protected HiddenField txtBJU074;
        protected HiddenField txtJGBBJFilter;
        protected HiddenField txtZDXJJCLFilter;
        protected HiddenField txtBZFilter;
        protected HiddenField txtPLSZYZList;
        protected HiddenField txtPLSZAll;
        protected HiddenField txtPLSZJMBGS;
        protected HiddenField txtBJSL;
        protected HiddenField txtJGBBJTZ;
        protected HiddenField txtBJSF;
        protected HiddenField txtBJXF;
        protected HiddenField txtTZZ;
        protected HiddenField txtOLDTJ;
        protected HiddenField txtOLDLJ;
        protected HiddenField txtOLDBJDID;
        protected HiddenField txtOLDBJDID2;
        protected HiddenField txtPLSZBZID;
        protected HiddenField txtPLSZKHWLID;
        protected HiddenField txtMRBZID;
        protected HiddenField txtXZQHID;
        protected HiddenField txtXMID;
        protected HiddenField txtOLDXM;
        protected HiddenField txtZDM;
        protected HiddenField txtSMID;
        protected HiddenField txtSQR;
        protected HiddenField txtSQRGH;
        protected HiddenField txtZDQRRGH;
        protected HiddenField txtSQRID;
        protected HiddenField txtSQRQ;
        protected HiddenField txtYBJDIDS;
        protected HiddenField txtZT;
        protected HiddenField txtLogicValid;
        protected HiddenField txtOldJGBID;
        protected HiddenField txtRefOldJGBBJ;
        protected HiddenField txtPTBB;
        protected HiddenField txtBGQKHID;
        protected HiddenField txtBGQKH;
        protected HiddenField txtFZBZ;
        protected HiddenField txtBJSQDH;
        protected HiddenField txtHidKHID;
        protected HiddenField txtIsWebCtrl;
        /// <summary>
        /// IsKHChange is an HtmlInputText, a plain input element rather than a HiddenField. Its
        /// Value is posted back as text, and the browser shows it unless markup or style hides it.
        /// </summary>
        protected HtmlInputText IsKHChange;
        protected HtmlGenericControl divAiButton;

        /// <summary>
        /// State is private and has no initializer, so it holds the default value of TControlState
        /// until something assigns it. The generated markup class cannot set it, because a derived
        /// class can reach only protected or public fields.
        /// </summary>
        private TControlState State;

        /// <summary>
        /// The new modifier hides the inherited Master rather than overriding it. Code that reaches
        /// the page through a BDOBillBase or Page reference gets the base property and its return
        /// type. Only code that holds the page as XLBJDInfo gets this typed version.
        /// </summary>
        public new MasterBDOBill Master
        {
            get
            {
                // The explicit cast passes null through unchanged, so when base.Master returns
                // null this property does too. A master page of any type other than MasterBDOBill
                // throws InvalidCastException on access.
                return (MasterBDOBill)base.Master;
            }
        }
    }
}

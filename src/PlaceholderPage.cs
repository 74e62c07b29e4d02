/*
 * Declares PlaceholderPage, an empty class in the CableSalesQuote namespace with no members or
 * behaviour of its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Draw;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Rule;

using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public class PlaceholderPage
    {
    }
}

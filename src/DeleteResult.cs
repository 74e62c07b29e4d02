/*
 * Holds the outcome of a delete as a success flag and an error message, exposed through plain
 * get/set properties. A new instance reports success with an empty message until a caller changes
 * it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_COMPRESS;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote {
	public class DeleteResult {
		/// <summary>
		/// Defaults to true, so a caller signals failure by setting it to false.
		/// </summary>
		private bool _Success	=true;
		private string _ErrorMessage=String.Empty ;
		public bool  Success
		{
			get{ return _Success; }
			set{ _Success = value;}
		}
		public string ErrorMessage
		{
			get{ return _ErrorMessage; }
			set{ _ErrorMessage = value;}
		}
	}
}

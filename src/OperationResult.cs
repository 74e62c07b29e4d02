/*
 * Carries the result of an operation as a success flag and an error message, with the same shape
 * and defaults as DeleteResult. A fresh instance reads as successful with an empty message, so
 * code that meets a problem sets Success to false and fills ErrorMessage.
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
using PdfSharp ;
using PdfSharp.Pdf ;
using PdfSharp.Drawing ;
using PdfSharp.Pdf.IO ;

namespace BraraRia.CableSalesQuote {
	public class OperationResult {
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

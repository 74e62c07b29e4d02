// Stand-in for the platform's Ajax service marker: a static method of a service class carrying
// [AjaxMethod] may be called by clients over HTTP (the service gateway dispatches to it).
using System;

namespace BraraRia.N_MISPROAS.Web.AjaxServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public class AjaxMethodAttribute : System.Attribute
    {
        public AjaxMethodAttribute() { }

        /// <summary>Whether the caller must be signed in.</summary>
        public bool AuthRequried { get; set; } = true;
    }
}

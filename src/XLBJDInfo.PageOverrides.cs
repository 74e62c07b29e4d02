/*
 * Customizes the rendering, report functions, lookup SQL and submit check of the XLBJDInfo bill
 * page by overriding hooks of BDOBillBase. OnPreRender sets toolbar and grid flags, then registers
 * one startup script with three type-ahead popups for customer, project and address. Each popup
 * filters a delimited list held in a hidden field, and the project and address lists are narrowed
 * by the text of the box before them. OnReportUnknownFunction answers two report functions: a
 * product price, and an address carrying encrypted quote data. CodeClass appends lookup SQL per
 * component, using the customer name that CodeSQLParam publishes as "KH", and ConfirmWFAction asks
 * before a submit that has conflicting prices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Text;
using System.Xml.XPath;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW.Model;
using BraraRia.N_MISPROAS.Logging;
using BraraRia.N_COMPRESS.zip;
using BraraRia.N_MISPRO.Sys;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        protected override void OnPreRender(EventArgs e)
        {
            // Only supervisor users are offered the public option, and the bill is always set to
            // non-public here, whatever was set before.
            pgBar.ShowPublicOpt = isSupervisorUser;
            pgBar.IsPublic = false;
            // Query mode turns on the item grid's filter row so the listed items can be narrowed
            // in place.
            if (this.ControlState == TControlState.Query) grdQuotationItems.EnabledFilterRow = true;
            if (this.ControlState == TControlState.Add)
            {
                // In Add mode the item grid toolbar is hidden when the hidden field CanCopyMX
                // holds exactly "Y"; any other value leaves it as it was.
                if (CanCopyMX.Value.Equals("Y")) grdQuotationItems.EnabledToolBar = false;
            }
            // ShowRecordCount is set after the base pre-render, so the grid always ends up without
            // a record count, whatever the base does with that property.
            base.OnPreRender(e);
            grdQuotationItems.ShowRecordCount = false;
            // Customer type-ahead: on keyup edtKeyUp returns early for a read-only box or Tab. It
            // splits the hidden customer list on '$$,', keeps entries that contain the typed text
            // as typed or upper-cased, and adds the part before '↑' to lstUSR, skipping an empty
            // part. For example, with "ABC↑1$$,XYZ↑2" and input "b", "B" matches and "ABC" is
            // listed. The popup hides for no match, for a single empty match, or for Enter on one
            // match, and shows otherwise. Down arrow moves focus into the list. btnSel remembers
            // which box receives the clicked item.
            string vStartup = @"

            function getPos(el,sProp)  
            {
                var iPos = 0; 
                while (el!=null)  
                {
                    iPos+=el['offset' + sProp] 
                    el = el.offsetParent
                } 
                return iPos;
            }  
            //在客户输入框中自动检索            
            function edtKeyUp(el,m)
            {               
                if(document.getElementById('" + txtCustomer.ClientID + @"').readOnly)
                    return;
                if(event.keyCode == 9)
                    return;
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + hidCustomerList.ClientID + @"').value;
                lstBox=document.getElementById('lstUSR');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i];
                    if((sRYList[i].indexOf(sUSR)>=0) || (sRYList[i].indexOf(sUSR.toUpperCase())>=0))
                    {  var item;
                       item = sItem.split('↑');
                       if (item[0] != '')
                         lstBox.options.add(new Option(item[0]));   
                    }                
                }
                document.getElementById('btnSel').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;               
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left');   
                if((event.keyCode==40)&&(idSel.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }
                
                //document.getElementById('ctl00_CphForm_IsKHChange').value = 'Y';
            }

            var isin=false;
            function selectme(obj)
            {
                if(!isin||obj)
                {
                    idSel.style.display='none';
                    idSel2.style.display='none';
                    idSel3.style.display='none';

                    //if (document.getElementById('ctl00_CphForm_IsKHChange').value == 'Y')
                    //{
                    //    document.getElementById('ctl00_CPHButton_txtKHChange').click();
                    //    document.getElementById('ctl00_CphForm_IsKHChange').value = '';
                    //}
                } 
            }
            function lstUSRClick()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel').value);
                edtSend.value=ss;
                idSel.style.display='none';    
                edtSend.focus();

                //document.getElementById('ctl00_CPHButton_txtKHChange').click();
            }


            /* 以下使窗体点击时selectme(obj)函数被激活： */
            myActivation='selectme(null)';
            if(document.body.onclick)
            {
            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
            document.body.onclick=new Function('bodyclick();'+myActivation);
            }
            else document.body.onclick=new Function(myActivation);

            function cc() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";


            // Project type-ahead works like the customer one, but each entry is split on '##' into
            // display text and owner. An entry is listed only when its text matches the input and
            // its owner equals the trimmed customer box value. For example, with
            // "P1↑a##ACME$$,P2↑b##OTHER", customer "ACME" and input "P", only "P1" is offered. The
            // customer should therefore be filled in first.
            string vStartup2 = @"
 
            //在项目输入框中自动检索          
            function edtKeyUp2(el,m)
            {               
                if(document.getElementById('" + txtXM.ClientID + @"').readOnly)
                    return; 
                if(event.keyCode == 9)
                    return;              
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + hidProjectList.ClientID + @"').value;               
                lstBox=document.getElementById('lstUSR2');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i].split('##');
                    if(((sItem[0].indexOf(sUSR)>=0) || (sItem[0].indexOf(sUSR.toUpperCase())>=0)) && (sItem[1]==document.getElementById('" + txtCustomer.ClientID + @"').value.trim()))
                    {  var item;
                       item = sItem[0].split('↑');
                       lstBox.options.add(new Option(item[0]));  
                    }  
                }
                document.getElementById('btnSel2').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;              
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left'); 

                if((event.keyCode==40)&&(idSel2.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR2');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }                              
            }

            var isin2=false;
            function selectme2(obj)
            {
            if(!isin2||obj)
            {idSel2.style.display='none';} 
            }
            function lstUSR2Click()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR2');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel2').value);
                edtSend.value=ss;
                idSel2.style.display='none';    
                edtSend.focus();                                    
            }


            /* 以下使窗体点击时selectme2(obj)函数被激活： */
//            myActivation='selectme2(null)';
//            if(document.body.onclick)
//            {
//            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
//            document.body.onclick=new Function('bodyclick();'+myActivation);
//            }
//            else document.body.onclick=new Function(myActivation);

            function cc2() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";

            // Address type-ahead repeats the project logic with lstUSR3, btnSel3 and idSel3.
            // Entries are keyed to the trimmed text of the project box, so an address appears only
            // for the project currently entered.
            string vStartup3 = @"
 
            //在详细地址输入框中自动检索          
            function edtKeyUp3(el,m)
            {               
                if(document.getElementById('" + txtDetailAddress.ClientID + @"').readOnly)
                    return;  
                if(event.keyCode == 9)
                    return;             
                var sUsers,sRYList,lstBox;
                sUSR= el.value;
                sUsers=document.getElementById('" + hidAddressList.ClientID + @"').value;               
                lstBox=document.getElementById('lstUSR3');                
                lstBox.length=0;
                sRYList=sUsers.split('$$,');
                for(var i=0; i<sRYList.length; i++)
                {
                    var sItem,sUSR;
                    sItem=sRYList[i].split('##');
                    if(((sItem[0].indexOf(sUSR)>=0) || (sItem[0].indexOf(sUSR.toUpperCase())>=0)) && (sItem[1]==document.getElementById('" + txtXM.ClientID + @"').value.trim()))
                    {  var item;
                       item = sItem[0].split('↑');
                       lstBox.options.add(new Option(item[0])); 
                    }                  
                }
                document.getElementById('btnSel3').value=el.id;
//                event.keyCode=0; 
                event.returnValue=false;              
                if(lstBox.length==0)
                    m.style.display='none';
                if(lstBox.length==1)
                {
                  if (lstBox.options[0].text =='')
                  {m.style.display='none';
                  }
                  else if (event.keyCode == 13) m.style.display='none';
                       else m.style.display='';
                }
                if(lstBox.length>1)
                {
                    m.style.display='';                  
                }  
                m.style.pixelLeft =getPos(el,'Left'); 

                if((event.keyCode==40)&&(idSel3.style.display==''))                
                {
                  var lstBox=document.getElementById('lstUSR3');
                  lstBox.focus();
                  if(lstBox.length>0)
                    lstBox.selectedIndex=0;
                }                              
            }

            var isin3=false;
            function selectme3(obj)
            {
            if(!isin3||obj)
            {idSel3.style.display='none';} 
            }
            function lstUSR3Click()
            {
                var edtSend
                var lstBox=document.getElementById('lstUSR3');
                var ss=lstBox.options[lstBox.selectedIndex].text;
//                event.keyCode=0; 
                event.returnValue=false;          
                edtSend= document.getElementById(document.getElementById('btnSel3').value);
                edtSend.value=ss;
                idSel3.style.display='none';    
                edtSend.focus();                                    
            }


            /* 以下使窗体点击时selectme3(obj)函数被激活： */
//            myActivation='selectme3(null)';
//            if(document.body.onclick)
//            {
//            eval(document.body.onclick.toString().replace('anonymous()','bodyclick()'));
//            document.body.onclick=new Function('bodyclick();'+myActivation);
//            }
//            else document.body.onclick=new Function(myActivation);

            function cc3() 
            { 
             var e = event.srcElement; 
             var r =e.createTextRange(); 
             r.moveStart('character',e.value.length); 
             r.collapse(true); 
             r.select(); 
            } 

            ";


            // Only the first block installs the body click handler, which calls selectme(null) on
            // every click. That handler hides all three popups unless isin is true, while
            // selectme2 and selectme3 are defined but not hooked to the click.
            string vScript = vStartup + vStartup2 + vStartup3;
            // The concatenated script is registered under one type and key with script tags added.
            // ASP.NET emits a given type and key pair only once per page render.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "Script_PreRender", vScript, true);
            // The divFJXXLabel block runs only while that div is visible. It traces the ShowFJXX
            // flag and runs Setblock() or Setnone() on the client under the same key, so only one
            // of the two applies.
            if (divFJXXLabel.Visible)
            {
                Mac.MacLog.TraceFormat("OnPreRender：{0}", ShowFJXX ? "Y" : "N");
                if (ShowFJXX) AjaxRunScript("SetFJXXDiv", "Setblock();");
                else AjaxRunScript("SetFJXXDiv", "Setnone();");
            }
            // resize() is requested on every pre-render, whatever the control state.
            AjaxRunScript("SetdivBarQY", "resize();");
        }
        /// <summary>
        /// Params is split on commas before the name is tested. Names are compared trimmed and
        /// upper-cased, so "getcpbj " matches GETCPBJ. Any other name leaves ValueType and Value
        /// untouched.
        /// </summary>
        protected override void OnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value, TDatabase db)
        {
            string vParams = Params;
            string[] vPar = vParams.Split(',');
            if (Name.Trim().ToUpper() == "GETCPBJ")
            {             
                // GETCPBJ returns a number. The first five parameters go to GetProductPrice in
                // order and any extra ones are ignored; for example, "a,b,c,d,e,f" uses a to e.
                // Fewer than five parameters yield "0".
                ValueType = "N";
                if (vPar.Length >= 5)
                {                  
                    Value = XLBJDUtils.GetProductPrice(vPar[0], vPar[1], vPar[2], vPar[3], vPar[4]).ToString();
                }
                else
                {
                    Value = "0";
                }
            }
            else if (Name.Trim().ToUpper() == "GETEWMNR")
            {
                // GETEWMNR returns a string. The plain text joins the quote id, the txtSQR value
                // and the quotation date text with commas.
                ValueType = "S";
                string vText = txtBJDID.Text + "," + txtSQR.Value + "," + datQuotationDate.Text;
                // The encrypted text is URL-encoded so that it can be placed after "data=" in a
                // query string without its characters being read as separators.
                string vCryptRequest = AttachDocDlg.EncryptString(vText, "ENCRYPTION_KEY_PLACEHOLDER");
                string vRsult = HttpUtility.UrlEncode(vCryptRequest);

                string vURL = "";
                // The base address comes from the DBERP database. The first row of XLXSBJPZ for
                // the fixed MDID supplies XLXSBJPZ_EWMWZ, trimmed, when it is not blank; otherwise
                // the built-in default address is used.
                TDatabase vDB_ERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder vSql = new SqlBuilder(vDB_ERP);
                vSql.Clear();
                vSql.Add(@" select XLXSBJPZ_EWMWZ from XLXSBJPZ where 1 = 1 and XLXSBJPZ_MDID = 100860000 ");
                DataSet vDS = vDB_ERP.OpenDataSet(vSql);
                if (vDS.Tables[0].Rows.Count > 0 && !string.IsNullOrEmpty(vDS.Tables[0].Rows[0]["XLXSBJPZ_EWMWZ"].ToString().Trim()))
                {
                    vURL = vDS.Tables[0].Rows[0]["XLXSBJPZ_EWMWZ"].ToString().Trim();
                }
                else
                {
                    vURL = "http://www.vendor.example/home/index.asp";
                }

                // The final value is the base address, then "?data=", then the encoded payload.
                Value = vURL + "?data=" + vRsult;
            }
        }
        /// <summary>
        /// The customer box is added under "KH" to the base parameter map. The CodeClass contact
        /// lookup reads this entry back from the posted SQLParam. Dictionary.Add throws if the base
        /// map already holds "KH".
        /// </summary>
        protected override Dictionary<string, Control> CodeSQLParam()
        {
            Dictionary<string, Control> vHashTable = base.CodeSQLParam();
            vHashTable.Add("KH", txtCustomer as Control);
            return vHashTable;
        }
        /// <summary>
        /// Returns "" for null. Otherwise it doubles each single quote so the value can sit inside
        /// a quoted SQL literal; for example, O'Brien becomes O''Brien.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        /// <summary>
        /// Starts from the base result and appends a lookup query after "!" ("!!" for TXTKHID).
        /// Component ids are compared upper-cased and trimmed. Option HJU038 narrows customer
        /// lists: "ZJ" keeps rows owned by the current user name, "BM" keeps rows owned by
        /// salespeople of the user's department, and any other value adds no filter. Ids with no
        /// match return the base result unchanged.
        /// </summary>
        protected override string CodeClass(string ComponentID)
        {
            string vSYQX = GetOption("HJU038").Trim();
            string result = base.CodeClass(ComponentID);

            if (ComponentID.ToUpper().Trim().Equals("TXTKH"))
            {              
                string vKHJSLY = "";
                // The customer source comes from the quotation config for the fixed id. An empty
                // or unmatched source appends nothing.
                BidFormConfig vXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!string.IsNullOrEmpty(vXLXSBJPZXX.CustomerSource)) vKHJSLY = vXLXSBJPZXX.CustomerSource;
                if (vKHJSLY.Equals("KH"))
                {
                    // The KH source excludes customers whose KH_TYBZ is 'Y', and a null KH_TYBZ
                    // counts as 'N'.
                    result = result + "!select KH_KHID as CODE, KH_MC as MESSAGE from KH where 1=1 and isnull(KH_TYBZ,'N') <> 'Y'";
                    if (vSYQX.Trim().Equals("ZJ"))
                    {
                        result += string.Format("and KH_TXY='{0}'", EscapeSql(this.CurSession.UserName.Trim()));
                    }
                    else if (vSYQX.Trim().Equals("BM"))
                    {
                        result += string.Format("and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", EscapeSql(UserUtils.GetUser(this.CurSession.UserId).RzBmId));
                    }
                    result = result + " order by CODE";
                }
                else if (vKHJSLY.Equals("KHXX"))
                {
                    // The KHXX source lists CRM customers by KHXX_CRMKHID and filters owners on
                    // KHXX_FZR instead of KH_TXY.
                    result = result + "!select KHXX_CRMKHID as CODE, KHXX_MC as MESSAGE from KHXX where 1=1 ";
                    if (vSYQX.Trim().Equals("ZJ"))
                    {
                        result += string.Format("and KHXX_FZR='{0}'", EscapeSql(this.CurSession.UserName.Trim()));
                    }
                    else if (vSYQX.Trim().Equals("BM"))
                    {
                        result += string.Format("and KHXX_FZR in (select XSY_TXY from XSY where XSY_BMID='{0}')", EscapeSql(UserUtils.GetUser(this.CurSession.UserId).RzBmId));
                    }
                    result = result + " order by CODE";
                }
            }
            else if (ComponentID.ToUpper().Trim().Equals("TXTKHID"))
            {
                // TXTKHID always queries KH, whatever the configured source. MESSAGE is the bare
                // name when KH_TXY is null or blank, and otherwise the trimmed name, '|' and
                // KH_TXY. For example, a name of "ACME " with owner "LI" gives "ACME|LI".
                result = result + "!!select KH_KHID as CODE, case when isnull(KH_TXY,' ') = ' ' then KH_MC else rtrim(KH_MC) || '|' || KH_TXY end as MESSAGE from KH where 1=1 and isnull(KH_TYBZ,'N') <> 'Y'";
                if (vSYQX.Trim().Equals("ZJ"))
                {
                    result += string.Format("and KH_TXY='{0}'", EscapeSql(this.CurSession.UserName.Trim()));
                }
                else if (vSYQX.Trim().Equals("BM"))
                {
                    result += string.Format("and KH_TXY in (select XSY_TXY from XSY where XSY_BMID='{0}')", EscapeSql(UserUtils.GetUser(this.CurSession.UserId).RzBmId));
                }
                result = result + " order by CODE";
            }
            else if (ComponentID.ToUpper().Trim().Equals("TXTXM"))
            {              
                // The project lookup is added only when ProjectSource is "YXXM". It lists every
                // YXXM row with no user or customer filter.
                string vXMJSLY = "";
                BidFormConfig vXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!string.IsNullOrEmpty(vXLXSBJPZXX.ProjectSource)) vXMJSLY = vXLXSBJPZXX.ProjectSource;
                if (vXMJSLY.Equals("YXXM"))
                {
                    result = result + "!select YXXM_XMID as CODE, YXXM_MC as Message from YXXM where 1 = 1 order by CODE ";
                }
            }
            else if (ComponentID.ToUpper().Trim().Equals("TXTKHLXR"))
            {              
                // Contacts are looked up only when CustomerSource is "KHXX". The posted SQLParam
                // form value is HTML-decoded and parsed, and its "KH" entry, the customer name, is
                // matched against KHXX_MC.
                string vKHJSLY = "";
                BidFormConfig vXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);
                if (!string.IsNullOrEmpty(vXLXSBJPZXX.CustomerSource)) vKHJSLY = vXLXSBJPZXX.CustomerSource;
                if (vKHJSLY.Equals("KHXX"))
                {
                    Hashtable vHashTable = GetHashtableValue(Server.HtmlDecode(Request.Form["SQLParam"].ToString()));
                    StringBuilder vSql1 = new StringBuilder();
                    // MESSAGE falls back to KHLXR_CW when the contact's KHLXR_XM is null or blank.
                    vSql1.AppendLine(@"!select A.KHLXR_LXRID as CODE, case when isnull(A.KHLXR_XM,' ') = ' ' then A.KHLXR_CW else A.KHLXR_XM end as Message  ");
                    vSql1.AppendLine(@" from KHLXR A ");
                    vSql1.AppendLine(@" left join KHXX on KHXX_CRMKHID=A.KHLXR_CRMKHID ");
                    vSql1.AppendLine(@" where  1=1 ");
                    vSql1.AppendLine(@" and KHXX_MC = '" + EscapeSql(vHashTable["KH"].ToString().Trim()) + "' ");
                    // Each contact keeps only the row whose KHLXR_BB equals the highest version
                    // not flagged KHLXR_YZF='Y'. For example, with versions 1, 2 and 3 where 3 is
                    // flagged, version 2 is listed and the others are dropped.
                    vSql1.AppendLine(@" and A.KHLXR_BB=(select max(KHLXR_BB) as BB  ");
                    vSql1.AppendLine(@"              from KHLXR B ");
                    vSql1.AppendLine(@"              where B.KHLXR_CRMKHID=A.KHLXR_CRMKHID and B.KHLXR_LXRID=A.KHLXR_LXRID ");
                    vSql1.AppendLine(@"                 and isnull(B.KHLXR_YZF,'N')<>'Y') ");
                    vSql1.AppendLine(@" order by CODE ");
                    result = result + vSql1.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Only Submit is checked; every other action goes straight to the base. The check runs
        /// when the selected category's XLXSBJFL_XTCPBJYZ is "Z" or "6". JudgeDifBJCP fills vReturn
        /// with the display numbers of equal products quoted at different prices, guided by option
        /// BJU003. An empty vReturn means no conflict.
        /// </summary>
        protected override bool ConfirmWFAction(TWFAction Action)
        {
            if (Action == TWFAction.Submit)
            {
                string vBJDID = txtBJDID.Text.Trim();
                string vReturn = "";
                string vBJFLID = CategoryCombo.SelectedValue.Trim();
                ComponentCategoryInfo vBJFLXX = XLBJDUtils.GetBJFLXX(vBJFLID);
                if (vBJFLXX.XLXSBJFL_XTCPBJYZ.Trim().Equals("Z") || vBJFLXX.XLXSBJFL_XTCPBJYZ.Trim().Equals("6"))//正式，投标类型都要提示
                {
                    XLBJD_BDOBill.JudgeDifBJCP(vBJDID, GetOption("BJU003"), ref vReturn, vBJFLXX.XLXSBJFL_XTCPBJYZ.Trim());
                    if (!vReturn.Equals(""))
                    {
                        // The message asks whether to submit although the products with the listed
                        // display numbers carry different prices.
                        Confirm.Register("ask", "显示序号为" + vReturn + "的相同报价产品的报价不同，是否确认提交？");
                        Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        // The confirmation takes a round trip. With no answer yet, the question is
                        // shown and the submit is stopped. On the next submit, "N" clears the
                        // answer and cancels, and "Y" clears it and continues to the base.
                        if (Confirm.GetValue("ask").Trim().Equals(""))
                        {
                            Confirm.Ask("ask");
                            return false;
                        }
                        else
                        {
                            if (Confirm.GetValue("ask").Trim().Equals("N"))
                            {
                                // Clearing after each answer makes the next submit ask again,
                                // instead of reusing an earlier choice.
                                Confirm.Clear();
                                return false;
                            }
                            else
                            {
                                if (Confirm.GetValue("ask").Trim().Equals("Y"))
                                {
                                    Confirm.Clear();
                                }
                            }
                        }
                    }
                }
            }
            // The base decides the final result for all actions that were not stopped above,
            // including a confirmed Submit.
            return base.ConfirmWFAction(Action);
        }
    }
}

/*
 * Code-behind for a single-record edit page that keeps sales-quote settings keyed by product use,
 * basic cable model and core structure, with a colour and the maintainer and maintenance time.
 * Page_Load hands the module id, master, entity and size to the SingleCardBase base, then InitPage
 * runs. LoadRecord takes the record keys from the page parameters on the first request and from
 * hidden "old" fields on postbacks. After each load and each save, those hidden fields are
 * refilled from the controls. SetComboxItems and the product-use change handler fill the
 * drop-downs, and the basic-model list depends on the chosen product use. A second class,
 * CableQuoteItemEntity, maps another table through SQL in its TableMap attribute.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using PdfSharp;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_PUBLIC.Print;
using BraraRia.N_MISPROAS.Part;
using BraraRia.N_PUBLIC2.ModuleLevelSetting;
using BraraRia.N_COMPRESS.Zip;
using BraraRia.N_WORKFLOW;



namespace BraraRia.CableSalesQuote
{
    public partial class CableQuoteConfigPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Record object given to the base as CurEntity; LoadRecord adds the three key parameters
        /// to its Param collection before the base loads it.
        /// </summary>
        private SalesQuoteConfigEntity entity = new SalesQuoteConfigEntity();



        /// <summary>
        /// Hides the base Master with a typed cast so page code can reach MasterSingleCard members
        /// such as EnableAttachBtn; the cast throws if the page runs under a master of another
        /// type.
        /// </summary>
        public new  MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the base always has the module identity,
        /// master and entity set before InitPage is called.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same value as the Umid in the TableMap attribute on CableQuoteItemEntity.
            this.UMID = 100860062;
            this.UMName = "销售报价业务配置";
            this.CurMaster = Master;
            this.CurEntity = entity;

            this.PageHeight = 400;
            this.PageWidth = 500;

            Master.EnableAttachBtn = false;


            // InitControls has an empty body, so this first-request branch has no effect at
            // present.
            if (!IsPostBack)
                InitControls();


            this.InitPage();
        }

        /// <summary>
        /// The key parameters must be in Param before base.LoadRecord runs. On postbacks they come
        /// from hidden fields that hold the keys of the record last loaded or saved, not from the
        /// visible controls. Editing a key in the form therefore does not change which record is
        /// reloaded on the next round trip.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                // A blank or missing page parameter becomes a single space, the same blank form
                // the hidden fields use, e.g. no XLXSBJCPYS_CPYT parameter gives " ".
                this.CurEntity.Param.Add("XLXSBJCPYS_CPYT", (PageParam.GetRTrimString("XLXSBJCPYS_CPYT").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJCPYS_CPYT")));
                this.CurEntity.Param.Add("XLXSBJCPYS_XLJBXHID", (PageParam.GetRTrimString("XLXSBJCPYS_XLJBXHID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJCPYS_XLJBXHID")));
                this.CurEntity.Param.Add("XLXSBJCPYS_XXJGID", (PageParam.GetRTrimString("XLXSBJCPYS_XXJGID").Equals("") ? " " : PageParam.GetRTrimString("XLXSBJCPYS_XXJGID")));
            }
            else
            {
                this.CurEntity.Param.Add("XLXSBJCPYS_CPYT", OldProductTypeField.Value);
                this.CurEntity.Param.Add("XLXSBJCPYS_XLJBXHID", OldBasicModelField.Value);
                this.CurEntity.Param.Add("XLXSBJCPYS_XXJGID", txtOLDXXJGID.Value);
            }

            base.LoadRecord();

            // Copies the loaded values back into the hidden fields, turning blank into " ". The
            // else branch above reads them on the next postback.
            OldProductTypeField.Value = ProductTypeComboBox.SelectedValue.Trim().Equals("") ? " " : ProductTypeComboBox.SelectedValue.Trim();
            OldBasicModelField.Value = BasicModelComboBox.SelectedValue.Trim().Equals("") ? " " : BasicModelComboBox.SelectedValue.Trim();
            txtOLDXXJGID.Value = StructureTextBox.Text.Trim().Equals("") ? " " : StructureTextBox.Text.Trim();


        }

        /// <summary>
        /// After the base prepares a new record, stamps the session user's name and id and the
        /// current time as maintainer and maintenance time.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// A copied record gets the same maintainer stamp as a new one, replacing the values
        /// carried over from the source record.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Rejects a core structure without a basic model. Example: basic model blank and structure
        /// "A" shows the message and returns false without running base validation. If both are
        /// blank, or a model is chosen, the decision passes to the base.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (BasicModelComboBox.SelectedValue.Trim().Equals("") && !StructureTextBox.Text.Trim().Equals(""))
            {
                this.ShowMessage("芯线结构不为空，则线缆基本型号不允许为空！");
                return false;
            }
            return base.DataLogicValid();

        }

        /// <summary>
        /// Overwrites the maintainer fields on every save before the base saves, so the stored
        /// values are the saving user and time whatever the form showed. ActionIsDone is passed
        /// through unchanged.
        /// </summary>
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            MaintainTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);

            base.BeforeSave(db, ref ActionIsDone);

        }

        /// <summary>
        /// Runs after the base sets control states, so the maintainer and time boxes stay read-only
        /// in every state; code fills them, not the user.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            this.txtWHR.Enabled = false;
            this.MaintainTimeBox.Enabled = false;

        }


        /// <summary>
        /// Fills the drop-downs. In the browse state each list is loaded with only the currently selected
        /// row; in other states the full lists are loaded.
        /// </summary>
        protected override void SetComboxItems()
        {
            
                // The SqlBuilder is used only by the non-browse branch; the other lists are loaded
                // through TComboBox with their own SQL text.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            // In the browse state the selected value is written into the SQL literal, so single quotes
            // are doubled to keep the statement well formed.
            if (this.ControlState == TControlState.Browse)
            {
                // Browse state: each query is filtered to the current selected value, so the list
                // holds only the row matching the value shown.
                TComboBox.SetComboBox("DBERP", ProductTypeComboBox, string.Format(@"select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 
                           and XLCPYT_CPYT = '{0}' 
                           order by XLCPYT_XSSX,XLCPYT_CPYT",
                               ProductTypeComboBox.SelectedValue.Trim().Replace("'", "''")), true);

                // A basic model is an XLXHB row whose XLXHB_XLJBXHID equals its own XLXHB_XLXHID.
                // ID and CODE are the same column, so item text and value match.
                TComboBox.SetComboBox("DBERP", BasicModelComboBox, string.Format(@"select XLXHB_XLXHID as ID,XLXHB_XLXHID as CODE from XLXHB WHERE 
                            XLXHB_XLJBXHID=XLXHB_XLXHID 
                            and XLXHB_XLXHID ='{0}'
                            order by ID",
                                BasicModelComboBox.SelectedValue.Trim().Replace("'", "''")), true);

                TComboBox.SetComboBox("DBERP", ColorComboBox, string.Format(@"select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 
                           and XLYSB_XLYSID='{0}'
                           order by XLYSB_XSXH,XLYSB_XLYSID", ColorComboBox.SelectedValue.Trim().Replace("'", "''")), false);


            }
            else
            {
                // Non-browse: every product use is listed, ordered by XLCPYT_XSSX and then by
                // code.
                TComboBox.SetComboBox("DBERP", ProductTypeComboBox, string.Format(@"select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 
                           order by XLCPYT_XSSX,XLCPYT_CPYT"), false);

                // The basic-model list is rebuilt only when a product use is chosen. With a blank
                // product use, the list keeps whatever items it already had.
                if (!ProductTypeComboBox.SelectedValue.Trim().Equals(""))
                {
                    // The empty first item lets the user pick no basic model, which DataLogicValid
                    // accepts while the structure is blank.
                    BasicModelComboBox.ClearItems();
                    BasicModelComboBox.Items.Add(new ListItem("", ""));

                    sql.Clear();
                    sql.Add("select XLXHB_XLXHID as ID,XLXHB_XLXHID as CODE from XLXHB  ");
                    sql.Add(" where 1=1  ");
                    sql.Add(" and XLXHB_XLJBXHID=XLXHB_XLXHID  ");
                    sql.Add(" and XLXHB_CPYT=:pCPYT  ");
                    // Drops rows whose basic model id is null or blank; the isnull turns null into
                    // ' ' before the comparison.
                    sql.Add(" and isnull(XLXHB_XLJBXHID,' ') <>' '  ");
                    sql.Add(" order by ID ");

                    // Unlike the browse-state literals, the product use is bound as a parameter
                    // here, so no quote doubling is needed.
                    sql.ParamByName("pCPYT").Value = ProductTypeComboBox.SelectedValue.Trim();

                    DataSet ds = db.OpenDataSet(sql);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Both columns are trimmed so item values compare equal to the trimmed
                        // SelectedValue checks used elsewhere on the page.
                        BasicModelComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
                TComboBox.SetComboBox("DBERP", ColorComboBox, string.Format(@"select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 
                           order by XLYSB_XSXH,XLYSB_XLYSID"), false);
            }
            // The base is called last, after this page's lists are filled.
            base.SetComboxItems();
        }

        /// <summary>
        /// Repeats the basic-model query from SetComboxItems, so the two copies must be changed
        /// together. Rebuilding the list discards the previous basic-model choice. A blank product
        /// use leaves the list as it was.
        /// </summary>
        protected void cbxCPYT_OnSelectedIndexChanged(object sender, EventArgs e)
         {
            if (IsPostBack)
            {
                if (!ProductTypeComboBox.SelectedValue.Trim().Equals(""))
                {

                    BasicModelComboBox.ClearItems();
                    BasicModelComboBox.Items.Add(new ListItem("", ""));

                    TDatabase db = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sql = new SqlBuilder(db);

                    sql.Add("select XLXHB_XLXHID as ID,XLXHB_XLXHID as CODE from XLXHB  ");
                    sql.Add(" where 1=1  ");
                    sql.Add(" and XLXHB_XLJBXHID=XLXHB_XLXHID  ");
                    sql.Add(" and XLXHB_CPYT=:pCPYT  ");
                    sql.Add(" and isnull(XLXHB_XLJBXHID,' ') <>' '  ");
                    sql.Add(" order by ID ");

                    sql.ParamByName("pCPYT").Value = ProductTypeComboBox.SelectedValue.Trim();

                    DataSet ds = db.OpenDataSet(sql);

                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        BasicModelComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    }
                }
            }
        }

        /// <summary>
        /// After a save, points the hidden key fields at the values just saved. The next postback
        /// then reloads the saved record, including any key the user changed, rather than the keys
        /// it was opened with. The base result is returned.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            OldProductTypeField.Value = ProductTypeComboBox.SelectedValue.Trim().Equals("") ? " " : ProductTypeComboBox.SelectedValue.Trim();
            OldBasicModelField.Value = BasicModelComboBox.SelectedValue.Trim().Equals("") ? " " : BasicModelComboBox.SelectedValue.Trim();
            txtOLDXXJGID.Value = StructureTextBox.Text.Trim().Equals("") ? " " : StructureTextBox.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Called only on the first request, from Page_Load; its body is empty.
        /// </summary>
        private void InitControls()
        {

        }

    }



        // Statements bind :name parameters to the same-named properties. The select returns each
        // of the five id columns twice, the second time under an OLD* alias. The update sets the
        // new values but finds the row by the OLD* values, so an id can be changed in place.
        // Insert and update turn a null id into ' ' with isnull, and delete applies the same
        // isnull. Example: a row inserted with a null colour is stored with ' ', and a delete with
        // a null colour matches it again.
        [TableMap(DB = "DBERP", DbTableName = "XLXSBJXDWL", Umid = 100860062, IsWorkFlow = false,
UseWhr = true,
EntitySelSql = @" select XLXSBJXDWL_XLXHID, XLXSBJXDWL_XLXHID as OLDXLXHID,XLXSBJXDWL_XLGGID, XLXSBJXDWL_XLGGID as OLDXLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_XLBZID as OLDXLBZID, 
 XLXSBJXDWL_DYDJID, XLXSBJXDWL_DYDJID as OLDDYDJID,XLXSBJXDWL_XLYSID, XLXSBJXDWL_XLYSID as OLDXLYSID, XLXSBJXDWL_WLID, XLXSBJXDWL_WHR,XLXSBJXDWL_WHRID,XLXSBJXDWL_WHSJ
from XLXSBJXDWL where XLXSBJXDWL_XLXHID=:XLXSBJXDWL_XLXHID and XLXSBJXDWL_XLGGID =:XLXSBJXDWL_XLGGID and XLXSBJXDWL_XLBZID =:XLXSBJXDWL_XLBZID 
and  XLXSBJXDWL_DYDJID =:XLXSBJXDWL_DYDJID and  XLXSBJXDWL_XLYSID =:XLXSBJXDWL_XLYSID ",

    UpdateSql = @" update XLXSBJXDWL set XLXSBJXDWL_XLXHID=isnull(:XLXSBJXDWL_XLXHID,' '),XLXSBJXDWL_XLGGID=isnull(:XLXSBJXDWL_XLGGID,' '),XLXSBJXDWL_XLBZID=isnull(:XLXSBJXDWL_XLBZID,' '),
 XLXSBJXDWL_DYDJID=isnull(:XLXSBJXDWL_DYDJID,' '),XLXSBJXDWL_XLYSID=isnull(:XLXSBJXDWL_XLYSID,' '),
 XLXSBJXDWL_WLID=:XLXSBJXDWL_WLID, XLXSBJXDWL_WHR=:XLXSBJXDWL_WHR,XLXSBJXDWL_WHRID=:XLXSBJXDWL_WHRID,XLXSBJXDWL_WHSJ=:XLXSBJXDWL_WHSJ 
 where XLXSBJXDWL_XLXHID=:OLDXLXHID and XLXSBJXDWL_XLGGID = :OLDXLGGID and XLXSBJXDWL_XLBZID = :OLDXLBZID and XLXSBJXDWL_DYDJID = :OLDDYDJID
  and XLXSBJXDWL_XLYSID = :OLDXLYSID",

    InsertSql = @" insert into XLXSBJXDWL(XLXSBJXDWL_XLXHID,XLXSBJXDWL_XLGGID,XLXSBJXDWL_XLBZID,XLXSBJXDWL_DYDJID,XLXSBJXDWL_XLYSID,XLXSBJXDWL_WLID,XLXSBJXDWL_WHR,XLXSBJXDWL_WHRID,XLXSBJXDWL_WHSJ) 
        values(isnull(:XLXSBJXDWL_XLXHID,' '),isnull(:XLXSBJXDWL_XLGGID,' ') ,isnull(:XLXSBJXDWL_XLBZID,' '),isnull(:XLXSBJXDWL_DYDJID,' '), isnull(:XLXSBJXDWL_XLYSID,' '), :XLXSBJXDWL_WLID, :XLXSBJXDWL_WHR,:XLXSBJXDWL_WHRID,:XLXSBJXDWL_WHSJ)",

    DeleteSql = @" delete from XLXSBJXDWL
 where XLXSBJXDWL_XLXHID=isnull(:XLXSBJXDWL_XLXHID,' ') and XLXSBJXDWL_XLGGID=isnull(:XLXSBJXDWL_XLGGID,' ') and XLXSBJXDWL_XLBZID=isnull(:XLXSBJXDWL_XLBZID,' ') and XLXSBJXDWL_DYDJID=isnull(:XLXSBJXDWL_DYDJID,' ') and XLXSBJXDWL_XLYSID=isnull(:XLXSBJXDWL_XLYSID,' ')")]
        public class CableQuoteItemEntity : EntityManager
        {
            /// <summary>
            /// 线材型号
            /// </summary>
            private string _XLXSBJXDWL_XLXHID;
            // The id columns have these lengths: model 40, spec 60, standard 10, voltage 20,
            // colour 10. Each OLD* companion uses the same length, so it can carry any stored
            // value.
            [ColumnMap(DbField = "XLXSBJXDWL_XLXHID", CtrlName = "cbxXLXHID", Type = FieldType.String, DbTitle = "线缆型号ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40)]
            public string XLXSBJXDWL_XLXHID
            {
                get
                {
                    return this._XLXSBJXDWL_XLXHID;
                }
                set
                {
                    this._XLXSBJXDWL_XLXHID = value;
                }

            }

            /// <summary>
            /// 原线材型号ID
            /// </summary>
            private string _OLDXLXHID;
            // OLDXLXHID is an alias in the select, not a table column. It holds the model id as
            // loaded and is used only in the update WHERE clause.
            [ColumnMap(DbField = "OLDXLXHID", CtrlName = "txtOLDXLXHID", Type = FieldType.String, DbTitle = "原线缆型号ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40)]
            public string OLDXLXHID
            {
                get
                {
                    return this._OLDXLXHID;
                }
                set
                {
                    this._OLDXLXHID = value;
                }
            }


            /// <summary>
            /// 线缆规格ID
            /// </summary>
            private string _XLXSBJXDWL_XLGGID;
            // The spec id is included in the select, update and delete WHERE clauses, so it forms
            // part of the row identity.
            [ColumnMap(DbField = "XLXSBJXDWL_XLGGID", CtrlName = "txtXLGGID", Type = FieldType.String, DbTitle = "线缆规格ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
            public string XLXSBJXDWL_XLGGID
            {
                get
                {
                    return this._XLXSBJXDWL_XLGGID;
                }
                set
                {
                    this._XLXSBJXDWL_XLGGID = value;
                }

            }


            /// <summary>
            /// 原线缆规格ID
            /// </summary>
            private string _OLDXLGGID;
            [ColumnMap(DbField = "OLDXLGGID", CtrlName = "txtOLDXLGGID", Type = FieldType.String, DbTitle = "原线缆规格ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
            public string OLDXLGGID
            {
                get
                {
                    return this._OLDXLGGID;
                }
                set
                {
                    this._OLDXLGGID = value;
                }
            }


            /// <summary>
            /// 线缆标准
            /// </summary>
            private string _XLXSBJXDWL_XLBZID;
            // The standard id is limited to 10 characters; null is stored as ' ' on insert and
            // update.
            [ColumnMap(DbField = "XLXSBJXDWL_XLBZID", CtrlName = "cbxXLBZID", Type = FieldType.String, DbTitle = "线缆标准ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
            public string XLXSBJXDWL_XLBZID
            {
                get
                {
                    return this._XLXSBJXDWL_XLBZID;
                }
                set
                {
                    this._XLXSBJXDWL_XLBZID = value;
                }

            }

            /// <summary>
            /// 原线缆标准ID
            /// </summary>
            private string _OLDXLBZID;
            [ColumnMap(DbField = "OLDXLBZID", CtrlName = "txtOLDXLBZID", Type = FieldType.String, DbTitle = "原线缆标准ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
            public string OLDXLBZID
            {
                get
                {
                    return this._OLDXLBZID;
                }
                set
                {
                    this._OLDXLBZID = value;
                }
            }


            /// <summary>
            /// 电压等级
            /// </summary>
            private string _XLXSBJXDWL_DYDJID;
            // The voltage level id takes part in locating the row together with the other four
            // ids.
            [ColumnMap(DbField = "XLXSBJXDWL_DYDJID", CtrlName = "cbxDYDJID", Type = FieldType.String, DbTitle = "电压等级ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
            public string XLXSBJXDWL_DYDJID
            {
                get
                {
                    return this._XLXSBJXDWL_DYDJID;
                }
                set
                {
                    this._XLXSBJXDWL_DYDJID = value;
                }

            }

            /// <summary>
            /// 原电压等级ID
            /// </summary>
            private string _OLDDYDJID;
            [ColumnMap(DbField = "OLDDYDJID", CtrlName = "txtOLDDYDJID", Type = FieldType.String, DbTitle = "原电压等级ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
            public string OLDDYDJID
            {
                get
                {
                    return this._OLDDYDJID;
                }
                set
                {
                    this._OLDDYDJID = value;
                }
            }


            /// <summary>
            /// 线缆颜色
            /// </summary>
            private string _XLXSBJXDWL_XLYSID;
            // Colour is the fifth id column; its OLDXLYSID companion locates the row on update.
            [ColumnMap(DbField = "XLXSBJXDWL_XLYSID", CtrlName = "cbxXLYSID", Type = FieldType.String, DbTitle = "线缆颜色ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
            public string XLXSBJXDWL_XLYSID
            {
                get
                {
                    return this._XLXSBJXDWL_XLYSID;
                }
                set
                {
                    this._XLXSBJXDWL_XLYSID = value;
                }

            }

            /// <summary>
            /// 原线缆颜色ID
            /// </summary>
            private string _OLDXLYSID;
            [ColumnMap(DbField = "OLDXLYSID", CtrlName = "txtOLDXLYSID", Type = FieldType.String, DbTitle = "原线缆颜色ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
            public string OLDXLYSID
            {
                get
                {
                    return this._OLDXLYSID;
                }
                set
                {
                    this._OLDXLYSID = value;
                }
            }

            /// <summary>
            /// 物料ID
            /// </summary>
            private string _XLXSBJXDWL_WLID;
            // Unlike the five ids, the material id has no isnull wrapper in insert or update, so a
            // null is written as it is.
            [ColumnMap(DbField = "XLXSBJXDWL_WLID", CtrlName = "txtWLID", Type = FieldType.String, DbTitle = "物料ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
            public string XLXSBJXDWL_WLID
            {
                get
                {
                    return this._XLXSBJXDWL_WLID;
                }
                set
                {
                    this._XLXSBJXDWL_WLID = value;
                }

            }

            /// <summary>
            /// 维护人
            /// </summary>
            private string _XLXSBJXDWL_WHR;
            // CtrlName txtWHR names the same control that the page's BeforeSave, OnNewRecorder and
            // OnCopyRecorder stamp with the session user name.
            [ColumnMap(DbField = "XLXSBJXDWL_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
            public string XLXSBJXDWL_WHR
            {
                get
                {
                    return this._XLXSBJXDWL_WHR;
                }
                set
                {
                    this._XLXSBJXDWL_WHR = value;
                }

            }
            /// <summary>
            /// 维护人ID
            /// </summary>
            private string _XLXSBJXDWL_WHRID;
            // Same control name as the hidden field the page fills with the session user id.
            [ColumnMap(DbField = "XLXSBJXDWL_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
            public string XLXSBJXDWL_WHRID
            {
                get
                {
                    return this._XLXSBJXDWL_WHRID;
                }
                set
                {
                    this._XLXSBJXDWL_WHRID = value;
                }
            }


            /// <summary>
            /// 维护时间
            /// </summary>
            private string _XLXSBJXDWL_WHSJ;
            // The maintenance time is kept as a string though typed FieldType.DateTime. It is the
            // only property marked IsKey = true and IsAllowNull = false, yet none of the table
            // statements filters on it.
            [ColumnMap(DbField = "XLXSBJXDWL_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
            public string XLXSBJXDWL_WHSJ
            {
                get
                {
                    return this._XLXSBJXDWL_WHSJ;
                }
                set
                {
                    this._XLXSBJXDWL_WHSJ = value;
                }

            }

}
}

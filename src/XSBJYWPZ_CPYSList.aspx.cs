/*
 * Lists XLXSBJCPYS rows in a grid, with product-use and colour names pulled in by left joins, and
 * defines the entity whose TableMap attribute carries the single-row select, insert, update and
 * delete SQL for that table. The grid reloads the same way after a standard query, a page change
 * and a delete: InitEntityByCondition, then GetSql, which returns the SQL and also adds bind
 * values to entity.Param, then a grid bind. Rows are identified by the key columns CPYT, XLJBXHID
 * and XXJGID, and blank key values are stored as a single space throughout the SQL.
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
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;


namespace BraraRia.CableSalesQuote

{
    public class SalesQuoteColourConfigList : SingleGridBase
    {

        protected gtGridView grdGrid;

        public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }


        /// <summary>
        /// Shared by GetSql, which adds filter parameters to its Param, by the grid binds, and by
        /// BeforeDelete, which adds the key parameters for the delete.
        /// </summary>
        SalesQuoteConfigEntity entity = new SalesQuoteConfigEntity();

        /// <summary>
        /// Its XLXHID, XLYSID and XXJGID fields, read through CurQueryEntity, are the optional
        /// filters GetSql applies.
        /// </summary>
        CableSpecQuery queryentity = new CableSpecQuery();

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860062;

            UMName = "销售报价业务配置";

            CurMaster = Master;

            ModuleGV = grdGrid;

            this.CurEntity = entity;

            this.CurQueryEntity = queryentity;

            sURLTarget = "XSBJYWPZ_CPYSInfo.aspx";

            sQueryURLTarget = "XSBJYWPZ_CPYSQuery.aspx";

            PageHeight = 500;

            PageWidth = 700;

            // Must list every name that moduleGV_RowDataBound and BeforeDelete look up through
            // grdGrid.DataKeys.
            this.DataKeyNames = new string[] { "XLXSBJCPYS_CPYT", "XLXSBJCPYS_XLJBXHID", "XLXSBJCPYS_XXJGID" };

            base.InitPage();

            if (!IsPostBack)
            {

                // On first load the grid is filled at once by running the standard query with null
                // arguments.
                Master_OnStandardQuery(null, null);

            }

        }



        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {


            // GetSql runs after InitEntityByCondition, so the new QuerySelSql and the parameters
            // it adds are set before base.Master_OnStandardQuery is called.
            InitEntityByCondition();


            entity.EntityTable.QuerySelSql = GetSql();


            base.Master_OnStandardQuery(sender, e);


            entity.GridDataBind(grdGrid, tSession);
        }


        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            InitEntityByCondition();


            entity.EntityTable.QuerySelSql = GetSql();

            base.moduleGV_PageIndexChanging(sender, e);


            // Clearing the selection after a page change stops BeforeDelete, which reads DataKeys
            // at SelectedIndex, from picking up whatever row sits at the old position on the new
            // page.
            grdGrid.SelectedIndex = -1;

        }


        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                // Only data rows have a DataKeys entry at their RowIndex. Their three trimmed key
                // values are added before the base row handling runs.
                LinkPageParam.AddString("XLXSBJCPYS_CPYT", grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJCPYS_CPYT"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJCPYS_XLJBXHID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJCPYS_XLJBXHID"].ToString().Trim());

                LinkPageParam.AddString("XLXSBJCPYS_XXJGID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSBJCPYS_XXJGID"].ToString().Trim());

            }
            base.moduleGV_RowDataBound(sender, e);
        }


        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {


            // Needs a selected row on the current page, since every key is read from DataKeys at
            // SelectedIndex. A blank XLJBXHID or XXJGID is sent as a single space, matching what
            // the insert stores through isnull(...,' '). For example, an empty XXJGID becomes ' ',
            // so the delete's isnull(:XLXSBJCPYS_XXJGID,' ') comparison still finds the row.
            entity.Param.Add("XLXSBJCPYS_CPYT", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPYS_CPYT"].ToString().Trim());
            entity.Param.Add("XLXSBJCPYS_XLJBXHID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPYS_XLJBXHID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPYS_XLJBXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJCPYS_XXJGID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPYS_XXJGID"].ToString().Trim().Equals("") ? " " : grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSBJCPYS_XXJGID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);

        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {

            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();


            entity.EntityTable.QuerySelSql = GetSql();


            entity.GridDataBind(grdGrid, tSession);


            // The selection is cleared because the deleted row's index no longer refers to it.
            grdGrid.SelectedIndex = -1;

            return true;
        }



        /// <summary>

        /// 组合SQL语句

        /// </summary>

        string GetSql()
        {


            System.Text.StringBuilder sql = new System.Text.StringBuilder();


            sql.AppendLine(" select XLXSBJCPYS_CPYT,XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_XXJGID,XLXSBJCPYS_XLYSID,XLXSBJCPYS_WHR,XLXSBJCPYS_WHRID,XLXSBJCPYS_WHSJ,");
            // A CPYT stored as a single space is shown as a space. Any other value is shown as the
            // trimmed code, a bar and the XLCPYT name, so code A1 with name N shows as A1|N.
            sql.AppendLine(" case when XLXSBJCPYS_CPYT=' ' then ' ' else rtrim(XLXSBJCPYS_CPYT)||'|'||XLCPYT_CPYTMC end as CPYT,");
            sql.AppendLine(" XLXSBJCPYS_XLJBXHID  as XLJBXHID,");
            sql.AppendLine(" rtrim(XLXSBJCPYS_XLYSID)||'|'||XLYSB_XLYSMC as XLYS");
            sql.AppendLine(" from XLXSBJCPYS ");
            sql.AppendLine(" left join XLCPYT on XLCPYT_CPYT=XLXSBJCPYS_CPYT");
            sql.AppendLine(" left join XLYSB on XLYSB_XLYSID=XLXSBJCPYS_XLYSID");
            // The 1=1 lets each optional filter below be appended with a leading AND, whether or
            // not an earlier filter was added.
            sql.AppendLine(" where 1=1");

            if (!CurQueryEntity.FieldByName("XLXHID").Value.Trim().Equals(""))
            {
                sql.AppendLine(" AND XLXSBJCPYS_XLJBXHID=:XLXSBJCPYS_XLJBXHID");
                entity.Param.Add("XLXSBJCPYS_XLJBXHID", CurQueryEntity.FieldByName("XLXHID").Value.Trim());

            }

            if (!CurQueryEntity.FieldByName("XLYSID").Value.Trim().Equals(""))
            {
                sql.AppendLine(" AND XLXSBJCPYS_XLYSID=:XLXSBJCPYS_XLYSID");
                entity.Param.Add("XLXSBJCPYS_XLYSID", CurQueryEntity.FieldByName("XLYSID").Value.Trim());
            }

            // XLXHID and XLYSID filter by exact match, but XXJGID matches as a substring: an input
            // of 3 is bound as %3% and finds any XXJGID containing 3.
            if (!CurQueryEntity.FieldByName("XXJGID").Value.Trim().Equals(""))
            {
                sql.AppendLine(" AND XLXSBJCPYS_XXJGID LIKE :XLXSBJCPYS_XXJGID");
                entity.Param.Add("XLXSBJCPYS_XXJGID", "%" + CurQueryEntity.FieldByName("XXJGID").Value.Trim() + "%");
            }

            // Rows without an XLCPYT match sort with display order 0; ties then fall back to CPYT
            // and XLJBXHID.
            sql.AppendLine(" order by isnull(XLCPYT_XSSX,0),XLXSBJCPYS_CPYT,XLXSBJCPYS_XLJBXHID ");

            return sql.ToString();


        }


    }



    // EntitySelSql loads each key column twice, with the second copy aliased as OLDCPYT,
    // OLDXLJBXHID or OLDXXJGID. UpdateSql writes the new key values but finds the row through the
    // OLD parameters, so editing a key changes the existing row instead of missing it. Insert,
    // update and delete all turn a null key parameter into a single space; for example, an insert
    // with no XLJBXHID stores ' '.
    [TableMap(Umid = 100860062, DbTableName = "XLXSBJCPYS", IsWorkFlow = false, DB = "DBERP", UseWhr = true,

                        EntitySelSql = "select XLXSBJCPYS_CPYT, XLXSBJCPYS_CPYT as OLDCPYT,XLXSBJCPYS_XLJBXHID, XLXSBJCPYS_XLJBXHID as OLDXLJBXHID,XLXSBJCPYS_XXJGID,XLXSBJCPYS_XXJGID as OLDXXJGID, XLXSBJCPYS_XLYSID,XLXSBJCPYS_WHR,XLXSBJCPYS_WHRID,XLXSBJCPYS_WHSJ  from XLXSBJCPYS where XLXSBJCPYS_CPYT=:XLXSBJCPYS_CPYT and  XLXSBJCPYS_XLJBXHID =:XLXSBJCPYS_XLJBXHID and XLXSBJCPYS_XXJGID =:XLXSBJCPYS_XXJGID",

                        UpdateSql = " update XLXSBJCPYS set XLXSBJCPYS_CPYT=isnull(:XLXSBJCPYS_CPYT,' '),XLXSBJCPYS_XLJBXHID=isnull(:XLXSBJCPYS_XLJBXHID,' '),XLXSBJCPYS_XXJGID=isnull(:XLXSBJCPYS_XXJGID,' '), XLXSBJCPYS_XLYSID=:XLXSBJCPYS_XLYSID,XLXSBJCPYS_WHR=:XLXSBJCPYS_WHR,XLXSBJCPYS_WHRID=:XLXSBJCPYS_WHRID,XLXSBJCPYS_WHSJ=:XLXSBJCPYS_WHSJ \r\n where XLXSBJCPYS_CPYT=:OLDCPYT and XLXSBJCPYS_XLJBXHID = :OLDXLJBXHID and XLXSBJCPYS_XXJGID=:OLDXXJGID ",

                        InsertSql = " insert into XLXSBJCPYS(XLXSBJCPYS_CPYT,XLXSBJCPYS_XLJBXHID,XLXSBJCPYS_XXJGID,XLXSBJCPYS_XLYSID,XLXSBJCPYS_WHR,XLXSBJCPYS_WHRID,XLXSBJCPYS_WHSJ)  values(isnull(:XLXSBJCPYS_CPYT,' '),isnull(:XLXSBJCPYS_XLJBXHID,' ') ,isnull(:XLXSBJCPYS_XXJGID,' ') ,:XLXSBJCPYS_XLYSID,:XLXSBJCPYS_WHR,:XLXSBJCPYS_WHRID,:XLXSBJCPYS_WHSJ)"

        , DeleteSql = " delete from XLXSBJCPYS where XLXSBJCPYS_CPYT=isnull(:XLXSBJCPYS_CPYT,' ') and XLXSBJCPYS_XLJBXHID=isnull(:XLXSBJCPYS_XLJBXHID,' ') and XLXSBJCPYS_XXJGID=isnull(:XLXSBJCPYS_XXJGID,' ') ")]

    public class SalesQuoteConfigEntity : EntityManager
    {

        private string _XLXSBJCPYS_CPYT;

        [ColumnMap(CtrlName = "ProductTypeComboBox", Type = FieldType.String, DbField = "XLXSBJCPYS_CPYT", DbTitle = "产品用途", DefaultValue = "", IsKey = true, IsAllowNull = false, Length = 4)]

        public string XLXSBJCPYS_CPYT
        {

            get { return _XLXSBJCPYS_CPYT; }
            set { _XLXSBJCPYS_CPYT = value; }
        }



        // Holds CPYT as loaded by EntitySelSql. UpdateSql matches on :OLDCPYT, so this must keep
        // the pre-edit value for a key change to reach the stored row.
        private string _OLDCPYT;

        [ColumnMap(CtrlName = "OldProductTypeField", Type = FieldType.String, DbField = "OLDCPYT", DbTitle = "原产品用途", DefaultValue = "", IsKey = false, IsAllowNull = true, Length = 4)]

        public string OLDCPYT
        {

            get { return _OLDCPYT; }
            set { _OLDCPYT = value; }
        }

        private string _XLXSBJCPYS_XLJBXHID;

        [ColumnMap(CtrlName = "BasicModelComboBox", Type = FieldType.String, DbField = "XLXSBJCPYS_XLJBXHID", DbTitle = "线缆基本型号", DefaultValue = "", IsKey = true, IsAllowNull = true, Length = 40)]

        public string XLXSBJCPYS_XLJBXHID
        {

            get { return _XLXSBJCPYS_XLJBXHID; }
            set { _XLXSBJCPYS_XLJBXHID = value; }
        }



        private string _OLDXLJBXHID;

        [ColumnMap(CtrlName = "OldBasicModelField", Type = FieldType.String, DbField = "OLDXLJBXHID", DbTitle = "原线缆基本型号", DefaultValue = "", IsKey = false, IsAllowNull = true, Length = 40)]

        public string OLDXLJBXHID
        {

            get { return _OLDXLJBXHID; }
            set { _OLDXLJBXHID = value; }
        }



        private string _XLXSBJCPYS_XXJGID;

        [ColumnMap(CtrlName = "StructureTextBox", Type = FieldType.String, DbField = "XLXSBJCPYS_XXJGID", DbTitle = "芯线结构", DefaultValue = "", IsKey = true, IsAllowNull = true, Length = 30)]

        public string XLXSBJCPYS_XXJGID
        {

            get { return _XLXSBJCPYS_XXJGID; }
            set { _XLXSBJCPYS_XXJGID = value; }
        }



        private string _OLDXXJGID;

        [ColumnMap(CtrlName = "txtOLDXXJGID", Type = FieldType.String, DbField = "OLDXXJGID", DbTitle = "原芯线结构", DefaultValue = "", IsKey = false, IsAllowNull = true, Length = 30)]

        public string OLDXXJGID
        {

            get { return _OLDXXJGID; }
            set { _OLDXXJGID = value; }
        }

        private string _XLXSBJCPYS_XLYSID;

        [ColumnMap(CtrlName = "ColorComboBox", Type = FieldType.String, DbField = "XLXSBJCPYS_XLYSID", DbTitle = "颜色", DefaultValue = "", IsKey = false, IsAllowNull = false, Length = 10)]

        public string XLXSBJCPYS_XLYSID
        {

            get { return _XLXSBJCPYS_XLYSID; }
            set { _XLXSBJCPYS_XLYSID = value; }
        }

        private string _XLXSBJCPYS_WHR;

        [ColumnMap(CtrlName = "txtWHR", Type = FieldType.String, DbField = "XLXSBJCPYS_WHR", DbTitle = "维护人", DefaultValue = "", IsKey = false, IsAllowNull = true, Length = 30)]

        public string XLXSBJCPYS_WHR
        {

            get { return _XLXSBJCPYS_WHR; }
            set { _XLXSBJCPYS_WHR = value; }
        }

        private string _XLXSBJCPYS_WHRID;

        [ColumnMap(CtrlName = "txtWHRID", Type = FieldType.String, DbField = "XLXSBJCPYS_WHRID", DbTitle = "维护人ID", DefaultValue = "", IsKey = false, IsAllowNull = true, Length = 10)]

        public string XLXSBJCPYS_WHRID
        {

            get { return _XLXSBJCPYS_WHRID; }
            set { _XLXSBJCPYS_WHRID = value; }
        }

        private string _XLXSBJCPYS_WHSJ;

        [ColumnMap(CtrlName = "MaintainTimeBox", Type = FieldType.DateTime, DbField = "XLXSBJCPYS_WHSJ", DbTitle = "维护时间", DefaultValue = "", IsKey = true, IsAllowNull = false, Length = 18)]

        public string XLXSBJCPYS_WHSJ
        {

            get { return _XLXSBJCPYS_WHSJ; }
            set { _XLXSBJCPYS_WHSJ = value; }
        }

    }
}

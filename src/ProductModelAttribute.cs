/*
 * Maps rows of the XLXHCPTXWH table in DBERP to an entity keyed by the pair XLXHCPTXWH_XLXHID and
 * XLXHCPTXWH_XLXHFJSX. The table attribute holds all five statements, and each :name parameter
 * matches a mapped DbField, so the property values fill them. EntitySelSql reads
 * XLXHCPTXWH_XLXHFJSX a second time as OLD_XLXHCPTXWH_XLXHFJSX, and UpdateSql sets the new value
 * but finds the row by the old one. A changed second key part therefore still updates the row it
 * was loaded from, while DeleteSql matches on the current values. QuerySelSql ends in where 1=1,
 * so any condition added to it has to begin with and.
 */
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.LockFunction;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS.Pur;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPROAS.WorkFlow;

namespace BraraRia.CableSalesQuote
{	
    /// <summary>
    /// 表名：XLXHCPTXWH
    /// 标题：型号产品特性维护
    /// 模块编号：Q100860167
    /// </summary>
    [TableMapAttribute(DB = "DBERP",
        DbTableName = "XLXHCPTXWH",
        Umid = 100860167,
        IsWorkFlow = false, UseWhr = true,
        QuerySelSql = @" select XLXHCPTXWH_XLXHID,XLXHCPTXWH_XLXHFJSX,
                            XLXHCPTXWH_WHR,XLXHCPTXWH_WHRID,XLXHCPTXWH_WHSJ
                     from   XLXHCPTXWH
                     where 1=1",
        EntitySelSql = @" select XLXHCPTXWH_XLXHID,XLXHCPTXWH_XLXHFJSX,XLXHCPTXWH_XLXHFJSX as OLD_XLXHCPTXWH_XLXHFJSX,
                             XLXHCPTXWH_WHR,XLXHCPTXWH_WHRID,XLXHCPTXWH_WHSJ
                      from   XLXHCPTXWH
                      where XLXHCPTXWH_XLXHID=:XLXHCPTXWH_XLXHID and XLXHCPTXWH_XLXHFJSX=:XLXHCPTXWH_XLXHFJSX ",
        UpdateSql = @" update XLXHCPTXWH set XLXHCPTXWH_XLXHFJSX=:XLXHCPTXWH_XLXHFJSX,
                                           XLXHCPTXWH_WHR=:XLXHCPTXWH_WHR,
                                           XLXHCPTXWH_WHRID=:XLXHCPTXWH_WHRID,
                                           XLXHCPTXWH_WHSJ=:XLXHCPTXWH_WHSJ
                            where XLXHCPTXWH_XLXHID=:XLXHCPTXWH_XLXHID and XLXHCPTXWH_XLXHFJSX=:OLD_XLXHCPTXWH_XLXHFJSX ",
        InsertSql = @" insert into  XLXHCPTXWH(XLXHCPTXWH_XLXHID,XLXHCPTXWH_XLXHFJSX,
                                           XLXHCPTXWH_WHR,XLXHCPTXWH_WHRID,XLXHCPTXWH_WHSJ)
                          values(:XLXHCPTXWH_XLXHID,:XLXHCPTXWH_XLXHFJSX,
                                 :XLXHCPTXWH_WHR,:XLXHCPTXWH_WHRID,:XLXHCPTXWH_WHSJ)",
        DeleteSql = @" delete from XLXHCPTXWH where XLXHCPTXWH_XLXHID=:XLXHCPTXWH_XLXHID and XLXHCPTXWH_XLXHFJSX=:XLXHCPTXWH_XLXHFJSX ")]
    public class ProductModelAttribute : EntityManager
    {
        // Holds the first key part. It appears in every where clause of the mapped statements, and
        // UpdateSql never sets it, so an edit cannot move a row to another XLXHCPTXWH_XLXHID.
        private string _XLXHCPTXWH_XLXHID;
        /// <summary>
        /// 型号
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXHCPTXWH_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLXHCPTXWH_XLXHID
        {
            get
            {
                return _XLXHCPTXWH_XLXHID;
            }

            set
            {
                // Stores the value as given, with no trimming or length check.
                _XLXHCPTXWH_XLXHID = value;
            }
        }

        // Holds the second key part. Unlike the first, UpdateSql writes it, so an edit can change
        // it; the row is then found through OLD_XLXHCPTXWH_XLXHFJSX.
        private string _XLXHCPTXWH_XLXHFJSX;
        /// <summary>
        /// 附加属性	
        /// </summary>
        [ColumnMapAttribute(
            DbField = "XLXHCPTXWH_XLXHFJSX",
            CtrlName = "txtXLXHFJSX",
            DbTitle = "附加属性",
            Type = FieldType.String,
            DefaultValue = "",
            IsAllowNull = false, IsKey = true, Length = 50)]
        public string XLXHCPTXWH_XLXHFJSX
        {
            get
            {
                return _XLXHCPTXWH_XLXHFJSX;
            }

            set
            {
                // A value of up to 50 characters fits both this column and its OLD_ copy, which
                // share the same length.
                _XLXHCPTXWH_XLXHFJSX = value;
            }
        }

        /// <summary>
        /// 附加属性 as loaded: an edit finds its row by it (the model is locked in edit).
        /// </summary>
        [ColumnMapAttribute(DbField = "OLD_XLXHCPTXWH_XLXHFJSX", CtrlName = "txtOLD_XLXHFJSX", DbTitle = "原附加属性", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50)]
        public string OLD_XLXHCPTXWH_XLXHFJSX { get; set; }

        // Written by both InsertSql and UpdateSql, so every edit overwrites it. The map allows
        // null and at most 30 characters.
        private string _XLXHCPTXWH_WHR;
        /// <summary>
        /// 维护人	
        /// </summary>
        [ColumnMapAttribute(
            DbField = "XLXHCPTXWH_WHR",
            CtrlName = "txtWHR",
            Type = FieldType.String,
            DbTitle = "维护人",
            DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXHCPTXWH_WHR
        {
            get
            {
                return _XLXHCPTXWH_WHR;
            }

            set
            {
                _XLXHCPTXWH_WHR = value;
            }
        }

        // Paired with XLXHCPTXWH_WHR in every statement that writes it. The map allows at most 10
        // characters here, against 30 for the name.
        private string _XLXHCPTXWH_WHRID;
        /// <summary>
        /// 维护人ID
        /// </summary>
        [ColumnMapAttribute(
            DbField = "XLXHCPTXWH_WHRID",
            CtrlName = "txtWHRID",
            Type = FieldType.String,
            DbTitle = "维护人ID",
            DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXHCPTXWH_WHRID
        {
            get
            {
                return _XLXHCPTXWH_WHRID;
            }

            set
            {
                _XLXHCPTXWH_WHRID = value;
            }
        }

        // Held as a string even though the map types the column FieldType.DateTime with length 18,
        // so whatever is assigned is kept as text in this property.
        private string _XLXHCPTXWH_WHSJ;
        /// <summary>
        /// 维护时间	
        /// </summary>
        [ColumnMapAttribute(
            DbField = "XLXHCPTXWH_WHSJ",
            CtrlName = "datWHSJ",
            Type = FieldType.DateTime,
            DbTitle = "维护时间",
            DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXHCPTXWH_WHSJ
        {
            get
            {
                return _XLXHCPTXWH_WHSJ;
            }

            set
            {
                _XLXHCPTXWH_WHSJ = value;
            }
        }

    }
}

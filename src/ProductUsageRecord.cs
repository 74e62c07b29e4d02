/*
 * Maps one row of table XLXSBJDYZZ3BSY1 onto a class derived from EntityManager. Each property
 * carries a ColumnMap attribute that ties it to a database field, a form control, a title, a
 * length and nullability. The TableMap attribute on the class supplies the SQL used to list, load,
 * insert, update and delete rows. The named parameters in that SQL match the DbField names of the
 * properties. The key column is loaded twice so that an edited key can still find its original
 * row.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; 
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.Common;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// EntitySelSql returns CPYT a second time under the alias old_XLXSBJDYZZ3BSY1_CPYT, and
    /// UpdateSql filters on :old_XLXSBJDYZZ3BSY1_CPYT. Because of this, changing the product usage
    /// from, say, "A" to "B" updates the row still stored as "A". DeleteSql and EntitySelSql filter
    /// on the current key instead. QuerySelSql leaves out the alias and sorts rows by CPYT.
    /// </summary>
    [TableMap(DB = "DBERP",DbTableName = "XLXSBJDYZZ3BSY1", Umid = 100860022,IsWorkFlow = false, IsAttach = false,QuerySelSql = "select XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_BZ,   XLXSBJDYZZ3BSY1_WHR, XLXSBJDYZZ3BSY1_WHRID,XLXSBJDYZZ3BSY1_WHSJ from XLXSBJDYZZ3BSY1 where 1=1 order by XLXSBJDYZZ3BSY1_CPYT ",EntitySelSql = "select XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_CPYT as old_XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_BZ,     XLXSBJDYZZ3BSY1_WHR, XLXSBJDYZZ3BSY1_WHRID,XLXSBJDYZZ3BSY1_WHSJ from XLXSBJDYZZ3BSY1  where  XLXSBJDYZZ3BSY1_CPYT =:XLXSBJDYZZ3BSY1_CPYT ",UpdateSql = "update XLXSBJDYZZ3BSY1 set  XLXSBJDYZZ3BSY1_CPYT= :XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_BZ=:XLXSBJDYZZ3BSY1_BZ,  XLXSBJDYZZ3BSY1_WHR= :XLXSBJDYZZ3BSY1_WHR, XLXSBJDYZZ3BSY1_WHRID= :XLXSBJDYZZ3BSY1_WHRID, XLXSBJDYZZ3BSY1_WHSJ= :XLXSBJDYZZ3BSY1_WHSJ  where XLXSBJDYZZ3BSY1_CPYT = :old_XLXSBJDYZZ3BSY1_CPYT ", InsertSql = "insert into XLXSBJDYZZ3BSY1(XLXSBJDYZZ3BSY1_CPYT, XLXSBJDYZZ3BSY1_BZ,  XLXSBJDYZZ3BSY1_WHR, XLXSBJDYZZ3BSY1_WHRID,XLXSBJDYZZ3BSY1_WHSJ) values(:XLXSBJDYZZ3BSY1_CPYT, :XLXSBJDYZZ3BSY1_BZ,  :XLXSBJDYZZ3BSY1_WHR, :XLXSBJDYZZ3BSY1_WHRID, :XLXSBJDYZZ3BSY1_WHSJ) ",DeleteSql = "delete from XLXSBJDYZZ3BSY1 where XLXSBJDYZZ3BSY1_CPYT=:XLXSBJDYZZ3BSY1_CPYT ")]
    public class ProductUsageRecord : EntityManager
    {
        private string _ProductUsage;
        /// <summary>
        /// Backs OldProductUsage, which holds the key value as it was when the row was loaded.
        /// </summary>
        private string _OldProductUsage;
        private string _Remark;
        private string _Maintainer;
        private string _MaintainerId;
        private string _MaintainTime;

        /// <summary>
        /// Primary key column; it may not be null, is at most 4 characters and is bound to the
        /// control cbxCPYT.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY1_CPYT", CtrlName = "cbxCPYT",Type = FieldType.String,DbTitle = "产品用途", DefaultValue = "",IsAllowNull = false, IsKey = true, Length =4)]
        public string ProductUsage
        {
            get
            {
                return _ProductUsage;
            }
            set
            {
                _ProductUsage = value;
            }
        }
        /// <summary>
        /// Mapped to the SQL alias rather than a real table column, so only EntitySelSql fills it.
        /// It is hidden from print and supplies the :old_ parameter of UpdateSql.
        /// </summary>
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY1_CPYT", CtrlName = "txtOLDCPYT",Type = FieldType.String,DbTitle = "产品用途", DefaultValue = "",PrintVisible = false,IsAllowNull = true, IsKey = true, Length = 4)]
        public string OldProductUsage
        {
            get
            {
                return _OldProductUsage;
            }
            set
            {
                _OldProductUsage = value;
            }
        }
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY1_BZ", CtrlName = "txtBZ",Type = FieldType.String,DbTitle = "备注", DefaultValue = "",IsAllowNull = true, IsKey = false, Length =250)]
        public string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
            }
        }
        /// <summary>
        /// Maintainer name, up to 30 characters; MaintainerId below holds the maintainer's number,
        /// up to 10.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY1_WHR", CtrlName = "txtWHR",Type = FieldType.String,DbTitle = "维护人", DefaultValue = "",IsAllowNull = true, IsKey = false, Length =30)]
        public string Maintainer
        {
            get
            {
                return _Maintainer;
            }
            set
            {
                _Maintainer = value;
            }
        }
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY1_WHRID", CtrlName = "txtWHRID",Type = FieldType.String,DbTitle = "维护人工号", DefaultValue = "",IsAllowNull = true, IsKey = false, Length =10)]
        public string MaintainerId
        {
            get
            {
                return _MaintainerId;
            }
            set
            {
                _MaintainerId = value;
            }
        }
        /// <summary>
        /// The mapping declares a DateTime type with length 18, while the property holds the value
        /// as a string.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY1_WHSJ", CtrlName = "datWHSJ",Type = FieldType.DateTime,DbTitle = "维护时间", DefaultValue = "",IsAllowNull = true, IsKey = false, Length =18)]
        public string MaintainTime
        {
            get
            {
                return _MaintainTime;
            }
            set
            {
                _MaintainTime = value;
            }
        }
    }
}

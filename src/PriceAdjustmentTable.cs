/*
 * Maps rows of the XLXSJGBYZZA table onto a string-only entity whose select, update and delete SQL
 * lives in its TableMap attribute, and declares a named query with a single field. A row links an
 * adjustment table id to a product category, a specification and a factor id. The category and
 * specification have Old twins, which must keep their loaded values, because UpdateSql finds the
 * row by those OLD_ parameters while it sets the new ones.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;
    
    /// <summary>
    /// QuerySelSql also returns XLXSJGBYZZA_YZZ, which has no property here and is left out of
    /// EntitySelSql. UpdateSql and DeleteSql match only the table id, category and specification.
    /// When several factor ids share that triple, one update or delete therefore touches all of
    /// them, and the update leaves YZID unchanged. InsertSql's 1 &lt;&gt; 1 returns no rows.
    /// </summary>
    [TableMap(DB="DBERP",DbTableName="XLXSJGBYZZA",Umid=100860164, IsWorkFlow=false,IsAttach = false,UseWhr=false,
              QuerySelSql = @"select XLXSJGBYZZA_JGBID, XLXSJGBYZZA_CPMLID, XLXSJGBYZZA_XLGGID, 
 XLXSJGBYZZA_YZID, XLXSJGBYZZA_YZZ, XLXSJGBYZZA_WHR, XLXSJGBYZZA_WHRID, XLXSJGBYZZA_WHSJ 
 from XLXSJGBYZZA 
 where 1=1 ",EntitySelSql = @" select XLXSJGBYZZA_JGBID,XLXSJGBYZZA_CPMLID,XLXSJGBYZZA_XLGGID,XLXSJGBYZZA_YZID, 
 XLXSJGBYZZA_WHR,XLXSJGBYZZA_WHRID,XLXSJGBYZZA_WHSJ 
 from XLXSJGBYZZA 
 where XLXSJGBYZZA_JGBID=:XLXSJGBYZZA_JGBID and XLXSJGBYZZA_CPMLID =:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID =:XLXSJGBYZZA_XLGGID    and XLXSJGBYZZA_YZID=:XLXSJGBYZZA_YZID",
UpdateSql = @" update XLXSJGBYZZA  set XLXSJGBYZZA_JGBID = :XLXSJGBYZZA_JGBID,  XLXSJGBYZZA_CPMLID=:XLXSJGBYZZA_CPMLID, XLXSJGBYZZA_XLGGID=:XLXSJGBYZZA_XLGGID,   XLXSJGBYZZA_WHR=:XLXSJGBYZZA_WHR, XLXSJGBYZZA_WHRID=:XLXSJGBYZZA_WHRID, XLXSJGBYZZA_WHSJ=:XLXSJGBYZZA_WHSJ  where XLXSJGBYZZA_JGBID =:XLXSJGBYZZA_JGBID  and XLXSJGBYZZA_CPMLID =:OLD_XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID=:OLD_XLXSJGBYZZA_XLGGID  ",InsertSql = @" select XLXSJGBYZZA_JGBID from XLXSJGBYZZA where 1 <> 1 ",
DeleteSql = @" delete from XLXSJGBYZZA where XLXSJGBYZZA_JGBID =:XLXSJGBYZZA_JGBID  and XLXSJGBYZZA_CPMLID=:XLXSJGBYZZA_CPMLID and XLXSJGBYZZA_XLGGID=:XLXSJGBYZZA_XLGGID ")]
    public class PriceAdjustmentTable : EntityManager
    {
        /// <summary>
        /// Required but not flagged as a key. Every single-row statement still filters on its
        /// current value, and with no Old twin, editing it points the update at other rows.
        /// </summary>
        private string _AdjustmentTableId;
        
        private string _ProductCategoryId;
        /// <summary>
        /// The _Old fields feed only the OLD_ parameters of UpdateSql and are never selected.
        /// </summary>
        private string _OldProductCategoryId;
        
        private string _SpecificationId;
        private string _OldSpecificationId;
        
        /// <summary>
        /// A key part in its ColumnMap, and EntitySelSql matches on it. UpdateSql neither sets it
        /// nor filters on it.
        /// </summary>
        private string _FactorId;
        
        
        private string _MaintainedBy;
        
        private string _MaintainerNumber;
        
        private string _MaintainedAt;
        
        [ColumnMap(DbField="XLXSJGBYZZA_JGBID",CtrlName="txtJGBID",DbTitle="调价表", Type=FieldType.String,
            DefaultValue="", IsAllowNull=false,IsKey=false,Length=8)]
        public string AdjustmentTableId
        {
            get
            {
                return this._AdjustmentTableId;
            }
            set
            {
                this._AdjustmentTableId = value ;
            }
        }
        
        [ColumnMap(DbField="XLXSJGBYZZA_CPMLID",CtrlName="cbxCPMLID",DbTitle="产品目录", Type=FieldType.String,
            DefaultValue="", IsAllowNull=false,IsKey=true,Length=2)]
        public string ProductCategoryId
        {
            get
            {
                return this._ProductCategoryId;
            }
            set
            {
                this._ProductCategoryId = value ;
            }
        }
        
        /// <summary>
        /// Keeps the loaded category. Example: if a row read with category A is switched to B, this
        /// stays A, so the where clause finds the stored row while the set clause writes B.
        /// </summary>
        [ColumnMap(DbField="OLD_XLXSJGBYZZA_CPMLID",CtrlName="txtOLD_CPMLID",DbTitle="原产品目录", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=40, PrintVisible = false)]
        public string OldProductCategoryId
        {
            get
            {
                return this._OldProductCategoryId;
            }
            set
            {
                this._OldProductCategoryId = value ;
            }
        }
        
        [ColumnMap(DbField="XLXSJGBYZZA_XLGGID",CtrlName="txtXLGGID",DbTitle="规格", Type=FieldType.String,
            DefaultValue="", IsAllowNull=false,IsKey=true,Length=60)]
        public string SpecificationId
        {
            get
            {
                return this._SpecificationId;
            }
            set
            {
                this._SpecificationId = value ;
            }
        }
        
        /// <summary>
        /// Does the same for the specification. It must be set alongside OldProductCategoryId,
        /// because the update filters on both.
        /// </summary>
        [ColumnMap(DbField="OLD_XLXSJGBYZZA_XLGGID",CtrlName="txtOLD_XLGGID",DbTitle="原规格", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=60, PrintVisible = false)]
        public string OldSpecificationId
        {
            get
            {
                return this._OldSpecificationId;
            }
            set
            {
                this._OldSpecificationId = value ;
            }
        }
        
        [ColumnMap(DbField="XLXSJGBYZZA_YZID",CtrlName="txtYZID",DbTitle="调价因子编码", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=10)]
        public string FactorId
        {
            get
            {
                return this._FactorId;
            }
            set
            {
                this._FactorId = value ;
            }
        }
        
        
        [ColumnMap(DbField="XLXSJGBYZZA_WHR",CtrlName="txtWHR",DbTitle="维护人", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=30)]
        public string MaintainedBy
        {
            get
            {
                return this._MaintainedBy;
            }
            set
            {
                this._MaintainedBy = value ;
            }
        }
        
        [ColumnMap(DbField="XLXSJGBYZZA_WHRID",CtrlName="txtWHRID",DbTitle="维护人工号", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
        public string MaintainerNumber
        {
            get
            {
                return this._MaintainerNumber;
            }
            set
            {
                this._MaintainerNumber = value ;
            }
        }
        
        /// <summary>
        /// A DateTime column carried as a string. This class does no conversion.
        /// </summary>
        [ColumnMap(DbField="XLXSJGBYZZA_WHSJ",CtrlName="datWHSJ",DbTitle="维护时间", Type=FieldType.DateTime,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
        public string MaintainedAt
        {
            get
            {
                return this._MaintainedAt;
            }
            set
            {
                this._MaintainedAt = value ;
            }
        }
    }
    
    /// <summary>
    /// A named query whose only field definition is JGBID, the suffix shared with the adjustment
    /// table id column, registered with a caption and a false flag.
    /// </summary>
    public class PriceAdjustmentQuery3 : TBaseNamedQuery
    {
        /// <summary>
        /// The constructor registers the field, so every instance has it before any caller uses the
        /// query.
        /// </summary>
        public PriceAdjustmentQuery3()
        {
            base.AddFieldDefs("JGBID", "调价表", false);
        }
    }
}

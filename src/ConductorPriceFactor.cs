/*
 * Maps one row of the XLXSBJDYZZI table onto an entity whose properties are all strings, and puts
 * every SQL statement for the row in the TableMap attribute. The ColumnMap on each property pairs
 * it with a column or a bind name. A row is found by the adjustment table id, process category,
 * voltage level, conductor type, the two core section limits and the three model filters, and
 * every single-row statement also matches the adjustment factor id. The editable parts of that
 * identity each have an Old twin, which must keep the value the row was loaded with, because
 * UpdateSql finds the row through the OLD_ parameters while it writes the new values.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;
    
    // QuerySelSql ends in an always-true where so more and-conditions can follow it. EntitySelSql
    // reads a single row and adds the pricing method through a left join on the factor id, limited
    // to MXBH 'BJD', so the pricing method is null when no joined row exists. UpdateSql sets every
    // stored column from the current values and filters on the OLD_ values, except the table id,
    // which it matches as it now stands. InsertSql's 1 <> 1 is never true, so it returns the
    // column layout and no rows.
    [TableMap(DB="DBERP",DbTableName="XLXSBJDYZZI",Umid=100860149, IsWorkFlow=false,IsAttach = false, UseWhr=false,
              QuerySelSql = @" select XLXSBJDYZZI_JGBID, XLXSBJDYZZI_YZID,XLXSBJDYZZI_GYFLBM,XLXSBJDYZZI_DTLX,XLXSBJDYZZI_DYDJID,XLXSBJDYZZI_ZXJMSX,XLXSBJDYZZI_ZXJMXX, 
 XLXSBJDYZZI_XHBHZF1,XLXSBJDYZZI_XHBHZF2,XLXSBJDYZZI_XHBBHZF, XLXSBJDYZZI_YZZ, XLXSBJDYZZI_WHR, XLXSBJDYZZI_WHRID, XLXSBJDYZZI_WHSJ 
 from XLXSBJDYZZI 
 where 1=1 ",EntitySelSql = @" select XLXSBJDYZZI_JGBID, XLXSBJDYZZI_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZI_GYFLBM, XLXSBJDYZZI_ZXJMSX, XLXSBJDYZZI_ZXJMXX, XLXSBJDYZZI_DTLX, XLXSBJDYZZI_XHBHZF1,XLXSBJDYZZI_DYDJID,XLXSBJDYZZI_XHBHZF2, XLXSBJDYZZI_XHBBHZF, XLXSBJDYZZI_YZZ, XLXSBJDYZZI_WHR, XLXSBJDYZZI_WHRID, XLXSBJDYZZI_WHSJ  from XLXSBJDYZZI left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZI_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID and XLXSBJDYZZI_YZID =:XLXSBJDYZZI_YZID   and XLXSBJDYZZI_GYFLBM =:XLXSBJDYZZI_GYFLBM  and XLXSBJDYZZI_DTLX =:XLXSBJDYZZI_DTLX and XLXSBJDYZZI_DYDJID =:XLXSBJDYZZI_DYDJID  and XLXSBJDYZZI_ZXJMSX=:XLXSBJDYZZI_ZXJMSX and XLXSBJDYZZI_ZXJMXX=:XLXSBJDYZZI_ZXJMXX   and XLXSBJDYZZI_XHBHZF1=:XLXSBJDYZZI_XHBHZF1 and XLXSBJDYZZI_XHBHZF2=:XLXSBJDYZZI_XHBHZF2 and XLXSBJDYZZI_XHBBHZF=:XLXSBJDYZZI_XHBBHZF",
UpdateSql = @" update XLXSBJDYZZI  set XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID , XLXSBJDYZZI_YZID =:XLXSBJDYZZI_YZID   , XLXSBJDYZZI_GYFLBM =:XLXSBJDYZZI_GYFLBM , XLXSBJDYZZI_DYDJID =:XLXSBJDYZZI_DYDJID , XLXSBJDYZZI_DTLX =:XLXSBJDYZZI_DTLX , XLXSBJDYZZI_ZXJMSX=:XLXSBJDYZZI_ZXJMSX , XLXSBJDYZZI_ZXJMXX=:XLXSBJDYZZI_ZXJMXX   , XLXSBJDYZZI_XHBHZF1=:XLXSBJDYZZI_XHBHZF1 , XLXSBJDYZZI_XHBHZF2=:XLXSBJDYZZI_XHBHZF2 , XLXSBJDYZZI_XHBBHZF=:XLXSBJDYZZI_XHBBHZF,XLXSBJDYZZI_YZZ=:XLXSBJDYZZI_YZZ, XLXSBJDYZZI_WHR=:XLXSBJDYZZI_WHR,XLXSBJDYZZI_WHRID=:XLXSBJDYZZI_WHRID,XLXSBJDYZZI_WHSJ=:XLXSBJDYZZI_WHSJ   where XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID and XLXSBJDYZZI_YZID =:OLD_XLXSBJDYZZI_YZID   and XLXSBJDYZZI_GYFLBM =:OLD_XLXSBJDYZZI_GYFLBM and XLXSBJDYZZI_DTLX =:OLD_XLXSBJDYZZI_DTLX and XLXSBJDYZZI_DYDJID =:OLD_XLXSBJDYZZI_DYDJID  and XLXSBJDYZZI_ZXJMSX=:OLD_XLXSBJDYZZI_ZXJMSX and XLXSBJDYZZI_ZXJMXX=:OLD_XLXSBJDYZZI_ZXJMXX   and XLXSBJDYZZI_XHBHZF1=:OLD_XLXSBJDYZZI_XHBHZF1 and XLXSBJDYZZI_XHBHZF2=:OLD_XLXSBJDYZZI_XHBHZF2 and XLXSBJDYZZI_XHBBHZF=:OLD_XLXSBJDYZZI_XHBBHZF",InsertSql = @" select XLXSBJDYZZI_JGBID from XLXSBJDYZZI where 1 <> 1 ",
DeleteSql = @" delete from XLXSBJDYZZI  where XLXSBJDYZZI_JGBID =:XLXSBJDYZZI_JGBID and XLXSBJDYZZI_YZID =:XLXSBJDYZZI_YZID   and XLXSBJDYZZI_GYFLBM =:XLXSBJDYZZI_GYFLBM  and XLXSBJDYZZI_DTLX =:XLXSBJDYZZI_DTLX and XLXSBJDYZZI_DYDJID =:XLXSBJDYZZI_DYDJID and XLXSBJDYZZI_ZXJMSX=:XLXSBJDYZZI_ZXJMSX and XLXSBJDYZZI_ZXJMXX=:XLXSBJDYZZI_ZXJMXX   and XLXSBJDYZZI_XHBHZF1=:XLXSBJDYZZI_XHBHZF1 and XLXSBJDYZZI_XHBHZF2=:XLXSBJDYZZI_XHBHZF2 and XLXSBJDYZZI_XHBBHZF=:XLXSBJDYZZI_XHBBHZF")]
    public class ConductorPriceFactor : EntityManager
    {
        // Has no Old twin. The update compares the table id with its current value, so changing it
        // before saving sends the update to rows under the new id instead of moving this row.
        private string _AdjustmentTableId;
        
        private string _ProcessCategoryCode;
        // This and the other _Old fields feed only the OLD_ parameters of UpdateSql. No statement
        // selects a column by those names, so they stay unset until the caller copies the loaded
        // values into them.
        private string _OldProcessCategoryCode;
        
        private string _VoltageLevelId;
        private string _OldVoltageLevelId;
        
        
        private string _ConductorType;
        private string _OldConductorType;
        
        private string _CoreSectionUpperLimit;
        private string _OldCoreSectionUpperLimit;
        
        private string _CoreSectionLowerLimit;
        private string _OldCoreSectionLowerLimit;
        
        private string _ModelIncludeFilter1;
        private string _OldModelIncludeFilter1;
        
        private string _ModelIncludeFilter2;
        private string _OldModelIncludeFilter2;
        
        private string _ModelExcludeFilter;
        private string _OldModelExcludeFilter;
        
        // Its ColumnMap does not mark it as a key, yet EntitySelSql, UpdateSql and DeleteSql all
        // put it in their where clauses, so it still takes part in finding a row.
        private string _AdjustmentFactorId;
        private string _OldAdjustmentFactorId;
        
        // Filled only by EntitySelSql, from the joined XLXSTZYZ table. QuerySelSql does not select
        // it and UpdateSql never writes it.
        private string _PricingMethod;
        
        // A numeric column held as text. UpdateSql writes it, but it plays no part in locating the
        // row.
        private string _FactorValue;
        
        
        // The three maintenance fields are plain data columns that the update sets from their
        // current values. Nothing in this class fills them in.
        private string _MaintainedBy;
        
        private string _MaintainerNumber;
        
        private string _MaintainedAt;
        
        // Required, with at most 8 characters. It is the one key part that every single-row
        // statement matches by its current value.
        [ColumnMap(DbField="XLXSBJDYZZI_JGBID",CtrlName="txtJGBID",DbTitle="调价表编号", Type=FieldType.String,
                    DefaultValue="", IsAllowNull=false,IsKey=true,Length=8)]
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
        
        // Marked as a key yet nullable. All statements compare with =, and a SQL NULL never equals
        // a bound value, so a row holding NULL here cannot be reached by the entity select, the
        // update or the delete.
        [ColumnMap(DbField="XLXSBJDYZZI_GYFLBM",CtrlName="cbxGYFLBM",DbTitle="工艺分类编码", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=20)]
        public string ProcessCategoryCode
        {
            get
            {
                return this._ProcessCategoryCode;
            }
            set
            {
                this._ProcessCategoryCode = value ;
            }
        }
        
        // Must hold the code the row was read with before saving. If it holds the edited code or
        // is left unset, the update's where clause matches no stored row and nothing changes.
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_GYFLBM",CtrlName="txtOLD_GYFLBM",DbTitle="原工艺分类编码", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=20, PrintVisible = false)]
        public string OldProcessCategoryCode
        {
            get
            {
                return this._OldProcessCategoryCode;
            }
            set
            {
                this._OldProcessCategoryCode = value ;
            }
        }
        
        // A key part of up to 20 characters. UpdateSql sets it like the other key columns, so an
        // edit here moves the row to a new key, provided OldVoltageLevelId still names the
        // original.
        [ColumnMap(DbField="XLXSBJDYZZI_DYDJID",CtrlName="cbxDYDJID",DbTitle="电压等级", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=20)]
        public string VoltageLevelId
        {
            get
            {
                return this._VoltageLevelId;
            }
            set
            {
                this._VoltageLevelId = value ;
            }
        }
        
        // Bound only to OLD_XLXSBJDYZZI_DYDJID, and hidden from print like the category twin. Keep
        // it in step with VoltageLevelId whenever a row is loaded.
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_DYDJID",CtrlName="txtOLD_DYDJID",DbTitle="原电压等级ID", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=20, PrintVisible = false)]
        public string OldVoltageLevelId
        {
            get
            {
                return this._OldVoltageLevelId;
            }
            set
            {
                this._OldVoltageLevelId = value ;
            }
        }
        
        // A key part of at most 10 characters. It is matched exactly, together with every other
        // key part.
        [ColumnMap(DbField="XLXSBJDYZZI_DTLX",CtrlName="cbxDTLX",DbTitle="导体类型", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=10)]
        public string ConductorType
        {
            get
            {
                return this._ConductorType;
            }
            set
            {
                this._ConductorType = value ;
            }
        }
        
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_DTLX",CtrlName="txtOLD_DTLX",DbTitle="原导体类型", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=10, PrintVisible = false)]
        public string OldConductorType
        {
            get
            {
                return this._OldConductorType;
            }
            set
            {
                this._OldConductorType = value ;
            }
        }
        
        // A numeric key held as text, with default 0 and no nulls allowed. With the lower limit it
        // forms the section range, but the statements match both limits with =, not as a range
        // test.
        [ColumnMap(DbField="XLXSBJDYZZI_ZXJMSX",CtrlName="txtZXJMSX",DbTitle="主芯截面上限", Type=FieldType.Number,
                    DefaultValue="0", IsAllowNull=false,IsKey=true,Length=0)]
        public string CoreSectionUpperLimit
        {
            get
            {
                return this._CoreSectionUpperLimit;
            }
            set
            {
                this._CoreSectionUpperLimit = value ;
            }
        }
        
        // Supplies the original upper limit to the update. Example: for a row loaded with upper 25
        // and lower 0, after the user enters upper 50 and lower 25, the twins still hold 25 and 0.
        // The where clause then finds the stored row, and the set clause writes 50 and 25.
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_ZXJMSX",CtrlName="txtOLD_ZXJMSX",DbTitle="原主芯截面上限", Type=FieldType.String,
                    DefaultValue="0", IsAllowNull=true,IsKey=false,Length=0)]
        public string OldCoreSectionUpperLimit
        {
            get
            {
                return this._OldCoreSectionUpperLimit;
            }
            set
            {
                this._OldCoreSectionUpperLimit = value ;
            }
        }
        
        // The lower end of the section range. Nothing in this class compares it with
        // CoreSectionUpperLimit.
        [ColumnMap(DbField="XLXSBJDYZZI_ZXJMXX",CtrlName="txtZXJMXX",DbTitle="主芯截面下限", Type=FieldType.Number,
                    DefaultValue="0", IsAllowNull=false,IsKey=true,Length=0)]
        public string CoreSectionLowerLimit
        {
            get
            {
                return this._CoreSectionLowerLimit;
            }
            set
            {
                this._CoreSectionLowerLimit = value ;
            }
        }
        
        // Holds the lower limit as loaded, for the OLD_ parameter. It pairs with
        // OldCoreSectionUpperLimit.
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_ZXJMXX",CtrlName="txtOLD_ZXJMXX",DbTitle="原主芯截面下限", Type=FieldType.String,
                    DefaultValue="0", IsAllowNull=true,IsKey=false,Length=0)]
        public string OldCoreSectionLowerLimit
        {
            get
            {
                return this._OldCoreSectionLowerLimit;
            }
            set
            {
                this._OldCoreSectionLowerLimit = value ;
            }
        }
        
        // Up to 250 characters, stored without this class reading the text. As a key part it must
        // match the stored text in full through =.
        [ColumnMap(DbField="XLXSBJDYZZI_XHBHZF1",CtrlName="txtXHBHZF1",DbTitle="型号包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=250)]
        public string ModelIncludeFilter1
        {
            get
            {
                return this._ModelIncludeFilter1;
            }
            set
            {
                this._ModelIncludeFilter1 = value ;
            }
        }
        
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_XHBHZF1",CtrlName="txtOLD_XHBHZF1",DbTitle="原型号包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
        public string OldModelIncludeFilter1
        {
            get
            {
                return this._OldModelIncludeFilter1;
            }
            set
            {
                this._OldModelIncludeFilter1 = value ;
            }
        }
        
        // A second include filter with its own key column and the same caption as the first.
        // Swapping the texts of the two filters therefore gives a different key.
        [ColumnMap(DbField="XLXSBJDYZZI_XHBHZF2",CtrlName="txtXHBHZF2",DbTitle="型号包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=250)]
        public string ModelIncludeFilter2
        {
            get
            {
                return this._ModelIncludeFilter2;
            }
            set
            {
                this._ModelIncludeFilter2 = value ;
            }
        }
        
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_XHBHZF2",CtrlName="txtOLD_XHBHZF2",DbTitle="原型号包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
        public string OldModelIncludeFilter2
        {
            get
            {
                return this._OldModelIncludeFilter2;
            }
            set
            {
                this._OldModelIncludeFilter2 = value ;
            }
        }
        
        // The exclude counterpart of the two include filters, with its own 250-character column.
        // As a key part it follows the same exact-match rule.
        [ColumnMap(DbField="XLXSBJDYZZI_XHBBHZF",CtrlName="txtXHBBHZF",DbTitle="型号不包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=true,Length=250)]
        public string ModelExcludeFilter
        {
            get
            {
                return this._ModelExcludeFilter;
            }
            set
            {
                this._ModelExcludeFilter = value ;
            }
        }
        
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_XHBBHZF",CtrlName="txtOLD_XHBBHZF",DbTitle="原型号不包含", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=250)]
        public string OldModelExcludeFilter
        {
            get
            {
                return this._OldModelExcludeFilter;
            }
            set
            {
                this._OldModelExcludeFilter = value ;
            }
        }
        
        // Also the join column for PricingMethod. EntitySelSql pairs it with XLXSTZYZ_YZID, so
        // changing it and reloading can change the pricing method returned.
        [ColumnMap(DbField="XLXSBJDYZZI_YZID",CtrlName="cbxYZID",DbTitle="调价因子编码", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
        public string AdjustmentFactorId
        {
            get
            {
                return this._AdjustmentFactorId;
            }
            set
            {
                this._AdjustmentFactorId = value ;
            }
        }
        
        // Used in the update's where clause, so it must hold the factor id as loaded, even though
        // the ColumnMap does not flag the factor id as a key.
        [ColumnMap(DbField="OLD_XLXSBJDYZZI_YZID",CtrlName="txtOLD_YZID",DbTitle="原调价因子编码", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=10)]
        public string OldAdjustmentFactorId
        {
            get
            {
                return this._OldAdjustmentFactorId;
            }
            set
            {
                this._OldAdjustmentFactorId = value ;
            }
        }
        
        // Its DbField names a column of the joined table, not of XLXSBJDYZZI.
        [ColumnMap(DbField="XLXSTZYZ_JJFS",CtrlName="cbxJJFS",DbTitle="调价方式", Type=FieldType.String,
            DefaultValue="", IsAllowNull=true,IsKey=false,Length=2)]
        public string PricingMethod
        {
            get
            {
                return this._PricingMethod;
            }
            set
            {
                this._PricingMethod = value ;
            }
        }
        
        // Nullable with default 0, unlike the two section limits, which forbid nulls.
        [ColumnMap(DbField="XLXSBJDYZZI_YZZ",CtrlName="txtYZZ",DbTitle="因子值", Type=FieldType.Number,
                    DefaultValue="0", IsAllowNull=true,IsKey=false,Length=0)]
        public string FactorValue
        {
            get
            {
                return this._FactorValue;
            }
            set
            {
                this._FactorValue = value ;
            }
        }
        
        [ColumnMap(DbField="XLXSBJDYZZI_WHR",CtrlName="txtWHR",DbTitle="维护人", Type=FieldType.String,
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
        
        [ColumnMap(DbField="XLXSBJDYZZI_WHRID",CtrlName="txtWHRID",DbTitle="维护人工号", Type=FieldType.String,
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
        
        // A DateTime column carried as a string. This class does no conversion between the two.
        [ColumnMap(DbField="XLXSBJDYZZI_WHSJ",CtrlName="datWHSJ",DbTitle="维护时间", Type=FieldType.DateTime,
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
}

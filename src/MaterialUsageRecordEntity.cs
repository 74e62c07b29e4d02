/*
 * Maps one header row of table XLXSBJYLZD in database DBERP to properties, supplies the SQL that
 * the EntityObject base runs to load, insert, update and delete that row, and drives the row's
 * workflow. KEY holds the key value and is copied into the XLXSBJYLZDMX detail object whenever it
 * is set, and again before a by-key load or an update, so header and detail always work on the
 * same key. The insert and update SQL never write the workflow columns. WFAfterAction writes them
 * after each completed action, then runs step-specific work through the static helpers and throws
 * to reject the step when a helper reports an error. CanSubmit runs pre-checks chosen by the same
 * step ids before a submission is allowed.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.Script.Serialization;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Control;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    #region<<< 自定义注释 >>>
    /// <summary>
    /// XLXSBJYLZD 的实体对象(代码自动生成，更改此文件会使以后生成文件被覆盖.)
    /// 标签属性：Table表名称,IsWf是否启用工作流,IsDetail是否存在主从表
    /// </summary>
    #endregion

    [EntityType(Db="DBERP",Table="XLXSBJYLZD", IsWf=true, IsWhr=false,
        IsAttach=true, DocGrpId="XLXSBJYLZD_DOCGRPID", DocFjs="XLXSBJYLZD_FJS")]
    public class MaterialUsageRecordEntity : EntityObject
    {
        #region ========加载数据=============
        /// <summary>
        /// Backing value of KEY. SetQuerySqlByKey binds it as the XLXSBJYLZD_SQDH parameter, and
        /// QueriedByKey and Updated push it into the detail object.
        /// </summary>
        private string _KEY;
        /// <summary>
        /// Setting KEY also sets the detail object's KEY, so the setter requires _XLXSBJYLZDMX to
        /// be non-null. The field initializer provides the object, but the XLXSBJYLZDMX setter can
        /// replace it with null. ScriptIgnore keeps KEY out of JavaScriptSerializer output.
        /// </summary>
        [ScriptIgnore]
        public string KEY { get { return _KEY; } set { _KEY = value; _XLXSBJYLZDMX.KEY = value;  } }
        #endregion

        #region ===================映射字段=================
        /// <summary>
        ///	'XLXSBJYLZD_SQDH','申请单号','Char',10,'','0','','txtSQDH','未知','','N',10,'','','Y'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_SQDH", CtlName = "txtSQDH", DbTitle = "申请单号", CtlType = FieldType.String, DefValue = "", IsNullable = false, IsKey = true, Len = 10)]
        public string XLXSBJYLZD_SQDH
        {
            // This is the key column (IsKey = true, not nullable). Delete, update and by-key
            // select all filter on it, and the static helpers receive it as sSQDH. Every property
            // reads through GetField and writes through SetField under its DbField name. The
            // getters call ToString and Trim, so they always return a trimmed string whatever the
            // column type, and checks against "" elsewhere work on padded Char values.
            get { return GetField("XLXSBJYLZD_SQDH").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_SQDH", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_SQRGH','申请人','Char',10,'','0','','cbxSQRGH','未知','','Y',10,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_SQRGH", CtlName = "cbxSQRGH", DbTitle = "申请人", CtlType = FieldType.String, DefValue = "", Len = 10, IsNullable = true, IsKey = false)]
        public string XLXSBJYLZD_SQRGH
        {
            get { return GetField("XLXSBJYLZD_SQRGH").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_SQRGH", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_SQSJ','申请时间','Date',10,'getdate()','0','','datSQSJ','未知','','Y',10,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_SQSJ", CtlName = "datSQSJ", DbTitle = "申请时间", CtlType = FieldType.DateTime, DefValue = "", Len = 10, IsNullable = true, IsKey = false)]
        public string XLXSBJYLZD_SQSJ
        {
            // Date value exposed as a string (CtlType DateTime). The attribute's DefValue is
            // empty, so this attribute supplies no default.
            get { return GetField("XLXSBJYLZD_SQSJ").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_SQSJ", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WCSJ','完成时间','Date',10,'','0','','datWCSJ','未知','','Y',10,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WCSJ", CtlName = "datWCSJ", DbTitle = "完成时间", CtlType = FieldType.DateTime, DefValue = "", Len = 10, IsNullable = true, IsKey = false)]
        public string XLXSBJYLZD_WCSJ
        {
            // Written by insert and update like the other header fields. UpdateWCSJ also sets it
            // to DateTime.Now when WFAfterAction reaches step "0060" on Send.
            get { return GetField("XLXSBJYLZD_WCSJ").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WCSJ", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_BJDID','报价单号','Char',20,'','0','','txtBJDID','未知','','Y',20,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_BJDID", CtlName = "txtBJDID", DbTitle = "报价单号", CtlType = FieldType.String, DefValue = "", Len = 20, IsNullable = true, IsKey = false)]
        public string XLXSBJYLZD_BJDID
        {
            // Links the header to an XLXSBJD row. The select queries left-join on it to fetch
            // XLXSBJD_TXY, GetJGBIDorJGCIDS follows it on to XLXSJGB, and InsXLXSCLQD copies it
            // into XLXSCLQD_BJDID.
            get { return GetField("XLXSBJYLZD_BJDID").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_BJDID", value); }
        }


        /// <summary>
        ///	'XLXSBJD_TXY','销售员','Varchar',30,'','0','','cbxTXY','未知','','Y',30,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJD_TXY", DbTitle = "销售员", IsKey = false,
            DbType = DbColumnType.VarChar, Len = 30, IsNullable = true, DefValue = "", CtlName = "cbxTXY", CtlType = FieldType.String)]
        public string XLXSBJD_TXY
        {
            // This column belongs to the joined XLXSBJD table and is filled only by SetQuerySql
            // and SetQuerySqlByKey. It is absent from the insert and update SQL, so assigning it
            // changes nothing stored.
            get { return GetField("XLXSBJD_TXY").ToString().Trim(); }
            set { SetField("XLXSBJD_TXY", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_BZ','备注','Char',250,'','0','','txtBZ','未知','','Y',250,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_BZ", CtlName = "txtBZ", DbTitle = "备注", CtlType = FieldType.String, DefValue = "", Len = 250, IsNullable = true, IsKey = false)]
        public string XLXSBJYLZD_BZ
        {
            get { return GetField("XLXSBJYLZD_BZ").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_BZ", value); }
        }


        /// <summary>
        ///	'XLXSBJYLZD_FJS','附件数','',0,'','0','','txtFJS','未知','','Y',0,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_FJS", CtlName = "txtFJS", CtlType = FieldType.String, DbTitle = "附件数", DefValue = "0", IsNullable = true, IsKey = false, Len = 0)]
        public string XLXSBJYLZD_FJS
        {
            // The attachment count column, named as DocFjs in the EntityType attribute. Its
            // default is "0".
            get { return GetField("XLXSBJYLZD_FJS").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_FJS", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_DOCGRPID','文档组号','',0,'','0','','txtDOCGRPID','未知','','Y',0,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_DOCGRPID", CtlName = "txtDOCGRPID", CtlType = FieldType.Number, DbTitle = "文档组号", DefValue = "0", IsNullable = true, IsKey = false, Len = 0)]
        public string XLXSBJYLZD_DOCGRPID
        {
            // The column named as DocGrpId in the EntityType attribute. CtlType is Number, but the
            // value is held as a string with default "0".
            get { return GetField("XLXSBJYLZD_DOCGRPID").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_DOCGRPID", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WHR','维护人','Char',30,'','0','','txtWHR','未知','','Y',30,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WHR", CtlName = "txtWHR", CtlType = FieldType.String, DbTitle = "维护人", DefValue = "", IsNullable = true, IsKey = false, Len = 30)]
        public string XLXSBJYLZD_WHR
        {
            get { return GetField("XLXSBJYLZD_WHR").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WHR", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WHRID','维护人工号','Char',10,'','0','','txtWHRID','未知','','Y',10,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WHRID", CtlName = "txtWHRID", CtlType = FieldType.Number, DbTitle = "维护人工号", DefValue = "", IsNullable = true, IsKey = false, Len = 10)]
        public string XLXSBJYLZD_WHRID
        {
            get { return GetField("XLXSBJYLZD_WHRID").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WHRID", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WHSJ','维护时间','Date',8,'','0','','datWHSJ','未知','','Y',8,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WHSJ", CtlName = "datWHSJ", CtlType = FieldType.DateTime, DbTitle = "维护时间", DefValue = "", IsNullable = true, IsKey = false, Len = 8)]
        public string XLXSBJYLZD_WHSJ
        {
            get { return GetField("XLXSBJYLZD_WHSJ").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WHSJ", value); }
        }


        /// <summary>
        ///	'XLXSBJYLZD_WPID','流程状态','Char',4,'','0','','txtWPID','未知','','Y',4,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WPID", CtlName = "txtWPID", DbTitle = "流程状态", CtlType = FieldType.Number, DefValue = "", IsNullable = true, IsKey = false, Len = 4)]
        public string XLXSBJYLZD_WPID
        {
            // WPID, WFID and WFINST are loaded by the select queries but left out of the insert
            // and update SQL; only WFAfterAction writes them. CanSubmit passes the stored WFID and
            // WPID to WFGetBZSWID to choose its checks.
            get { return GetField("XLXSBJYLZD_WPID").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WPID", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WFID','工作流号','Varchar',10,'','0','','txtWFID','未知','','Y',10,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WFID", DbTitle = "工作流号", IsKey = false,
            DbType = DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtWFID", CtlType = FieldType.Number, PrintVisible = false)]
        public string XLXSBJYLZD_WFID
        {
            get { return GetField("XLXSBJYLZD_WFID").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WFID", value); }
        }

        /// <summary>
        ///	'XLXSBJYLZD_WFINST','实例号','Int',0,'','0','','txtWFINST','未知','','Y',0,'','','N'
        /// </summary>

        [DataMember(DbField = "XLXSBJYLZD_WFINST", DbTitle = "实例号", IsKey = false,
            DbType = DbColumnType.Integer, Len = 0, IsNullable = true, DefValue = "", CtlName = "txtWFINST", CtlType = FieldType.Number, PrintVisible = false)]
        public string XLXSBJYLZD_WFINST
        {
            // Together with WFID, this identifies the workflow instance that WFOnGetParam's 制定人
            // query uses to find the header.
            get { return GetField("XLXSBJYLZD_WFINST").ToString().Trim(); }
            set { SetField("XLXSBJYLZD_WFINST", value); }
        }

        #endregion

        #region <<< DataWorker >>>

        /// <summary>
        /// Removes the header row only, appending to the builder that base.SetDeleteSql returns.
        /// Deleted removes the detail rows afterwards.
        /// </summary>
        public override SqlBuilder SetDeleteSql()
        {
            SqlBuilder input = base.SetDeleteSql();
            input.Add(@"delete from XLXSBJYLZD where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH");
            return input;
        }

        /// <summary>
        /// Lists eleven header columns with matching parameters. XLXSBJD_TXY is left out because it
        /// comes from the join, and the workflow columns are left out because WFAfterAction writes
        /// them.
        /// </summary>
        public override SqlBuilder SetInsertSql()
        {
            SqlBuilder input = base.SetInsertSql();
            input.Add(@" insert into XLXSBJYLZD");
            input.Add(@"   (   ");
            input.Add(@"       XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ,");
            input.Add(@"       XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ,");
            input.Add(@"       XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID,");
            input.Add(@"       XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ");
            input.Add(@"   )   ");
            input.Add(@" values(");
            input.Add(@"       :XLXSBJYLZD_SQDH,:XLXSBJYLZD_SQRGH,:XLXSBJYLZD_SQSJ,");
            input.Add(@"       :XLXSBJYLZD_WCSJ,:XLXSBJYLZD_BJDID,:XLXSBJYLZD_BZ,");
            input.Add(@"       :XLXSBJYLZD_FJS,:XLXSBJYLZD_DOCGRPID,");
            input.Add(@"       :XLXSBJYLZD_WHR,:XLXSBJYLZD_WHRID,:XLXSBJYLZD_WHSJ");
            input.Add(@"   )   ");

            return input;
        }

        /// <summary>
        /// The key is bound once for both SET and WHERE. The statement can therefore only touch a
        /// row whose key already equals the current value, and it cannot rename the key.
        /// </summary>
        public override SqlBuilder SetUpdateSql()
        {
            SqlBuilder input = base.SetUpdateSql();
            input.Add(@"update XLXSBJYLZD set ");
            input.Add(@"       XLXSBJYLZD_SQDH=:XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH=:XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ=:XLXSBJYLZD_SQSJ,");
            input.Add(@"       XLXSBJYLZD_WCSJ=:XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID=:XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ=:XLXSBJYLZD_BZ,");
            input.Add(@"       XLXSBJYLZD_FJS=:XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID=:XLXSBJYLZD_DOCGRPID,");
            input.Add(@"       XLXSBJYLZD_WHR=:XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID=:XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ=:XLXSBJYLZD_WHSJ ");
            input.Add(@" where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH ");

            return input;
        }

		/// <summary>
		/// Selects header rows with the workflow columns, including ACTNAME, WFAWAITER and
		/// WFHANDLER, which have no properties here, plus the joined XLXSBJD_TXY. The left join
		/// keeps headers whose XLXSBJYLZD_BJDID matches no XLXSBJD row; for those, XLXSBJD_TXY
		/// comes back null.
		/// </summary>
		public override SqlBuilder SetQuerySql()
		{
		    SqlBuilder input = base.SetQuerySql();
		    this.Entites.Columns.Clear();//不装载数据集
		    input.Add(@" select ");
		    input.Add(@"       XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ,");
            input.Add(@"       XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ,");
            input.Add(@"       XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID,");
            input.Add(@"       XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ,");
            input.Add(@"       XLXSBJYLZD_WFID,XLXSBJYLZD_WPID,XLXSBJYLZD_WFINST,XLXSBJYLZD_ACTNAME,XLXSBJYLZD_WFAWAITER,XLXSBJYLZD_WFHANDLER, ");
		    input.Add(@"       XLXSBJD_TXY ");
		    input.Add(@" from XLXSBJYLZD ");
		    input.Add(@"	left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID  ");
		    // The 1=1 leaves the statement open, so further conditions can be appended starting
		    // with and.
		    input.Add(@" where 1=1 ");

		    return input;
		}

        /// <summary>
        /// Uses the same column list and join as SetQuerySql, restricted to a single key.
        /// </summary>
        public override SqlBuilder SetQuerySqlByKey()
        {
            SqlBuilder input = base.SetQuerySqlByKey();
            input.Add(@" select ");
		    input.Add(@"       XLXSBJYLZD_SQDH,XLXSBJYLZD_SQRGH,XLXSBJYLZD_SQSJ,");
            input.Add(@"       XLXSBJYLZD_WCSJ,XLXSBJYLZD_BJDID,XLXSBJYLZD_BZ,");
		    input.Add(@"       XLXSBJYLZD_FJS,XLXSBJYLZD_DOCGRPID,");
		    input.Add(@"       XLXSBJYLZD_WHR,XLXSBJYLZD_WHRID,XLXSBJYLZD_WHSJ,");
		    input.Add(@"       XLXSBJYLZD_WFID,XLXSBJYLZD_WPID,XLXSBJYLZD_WFINST,XLXSBJYLZD_ACTNAME,XLXSBJYLZD_WFAWAITER,XLXSBJYLZD_WFHANDLER, ");
            input.Add(@"       XLXSBJD_TXY ");
            input.Add(@" from XLXSBJYLZD ");
		    input.Add(@"	left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID  ");
            input.Add(@" where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH ");

            // Binds _KEY, not the XLXSBJYLZD_SQDH property, so KEY must be set before a by-key
            // load.
            input.ParamByName("XLXSBJYLZD_SQDH").Value = _KEY;
            return input;
        }

        /// <summary>
        /// 根据主键装载单据实体
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <returns>成功返回True否则返回False</returns>
        public override bool QueriedByKey(SqlBuilder SQL)
        {
            // Gives the detail object the header's key before the base load. Without this step the
            // detail would keep whatever key it was last given.
            this.XLXSBJYLZDMX.KEY = _KEY;
            return base.QueriedByKey(SQL);
        }

        /// <summary>
        /// 修改单据实体
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <returns>成功返回True否则返回False</returns>
        public override bool Updated(SqlBuilder SQL)
        {
            // Same key hand-over as in QueriedByKey, done before the base update runs.
            this.XLXSBJYLZDMX.KEY = _KEY;
            return base.Updated(SQL);
        }

        /// <summary>
        /// 删除单据实体
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <returns>成功返回True否则返回False</returns>
        public override bool Deleted(SqlBuilder SQL)
        {
            // The header is deleted by the base first. If that fails, false is returned and the
            // detail rows are left untouched.
            if (base.Deleted(SQL) == false) return false;
            try
            {
                // Detail rows are removed through a separate builder on the DBERP handle, keyed by
                // the XLXSBJYLZD_SQDH property. Any exception is swallowed and reported as false,
                // after the header delete has already run.
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL1 = new SqlBuilder(dbe);
                SQL1.Clear();
                SQL1.Params.Clear();
                SQL1.Add("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH =:XLXSBJYLZDMX_SQDH");
                SQL1.ParamByName("XLXSBJYLZDMX_SQDH").Value = this.XLXSBJYLZD_SQDH;
                dbe.ExecSQL(SQL1);
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region ==================工作流=================
        /// <summary>
        /// Registers the two parameter names that WFOnGetParam answers, after whatever names the
        /// base adds.
        /// </summary>
        public override void WFOnGetParamName(ref List<string> ParamList)
        {
            base.WFOnGetParamName(ref ParamList);
            ParamList.Add("制定人");
            ParamList.Add("材料价缺失");
        }

        /// <summary>
        /// The base answers first. The two branches below then overwrite Value and set Succeess
        /// only for their own names, so every other name keeps the base result.
        /// </summary>
        public override void WFOnGetParam(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess)
        {
            base.WFOnGetParam(Sender, ParamName, ref Value, ref Succeess);
            
            if (ParamName == "制定人")
            {
                // Finds the users through Sender's workflow id and instance, not through this
                // entity's key, by joining detail rows to their header.
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL1 = new SqlBuilder(dbe);
                SQL1.Clear();
                SQL1.Add("select  distinct XLXSBJYLZDMX_ZDRGH from XLXSBJYLZDMX  ");
                SQL1.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
                SQL1.Add("   where 1=1 ");
                SQL1.Add(" and XLXSBJYLZD_WFID=:pWFID and XLXSBJYLZD_WFINST=:pWFINST ");
                SQL1.ParamByName("pWFID").Value = Sender.WFID;
                SQL1.ParamByName("pWFINST").Value = Sender.WFInst;
                DataSet ds = dbe.OpenDataSet(SQL1);
                // Collects each non-blank trimmed XLXSBJYLZDMX_ZDRGH once, even though the SQL
                // already uses distinct, because two ids can differ only in trailing spaces.
                // Example: rows "A01 ", "", "A01", "B02" give the list A01, B02.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    List<string> UsersList = new List<string>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        if (!ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim().Equals("") && !UsersList.Contains(ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim()))
                        {
                            UsersList.Add(ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim());
                        }
                    }
                    for (int i = 0; i < UsersList.Count; i++)
                    {
                        // Each id is appended to Value followed by a comma. The Trim calls below
                        // strip leading and trailing commas, so "A01,B02," becomes "A01,B02".
                        Value += UsersList[i].Trim() + ",";
                    }
                    Value = Value.TrimStart(',').TrimEnd(',');
                }
                else
                {
                    // With no detail rows the parameter is an empty string, and Succeess is still
                    // set to true.
                    Value = "";
                }
                Succeess = true;
            }
            // Gives "Y" when at least one detail row of this entity's key has XLXSBJYLZDMX_BZDBZ
            // other than 'Y' (null counts as not 'Y') and XLXSBJYLZDMX_HSCLCB at or below zero;
            // otherwise "N". A null HSCLCB fails the <=0 test, so such rows do not count.
            if (ParamName == "材料价缺失")
            {
                TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL1 = new SqlBuilder(dbe);
                SQL1.Clear();
                SQL1.Add(@"select top 1 'Y' from XLXSBJYLZDMX
                            where XLXSBJYLZDMX_SQDH=:pSQDH
                            and isnull(XLXSBJYLZDMX_BZDBZ,' ')<>'Y'
                            and XLXSBJYLZDMX_HSCLCB<=0");
                SQL1.ParamByName("pSQDH").Value = this.XLXSBJYLZD_SQDH;
                DataSet ds = dbe.OpenDataSet(SQL1);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Value = "Y";
                }
                else
                {
                    Value = "N";
                }
                Succeess = true;
            }
        }
        /// <summary>
        /// 工作流动作后发生
        /// </summary>
        /// <param name="sender">流程对象</param>
        public delegate void _dWFAfterAction(TWorkflow sender);
        /// <summary>
        /// Private delegate behind the _WFAfterAction event. The explicit add and remove accessors
        /// combine handlers into it, and WFAfterAction invokes it once the header's workflow
        /// columns are updated.
        /// </summary>
        private _dWFAfterAction afterActionHandler;
        public event _dWFAfterAction _WFAfterAction
        {
            add
            {
                afterActionHandler += value;
            }
            remove
            {
                afterActionHandler -= value;
            }
        }
        /// <summary>
        /// Does nothing unless ActionIsDone is true. Any exception thrown here, from the SQL, an
        /// event handler or a step branch, propagates to the workflow caller.
        /// </summary>
        public override void WFAfterAction(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            base.WFAfterAction(Sender, Action, ActionIsDone);

            if (ActionIsDone)
            {
                // Runs on Sender.dbe. The same builder is later handed to the helpers, and each
                // helper clears it before adding its own text.
                SqlBuilder SQL = new SqlBuilder(Sender.dbe);
                SQL.Clear();
                SQL.Add(" update XLXSBJYLZD ");
                SQL.Add(" set XLXSBJYLZD_WFID = :WFID, ");
                SQL.Add("     XLXSBJYLZD_WFINST = :WFINST, ");
                SQL.Add("     XLXSBJYLZD_WPID = :WPID, ");
                SQL.Add("     XLXSBJYLZD_WFAWAITER = :WFAWAITER, ");
                SQL.Add("     XLXSBJYLZD_WFHANDLER = :WFHANDLER, ");
                SQL.Add("     XLXSBJYLZD_ACTNAME = :ACTNAME ");
                SQL.Add(" where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH ");
                SQL.ParamByName("WFID").Value = Sender.WFID;
                SQL.ParamByName("WFINST").Value = Sender.WFInst;
                SQL.ParamByName("WPID").Value = Sender.WPID;
                SQL.ParamByName("WFAWAITER").Value = Sender.Awaiter;
                SQL.ParamByName("WFHANDLER").Value = Sender.Handler;
                SQL.ParamByName("ACTNAME").Value = Sender.GetWFActionName(Action);
                SQL.ParamByName("XLXSBJYLZD_SQDH").Value = this.XLXSBJYLZD_SQDH;

                Sender.dbe.ExecSQL(SQL);
                // Handlers run after the header update and before the step-specific work. An
                // exception from a handler therefore skips that work.
                if (afterActionHandler != null) afterActionHandler(Sender);

                // The step id comes from Sender's WFID and WPID. Each branch below needs both a
                // particular step id and a particular action.
                string sBZSWID = TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
                string sSQDH = this.XLXSBJYLZD_SQDH;
                CMISproSession ts = getSession();
                string sErrorMsg = "";

                #region 进入配置材料用量准时，插入用量数据
                // Step "0050" on Send creates the missing XLXSCLQD rows. The helper signals
                // success with an empty message, and any message becomes an Exception.
                if (sBZSWID.Equals("0050") && Action == TWFAction.Send)
                {
                    sErrorMsg = "";
                    MaterialUsageRecordEntity.InsXLXSCLQD(SQL, Sender.dbe, sSQDH,ts, ref sErrorMsg);
                    if (!sErrorMsg.Equals(""))
                    {
                        ActionIsDone = false;
                        //你真正想阻止流程发生改变，必需在工作流动作之后产生异常来阻止
                        throw new Exception(sErrorMsg);
                    }
                }
                #endregion
                #region 进入转市场状态时，修改互换版本状态
                // Step "0055" on Send runs UpdateHZBZ for this key.
                if (sBZSWID.Equals("0055") && Action == TWFAction.Send)
                {
                    sErrorMsg = "";
                    MaterialUsageRecordEntity.UpdateHZBZ(SQL, Sender.dbe, sSQDH, ref sErrorMsg);
                    if (!sErrorMsg.Equals(""))
                    {
                        ActionIsDone = false;
                        //你真正想阻止流程发生改变，必需在工作流动作之后产生异常来阻止
                        throw new Exception(sErrorMsg);
                    }
                }
                #endregion
                #region 修改完成时间
                // Step "0060" on Send stamps the completion time through UpdateWCSJ.
                if (sBZSWID.Equals("0060") && Action == TWFAction.Send)
                {
                    sErrorMsg = "";
                    MaterialUsageRecordEntity.UpdateWCSJ(SQL, Sender.dbe, sSQDH, ref sErrorMsg);
                    if (!sErrorMsg.Equals(""))
                    {
                        ActionIsDone = false;
                        //你真正想阻止流程发生改变，必需在工作流动作之后产生异常来阻止
                        throw new Exception(sErrorMsg);
                    }
                }
                #endregion
                #region 转处理的时候需要修改指定人
                // Step "0030" on Back moves the detail rows held by the current user to the new
                // awaiter.
                if (sBZSWID.Equals("0030") && Action == TWFAction.Back)
                {
                    sErrorMsg = "";
                    // Only the last comma-separated awaiter is used. Example: ",A01,B02," trims to
                    // "A01,B02", splits into A01 and B02, and the loop keeps "B02". An empty
                    // Awaiter splits into one empty element, so no update runs.
                    string sNewWFAwaiter = Sender.Awaiter;
                    string sNewWFAwaiter1 = sNewWFAwaiter.TrimEnd(',');
                    string sNewWFAwaiter2 = sNewWFAwaiter1.TrimStart(',');
                    string sPWFAwaiter = "";
                    string[] array1 = sNewWFAwaiter2.Split(',');
                    foreach (string str in array1)
                    {
                        sPWFAwaiter = str;
                    }
                    if (!sPWFAwaiter.Equals(""))
                    {
                        // ts.UserId is passed as the old owner, so only rows assigned to the
                        // logged-in user are reassigned.
                        MaterialUsageRecordEntity.UpdateZDR(SQL, Sender.dbe, sSQDH, sPWFAwaiter, ts.UserId, ref sErrorMsg);
                        if (!sErrorMsg.Equals(""))
                        {
                            ActionIsDone = false;
                            //你真正想阻止流程发生改变，必需在工作流动作之后产生异常来阻止
                            throw new Exception(sErrorMsg);
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// The base check runs first. Each later branch compares the same step id against a
        /// different value, so at most one branch applies. A failing branch shows its message and
        /// returns false.
        /// </summary>
        public override bool CanSubmit()
        {
            if (!base.CanSubmit()) return false;
            string sSQDH = this.XLXSBJYLZD_SQDH;
            CMISproSession ts = getSession();
            string sErrorMsg = "";
            // Uses the stored WFID and WPID properties, so the entity must have been loaded with
            // its workflow columns.
            string sBZSWID = TWorkflow.Utils.WFGetBZSWID(this.XLXSBJYLZD_WFID, this.XLXSBJYLZD_WPID);
            #region 判断当前申请记录下的产品是否都为制定人
            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL1 = new SqlBuilder(dbe);
            // ds starts with no tables. Each branch reads Tables[0] only after a helper has
            // replaced ds.
            DataSet ds = new DataSet();
            // At step "0020", any non-flagged detail row without a ZDRGH blocks submission.
            if (sBZSWID.Equals("0020"))
            {
                IsCmpZDR(SQL1, dbe, sSQDH, ref ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sErrorMsg = "制定人为空，不允许提交！";
                    ShowMessage(sErrorMsg);
                    return false;
                }
            }
            #endregion
            #region 判断型号、规格、标准、电压等级是否有为空的数据
            // At step "0030", only detail rows assigned to the current user are checked for an
            // empty model, spec, standard or voltage id.
            if (sBZSWID.Equals("0030"))
            {
                IsCmpXLBJCP(SQL1, dbe, sSQDH,ts.UserId, ref ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sErrorMsg = "修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！";
                    ShowMessage(sErrorMsg);
                    return false;
                }
            }
            #endregion
            #region 判断报价单的型号、规格、标准、电压等级是否有自定义标准，就直接提示标准未写入
            // At step "0040", submission is refused when ExistDZBZ finds a row marked DZSC = 'Y'
            // with a one-character standard id.
            if (sBZSWID.Equals("0040"))
            {
                if (ExistDZBZ(sSQDH))
                {
                    ShowMessage("修订标准必须选择自定义定制标准！");
                    return false;
                }
            }
            #endregion
            #region 判断材料用量模块是否已经生成，检查提交时是所有型号规格都存在材料用量模块中
            // At step "0050", the first row returned by IsCmpXLXSCLQD is named in the message,
            // built from its model, spec, standard type name and voltage id.
            if (sBZSWID.Equals("0050"))
            {
                IsCmpXLXSCLQD(SQL1, dbe, sSQDH, ref ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sErrorMsg = "报价产品【" + ds.Tables[0].Rows[0]["XLXHID"].ToString().Trim() + "，"
                        + ds.Tables[0].Rows[0]["XLGGID"].ToString().Trim() + "，"
                        + ds.Tables[0].Rows[0]["XLBZ_XLBZLXMC"].ToString().Trim() + "，"
                        + ds.Tables[0].Rows[0]["DYDJID"].ToString().Trim() + "】";
                    // GetUserNames resolves the ids in XLXSCLQD_WFAWAITER. A blank result, as when
                    // no XLXSCLQD row matched and the left join returned null, selects the second
                    // message instead of the pending-user message.
                    if (!_CurWorkFlow.UserInfo.GetUserNames(ds.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString()).Equals(""))
                    {
                        sErrorMsg += "还在" + _CurWorkFlow.UserInfo.GetUserNames(ds.Tables[0].Rows[0]["XLXSCLQD_WFAWAITER"].ToString()) + "待处理，未提交至结束，此用量制定申请记录不允许提交！";
                    }
                    else
                    {
                        sErrorMsg += "还未生成材料用量模块记录，此用量制定申请记录不允许提交！";
                    }
                    ShowMessage(sErrorMsg);
                    return false;
                }
            }
            #endregion
            #region 转市场状态判断型号、规格、标准、电压等级是否有为空的数据
            // At step "0055", the overload without a user filter checks every non-flagged detail
            // row of the key.
            if (sBZSWID.Equals("0055"))
            {
                IsCmpXLBJCP(SQL1, dbe, sSQDH, ref ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sErrorMsg = "修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！";
                    ShowMessage(sErrorMsg);
                    return false;
                }
            }
            #endregion
            return true;
        }
        #endregion
        #region ===========静态方法===========
        /// <summary>
        /// Static, so the static helpers can reach the current session as well as the instance
        /// methods.
        /// </summary>
        private static CMISproSession getSession()
        {
            return CMISproSessionManager.GetCurrentSession();
        }
        /// <summary>
        /// 判断当前申请记录下的产品是否都为制定人
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="ds">返回的数据</param>
        public static void IsCmpZDR(SqlBuilder SQL, TDatabase dberp, string sSQDH,ref DataSet ds)
        {
            // Fills ds with one row per detail line of sSQDH whose ZDRGH is null, empty or blank
            // (T-SQL '=' ignores trailing spaces) and whose BZDBZ is null or 'N'. Callers only
            // count the rows.
            SQL.Clear();
            SQL.Add("select 1 from XLXSBJYLZDMX  ");
            SQL.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_ZDRGH,' ') = ' ' ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N' ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            ds = dberp.OpenDataSet(SQL);
        }
        /// <summary>
        /// 判断型号、规格、标准、电压等级是否有为空的数据
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="ds">返回的数据</param>
        public static void IsCmpXLBJCP(SqlBuilder SQL, TDatabase dberp, string sSQDH,string sGH, ref DataSet ds)
        {
            // Same four-id emptiness test as the overload below, but limited to rows whose ZDRGH
            // equals sGH. A null ZDRGH becomes ' ' and matches only a blank sGH.
            SQL.Clear();
            SQL.Add("select 1 from XLXSBJYLZDMX  ");
            SQL.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH ");
            SQL.Add("   and (      isnull(XLXSBJYLZDMX_XLXHID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_XLGGID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_XLBZID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_DYDJID,' ') = ' ' ");
            SQL.Add("         ) ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N' ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_ZDRGH,' ') =:pZDRGH ");
            SQL.ParamByName("pZDRGH").Value = sGH;
            
            SQL.ParamByName("pSQDH").Value = sSQDH;
            ds = dberp.OpenDataSet(SQL);
        }
        /// <summary>
        /// 判断选项主页面标记为N的型号、规格、标准、电压等级是否有为空的数据
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="ds">返回的数据</param>
        public static void IsCmpXLBJCP(SqlBuilder SQL, TDatabase dberp, string sSQDH, ref DataSet ds)
        {
            // Checks every non-flagged detail row of sSQDH for a null or blank model, spec,
            // standard or voltage id, whatever its ZDRGH.
            SQL.Clear();
            SQL.Add("select 1 from XLXSBJYLZDMX  ");
            SQL.Add("   where XLXSBJYLZDMX_SQDH = :pSQDH ");
            SQL.Add("   and (      isnull(XLXSBJYLZDMX_XLXHID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_XLGGID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_XLBZID,' ') = ' ' ");
            SQL.Add("           or isnull(XLXSBJYLZDMX_DYDJID,' ') = ' ' ");
            SQL.Add("         ) ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N' ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            ds = dberp.OpenDataSet(SQL);
        }
        /// <summary>
        /// 判断材料用量模块是否已经生成，检查提交时是所有型号规格都存在材料用量模块中
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="ds">返回的数据</param>
        public static void IsCmpXLXSCLQD(SqlBuilder SQL, TDatabase dberp, string sSQDH, ref DataSet ds)
        {
            // Only rows whose ZDRGH is the session user are examined; rows owned by other users
            // are never reported.
            CMISproSession ts = getSession();
            SQL.Clear();
            SQL.Add(@"select XLXSBJYLZDMX_XLXHID as XLXHID,XLXSBJYLZDMX_XLGGID as XLGGID,XLXSBJYLZDMX_XLBZID as XLBZID,XLXSBJYLZDMX_DYDJID as DYDJID,XLBZ_XLBZLXMC,XLXSCLQD_WFAWAITER from XLXSBJYLZDMX  ");
            SQL.Add("   LEFT JOIN XLBZ ON XLBZ_XLBZID = XLXSBJYLZDMX_XLBZID ");
            SQL.Add("   LEFT JOIN XLXSCLQD ON ");
            // Specs are compared after replacing '*' with '×' on both sides, so "3*2.5" matches
            // "3×2.5". Voltage ids that are null or blank compare equal.
            SQL.Add("        XLXSCLQD_XLXHID=XLXSBJYLZDMX_XLXHID and replace(XLXSCLQD_XLGGID,'*','×') =replace(XLXSBJYLZDMX_XLGGID,'*','×')  ");
            SQL.Add("                       and XLXSCLQD_XLBZID=XLXSBJYLZDMX_XLBZID and isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJYLZDMX_DYDJID,' ') ");
            // Keeps rows with no XLXSCLQD match (WPID null becomes ' ') and rows whose matched
            // XLXSCLQD row has WPID other than 'ZZZZ'. Each row kept is one blocking product for
            // CanSubmit.
            SQL.Add("   where isnull(XLXSCLQD_WPID,' ') <> 'ZZZZ' ");
            SQL.Add("   and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N' ");
            SQL.Add("   and XLXSBJYLZDMX_SQDH = :pSQDH ");
            SQL.Add("   and XLXSBJYLZDMX_ZDRGH = :pZDRGH ");
            SQL.ParamByName("pZDRGH").Value = ts.UserId;
            SQL.ParamByName("pSQDH").Value = sSQDH;
            ds = dberp.OpenDataSet(SQL);
        }
        /// <summary>
        /// 进入配置材料用量准时，插入用量数据
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="sErrorMsg">后台报错的信息</param>
        public static void InsXLXSCLQD(SqlBuilder SQL, TDatabase dberp, string sSQDH, CMISproSession tSession, ref string sErrorMsg)
        {
            // Does nothing, and leaves sErrorMsg unchanged, unless QYWFByWFVID("XLXSBJCLYL")
            // returns true.
            if (TWorkflow.Utils.QYWFByWFVID("XLXSBJCLYL")) //判断材料用量的工作流是否启用
            {
                try
                {
                    // Selects the non-flagged detail rows of sSQDH that have no XLXSCLQD match,
                    // using the same normalized match as IsCmpXLXSCLQD.
                    SQL.Clear();
                    SQL.Add("select ");
                    SQL.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,XLXSBJYLZD_BJDID, ");
                    SQL.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID, ");
                    SQL.Add("   XLXSBJYLZDMX_ZDRGH, ");
                    SQL.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID, ");
                    SQL.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ ");
                    SQL.Add("	from XLXSBJYLZDMX ");
                    SQL.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
                    SQL.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH");
                    SQL.Add("       and not exists (select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSBJYLZDMX_XLXHID and replace(XLXSCLQD_XLGGID,'*','×') =replace(XLXSBJYLZDMX_XLGGID,'*','×')  ");
                    SQL.Add("                       and XLXSCLQD_XLBZID=XLXSBJYLZDMX_XLBZID and isnull(XLXSCLQD_DYDJID,' ') = isnull(XLXSBJYLZDMX_DYDJID,' ')  )  ");
                    SQL.Add("   and isnull(XLXSBJYLZDMX_BZDBZ,'N') ='N' ");
                    SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = sSQDH;
                    DataSet ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Each row is checked again because an earlier pass of this loop may
                        // already have inserted a match. Example: detail rows with specs "3*2.5"
                        // and "3×2.5" both pass the first select, but the second finds the row
                        // inserted for the first and is skipped.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            //防止重复生成数据
                            SQL.Clear();
                            SQL.Add("select ");
                            SQL.Add("           XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID ");
                            SQL.Add("     from XLXSCLQD where 1=1 ");
                            SQL.Add("         and   XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and replace(XLXSCLQD_XLGGID,'*','×') = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID = :XLXSCLQD_XLBZID and XLXSCLQD_DYDJID = :XLXSCLQD_DYDJID ");
                            SQL.ParamByName("XLXSCLQD_XLXHID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                            // The spec parameter gets the same '*' to '×' replacement as the
                            // column. An empty voltage id is sent as " ", which equals '' under
                            // T-SQL's trailing-space rule. XLXSCLQD_DYDJID is compared without
                            // isnull here, so a stored NULL does not match.
                            SQL.ParamByName("XLXSCLQD_XLGGID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim().Replace('*','×');
                            SQL.ParamByName("XLXSCLQD_XLBZID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                            SQL.ParamByName("XLXSCLQD_DYDJID").Value = (ds.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim().Equals("") ? " " : ds.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim());
                            DataSet dsXLXSCLQD = dberp.OpenDataSet(SQL);
                            if (dsXLXSCLQD.Tables[0].Rows.Count > 0)
                            {
                                #region 这说明这个数据在材料用量数据中存在，不用增加
                                #endregion
                            }
                            else
                            {
                                SQL.Clear();
                                SQL.Add("insert into XLXSCLQD(");
                                SQL.Add("           XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, ");
                                SQL.Add("           XLXSCLQD_BJDID,XLXSCLQD_BJDXH, ");
                                // Builds column names CLJGBL01 through CLJGBL80 with PadLeft: j =
                                // 7 gives "XLXSCLQD_CLJGBL07" and j = 80 gives
                                // "XLXSCLQD_CLJGBL80". Each name ends with a comma, so the WHR
                                // columns follow directly.
                                for (int j = 1; j <= 80; j++)
                                {
                                    SQL.Add(string.Format(@"XLXSCLQD_CLJGBL{0},", j.ToString().PadLeft(2, '0')));
                                }
                                SQL.Add(@"           XLXSCLQD_WHR,XLXSCLQD_WHRID,XLXSCLQD_WHSJ,XLXSCLQD_BZ ");
                                SQL.Add("          ) ");
                                SQL.Add("   values ( ");
                                SQL.Add("           :XLXSCLQD_XLXHID, :XLXSCLQD_XLGGID, :XLXSCLQD_XLBZID, :XLXSCLQD_DYDJID, ");
                                SQL.Add("           :XLXSCLQD_BJDID,:XLXSCLQD_BJDXH, ");
                                for (int j = 1; j <= 80; j++)
                                {
                                    // Adds eighty literal 1.0 values in the same order as the
                                    // eighty columns. Columns and values both total ninety.
                                    SQL.Add(string.Format(@"1.0,"));
                                }
                                SQL.Add(@"           :XLXSCLQD_WHR,:XLXSCLQD_WHRID,:XLXSCLQD_WHSJ,:XLXSCLQD_BZ ");
                                SQL.Add("           ) ");
                                SQL.ParamByName("XLXSCLQD_XLXHID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                                // The spec is stored as trimmed but without the '*' replacement.
                                // The workflow update below locates the row by these same raw
                                // values.
                                SQL.ParamByName("XLXSCLQD_XLGGID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                                SQL.ParamByName("XLXSCLQD_XLBZID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                                SQL.ParamByName("XLXSCLQD_DYDJID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                                SQL.ParamByName("XLXSCLQD_BJDID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZD_BJDID"].ToString().Trim();
                                SQL.ParamByName("XLXSCLQD_BJDXH").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_BJDXH"].ToString().Trim();
                                SQL.ParamByName("XLXSCLQD_WHR").Value = tSession.UserName;
                                SQL.ParamByName("XLXSCLQD_WHRID").Value = tSession.UserId;
                                SQL.ParamByName("XLXSCLQD_WHSJ").Value = DateTime.Now;
                                SQL.ParamByName("XLXSCLQD_BZ").Value = "由材料用量制定申请记录[" + sSQDH + "]自动生成。";
                                dberp.ExecSQL(SQL);
                                // The workflow instance goes to the row's ZDRGH, or to the session
                                // user when ZDRGH is blank.
                                string sUser = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_ZDRGH"].ToString().Trim();
                                if (sUser.Equals(""))
                                {
                                    sUser = tSession.UserId;
                                }
                                // Starts a new instance of the workflow found by
                                // GetWFID("XLXSBJCLYL") for sUser, acting as the session user.
                                TWorkflow Flow = new TWorkflow(tSession, null);
                                Flow.UMID = 100860014;
                                Flow.CurUserID = tSession.UserId;
                                Flow.WFNewInst(Flow.GetWFID("XLXSBJCLYL"),sUser);
                                SqlBuilder UpdSQL = new SqlBuilder(dberp);
                                UpdSQL.Clear();
                                // Copies the new instance's WPID, awaiter, handler, instance, id
                                // and the Submit action name into the just-inserted XLXSCLQD row,
                                // matched on the four raw ids.
                                UpdSQL.Add("update XLXSCLQD set XLXSCLQD_WPID=:pWPID, XLXSCLQD_WFAWAITER=:pWFAWAITER, XLXSCLQD_WFHANDLER=:pWFHANDLER ,XLXSCLQD_WFINST=:pWFINST,XLXSCLQD_WFID=:pWFID,XLXSCLQD_ACTNAME=:pACTNAME where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                                UpdSQL.ParamByName("pWPID").Value = Flow.WPID;
                                UpdSQL.ParamByName("pWFAWAITER").Value = Flow.Awaiter;
                                UpdSQL.ParamByName("pWFHANDLER").Value = Flow.Handler;
                                UpdSQL.ParamByName("pWFINST").Value = Flow.WFInst;
                                UpdSQL.ParamByName("pWFID").Value = Flow.WFID;
                                UpdSQL.ParamByName("pACTNAME").Value = Flow.GetWFActionName(TWFAction.Submit);
                                UpdSQL.ParamByName("pXLXHID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLXHID"].ToString().Trim();
                                UpdSQL.ParamByName("pXLGGID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLGGID"].ToString().Trim();
                                UpdSQL.ParamByName("pXLBZID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_XLBZID"].ToString().Trim();
                                UpdSQL.ParamByName("pDYDJID").Value = ds.Tables[0].Rows[i]["XLXSBJYLZDMX_DYDJID"].ToString().Trim();
                                dberp.ExecSQL(UpdSQL);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the loop at the failing row. Its full text goes into
                    // sErrorMsg, which WFAfterAction turns into a thrown Exception.
                    sErrorMsg = ex.ToString();
                }
            }
        }
        /// <summary>
        /// 修改完成时间
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="sErrorMsg">后台报错的信息</param>
        public static void UpdateWCSJ(SqlBuilder SQL, TDatabase dberp, string sSQDH, ref string sErrorMsg)
        {
            try
            {
                // Sets the completion time to DateTime.Now, the application server's local clock.
                // An exception is returned as text rather than thrown.
                SQL.Clear();
                SQL.Add("update XLXSBJYLZD set XLXSBJYLZD_WCSJ =:pWCSJ ");
                SQL.Add("   where 1=1 ");
                SQL.Add("   and XLXSBJYLZD_SQDH = :pSQDH ");
                SQL.ParamByName("pSQDH").Value = sSQDH;
                SQL.ParamByName("pWCSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }
            catch (Exception ex)
            {
                sErrorMsg = ex.ToString();
            }
        }
        /// <summary>
        /// 转处理的时候需要修改指定人
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="sNewZXRGH">新的制定人工号</param>
        /// <param name="sOldZXRGH">当前登录人工号</param>
        /// <param name="sErrorMsg">后台报错的信息</param>
        public static void UpdateZDR(SqlBuilder SQL, TDatabase dberp, string sSQDH, string sNewZXRGH,string sOldZXRGH, ref string sErrorMsg)
        {
            try
            {
                // Changes only rows of sSQDH currently assigned to sOldZXRGH. Unassigned rows and
                // rows of other users stay as they are, and matching no rows raises nothing.
                SQL.Clear();
                SQL.Add("update XLXSBJYLZDMX set XLXSBJYLZDMX_ZDRGH = :pNewZXRGH where XLXSBJYLZDMX_ZDRGH = :pOldZXRGH and XLXSBJYLZDMX_SQDH =:pSQDH ");
                SQL.ParamByName("pNewZXRGH").Value = sNewZXRGH;
                SQL.ParamByName("pOldZXRGH").Value = sOldZXRGH;
                SQL.ParamByName("pSQDH").Value = sSQDH;
                dberp.ExecSQL(SQL);
            }
            catch (Exception ex)
            {
                sErrorMsg = ex.ToString();
            }
        }
        /// <summary>
        /// 进入转市场状态时，修改互换版本状态
        /// </summary>
        /// <param name="SQL">SQL脚本</param>
        /// <param name="dbERP">链接ERP数据库"DBERP"</param>
        /// <param name="sSQDH">申请单号</param>
        /// <param name="sErrorMsg">后台报错的信息</param>
        public static void UpdateHZBZ(SqlBuilder SQL, TDatabase dberp, string sSQDH, ref string sErrorMsg)
        {
            try
            {
                // When no price table id is found, the update is skipped and sErrorMsg stays
                // empty.
                string sOldJGBIDorJGCIDS = GetJGBIDorJGCIDS(sSQDH);
                if (!sOldJGBIDorJGCIDS.Equals(""))
                {
                    SQL.Clear();
                    // Sets HJBZ = 'Y' on each detail row of sSQDH whose four ids have no XLXSJGBMX
                    // row under the condition built by GetWhereEqual. Equality here has no '*'
                    // normalization, and a row with any null id never satisfies the exists test,
                    // so it is also marked.
                    SQL.Add(" update XLXSBJYLZDMX set XLXSBJYLZDMX_HJBZ = 'Y' ");
                    SQL.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH ");
                    SQL.Add(" and not exists ( select 1 from XLXSJGBMX ");
                    SQL.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sOldJGBIDorJGCIDS));
                    SQL.Add(" and XLXSJGBMX_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBMX_XLGGID = XLXSBJYLZDMX_XLGGID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBMX_DYDJID = XLXSBJYLZDMX_DYDJID ) ");
                    SQL.ParamByName("pSQDH").Value = sSQDH;
                    dberp.ExecSQL(SQL);
                }
            }
            catch (Exception ex)
            {
                sErrorMsg = ex.ToString();
            }
        }
        /// <summary>
        /// 得到报价单单号或成品类型编号
        /// </summary>
        /// <param name="sSQDH">申请单单号</param>
        /// <returns>报价单单号或成品类型编号</returns>
        public static string GetJGBIDorJGCIDS(string sSQDH)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // The filter XLXSJGB_MXBH = 'JGB' drops headers with no matching XLXSJGB row, so the
            // left joins act as inner joins. Only the first row is used: it returns XLXSJGB_JGCIDS
            // when that is non-blank, otherwise XLXSJGB_JGBID, and "" when nothing matches.
            SQL.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS from XLXSBJYLZD ");
            SQL.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            SQL.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            SQL.Add(" and XLXSJGB_MXBH = 'JGB' ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (!ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim().Equals(""))
                    return ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                else
                    return ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
            }
            else
                return "";
        }
        /// <summary>
        ///  判断报价单的型号、规格、标准、电压等级是否有自定义标准
        /// </summary>
        /// <param name="sSQDH">申请单单号</param>
        /// <returns>返回布尔值，有则返回true,没有则返回值为false</returns>
        public static bool ExistDZBZ(string sSQDH)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // DZSC null counts as 'N'. LEN in T-SQL ignores trailing spaces, so a padded
            // one-character standard id still has length 1.
            SQL.Add(" select 1 from  XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJYLZDMX_DZSC,'N') = 'Y' and len(XLXSBJYLZDMX_XLBZID) = 1 ");
            SQL.ParamByName("pSQDH").Value = sSQDH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #region<<< XLXSBJYLZDMX >>>
        /// <summary>
        /// Created here so the KEY setter always has an object to forward the key to.
        /// </summary>
        private CableQuoteLine _XLXSBJYLZDMX = new CableQuoteLine();
        /// <summary>
        /// The Association attribute names _XLXSBJYLZDMX as storage and pairs XLXSBJYLZD_SQDH with
        /// the detail keys XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH.
        /// </summary>
        [Association(OtherKey = "XLXSBJYLZD_SQDH", ThisKey = "XLXSBJYLZDMX_SQDH, XLXSBJYLZDMX_XH",
            DeleteOnNull = false, Storage = "_XLXSBJYLZDMX", Name = "XLXSBJYLZDMX")]
        public CableQuoteLine XLXSBJYLZDMX
        {
            // The setter replaces the object without copying KEY. The new object receives the key
            // only at the next KEY assignment, QueriedByKey or Updated.
            get { return _XLXSBJYLZDMX; }
            set { _XLXSBJYLZDMX = value; }
        }


        #endregion

    }
}

/*
 * A header model with string fields and a list of CLYLZDSQMXModel detail rows, built on ModelBase.
 * The parameterless constructor leaves everything empty. The workflow constructor queries table
 * XLXSBJYLZD in database DBERP by workflow id and instance. It fills XLXSBJYLZD_SQDH and the
 * inherited WPID from the first matching row, then stores the workflow arguments on the inherited
 * WFID and WFINST.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.CableSalesQuote
{
    public class CLYLZDSQModel : ModelBase
    {
        #region	字段
        private string _XLXSBJYLZD_SQDH = string.Empty;
        private string _SQR = string.Empty;
        private string _XLXSBJYLZD_SQSJ = string.Empty;
        private string _XLXSBJYLZD_WCSJ = string.Empty;
        private string _XLXSBJYLZD_BJDID = string.Empty;
        private string _XLXSBJD_TXY = string.Empty;
        private string _XLXSBJYLZD_BZ = string.Empty;
        /// <summary>
        /// The detail list starts empty, not null, so callers can add to it at once. The setter can
        /// replace it with another list, or with null.
        /// </summary>
        private List<CLYLZDSQMXModel> _MXInfos = new List<CLYLZDSQMXModel>();
        #endregion

        #region	属性
        public string XLXSBJYLZD_SQDH
        {
            get { return _XLXSBJYLZD_SQDH; }
            set { _XLXSBJYLZD_SQDH = value; }
        }
        public string SQR
        {
            get { return _SQR; }
            set { _SQR = value; }
        }

        public string XLXSBJYLZD_SQSJ
        {
            get { return _XLXSBJYLZD_SQSJ; }
            set { _XLXSBJYLZD_SQSJ = value; }
        }

        public string XLXSBJYLZD_WCSJ
        {
            get { return _XLXSBJYLZD_WCSJ; }
            set { _XLXSBJYLZD_WCSJ = value; }
        }

        public string XLXSBJYLZD_BJDID
        {
            get { return _XLXSBJYLZD_BJDID; }
            set { _XLXSBJYLZD_BJDID = value; }
        }

        public string XLXSBJD_TXY
        {
            get { return _XLXSBJD_TXY; }
            set { _XLXSBJD_TXY = value; }
        }

        public string XLXSBJYLZD_BZ
        {
            get { return _XLXSBJYLZD_BZ; }
            set { _XLXSBJYLZD_BZ = value; }
        }
        public List<CLYLZDSQMXModel> MXInfos
        {
            get { return _MXInfos; }
            set { _MXInfos = value; }
        }

        #endregion

        #region	构造方法
        public CLYLZDSQModel()
        { }

        /// <summary>
        /// The detail list is not loaded here; MXInfos stays empty after this constructor.
        /// </summary>
        public CLYLZDSQModel(string sWFID, double dWFINST)
        {

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder tSql = new SqlBuilder(DBERP);
            tSql.Clear();

            tSql.Add("select XLXSBJYLZD_SQDH, XLXSBJYLZD_WPID ");
            tSql.Add("  from XLXSBJYLZD ");
            // Both values are bound as named parameters rather than concatenated into the SQL
            // text.
            tSql.Add(" where XLXSBJYLZD_WFID = :pWFID and XLXSBJYLZD_WFINST = :pWFINST");
            tSql.ParamByName("pWFID").Value = sWFID;
            tSql.ParamByName("pWFINST").Value = dWFINST;

            DataSet DS = DBERP.OpenDataSet(tSql);

            // Only the first row is read if several match. With no match, XLXSBJYLZD_SQDH stays
            // empty and WPID is not assigned.
            if (DS.Tables[0].Rows.Count > 0)
            {
                XLXSBJYLZD_SQDH = DS.Tables[0].Rows[0]["XLXSBJYLZD_SQDH"].ToString().Trim();
                this.WPID = DS.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim();
            }
            // These are set outside the row check, so they always hold the arguments, even when no
            // row was found.
            this.WFID = sWFID;
            this.WFINST = dWFINST;
        }
        #endregion
    }
}

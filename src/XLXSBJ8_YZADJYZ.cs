/*
 * Defines a plain record of 23 string settings for an adjust factor, an entity that loads
 * price-adjust factor rows from table XLXSTZYZ, and two empty managers tied to other tables
 * through attributes. The entity's caller sets sJGBID, sTJYS and, if wanted, sYZID first.
 * SetQuerySql reads them into a parameterized select, and Querying then wipes the entity's old
 * columns and rows before the base query fills them again. The record class holds data only and
 * has no link in this code to the entity or managers.
 */
using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    #region 调整因子信息
    /// <summary>
    /// 调整因子信息
    /// </summary>
    public class AdjustFactorInfo
    {
        #region 属性字段
        /// <summary>
        /// Every backing field starts as string.Empty, so a new instance returns empty strings
        /// rather than null until a caller assigns a value.
        /// </summary>
        private string _XLXSTZYZ_MXBH = string.Empty;
        private string _XLXSTZYZ_YZID = string.Empty;
        private string _XLXSTZYZ_YZMC = string.Empty;
        private string _XLXSTZYZ_MRZ = string.Empty;
        private string _XLXSTZYZ_XSXH = string.Empty;
        private string _XLXSTZYZ_JJFS = string.Empty;
        private string _XLXSTZYZ_MINC = string.Empty;
        private string _XLXSTZYZ_TJYS = string.Empty;
        private string _XLXSTZYZ_JGBID = string.Empty;
        private string _XLXSTZYZ_TJYZID = string.Empty;
        private string _XLXSTZYZ_BCYTJ = string.Empty;
        private string _XLXSTZYZ_WPIDLIST = string.Empty;
        private string _XLXSTZYZ_HCBZ = string.Empty;
        private string _XLXSTZYZ_TJLX = string.Empty;
        private string _XLXSTZYZ_TYZZYZID = string.Empty;
        private string _XLXSTZYZ_YZZZD = string.Empty;
        private string _XLXSTZYZ_ABJCPJYYZZ = string.Empty;
        private string _XLXSTZYZ_ZDWPIDLIST = string.Empty;
        private string _XLXSTZYZ_MRTJFW = string.Empty;
        private string _XLXSTZYZ_YZZBT = string.Empty;
        private string _XLXSTZYZ_TJMDID = string.Empty;
        private string _XLXSTZYZ_FGQCP = string.Empty;
        private string _XLXSTZYZ_BJCLID = string.Empty;
        #endregion
        #region get,set
        /// <summary>
        /// Each property reads and writes its field directly with no check or conversion, so an
        /// assigned null is stored and returned as null, and numeric values stay text.
        /// </summary>
        public string XLXSTZYZ_MXBH
        {
            get
            {
                return _XLXSTZYZ_MXBH;
            }
            set
            {
                _XLXSTZYZ_MXBH = value;
            }
        }
        public string XLXSTZYZ_YZID
        {
            get
            {
                return _XLXSTZYZ_YZID;
            }
            set
            {
                _XLXSTZYZ_YZID = value;
            }
        }
        public string XLXSTZYZ_YZMC
        {
            get
            {
                return _XLXSTZYZ_YZMC;
            }
            set
            {
                _XLXSTZYZ_YZMC = value;
            }
        }
        public string XLXSTZYZ_MRZ
        {
            get
            {
                return _XLXSTZYZ_MRZ;
            }
            set
            {
                _XLXSTZYZ_MRZ = value;
            }
        }
        public string XLXSTZYZ_XSXH
        {
            get
            {
                return _XLXSTZYZ_XSXH;
            }
            set
            {
                _XLXSTZYZ_XSXH = value;
            }
        }
        public string XLXSTZYZ_JJFS
        {
            get
            {
                return _XLXSTZYZ_JJFS;
            }
            set
            {
                _XLXSTZYZ_JJFS = value;
            }
        }
        public string XLXSTZYZ_MINC
        {
            get
            {
                return _XLXSTZYZ_MINC;
            }
            set
            {
                _XLXSTZYZ_MINC = value;
            }
        }
        public string XLXSTZYZ_TJYS
        {
            get
            {
                return _XLXSTZYZ_TJYS;
            }
            set
            {
                _XLXSTZYZ_TJYS = value;
            }
        }
        public string XLXSTZYZ_JGBID
        {
            get
            {
                return _XLXSTZYZ_JGBID;
            }
            set
            {
                _XLXSTZYZ_JGBID = value;
            }
        }
        public string XLXSTZYZ_TJYZID
        {
            get
            {
                return _XLXSTZYZ_TJYZID;
            }
            set
            {
                _XLXSTZYZ_TJYZID = value;
            }
        }
        public string XLXSTZYZ_BCYTJ
        {
            get
            {
                return _XLXSTZYZ_BCYTJ;
            }
            set
            {
                _XLXSTZYZ_BCYTJ = value;
            }
        }

        public string XLXSTZYZ_WPIDLIST
        {
            get
            {
                return _XLXSTZYZ_WPIDLIST;
            }
            set
            {
                _XLXSTZYZ_WPIDLIST = value;
            }
        }


        public string XLXSTZYZ_HCBZ
        {
            get
            {
                return _XLXSTZYZ_HCBZ;
            }
            set
            {
                _XLXSTZYZ_HCBZ = value;
            }
        }

        public string XLXSTZYZ_TJLX
        {
            get
            {
                return _XLXSTZYZ_TJLX;
            }
            set
            {
                _XLXSTZYZ_TJLX = value;
            }
        }

        public string XLXSTZYZ_TYZZYZID
        {
            get
            {
                return _XLXSTZYZ_TYZZYZID;
            }
            set
            {
                _XLXSTZYZ_TYZZYZID = value;
            }
        }

        public string XLXSTZYZ_YZZZD
        {
            get
            {
                return _XLXSTZYZ_YZZZD;
            }
            set
            {
                _XLXSTZYZ_YZZZD = value;
            }
        }

        public string XLXSTZYZ_ABJCPJYYZZ
        {
            get
            {
                return _XLXSTZYZ_ABJCPJYYZZ;
            }
            set
            {
                _XLXSTZYZ_ABJCPJYYZZ = value;
            }
        }

        public string XLXSTZYZ_ZDWPIDLIST
        {
            get
            {
                return _XLXSTZYZ_ZDWPIDLIST;
            }
            set
            {
                _XLXSTZYZ_ZDWPIDLIST = value;
            }
        }

        public string XLXSTZYZ_MRTJFW
        {
            get
            {
                return _XLXSTZYZ_MRTJFW;
            }
            set
            {
                _XLXSTZYZ_MRTJFW = value;
            }
        }

        public string XLXSTZYZ_YZZBT
        {
            get
            {
                return _XLXSTZYZ_YZZBT;
            }
            set
            {
                _XLXSTZYZ_YZZBT = value;
            }
        }

        public string XLXSTZYZ_TJMDID
        {
            get
            {
                return _XLXSTZYZ_TJMDID;
            }
            set
            {
                _XLXSTZYZ_TJMDID = value;
            }
        }

        public string XLXSTZYZ_FGQCP
        {
            get
            {
                return _XLXSTZYZ_FGQCP;
            }
            set
            {
                _XLXSTZYZ_FGQCP = value;
            }
        }

        public string XLXSTZYZ_BJCLID
        {
            get
            {
                return _XLXSTZYZ_BJCLID;
            }
            set
            {
                _XLXSTZYZ_BJCLID = value;
            }
        }
        #endregion
    }
    #endregion

    #region 调整因子加价
    /// <summary>
    /// The attribute names database DBERP and table XLXSTZYZ for this entity, and its flags switch
    /// off workflow and attachments while setting IsWhr on.
    /// </summary>
    [N_MODEL.Page.EntityType(Db = "DBERP", Table = "XLXSTZYZ", IsWf = false, IsWhr = true, IsAttach = false)]
    public class MaterialFactorSettingEntity : N_MODEL.Page.EntityObject
    {
        #region 查询
        /// <summary>
        /// These filters are read when SetQuerySql builds the statement, so they must be set before
        /// the query is built. An empty sJGBID or sTJYS is still bound as a parameter value, while
        /// an empty sYZID drops the factor-id condition.
        /// </summary>
        public string sJGBID = "";
        public string sTJYS = "";
        public string sYZID = "";

        /// <summary>
        /// Starts from the base builder and adds one select with fixed filters, an optional
        /// factor-id filter and a fixed sort. The JJFS code is turned into a display label, so a
        /// row with 'KD' shows "除以(1-扣点(%))", and any code outside the five listed, including null,
        /// shows a single space.
        /// </summary>
        public override N_MISPRO.Data.SqlBuilder SetQuerySql()
        {

            N_MISPRO.Data.SqlBuilder sql = base.SetQuerySql();

            // YZZ and XDZ are not read from the table, so every returned row carries 0.0 and 'N'
            // in them.
            sql.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,case XLXSTZYZ_JJFS when 'JJ' then '加价(元)' when 'JD' then '乘以(1+加点(%))' when 'KD' then '除以(1-扣点(%))' when 'MX' then '乘以(系数)' when 'DX' then '除以(系数)' else ' ' end as JJFS,0.0 as YZZ,'N' as XDZ");
            sql.Add(" from XLXSTZYZ ");
            // Rows are limited to XLXSTZYZ_MXBH 'JZJ'. The :pTJYS and :pJGBID placeholders get
            // their values only after all SQL text is added.
            sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS=:pTJYS ");
            sql.Add("   and XLXSTZYZ_JGBID=:pJGBID");

            // The extra equality condition is built as text by GetWhereEqual and appended before
            // the order by, so it stays part of the where clause.
            if (!string.IsNullOrEmpty(sYZID))
            {
                sql.Add(" and " + N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sYZID));
            }

            // Sorting by XLXSTZYZ_XSXH and then by factor id gives rows with the same
            // XLXSTZYZ_XSXH a fixed order.
            sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            // The names passed to ParamByName must match the :pJGBID and :pTJYS placeholders
            // written above.
            sql.ParamByName("pJGBID").Value = sJGBID;
            sql.ParamByName("pTJYS").Value = sTJYS;

            return sql;
        }
        public override bool Querying(N_MISPRO.Data.SqlBuilder sql)
        {
            // Column definitions and rows are cleared before the base query runs. Without this, a
            // second query with other filters could leave old rows or columns mixed with the new
            // result.
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Has no members of its own, so all behavior comes from EntityManager, driven by this
    /// attribute: table XLXSJGBYZZ5 in DBERP, Umid 100860058, workflow and UseWhr off.
    /// </summary>
    [N_MODEL.Page.TableMapAttribute(DB = "DBERP", DbTableName = "XLXSJGBYZZ5", Umid = 100860058, IsWorkFlow = false, UseWhr = false)]
    public class TZYZJJ5_AXHKC : N_MODEL.Page.EntityManager
    {

    }

    /// <summary>
    /// Also empty, so it relies on EntityManager and this attribute: table XLXSBJD in DBERP, Umid
    /// 100860072, workflow and UseWhr off, QuerySelSql set to an empty string.
    /// </summary>
    [N_MODEL.Page.TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860072, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class TZYZBJC_YZZTZ : N_MODEL.Page.EntityManager
    {
    }
}

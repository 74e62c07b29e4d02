/*
 * Maps one row of the XLXSCLHQFD table onto an EntityManager; each row is keyed by segment number
 * and material code. Its string properties carry tax-inclusive and material price bounds, plus the
 * maintainer and the maintenance time. The class attribute supplies the SQL the framework runs for
 * list, single-row, update and delete, and each column attribute binds a property to its database
 * field and page control. Three static helpers treat the two-character segment number as a base-36
 * count: str_num parses it, num_str formats it, and Transform uses both to step it by an offset.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPROAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The key is the pair XLXSCLHQFD_CLHQDH and XLXSCLHQFD_BJCLID. UpdateSql finds the row through
    /// the OLDCLHQDH and OLDBJCLID parameters, while it sets every column, keys included, from the
    /// current values. A caller that changes a key must therefore supply the old pair too.
    /// QuerySelSql lists all rows ordered by segment, then material.
    /// </summary>
    [TableMapAttribute(
        DB = "DBERP", DbTableName = "XLXSCLHQFD",
        Umid = 100860012,
        IsWorkFlow = false, IsAttach = false,
        QuerySelSql = "select XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ,XLXSCLHQFD_WHR,XLXSCLHQFD_WHRID,XLXSCLHQFD_WHSJ from XLXSCLHQFD where 1=1 order by XLXSCLHQFD_CLHQDH,XLXSCLHQFD_BJCLID ",
        EntitySelSql = "select XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH,XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ,XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ,XLXSCLHQFD_WHR,XLXSCLHQFD_WHRID,XLXSCLHQFD_WHSJ from XLXSCLHQFD  where XLXSCLHQFD_CLHQDH=:XLXSCLHQFD_CLHQDH  and XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID",
        UpdateSql = "UPDATE XLXSCLHQFD SET XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID,XLXSCLHQFD_CLHQDH=:XLXSCLHQFD_CLHQDH,XLXSCLHQFD_HSJGS=:XLXSCLHQFD_HSJGS,XLXSCLHQFD_HSJGZ=:XLXSCLHQFD_HSJGZ, XLXSCLHQFD_CLJGS=:XLXSCLHQFD_CLJGS,XLXSCLHQFD_CLJGZ=:XLXSCLHQFD_CLJGZ,XLXSCLHQFD_WHRID=:XLXSCLHQFD_WHRID,XLXSCLHQFD_WHR=:XLXSCLHQFD_WHR,XLXSCLHQFD_WHSJ=:XLXSCLHQFD_WHSJ WHERE XLXSCLHQFD_CLHQDH=:XLXSCLHQFD_OLDCLHQDH and XLXSCLHQFD_BJCLID=:XLXSCLHQFD_OLDBJCLID",
        DeleteSql = " delete from XLXSCLHQFD where XLXSCLHQFD_CLHQDH =:XLXSCLHQFD_CLHQDH and XLXSCLHQFD_BJCLID=:XLXSCLHQFD_BJCLID"
        )]
    public class MaterialQuoteRangeEntity : EntityManager
    {
        /// <summary>
        /// Steps a base-36 string by diff and pads it to at least two characters. For "0A" with
        /// diff 1, str_num gives 10, the sum is 11, num_str gives "B", and the result is "0B". A
        /// sum of zero or less formats as an empty string and so returns "00". A sum above 1295
        /// ("ZZ") comes back three characters long, since PadLeft never truncates.
        /// </summary>
        public static string Transform(string str,int diff)
        {
            string s = str;
            int num = str_num(str);
            num = num + diff;
            s = num_str(num);
            return s.PadLeft(2,'0');
        }


        /// <summary>
        /// Emits base-36 digits from least to most significant, prepending each remainder, so 37
        /// gives "1" and then "11". The loop does not run for zero or negative input, which yields
        /// an empty string.
        /// </summary>
        public static string num_str(int num)
        {
            string str = "";
            char[] s ={ '0', '1', '2', '3', '4', '5', '6', '7', '8','9', 'A', 'B', 'C', 'D', 'E', 'F', 'G','H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q','R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };
            while (num > 0)
            {
                str = s[num % 36] + str;
                num /= 36;
            }
            return str;
        }

        /// <summary>
        /// Parses an uppercase base-36 string by adding each digit's value times 36 raised to its
        /// position from the right, so "1Z" is 1*36 + 35 = 71. An empty string returns 0. A
        /// lowercase letter, a space (trimmed to an empty key) or any other character missing from
        /// the table throws KeyNotFoundException at the lookup.
        /// </summary>
        public static int str_num(string res)
        {
            Dictionary<string, int> dic = new Dictionary<string, int>();
            dic.Clear();
            dic.Add("0", 0);
            dic.Add("1", 1);
            dic.Add("2", 2);
            dic.Add("3", 3);
            dic.Add("4", 4);
            dic.Add("5", 5);
            dic.Add("6", 6);
            dic.Add("7", 7);
            dic.Add("8", 8);
            dic.Add("9", 9);
            dic.Add("A", 10);
            dic.Add("B", 11);
            dic.Add("C", 12);
            dic.Add("D", 13);
            dic.Add("E", 14);
            dic.Add("F", 15);
            dic.Add("G", 16);
            dic.Add("H", 17);
            dic.Add("I", 18);
            dic.Add("J", 19);
            dic.Add("K", 20);
            dic.Add("L", 21);
            dic.Add("M", 22);
            dic.Add("N", 23);
            dic.Add("O", 24);
            dic.Add("P", 25);
            dic.Add("Q", 26);
            dic.Add("R", 27);
            dic.Add("S", 28);
            dic.Add("T", 29);
            dic.Add("U", 30);
            dic.Add("V", 31);
            dic.Add("W", 32);
            dic.Add("X", 33);
            dic.Add("Y", 34);
            dic.Add("Z", 35);

            char[] a = res.ToCharArray();

            int n = a.Length;
            int sum = 0;
            for (int i = 0; i < n; i++)
            {

                string ss = a[i].ToString().Trim();

                // The power is computed as a double, turned into text and read back as an int
                // through StrToInt before it weights the digit.
                sum = (dic[ss] * N_MISPRO.Utility.CMISproConvert.StrToInt((Math.Pow(36, (n - i - 1))).ToString())) + sum;
            }
            return sum;
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_BJCLID", CtrlName = "txtBJCLID", Type = FieldType.String, DbTitle = "材料编码", IsAllowNull = false, IsKey = true, Length = 20, DefaultValue = "")]
        public string XLXSCLHQFD_BJCLID
        {
            set { _XLXSCLHQFD_BJCLID = value; }
            get { return _XLXSCLHQFD_BJCLID; }
        }
        /// <summary>
        /// A two-character segment number, the width that Transform pads to.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_CLHQDH", CtrlName = "txtCLHQDH", Type = FieldType.String, DbTitle = "材料行情段号", IsAllowNull = false, IsKey = true, Length = 2, DefaultValue = "")]
        public string XLXSCLHQFD_CLHQDH
        {
            set { _XLXSCLHQFD_CLHQDH = value; }
            get { return _XLXSCLHQFD_CLHQDH; }
        }
        /// <summary>
        /// The price bounds are typed as numbers for mapping but held as strings, and default to
        /// "0".
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_HSJGS", CtrlName = "txtHSJGS", Type = FieldType.Number, DbTitle = "含税价格始", IsAllowNull = true, IsKey = false, Length = 0, DefaultValue = "0")]
        public string XLXSCLHQFD_HSJGS
        {
            set { _XLXSCLHQFD_HSJGS = value; }
            get { return _XLXSCLHQFD_HSJGS; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_HSJGZ", CtrlName = "txtHSJGZ", Type = FieldType.Number, DbTitle = "含税价格终", IsAllowNull = true, IsKey = false, Length = 0, DefaultValue = "0")]
        public string XLXSCLHQFD_HSJGZ
        {
            set { _XLXSCLHQFD_HSJGZ = value; }
            get { return _XLXSCLHQFD_HSJGZ; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_CLJGS", CtrlName = "txtCLJGS", Type = FieldType.Number, DbTitle = "材料价格始", IsAllowNull = true, IsKey = false, Length = 0, DefaultValue = "0")]
        public string XLXSCLHQFD_CLJGS
        {
            set { _XLXSCLHQFD_CLJGS = value; }
            get { return _XLXSCLHQFD_CLJGS; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_CLJGZ", CtrlName = "txtCLJGZ", Type = FieldType.Number, DbTitle = "材料价格终", IsAllowNull = true, IsKey = false, Length = 0, DefaultValue = "0")]
        public string XLXSCLHQFD_CLJGZ
        {
            set { _XLXSCLHQFD_CLJGZ = value; }
            get { return _XLXSCLHQFD_CLJGZ; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", IsAllowNull = true, IsKey = false, Length = 10, DefaultValue = "")]
        public string XLXSCLHQFD_WHRID
        {
            set { _XLXSCLHQFD_WHRID = value; }
            get { return _XLXSCLHQFD_WHRID; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", IsAllowNull = true, IsKey = false, Length = 30, DefaultValue = "")]
        public string XLXSCLHQFD_WHR
        {
            set { _XLXSCLHQFD_WHR = value; }
            get { return _XLXSCLHQFD_WHR; }
        }
        [ColumnMapAttribute(DbField = "XLXSCLHQFD_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", IsAllowNull = true, IsKey = false, Length = 8, DefaultValue = "")]
        public string XLXSCLHQFD_WHSJ
        {
            set { _XLXSCLHQFD_WHSJ = value; }
            get { return _XLXSCLHQFD_WHSJ; }
        }

        private string _XLXSCLHQFD_BJCLID;
        private string _XLXSCLHQFD_CLHQDH;
        private string _XLXSCLHQFD_HSJGS;
        private string _XLXSCLHQFD_HSJGZ;
        private string _XLXSCLHQFD_CLJGS;
        private string _XLXSCLHQFD_CLJGZ;
        private string _XLXSCLHQFD_WHRID;
        private string _XLXSCLHQFD_WHR;
        private string _XLXSCLHQFD_WHSJ;
    }
}

// Stand-in for the platform's staff directory (N_PUBLIC.StaffDirectory): people of RSRYJBXX by
// staff number (工号, the user id) or name, staff lists for combo boxes, and the staff picker.
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_PUBLIC
{
    /// <summary>A person of the staff table; empty strings when the person is not found.</summary>
    [Serializable]
    public class UserInfo
    {
        public string RYID { get; set; } = "";
        /// <summary>Staff number (工号), the person's user id.</summary>
        public string GH { get; set; } = "";
        /// <summary>Name.</summary>
        public string XM { get; set; } = "";
        public string RYMC { get => XM; set => XM = value; }
        /// <summary>Department (任职部门).</summary>
        public string RZBM { get; set; } = "";
        public string BMID { get => RZBM; set => RZBM = value; }
        public string SYDWID { get; set; } = "";
        public string PYBM { get; set; } = "";
    }

    public static class StaffDirectory
    {
        private const string Columns = "select RSRYJBXX_RYID, RSRYJBXX_GH, RSRYJBXX_RYMC, RSRYJBXX_RZBM, RSRYJBXX_SYDWID, RSRYJBXX_PYBM from RSRYJBXX ";

        /// <summary>The person with this staff number.</summary>
        public static UserInfo GetRYXXByGH(string gh) => Find("RSRYJBXX_GH", gh);

        public static UserInfo GetRYByGH(string gh) => Find("RSRYJBXX_GH", gh);

        /// <summary>The first person with this name.</summary>
        public static UserInfo GetRYByRYMC(string name) => Find("RSRYJBXX_RYMC", name);

        private static UserInfo Find(string column, string value)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(Columns + "where " + column + "=:pVALUE order by RSRYJBXX_GH limit 1");
            sql.ParamByName("pVALUE").Value = (value ?? "").Trim();
            DataTable t = db.OpenDataSet(sql).Tables[0];
            if (t.Rows.Count == 0) return new UserInfo();
            DataRow r = t.Rows[0];
            return new UserInfo
            {
                RYID = r["RSRYJBXX_RYID"].ToString().Trim(),
                GH = r["RSRYJBXX_GH"].ToString().Trim(),
                XM = r["RSRYJBXX_RYMC"].ToString().Trim(),
                RZBM = r["RSRYJBXX_RZBM"].ToString().Trim(),
                SYDWID = r["RSRYJBXX_SYDWID"].ToString().Trim(),
                PYBM = r["RSRYJBXX_PYBM"].ToString().Trim(),
            };
        }

        /// <summary>
        /// Fills a list with staff: value the staff number, text the name. where is an extra
        /// condition on RSRYJBXX; addEmpty offers an empty first choice; onlyInService leaves out
        /// staff flagged stopped (TYBZ 'Y').
        /// </summary>
        public static void SetComboBox_GH(ListControl combo, string where, bool addEmpty, bool onlyInService)
        {
            Fill(combo, where, "", addEmpty, onlyInService);
        }

        /// <summary>As SetComboBox_GH, limited to a department (bmid, "" for all); here stopped staff
        /// are left out unless withStopped, and addEmpty comes after it (the pages pass false, true and
        /// read an empty choice as "no user").</summary>
        public static void SetComboBox_BMRY_GH(ListControl combo, string where, string bmid, bool withStopped, bool addEmpty, string selectedGH)
        {
            Fill(combo, where, bmid, addEmpty, !withStopped);
            if (!string.IsNullOrEmpty(selectedGH) && combo.Items.FindByValue(selectedGH) != null) combo.SelectedValue = selectedGH;
        }

        private static void Fill(ListControl combo, string where, string bmid, bool addEmpty, bool onlyInService)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select RSRYJBXX_GH, RSRYJBXX_RYMC from RSRYJBXX where 1=1");
            if (!string.IsNullOrWhiteSpace(where)) sql.Add("and (" + where + ")");
            if (onlyInService) sql.Add("and isnull(RSRYJBXX_TYBZ,'N')<>'Y'");
            if (!string.IsNullOrEmpty(bmid))
            {
                sql.Add("and RSRYJBXX_RZBM=:pBMID");
                sql.ParamByName("pBMID").Value = bmid;
            }
            sql.Add("order by RSRYJBXX_GH");
            string selected = combo.SelectedIndex >= 0 ? combo.SelectedValue : null;
            combo.Items.Clear();
            if (addEmpty) combo.Items.Add(new ListItem("", ""));
            foreach (DataRow r in db.OpenDataSet(sql).Tables[0].Rows)
                combo.Items.Add(new ListItem(r[1].ToString().Trim(), r[0].ToString().Trim()));
            if (selected != null && combo.Items.FindByValue(selected) != null) combo.SelectedValue = selected;
        }

        /// <summary>
        /// Opens the staff picker from a server event of the page that holds sender. The chosen
        /// person's id, staff number and name are written into the page fields whose client ids
        /// are given (ryidField, ghField, nameField; textField also gets the name).
        /// </summary>
        public static void OpenSelectRYBMDialog(bool selectDepartment, bool selectPerson, bool multiSelect, bool onlyDepartment,
            string ryidField, string ghField, string nameField, string bmidField, string bmField, string bmNameField, string where,
            string textField, string valueField, string keyField, string currentGH, string title, string filter,
            bool onlyInService, bool addEmpty, string extra1, string extra2, System.Web.UI.Control sender)
        {
            System.Web.UI.Page page = sender.Page;
            string url = VirtualPathUtility.ToAbsolute("~/N_PUBLIC/SelectStaff.aspx")
                + "?ryid=" + HttpUtility.UrlEncode(ryidField) + "&gh=" + HttpUtility.UrlEncode(ghField)
                + "&name=" + HttpUtility.UrlEncode(nameField) + "&text=" + HttpUtility.UrlEncode(textField)
                + "&current=" + HttpUtility.UrlEncode(currentGH ?? "") + (onlyInService ? "&active=1" : "");
            string script = "window.open(" + HttpUtility.JavaScriptStringEncode(url, true) + ",'SelectStaff','width=520,height=480,scrollbars=yes');";
            page.ClientScript.RegisterStartupScript(typeof(StaffDirectory), "SelectStaff" + sender.ClientID, script, true);
        }
    }
}

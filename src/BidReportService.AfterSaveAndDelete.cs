/*
 * Implements the save, delete and validation hooks of a quotation business object whose header row
 * lives in XLXSBJD and whose extension row lives in XLXSBJKZXX, both keyed by the same BJDID.
 * DataLogicValid runs first. It checks the required header fields against a quotation
 * configuration, then checks the mandatory extension fields listed in XLXSBJKZXXSZ, matching them
 * to model properties by name through reflection. After a save, the code stamps the applicant on
 * the header if none is set, updates or inserts the extension row, and calls
 * XSYBJSQFJXX.UpdateLBXSFJXX. For added or edited records it also writes material quote rows
 * through XLBJDUtils. Deletion is refused while dependent rows exist; otherwise the header delete
 * is added to the delete SQL, and cleanup runs after the delete.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using BraraRia.N_MISPROAS.Models;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using System.Reflection;
using Newtonsoft.Json;


namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
    {

        /// <summary>
        /// Runs the post-save steps in a fixed order: applicant stamp, extension row,
        /// UpdateLBXSFJXX, then material quote rows for Add or Edit. The base result is returned
        /// only after all of these steps have finished. One SqlBuilder is reused throughout, so
        /// each statement starts with Clear before new text is added.
        /// </summary>
        protected override bool AfterSaveAction()
        {

            XSYBJSPModel currentMO = (XSYBJSPModel)this.CurMO;

            // The quotation id keys every statement below, on the header, the extension table and
            // the helper calls.
            string strBJDID = currentMO.XLXSBJD_BJDID;
            TDatabase db;


            db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dSQL = new SqlBuilder(db);

            // isnull maps a null SQRID to a single space. SQL Server ignores trailing spaces when
            // it compares strings, so a null, empty or blank applicant id all match this test.
            dSQL.Clear(); dSQL.Add("select 1 from XLXSBJD where XLXSBJD_BJDID =:pBJDID and isnull(XLXSBJD_SQRID,' ') = ' ' ");
            dSQL.ParamByName("pBJDID").Value = strBJDID;
            DataSet dsQX = db.OpenDataSet(dSQL);
            // The applicant columns are written only while no applicant id is stored. A later save
            // therefore leaves the first applicant and application date unchanged.
            if (dsQX.Tables[0].Rows.Count > 0)
            {
                dSQL.Clear();
                dSQL.Add("update XLXSBJD set XLXSBJD_SQR =:XLXSBJD_SQR,XLXSBJD_SQRID=:XLXSBJD_SQRID,XLXSBJD_SQRGH=:XLXSBJD_SQRGH,XLXSBJD_SQRQ=:XLXSBJD_SQRQ where XLXSBJD_BJDID =:pBJDID");
                dSQL.ParamByName("pBJDID").Value = strBJDID;
                dSQL.ParamByName("XLXSBJD_SQR").Value = tSession.UserName;
                dSQL.ParamByName("XLXSBJD_SQRID").Value = tSession.RYID;
                dSQL.ParamByName("XLXSBJD_SQRGH").Value = tSession.UserId;
                // The application date is stored as DateTime.Now.ToString() text, so its format
                // follows the current culture. The maintenance time further down uses
                // CMISproConvert.ConvertTime instead.
                dSQL.ParamByName("XLXSBJD_SQRQ").Value = DateTime.Now.ToString().Trim();
                db.ExecSQL(dSQL);
            }

            // Extension fields are handled only when ExistFJXX is exactly "Y". Any other value
            // skips both the update and the insert.
            if (currentMO.ExistFJXX.Equals("Y"))
            {
                dSQL.Clear(); dSQL.Add("select 1 from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                dSQL.ParamByName("pBJDID").Value = strBJDID;
                DataSet dsBJKZXX = db.OpenDataSet(dSQL);
                // An existing extension row is updated column by column according to the settings
                // rows. If no row exists yet, the else branch inserts one with every extension
                // value.
                if (dsBJKZXX.Tables[0].Rows.Count > 0)
                {
                    // The settings table is kept in the attachmentSettings field, and its XSBZ and
                    // DYZD columns are read per row below.
                    attachmentSettings = this.LoadAttachmentSettings();
                    // An empty WPID is replaced by "0010" before it is matched against the
                    // comma-separated XSBZ lists.
                    string wpidZBZW = currentMO.WPID.Equals("") ? "0010" : currentMO.WPID;

                    // With no settings rows, no update statement is run at all, not even the
                    // maintainer id, name and time.
                    if (attachmentSettings.Tables[0].Rows.Count > 0)
                    {
                        dSQL.Clear();
                        // The SET list starts with the three maintainer columns. Each column added
                        // in the loop can then simply begin with a comma.
                        dSQL.Add(" update XLXSBJKZXX set XLXSBJKZXX_WHRID = :pWHRID, XLXSBJKZXX_WHR = :pWHR, XLXSBJKZXX_WHSJ = :pWHSJ ");

                        for (int j = 0; j < attachmentSettings.Tables[0].Rows.Count; j++)
                        {
                            string XSBZ = attachmentSettings.Tables[0].Rows[j]["XSBZ"].ToString().Trim();
                            // Wrapping the list in commas makes Contains match whole entries only.
                            // For example, XSBZ "0010,0020" becomes ",0010,0020,": WPID "0020" is
                            // found, but "001" is not, because ",001," does not occur. An empty
                            // XSBZ restricts nothing, so the row always applies.
                            string XSBZB = "," + XSBZ + ",";

                            if (!XSBZ.Equals("") && !XSBZB.Contains("," + wpidZBZW + ","))

                                continue;

                            // DYZD names the extension column suffix this settings row controls. A
                            // value matching none of the branches below adds nothing to the SET
                            // list.
                            string CHECKZD = attachmentSettings.Tables[0].Rows[j]["DYZD"].ToString().Trim();

                            if (CHECKZD.Equals("KZSZ01"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZSZ01 = :XLXSBJKZXX_KZSZ01 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZSZ01").Value = currentMO.ExtendNumber01;
                            }
                            if (CHECKZD.Equals("KZSZ02"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZSZ02 = :XLXSBJKZXX_KZSZ02 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZSZ02").Value = currentMO.ExtendNumber02;
                            }
                            if (CHECKZD.Equals("KZSZ03"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZSZ03 = :XLXSBJKZXX_KZSZ03 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZSZ03").Value = currentMO.ExtendNumber03;
                            }
                            if (CHECKZD.Equals("KZSZ04"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZSZ04 = :XLXSBJKZXX_KZSZ04 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZSZ04").Value = currentMO.ExtendNumber04;
                            }
                            if (CHECKZD.Equals("KZSZ05"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZSZ05 = :XLXSBJKZXX_KZSZ05 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZSZ05").Value = currentMO.ExtendNumber05;
                            }
                            // For the date columns, an empty model value is sent as a null
                            // parameter, so the stored date is cleared rather than set to an empty
                            // string.
                            if (CHECKZD.Equals("KZRQ01"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZRQ01 = :XLXSBJKZXX_KZRQ01 ");
                                if (string.IsNullOrEmpty(currentMO.ExtendDate01))
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ01").Value = null;
                                else
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ01").Value = currentMO.ExtendDate01;
                            }
                            if (CHECKZD.Equals("KZRQ02"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZRQ02 = :XLXSBJKZXX_KZRQ02 ");
                                if (string.IsNullOrEmpty(currentMO.ExtendDate02))
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ02").Value = null;
                                else
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ02").Value = currentMO.ExtendDate02;
                            }
                            if (CHECKZD.Equals("KZRQ03"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZRQ03 = :XLXSBJKZXX_KZRQ03 ");
                                if (string.IsNullOrEmpty(currentMO.ExtendDate03))
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ03").Value = null;
                                else
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ03").Value = currentMO.ExtendDate03;
                            }
                            if (CHECKZD.Equals("KZRQ04"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZRQ04 = :XLXSBJKZXX_KZRQ04 ");
                                if (string.IsNullOrEmpty(currentMO.ExtendDate04))
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ04").Value = null;
                                else
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ04").Value = currentMO.ExtendDate04;
                            }
                            if (CHECKZD.Equals("KZRQ05"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZRQ05 = :XLXSBJKZXX_KZRQ05 ");
                                if (string.IsNullOrEmpty(currentMO.ExtendDate05))
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ05").Value = null;
                                else
                                    dSQL.ParamByName("XLXSBJKZXX_KZRQ05").Value = currentMO.ExtendDate05;
                            }
                            // String (KZZF) and text (KZWB) columns pass the model value through
                            // unchanged, with no empty-to-null conversion.
                            if (CHECKZD.Equals("KZZF01"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF01 = :XLXSBJKZXX_KZZF01 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF01").Value = currentMO.ExtendString01;
                            }
                            if (CHECKZD.Equals("KZZF02"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF02 = :XLXSBJKZXX_KZZF02 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF02").Value = currentMO.ExtendString02;
                            }
                            if (CHECKZD.Equals("KZZF03"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF03 = :XLXSBJKZXX_KZZF03 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF03").Value = currentMO.ExtendString03;
                            }
                            if (CHECKZD.Equals("KZZF04"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF04 = :XLXSBJKZXX_KZZF04 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF04").Value = currentMO.ExtendString04;
                            }
                            if (CHECKZD.Equals("KZZF05"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF05 = :XLXSBJKZXX_KZZF05 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF05").Value = currentMO.ExtendString05;
                            }
                            if (CHECKZD.Equals("KZZF06"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF06 = :XLXSBJKZXX_KZZF06 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF06").Value = currentMO.ExtendString06;
                            }
                            if (CHECKZD.Equals("KZZF07"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF07 = :XLXSBJKZXX_KZZF07 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF07").Value = currentMO.ExtendString07;
                            }
                            if (CHECKZD.Equals("KZZF08"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF08 = :XLXSBJKZXX_KZZF08 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF08").Value = currentMO.ExtendString08;
                            }
                            if (CHECKZD.Equals("KZZF09"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF09 = :XLXSBJKZXX_KZZF09 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF09").Value = currentMO.ExtendString09;
                            }
                            if (CHECKZD.Equals("KZZF10"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZZF10 = :XLXSBJKZXX_KZZF10 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZZF10").Value = currentMO.ExtendString10;
                            }

                            if (CHECKZD.Equals("KZWB01"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZWB01 = :XLXSBJKZXX_KZWB01 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZWB01").Value = currentMO.ExtendText01;
                            }
                            if (CHECKZD.Equals("KZWB02"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZWB02 = :XLXSBJKZXX_KZWB02 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZWB02").Value = currentMO.ExtendText02;
                            }
                            if (CHECKZD.Equals("KZWB03"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZWB03 = :XLXSBJKZXX_KZWB03 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZWB03").Value = currentMO.ExtendText03;
                            }
                            if (CHECKZD.Equals("KZWB04"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZWB04 = :XLXSBJKZXX_KZWB04 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZWB04").Value = currentMO.ExtendText04;
                            }
                            if (CHECKZD.Equals("KZWB05"))
                            {
                                dSQL.Add(" ,XLXSBJKZXX_KZWB05 = :XLXSBJKZXX_KZWB05 ");
                                dSQL.ParamByName("XLXSBJKZXX_KZWB05").Value = currentMO.ExtendText05;
                            }

                        }

                        // The WHERE clause is appended only after the loop, so that every selected
                        // SET fragment comes before it. The maintainer parameters named in the
                        // opening fragment are filled here as well.
                        dSQL.Add(" where XLXSBJKZXX_BJDID = :pBJDID ");
                        dSQL.ParamByName("pBJDID").Value = strBJDID;
                        dSQL.ParamByName("pWHRID").Value = tSession.UserId;
                        dSQL.ParamByName("pWHR").Value = tSession.UserName;
                        // The maintenance time goes through CMISproConvert.ConvertTime, unlike the
                        // applicant date in the header update.
                        dSQL.ParamByName("pWHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                        db.ExecSQL(dSQL);
                    }
                }
                else
                {
                    // The insert path ignores the settings table and writes every number, string
                    // and text extension value from the model.
                    dSQL.Clear();
                    dSQL.Add("insert into XLXSBJKZXX");
                    dSQL.Add("(XLXSBJKZXX_BJDID,");
                    dSQL.Add(" XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZSZ02, XLXSBJKZXX_KZSZ03, XLXSBJKZXX_KZSZ04, XLXSBJKZXX_KZSZ05,");
                    // A date column is listed only when its model value is non-empty, so omitted
                    // dates get whatever the table gives by default. The values list below uses
                    // the same five tests in the same order; both lists must change together or
                    // the column and value counts will differ.
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate01)) dSQL.Add(" XLXSBJKZXX_KZRQ01,");
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate02)) dSQL.Add(" XLXSBJKZXX_KZRQ02,");
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate03)) dSQL.Add(" XLXSBJKZXX_KZRQ03,");
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate04)) dSQL.Add(" XLXSBJKZXX_KZRQ04,");
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate05)) dSQL.Add(" XLXSBJKZXX_KZRQ05,");
                    dSQL.Add(" XLXSBJKZXX_KZZF01, XLXSBJKZXX_KZZF02, XLXSBJKZXX_KZZF03, XLXSBJKZXX_KZZF04, XLXSBJKZXX_KZZF05,");
                    dSQL.Add(" XLXSBJKZXX_KZZF06, XLXSBJKZXX_KZZF07, XLXSBJKZXX_KZZF08, XLXSBJKZXX_KZZF09, XLXSBJKZXX_KZZF10,");
                    dSQL.Add(" XLXSBJKZXX_KZWB01, XLXSBJKZXX_KZWB02, XLXSBJKZXX_KZWB03, XLXSBJKZXX_KZWB04, XLXSBJKZXX_KZWB05,");
                    dSQL.Add(" XLXSBJKZXX_WHRID, XLXSBJKZXX_WHR, XLXSBJKZXX_WHSJ)");
                    dSQL.Add("values");
                    dSQL.Add("(:XLXSBJKZXX_BJDID,");
                    dSQL.Add(" :XLXSBJKZXX_KZSZ01, :XLXSBJKZXX_KZSZ02, :XLXSBJKZXX_KZSZ03, :XLXSBJKZXX_KZSZ04, :XLXSBJKZXX_KZSZ05,");
                    // Each date placeholder is added and filled under the same condition that
                    // added its column above.
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate01))
                    {
                        dSQL.Add(" :XLXSBJKZXX_KZRQ01,");
                        dSQL.ParamByName("XLXSBJKZXX_KZRQ01").Value = currentMO.ExtendDate01;
                    }
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate02))
                    {
                        dSQL.Add(" :XLXSBJKZXX_KZRQ02,");
                        dSQL.ParamByName("XLXSBJKZXX_KZRQ02").Value = currentMO.ExtendDate02;
                    }
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate03))
                    {
                        dSQL.Add(" :XLXSBJKZXX_KZRQ03,");
                        dSQL.ParamByName("XLXSBJKZXX_KZRQ03").Value = currentMO.ExtendDate03;
                    }
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate04))
                    {
                        dSQL.Add(" :XLXSBJKZXX_KZRQ04,");
                        dSQL.ParamByName("XLXSBJKZXX_KZRQ04").Value = currentMO.ExtendDate04;
                    }
                    if (!string.IsNullOrEmpty(currentMO.ExtendDate05))
                    {
                        dSQL.Add(" :XLXSBJKZXX_KZRQ05,");
                        dSQL.ParamByName("XLXSBJKZXX_KZRQ05").Value = currentMO.ExtendDate05;
                    }
                    dSQL.Add(" :XLXSBJKZXX_KZZF01, :XLXSBJKZXX_KZZF02, :XLXSBJKZXX_KZZF03, :XLXSBJKZXX_KZZF04, :XLXSBJKZXX_KZZF05,");
                    dSQL.Add(" :XLXSBJKZXX_KZZF06, :XLXSBJKZXX_KZZF07, :XLXSBJKZXX_KZZF08, :XLXSBJKZXX_KZZF09, :XLXSBJKZXX_KZZF10,");
                    dSQL.Add(" :XLXSBJKZXX_KZWB01, :XLXSBJKZXX_KZWB02, :XLXSBJKZXX_KZWB03, :XLXSBJKZXX_KZWB04, :XLXSBJKZXX_KZWB05,");
                    dSQL.Add(" :XLXSBJKZXX_WHRID, :XLXSBJKZXX_WHR, :XLXSBJKZXX_WHSJ)");

                    // The number, string and text parameters are filled after the full statement
                    // text is built; each name matches a placeholder added above.
                    dSQL.ParamByName("XLXSBJKZXX_KZSZ01").Value = currentMO.ExtendNumber01;
                    dSQL.ParamByName("XLXSBJKZXX_KZSZ02").Value = currentMO.ExtendNumber02;
                    dSQL.ParamByName("XLXSBJKZXX_KZSZ03").Value = currentMO.ExtendNumber03;
                    dSQL.ParamByName("XLXSBJKZXX_KZSZ04").Value = currentMO.ExtendNumber04;
                    dSQL.ParamByName("XLXSBJKZXX_KZSZ05").Value = currentMO.ExtendNumber05;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF01").Value = currentMO.ExtendString01;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF02").Value = currentMO.ExtendString02;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF03").Value = currentMO.ExtendString03;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF04").Value = currentMO.ExtendString04;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF05").Value = currentMO.ExtendString05;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF06").Value = currentMO.ExtendString06;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF07").Value = currentMO.ExtendString07;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF08").Value = currentMO.ExtendString08;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF09").Value = currentMO.ExtendString09;
                    dSQL.ParamByName("XLXSBJKZXX_KZZF10").Value = currentMO.ExtendString10;
                    dSQL.ParamByName("XLXSBJKZXX_KZWB01").Value = currentMO.ExtendText01;
                    dSQL.ParamByName("XLXSBJKZXX_KZWB02").Value = currentMO.ExtendText02;
                    dSQL.ParamByName("XLXSBJKZXX_KZWB03").Value = currentMO.ExtendText03;
                    dSQL.ParamByName("XLXSBJKZXX_KZWB04").Value = currentMO.ExtendText04;
                    dSQL.ParamByName("XLXSBJKZXX_KZWB05").Value = currentMO.ExtendText05;
                    dSQL.ParamByName("XLXSBJKZXX_BJDID").Value = strBJDID;
                    dSQL.ParamByName("XLXSBJKZXX_WHRID").Value = tSession.UserId;
                    dSQL.ParamByName("XLXSBJKZXX_WHR").Value = tSession.UserName;
                    dSQL.ParamByName("XLXSBJKZXX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                    db.ExecSQL(dSQL);
                }
            }

            // This call runs on every save, whether or not the extension row was touched.
            XSYBJSQFJXX.UpdateLBXSFJXX(strBJDID);


            // Material quote rows are written only for records being added or edited.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                // The quote category is loaded by BJFLID; its source, its two material ids and its
                // check flag drive both branches below.
                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(currentMO.XLXSBJD_BJFLID);

                // When IsJGEJGB accepts the price table id, a single helper call inserts the rows,
                // passing the statistics and accumulated values converted with StrToFloat.
                // Otherwise rows are written only if the category's JLBJDHQChecked returns true.
                // In that case, an insert tied to the price table is followed by an update that
                // uses the same converted values.
                if (XLBJDUtils.IsJGEJGB(currentMO.XLXSBJD_JGBID))
                {
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(db, dSQL, bjflxx.XLXSBJFL_BJDHQLY, strBJDID, currentMO.XLXSBJD_BJRQ, currentMO.BuildingQuoteCount.Equals("Y"), bjflxx.XLXSBJFL_TBJCLID, bjflxx.XLXSBJFL_LBJCLID, CMISproConvert.StrToFloat(currentMO.Statistics), CMISproConvert.StrToFloat(currentMO.Accumulated), tSession.UserName, tSession.UserId, currentMO.XLXSBJD_JGBID);
                }
                else
                {
                    if (bjflxx.JLBJDHQChecked())
                    {
                        XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ_WithJGBHQ(db, dSQL, bjflxx.XLXSBJFL_BJDHQLY, strBJDID, currentMO.XLXSBJD_BJRQ, tSession.UserName, tSession.UserId, currentMO.XLXSBJD_JGBID);
                        XLBJDUtils.UpdateBJDHQByTLJ(db, dSQL, strBJDID, bjflxx.XLXSBJFL_TBJCLID, bjflxx.XLXSBJFL_LBJCLID, CMISproConvert.StrToFloat(currentMO.Statistics), CMISproConvert.StrToFloat(currentMO.Accumulated), currentMO.BuildingQuoteCount.Equals("Y"), tSession.UserId, tSession.UserName);
                    }
                }
            }
            return base.AfterSaveAction();
        }

        /// <summary>
        /// The base statements are built first, and the header delete is appended after them. The
        /// header row is therefore removed along with whatever the base deletes.
        /// </summary>
        protected override void PreDeleteSQL()
        {
            base.PreDeleteSQL();
            DeleteSQL.Add("delete from XLXSBJD where XLXSBJD_BJDID = :XLXSBJD_BJDID ");
        }

        /// <summary>
        /// The base handler runs first. Cleanup for the quotation then runs through
        /// XLBJDUtils.AfterDeleteBJD on the same database object that was passed in for the delete.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);

            string strBJDID = ((XSYBJSPModel)CurMO).XLXSBJD_BJDID;
            SqlBuilder dSQL = new SqlBuilder(db);

            XLBJDUtils.AfterDeleteBJD(db, dSQL, strBJDID);
        }

        /// <summary>
        /// Two existence checks can cancel the delete, each setting an error message and returning
        /// false. The material usage check runs first, so its message wins when both kinds of
        /// dependent row exist. UpdateTJBZ with "Delete" is called only once both checks pass, and
        /// before the base check runs.
        /// </summary>
        protected override bool BeforeDeleteAction()
        {
            string strBJDID = ((XSYBJSPModel)CurMO).XLXSBJD_BJDID;
            string strSql;

            // The id is embedded as a quoted literal, with EscapeSqlLiteral doubling any single
            // quotes.
            strSql = string.Format("select top 1 XLXSBJYLZD_BJDID from XLXSBJYLZD where XLXSBJYLZD_BJDID='{0}'", EscapeSqlLiteral(strBJDID));
            if (CMISproDataBase.ExistsRecord("DBERP", strSql))
            {
                StateMessage.Message = "已申请材料用量制定，不允许删除！";
                return false;
            }

            strSql = string.Format("select 1 from BJD where BJD_BJDID='{0}'", EscapeSqlLiteral(strBJDID));
            if (CMISproDataBase.ExistsRecord("DBERP", strSql))
            {
                StateMessage.Message = "报价单已反馈，不允许删除！";
                return false;
            }

            XLBJDUtils.UpdateTJBZ(strBJDID, "Delete");

            return base.BeforeDeleteAction();
        }

        /// <summary>
        /// Validation stops at the first failing check: it sets StateMessage.Message and returns
        /// false. The order of the checks below therefore decides which message the user sees. Zero
        /// numeric extension fields are the exception, since they only produce a message.
        /// </summary>
        protected override bool DataLogicValid()
        {
            XSYBJSPModel currentMO = (XSYBJSPModel)CurMO;


            if (currentMO.XLXSBJD_BJFLID.Trim().Equals(""))
            {
                StateMessage.Message = "报价分类不允许为空！";
                return false;
            }
            if (currentMO.XLXSBJD_BJRQ.Trim().Equals(""))
            {
                StateMessage.Message = "报价日期不允许为空！";
                return false;
            }
            if (currentMO.XLXSBJD_XSBMID.Trim().Equals(""))
            {
                StateMessage.Message = "销售部门不允许为空！";
                return false;
            }

            // The quotation configuration is fetched with a fixed id. Its flags decide which
            // customer and project checks apply.
            BidFormConfig bjpz = XLBJDUtils.GetQuotationConfig(100860061);

            // A CustomerTitle or ProjectTitle of "Y" makes the matching header field required.
            if (bjpz.CustomerTitle == "Y")
            {
                if (currentMO.XLXSBJD_KH.Trim().Equals(""))
                {
                    StateMessage.Message = "客户不允许为空！";
                    return false;
                }
            }
            if (bjpz.ProjectTitle == "Y")
            {
                if (currentMO.XLXSBJD_XMMC.Trim().Equals(""))
                {
                    StateMessage.Message = "项目不允许为空！";
                    return false;
                }
            }
            // A non-empty customer is checked for existence only when CustomerRequirement is "Q".
            // With source "KH" the name must exist and not be flagged KH_TYBZ 'Y'; with "KHXX" it
            // only has to exist. Any other source skips the check.
            if (!currentMO.XLXSBJD_KH.Trim().Equals(""))
            {
                if (bjpz.CustomerRequirement == "Q")
                {
                    if (bjpz.CustomerSource == "KH")
                    {
                        if (!BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", "select  1 from KH where KH_MC='" + EscapeSqlLiteral(currentMO.XLXSBJD_KH.Trim()) + "' and ISNULL(KH_TYBZ,'N') <> 'Y' "))
                        {
                            StateMessage.Message = "客户不存在或已停用！";
                            return false;
                        }
                    }
                    else if (bjpz.CustomerSource == "KHXX")
                    {
                        if (!BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", "select  1 from KHXX where KHXX_MC = '" + EscapeSqlLiteral(currentMO.XLXSBJD_KH.Trim()) + "' "))
                        {
                            StateMessage.Message = "客户不存在！";
                            return false;
                        }
                    }

                }
            }
            // A project is checked only when ProjectRequirement is "Q" and ProjectSource is
            // "YXXM"; other combinations accept any project name.
            if (!currentMO.XLXSBJD_XMMC.Trim().Equals(""))
            {
                if (bjpz.ProjectRequirement == "Q")
                {
                    if (bjpz.ProjectSource == "YXXM")
                    {
                        if (!BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", "select  1 from YXXM where YXXM_MC='" + EscapeSqlLiteral(currentMO.XLXSBJD_XMMC.Trim()) + "'  "))
                        {
                            StateMessage.Message = "项目不存在！";

                            return false;
                        }
                        // When a customer is also given and the customer source is KHXX, the
                        // project must link to that customer through CRMKHID. The filter on
                        // KHXX_MC makes the left join act like an inner join.
                        if (!currentMO.XLXSBJD_KH.Trim().Equals(""))
                        {
                            if (bjpz.CustomerSource == "KHXX")
                            {
                                if (!BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", "select  1 from YXXM left join KHXX on KHXX_CRMKHID = YXXM_CRMKHID where YXXM_MC = '" + EscapeSqlLiteral(currentMO.XLXSBJD_XMMC.Trim()) + "' and  KHXX_MC ='" + EscapeSqlLiteral(currentMO.XLXSBJD_KH.Trim()) + "' "))
                                {
                                    StateMessage.Message = "项目不属于当前客户！";
                                    return false;
                                }
                            }
                        }


                    }

                }
            }


            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dSQL = new SqlBuilder(db);

            // The same "0010" default as in AfterSaveAction, so both methods apply display lists
            // to the same effective WPID.
            string wpidZBZW = currentMO.WPID.Equals("") ? "0010" : currentMO.WPID;
            string bjflid = currentMO.XLXSBJD_BJFLID.Trim();

            dSQL.Clear();
            // Only settings rows flagged BT = 'Y' (a null flag counts as 'N') are mandatory. The
            // ordering by BJSX then BH decides which row wins when several rows share a DYZD.
            dSQL.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX, XLXSBJKZXXSZ_DYZD,XLXSBJKZXXSZ_XSBZ as XSBZ,XLXSBJKZXXSZ_WHBZ as WHBZ,XLXSBJKZXXSZ_SYBJFLID ");
            dSQL.Add("from XLXSBJKZXXSZ ");
            dSQL.Add("where isnull(XLXSBJKZXXSZ_BT,'N')  = 'Y' ");
            dSQL.Add("order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ");
            dSQL.ParamByName("pBJDID").Value = currentMO.XLXSBJD_BJDID;

            DataSet ds = db.OpenDataSet(dSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string errmsg = "";

                Dictionary<string, int> CHECKFieldName = new Dictionary<string, int>();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string XSBZ = ds.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                    string XSBZB = "," + XSBZ + ",";

                    // A row applies only if it passes three filters: XSBZ against WPID, SYBJFLID
                    // against the quote category, and WHBZ against WPID. An empty list means no
                    // restriction. For example, SYBJFLID "01,02" with category "02" passes, but
                    // with category "03" the row is skipped.
                    if (!XSBZ.Equals("") && !XSBZB.Contains("," + wpidZBZW + ","))

                        continue;

                    string SYBJFLID = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                    string SYBJFLID1 = "," + SYBJFLID + ",";

                    if (!SYBJFLID.Equals("") && !SYBJFLID1.Contains("," + bjflid + ","))
                         continue;

                    string WHBZ = ds.Tables[0].Rows[i]["WHBZ"].ToString().Trim();
                    string WHBZB = "," + WHBZ + ",";

                    if (!WHBZ.Equals("") && !WHBZB.Contains("," + wpidZBZW + ","))

                        continue;

                    string CHECKZD = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();

                    // Only the first applicable row for each DYZD is kept. Its row index is stored
                    // so that its name and data type can be read back later.
                    if (!CHECKFieldName.ContainsKey(CHECKZD))
                    CHECKFieldName.Add(CHECKZD, i);
                }

                // Reflection compares each public property name with the collected DYZD values. A
                // DYZD value takes part only if the model has a property with exactly that name.
                Type type = currentMO.GetType();

                PropertyInfo[] objP = type.GetProperties();

                foreach (PropertyInfo pi in objP)
                {
                    string Name = pi.Name;

                    if (CHECKFieldName.ContainsKey(Name))
                    {
                        string sjlx = ds.Tables[0].Rows[CHECKFieldName[Name]]["XLXSBJKZXXSZ_SJLX"].ToString().Trim();


                        // Data type "A" reads the property as a double and collects the field name
                        // when the value is zero, without failing. Any other type reads a string
                        // and fails at once if it is empty.
                        if (sjlx.Equals("A"))
                        {
                            double d = (Double)pi.GetValue(currentMO, null);


                            if (d == 0)
                            {
                                if (!errmsg.Equals(""))
                                    errmsg += "、";

                                // Names of zero-valued fields are joined with "、". For example,
                                // two zero fields named P and Q produce "P、Q".
                                errmsg += ds.Tables[0].Rows[CHECKFieldName[Name]]["XLXSBJKZXXSZ_MC"].ToString().Trim();


                            }
                        }
                        else
                        {
                            string s = (string)pi.GetValue(currentMO, null);

                            if (s.Equals(""))
                            {
                                string mc = ds.Tables[0].Rows[CHECKFieldName[Name]]["XLXSBJKZXXSZ_MC"].ToString().Trim();

                                StateMessage.Message = mc + "不允许为空！";
                                return false;
                            }
                        }

                    }
                }
                // Zero numeric fields only set a message. The method still returns true, so the
                // save goes ahead with the zeros and the message reports which fields were stored
                // as 0.
                if (!errmsg.Equals(""))
                    StateMessage.Message = errmsg + "存入0值！";

            }

            return true;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for
        /// example, O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}

/*
 * Edits one header record of a structure gauge table whose ID the page generates itself. The base
 * card page loads and saves the record through StructureGaugeTable. This page fills the unit
 * lists, supplies the key to load, restricts the catalogue list by mode and assigns a new ID
 * before an add or copy is saved. The hidden txtOLD_JGCZBID carries the loaded record's ID between
 * requests and is refreshed after each load and save.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>   
    /// 产品结构尺重表 明细表   
    /// </summary>   
    public class CableWeightTableInfo : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtTextBox txtJGCZBID;
        protected gtLabel GtLabel1;
        protected gtTextBox txtJGCZBMC;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxCZBJLDW;
        protected gtLabel GtLabel4;
        protected gtComboBox cbxXLGGDW;
        protected gtLabel GtLabel8;
        protected gtTextBox txtFZR;
        protected gtLabel GtLabel7;
        protected gtComboBox cbxCPMLID;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtOLD_JGCZBID;
        protected HiddenField txtWHRID;

        private StructureGaugeTable entity = new StructureGaugeTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860020;
            UMName = "线缆销售报价结构尺重表";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 400;
            PageWidth = 500;

            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableDeleteBtn = false;

            if (!IsPostBack)
            {
                // The unit lists are filled only on the first request, before InitPage; on
                // postbacks the controls keep the items they already hold.
                cbxCZBJLDW.ClearItems();
                cbxCZBJLDW.Items.Add(new System.Web.UI.WebControls.ListItem("Kg/Km", "1"));
                cbxCZBJLDW.Items.Add(new System.Web.UI.WebControls.ListItem("Kg/m", "2"));

                cbxXLGGDW.ClearItems();
                cbxXLGGDW.Items.Add(new System.Web.UI.WebControls.ListItem("mm", "mm"));
                cbxXLGGDW.Items.Add(new System.Web.UI.WebControls.ListItem("mm2", "mm2"));
            }

            InitPage();
        }

        protected override void SetControlState()
        {
            base.SetControlState();

            // The ID is generated at save time, and the maintainer fields are read-only.
            txtJGCZBID.Enabled = false;

            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void LoadRecord()
        {
            // The key comes from the XLJGCZBML_JGCZBID page parameter on the first request and
            // from the hidden field on postbacks. This lets a record whose ID was generated on
            // this page be found again later.
            if (!IsPostBack)
            {
                entity.Param.Add("OLD_XLJGCZBML_JGCZBID", PageParam.GetRTrimString("XLJGCZBML_JGCZBID"));
            }
            else
            {
                entity.Param.Add("OLD_XLJGCZBML_JGCZBID", txtOLD_JGCZBID.Value);
            }

            base.LoadRecord();

            // After loading, the hidden field takes the ID now shown, ready for the next postback.
            txtOLD_JGCZBID.Value = txtJGCZBID.Text.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            //设置默认单位
            cbxCZBJLDW.SelectedValue = "1";
            cbxXLGGDW.SelectedValue = "mm2";
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
        }

        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid()) return false;

            return true;
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Add and Copy receive a fresh ID before the base save runs; edits keep their existing
            // ID.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                txtJGCZBID.Text = GetNewJGCZBID();
            }

            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // The hidden field follows the saved ID, so the next LoadRecord asks for this record.
            txtOLD_JGCZBID.Value = txtJGCZBID.Text.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        protected override void SetComboxItems()
        {
            // In Browse mode the list holds only the currently selected catalogue entry, with
            // quotes doubled in the value. In Add, Copy and Edit it holds every entry whose TYBZ
            // is not 'Y' (null counts as 'N'), ordered by ID.
            if (ControlState == TControlState.Browse)
            {
                string sql = string.Format(@"SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where 1 = 1 and XLXSCPML_CPMLID = '{0}' ",
                                        cbxCPMLID.SelectedValue.Trim().Replace("'", "''"));

                TComboBox.SetComboBox("DBERP", cbxCPMLID, sql, false);
            }    
            else if (ControlState == TControlState.Add ||
                     ControlState == TControlState.Copy ||
                     ControlState == TControlState.Edit )
            {
                TComboBox.SetComboBox("DBERP", cbxCPMLID, @"SELECT XLXSCPML_CPMLID,XLXSCPML_CPMLMC FROM XLXSCPML where isnull(XLXSCPML_TYBZ,'N')<>'Y' order by XLXSCPML_CPMLID ", false);
            }

            base.SetComboxItems();
        }

        #region …… 自定义过程和函数 ……

        //获取新的结构尺重表编号
        private string GetNewJGCZBID()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            // The query takes the greatest last-four-character suffix among IDs starting with
            // XLXSBJ. Being an aggregate, it returns one row, holding ' ' when nothing matches.
            // The suffixes are compared as text, so zero-padding keeps the order numeric.
            sql.Add("select isnull(max(right(XLJGCZBML_JGCZBID,4)),' ')");
            sql.Add(" from XLJGCZBML");
            sql.Add(" where XLJGCZBML_JGCZBID like 'XLXSBJ%'");
            DataSet ds = db.OpenDataSet(sql);

            double iSerialNumber = 0;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A blank or non-numeric suffix fails to parse and counts as 0.
                try
                {
                    iSerialNumber = double.Parse(ds.Tables[0].Rows[0][0].ToString().Trim());
                }
                catch
                {
                    iSerialNumber = 0;
                }
            }
            iSerialNumber = iSerialNumber + 1;

            // The next number is the maximum plus one, padded to four digits: "0041" gives
            // XLXSBJ0042, and no match gives XLXSBJ0001.
            return "XLXSBJ" + CMISproConvert.StrToInt(iSerialNumber.ToString()).ToString().PadLeft(4, '0');
        }

        #endregion …… 自定义过程和函数 ……

        #region …… 对母板页的引用 ……

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        #endregion …… 对母板页的引用 ……
    }
}

/*
 * Shows the substitution list for one substitution type (THLX). The type is read and validated
 * from the query string on first load and kept in ViewState for postbacks. It is then used to hide
 * the grid columns the type does not use, to set the tab title and to run the shared list setup of
 * the base class. A missing or invalid type shows a message and stops the load before that setup
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public class EquivalentSubstitutionList : XLBJD_WBBJDDXListBase
    {
        /// <summary>
        /// ViewState key that carries the validated type across postbacks; _thLx starts empty,
        /// which is not a supported type, until Page_Load fills it.
        /// </summary>
        private const string ViewStateThLxKey = "WBBJDDXDZQD_THLX";
        private string _thLx = "";

        protected gtGridView grdContentGrid;

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected override string ThLx
        {
            get { return _thLx; }
        }

        protected override gtGridView GridControl
        {
            get { return grdContentGrid; }
        }

        // 类型 -> Tab 标题（tab 与 THLX 一一绑定，标题即类型名）
        private static readonly Dictionary<string, string> ThLxTitles =
            new Dictionary<string, string>(StringComparer.Ordinal)
        {
            { "DYDJJQTH",         "电压等级精确等效"              },
            { "XHGGDYDJJQTH",     "型号规格电压等级精确等效"      },
            { "XHGGJQTH",         "型号规格精确等效"              },
            { "XHDYDJJQTH",       "型号电压等级精确等效"          },
            { "XHZZDYDJJQTHDYDJ", "型号正则电压等级精确等效电压等级" },
            { "XHJQTH",           "型号精确等效"                  },
            { "XHZZTH",           "型号正则等效"                  },
            { "GGZZTH",           "规格正则等效"                  },
        };

        protected void Page_Load(object sender, EventArgs e)
        {
            // THLX 只在首次加载从 querystring 读并校验，存入 ViewState；
            // 回发时以 ViewState 为准。
            if (!IsPostBack)
            {
                // Must be set before DXList_Page_Load, which reads ThLx for the new-record
                // parameter and the query filter.
                _thLx = PageParam.GetRTrimString("THLX");
                if (!IsSupportedDxdThLx(_thLx))
                {
                    ShowMessage("缺少或无效的替换类型参数 THLX。");
                    return;
                }
                ViewState[ViewStateThLxKey] = _thLx;
            }
            else
            {
                object saved = ViewState[ViewStateThLxKey];
                // A missing ViewState entry becomes an empty string, which fails the check below.
                _thLx = saved == null ? "" : saved.ToString().Trim();
                if (!IsSupportedDxdThLx(_thLx))
                {
                    ShowMessage("会话中的替换类型无效，请重新打开。");
                    return;
                }
            }

            ApplyGridColumnVisibility();   // 按 THLX 隐藏/显示列
            SetPageTitle();
            DXList_Page_Load(sender, e);
        }

        // Tab 标题 = 类型名。
        private void SetPageTitle()
        {
            string title;
            // Every type accepted by IsSupportedDxdThLx has a title here, so the fallback is
            // reached only if the two lists diverge; the lookup is case-sensitive, like the
            // switch.
            if (!ThLxTitles.TryGetValue(_thLx, out title)) title = "线缆报价等效替换";
            Page.Title = title;
        }

        // 按类型隐藏列：不在当前类型映射中的数据列设为不可见。
        // DataControlField.Visible 控制整列（表头+内容）。
        private void ApplyGridColumnVisibility()
        {
            Dictionary<string, byte> keep = GetVisibleDataFieldsForThLx(_thLx);
            if (keep == null) return;

            foreach (DataControlField column in grdContentGrid.Columns)
            {
                BoundField bf = column as BoundField;
                if (bf == null) continue;      // 非 BoundField 列保持原样
                // The keep map ignores case, so DataField casing does not matter. For GGZZTH only
                // the two spec columns plus BZ, WHR and WHSJ stay visible, and any bound XH, THLX
                // or WHRID column is hidden.
                bf.Visible = keep.ContainsKey(bf.DataField);
            }
        }
    }
}

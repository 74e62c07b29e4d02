// Stand-in for the platform's markup helper of a list grid's tick column (myPubCTL): the header's
// tick-all box and each row's tick box, named as the grid reads them back (CheckedRowIndexs).
using System.Collections.Generic;
using System.Linq;

namespace BraraRia.N_CONTROL
{
    public static class myPubCTL
    {
        /// <summary>The header's box: ticks or clears every row's box of the grid.</summary>
        public static string GridViewMultiCheckBoxTitleRender(TGridViewEx grid)
        {
            return "<input type=\"checkbox\" onclick=\"var b=document.getElementsByName('" + grid.CheckBoxFieldName
                + "');for(var i=0;i<b.length;i++)b[i].checked=this.checked;\" />";
        }

        /// <summary>The tick box of row rowIndex of the grid that holds container.</summary>
        public static string GridViewMultiCheckBoxRender(System.Web.UI.Control container, int rowIndex)
        {
            System.Web.UI.Control c = container;
            while (c != null && !(c is TGridViewEx)) c = c.Parent;
            TGridViewEx grid = (TGridViewEx)c;
            return grid.TickBox(rowIndex, new HashSet<string>(grid.CheckedRowIndexs.Split(',').Select(s => s.Trim())));
        }
    }
}

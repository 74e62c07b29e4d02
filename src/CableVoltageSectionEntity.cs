/*
 * Registers a named query's field codes with their display labels, all in the constructor.
 */
using System.Web;
using System.Web.Profile;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class CableVoltageSectionEntity: TBaseNamedQuery
    {
        public CableVoltageSectionEntity()
        {
            // Only this field passes an explicit third argument, false; the rest use the
            // two-argument form.
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("DYDJID", "电压等级");
            // Labels give >= and <= bounds on each range's start and end.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            AddFieldDefs("ZXSSDY", "总芯数始>=");
            AddFieldDefs("ZXSSXY", "总芯数始<=");
            AddFieldDefs("ZXSZDY", "总芯数止>=");
            AddFieldDefs("ZXSZXY", "总芯数止<=");
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");
        }
    }
}

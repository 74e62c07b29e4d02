/*
 * Declares the fields of the conductor price adjustment query. The constructor registers each
 * field key with its caption, and only JGBID gets the extra false argument.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	public class ConductorPriceAdjustQuery:TBaseNamedQuery
	{
		public ConductorPriceAdjustQuery()
		{
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("XLJGID", "芯线结构");
            AddFieldDefs("DTCLID", "导体材料");
            // The start and end sizes each get a >= and a <= field, so both ends can be bounded
            // from below and above; quote quantity uses the same scheme.
            AddFieldDefs("ZXJMSDY", "主芯截面始>=");
            AddFieldDefs("ZXJMSXY", "主芯截面始<=");
            AddFieldDefs("ZXJMZDY", "主芯截面止>=");
            AddFieldDefs("ZXJMZXY", "主芯截面止<=");
            AddFieldDefs("BJSLSDY", "报价数量始>=");
            AddFieldDefs("BJSLSXY", "报价数量始<=");
            AddFieldDefs("BJSLZDY", "报价数量止>=");
            AddFieldDefs("BJSLZXY", "报价数量止<=");
		}
	}
}

/*
 * Declares the query criteria for the material loss adjustment page. The constructor registers two
 * fields: a price table and a sort mode.
 */
using System;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
	#region 查询使用的类
	//调因子按报价材料调损耗
	[Serializable]
	public class MaterialLossQueryEntity :TBaseNamedQuery
	{
		public	MaterialLossQueryEntity()
		{
			AddFieldDefs("JGBID","调价表",false);
			AddFieldDefs("PXFS","排序方式");
		}
	}
	#endregion
}

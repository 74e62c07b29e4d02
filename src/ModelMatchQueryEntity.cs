/*
 * Declares the query criteria for ModelMatchQueryPage: a price-table cable model and a quote cable
 * model, each with an exact-match flag, plus a sort mode.
 */
using System;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
	#region 查询使用的类
	//XHJDDZB
	[Serializable]
	public class ModelMatchQueryEntity :TBaseNamedQuery
	{
		public	ModelMatchQueryEntity()
		{
			AddFieldDefs("JGBXLXHID","价格表线缆型号");
			AddFieldDefs("JGBXHJQPP","价格表型号精确匹配");
			AddFieldDefs("BJDXLXHID","报价单线缆型号");
			AddFieldDefs("BJDXHJQPP","报价单型号精确匹配");
			AddFieldDefs("PXFS","排序方式");
			
		}
	}
	#endregion
}

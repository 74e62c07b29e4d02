/*
 * A plain holder for one detail row: thirteen string properties over private fields, each starting
 * as string.Empty, derived from ModelBase. CLYLZDSQModel keeps instances of it in its MXInfos
 * list. No property trims, validates or converts its value, so what a caller assigns is exactly
 * what is read back.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.ModelBase;

namespace BraraRia.CableSalesQuote
{
    public class CLYLZDSQMXModel:ModelBase
    {
        #region	字段
        /// <summary>
        /// Every field starts as string.Empty, so an unset value reads back as an empty string
        /// rather than null. A setter given null stores null, because no property checks its input.
        /// </summary>
        private string _XLXSBJYLZDMX_SQDH = string.Empty;
		private string _XLXSBJYLZDMX_XH = string.Empty;
		private string _XLXSBJDMX_XSSX = string.Empty;
		private string _BJCP = string.Empty;
		private string _XLBZ = string.Empty;
		private string _ZDR = string.Empty;
		private string _XLXSBJYLZDMX_BZDBZ = string.Empty;
		private string _XLXSBJYLZDMX_DZSC = string.Empty;
		private string _XDBJCP = string.Empty;
		private string _XDXLBZ = string.Empty;
		private string _XLXSBJYLZDMX_BZ = string.Empty;
        private string _XLXSBJYLZDMX_WHR = string.Empty;
        /// <summary>
        /// This is held as a string like every other field, so this class never parses or formats
        /// it.
        /// </summary>
        private string _XLXSBJYLZDMX_WHSJ = string.Empty;
        #endregion

        #region	属性
        public string XLXSBJYLZDMX_SQDH
		{
			set{this._XLXSBJYLZDMX_SQDH=value;}
			get{return this._XLXSBJYLZDMX_SQDH;}
		}

		public string XLXSBJYLZDMX_XH
		{
			set{this._XLXSBJYLZDMX_XH=value;}
			get{return this._XLXSBJYLZDMX_XH;}
		}

		public string XLXSBJDMX_XSSX
		{
			set{this._XLXSBJDMX_XSSX=value;}
			get{return this._XLXSBJDMX_XSSX;}
		}

		public string BJCP
		{
			set{this._BJCP=value;}
			get{return this._BJCP;}
		}

		public string XLBZ
		{
			set{this._XLBZ=value;}
			get{return this._XLBZ;}
		}

		public string ZDR
		{
			set{this._ZDR=value;}
			get{return this._ZDR;}
		}

		public string XLXSBJYLZDMX_BZDBZ
		{
			set{this._XLXSBJYLZDMX_BZDBZ=value;}
			get{return this._XLXSBJYLZDMX_BZDBZ;}
		}

		public string XLXSBJYLZDMX_DZSC
		{
			set{this._XLXSBJYLZDMX_DZSC=value;}
			get{return this._XLXSBJYLZDMX_DZSC;}
		}

		public string XDBJCP
		{
			set{this._XDBJCP=value;}
			get{return this._XDBJCP;}
		}

		public string XDXLBZ
		{
			set{this._XDXLBZ=value;}
			get{return this._XDXLBZ;}
		}

		public string XLXSBJYLZDMX_BZ
		{
			set{this._XLXSBJYLZDMX_BZ=value;}
			get{return this._XLXSBJYLZDMX_BZ;}
		}

        /// <summary>
        /// These last two properties work like the ones above; only the getter and setter order
        /// differs.
        /// </summary>
        public string XLXSBJYLZDMX_WHR
        {
            get { return _XLXSBJYLZDMX_WHR; }
            set { _XLXSBJYLZDMX_WHR = value; }
        }
        public string XLXSBJYLZDMX_WHSJ
        {
            get { return _XLXSBJYLZDMX_WHSJ; }
            set { _XLXSBJYLZDMX_WHSJ = value; }
        }

        #endregion
    }
}

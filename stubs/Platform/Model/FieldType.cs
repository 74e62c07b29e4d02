// Stand-in for the platform's column kind enumeration of the page model: the kind a mapped
// column (ColumnMap.Type, DataMember.CtlType) has, which decides how its value is converted
// between control text and SQL parameter.
namespace BraraRia.N_MODEL.Page
{
    public enum FieldType
    {
        // text kinds
        String, Text, Str, AlphaNum, Enum, Enum_combobox, Enum_string, Enum_textbox, 下拉, 下拉列表, 下拉选择, 填值, 字符, 字符串, 字符型, 序列, 文本, 文本型, 文本类型, 是列表, 是字符类型, 是文本, 皒ring, 皒tring, 类型_nvarchar, 类型_varchar, 选择类型,
        AutoText, CHAR, COMBO, COMBOBOX, COMBO_BOX, CT_HIDDEN, CT_LISTBOX, CT_TEXT, Char, Choice, Chr, Code, CodeM, CodeMs, Combo, ComboBox, Combox, DBNull, DataDictionary, DropDownList, DropList, EDIT, Edit, FIELD_TYPE_CHAR, FIELD_TYPE_COMB, FIELD_TYPE_VARCHAR, FPrimary, FSelect, FText, F_CHAR, F_VARCHAR, FtChar, FtString, GeneralComboBox, GeneralText, Guid, Hidden, Key, LABEL, List, Longtxt, MEMO, MemoString, MultiSelect, NString, NVARCHAR, Name, OldField, OneToOne, Options, PK, PK_STRING, PopRefUser, READ_UNIT, ReadButton, SDT_LONGSTRING, SDT_STRING, SELECT, STRING, STRING_LIST, Select, SelectColumn, SelectList, SingleDown, StringMultiLine, StringTrim, StringType, TEXT, TList, TString, TV_HIDDEN, TV_SELECT, TV_TEXT, TXT_DTCALBOXAN, TYPE_CHAR, TYPE_STRING, T_DropDown, T_String, T_Text, TextBox, TextEdit, Txt, TypeChar, TypeChar_FK, TypeVarChar, UnString, User, UserType, VARCHAR, VType, VarChar, Varchar, WHRID, XVarchar, _HDDVALUE, _MSELECT, _USELECT, _USTRING, combox, ctDropdown, ctDropdownvlist, ctText, hcComboBox, hcString, ktAssistString, ktSelect, ktString, nvarchar, sqlstring, ssString, stringType, tSingleList, varChar, varCharType, varchar,
        // The program maps its combos of codes with YesNo (XLXSBJFL_CPMLID, _TBJCLID, _TZJGBBJ '1'):
        // a text kind, blank where none chosen; its check boxes use YesOrNo.
        YesNo,
        // code kinds: a number in the sense of an id (编号, 工号), held as text. The program maps
        // its code columns (XLXSTZYZ_MXBH 'BJD', _JJFS 'JJ', _TJYS 'A', ..._JGBID, ..._WHRID) with
        // these and their values (…_YZZ, …_XSXH) with FtMoney / 是数值类型.
        FtNumber, 是数字类型,
        // number kinds
        NumberKinds = 1000, CT_NUMBEREDIT, DECIMAL, DOUBLE, Dec, Decimal, Double, FIELD_TYPE_INT, FLOAT, FNumber, F_FLOAT, F_Num, Float, FtMoney, INT, INT_AUTO_KEY, Int, Integer, MoneyType, NUMBER, NUMBOX, NUMERIC, Number, NumberType, Numberic, Numedit, Numeric, PK_INT, TInt, TV_NUMBER, TextNumber, TypeNum, _INTEGER, ctNumber, dbdouble, hcFloat, int16, 数值类型, 数字, 整数, 是数值类型, 类型_decimal, 类型_float, 高精度数字类,
        // date and time kinds (held as text, bound as dates)
        DateKinds = 2000, CT_DATETIME, DATE, DATETIME, DATETIME_S, Date, DateTime, DateTimeType, DateType, Datetime, Enum_datetextbox, FDateTime, FIELD_TYPE_DATETIME, F_DATE, F_DATETIME, FtDateTime, GeneralDateTime, SDT_DATETIME, ShortTime, TDate, TDateTime, TV_DATETIME, TYPE_DATETIME, T_Date, TimeStamp, TypeDate, TypeDateTime, _DATETIME, ctDate, datetime, dstime, hcDateTime, ktDateTime, 日期, 日期型, 日期时间, 日期时间型, 日期类型, 是时间类型, 类型_datetime, 瑃atetime,
        // yes/no kinds
        YesNoKinds = 3000, Boolean, CHECKBOX, CheckBoxType, LOGICAL, TBoolean, YesOrNo, _CHECKBOX, 是布尔
    }
}

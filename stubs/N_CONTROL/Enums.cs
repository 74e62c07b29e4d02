// Stand-in for the platform's web control enums (BraraRia.N_CONTROL): the date/time kinds of date
// boxes and grid columns, the editor kinds of grid columns, and the save flag of editable grids.
// The editor kinds and the save flag are spelt in many ways; each spelling is an alias of one of
// the few real values, so comparisons between spellings hold.
namespace BraraRia.N_CONTROL
{
    /// <summary>What a date box or date column edits: the date alone, or date and time.</summary>
    public enum TDateTimeEditKinds
    {
        Date = 0,
        DateTime = 1,
        DateTimeNoSeconds = 2,
        Time = 3,
    }

    /// <summary>The editor a grid column uses for its cells.</summary>
    public enum TEditType
    {
        Text = 0, None = Text, Normal = Text, Edit = Text, EditBox = Text, Edit_ = Text, InLineEdit = Text,
        STRING = Text, String = Text, TString = Text, TextBox = Text, TextEdit = Text, TextString = Text,
        cEdit = Text, cdEditBox = Text, cdNone = Text, eString = Text, eboNone = Text, eeGridViewText = Text,
        eeSE = Text, eeTB = Text, etNone = Text, etString = Text, etText = Text, ntText = Text, Edit_文字型 = Text,

        Number = 1, BoundNum = Number, Currency = Number, Decimal = Number, Digit = Number, Double = Number,
        Float = Number, FloatEdit = Number, FloatNumber = Number, INT = Number, Integer = Number, Money = Number,
        MoneyEdit = Number, NUMB = Number, NUMBER = Number, NUM_TEXTBOX = Number, NumBox = Number,
        NumberEdit = Number, NumberEditor = Number, NumberMoney = Number, Numbers = Number, Numeric = Number,
        Numeric2Edit = Number, TNumber = Number, TextNumber = Number, cdSingleNumber = Number, eNumeric = Number,
        eboNumber = Number, edDecimalEdit = Number, eeGridViewFloat = Number, eeNE = Number, etAutoNumber = Number,
        etDigit = Number, etFloat = Number, etFloatEdit = Number, etIntegerEdit = Number, etNumber = Number,
        gtNumeric = Number, ntFloat = Number, Edit_整数型 = Number, Edit_数值型 = Number,

        DateTime = 2, BkDateTime = DateTime, DATE_TIME = DateTime, Date = DateTime, DateTimeBrowse = DateTime,
        DateTimeEdit = DateTime, DateTimeEditor = DateTime, IsDateTime = DateTime, TDateTime = DateTime,
        cdDateTime = DateTime, eboDateTime = DateTime, eeDT = DateTime, eeGridViewDateTime = DateTime,
        etDate = DateTime, etDateTime = DateTime, etTime = DateTime, ntDatetime = DateTime, Edit_日期型 = DateTime,

        CheckBox = 3, BoolCheckBoxEdit = CheckBox, BooleanCheck = CheckBox, Check = CheckBox, TCheckBox = CheckBox,
        eboCheckBox = CheckBox, eeCheckBox = CheckBox, etCheckBox = CheckBox, ntCheckBox = CheckBox,

        DropDownList = 4, eDropDownList = DropDownList,

        ReadOnly = 5, READ_ONLY = ReadOnly, ReadOnlyText = ReadOnly, Label = ReadOnly, NoEdit = ReadOnly,
        NoWrite = ReadOnly,

        Hide = 6,
    }

    /// <summary>Which rows an editable grid posts back for saving.</summary>
    public enum DSaveDataFlag
    {
        None = 0, csNone = None, NoSaveData = None, DATA_NODATA = None,
        Insert = 1, DataOld = 2, ALL = 3,
    }

    /// <summary>Where a tree's drag and drop is handled: not at all, in the browser only, or posted back.</summary>
    public enum DDropMode
    {
        ddmNone = 0,
        ddmClient = 1,
        ddmServer = 2,
    }
}

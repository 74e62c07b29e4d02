// Stand-in for the platform's web control enums (BraraRia.N_CONTROL): the date/time kinds of date
// boxes and grid columns, the editor kinds of grid columns, and the save flag of editable grids.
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
        Text = 0,
        Number = 1,
        DateTime = 2,
        CheckBox = 3,
        DropDownList = 4,
        ReadOnly = 5,
        Hide = 6,
    }

    /// <summary>Which rows an editable grid posts back for saving.</summary>
    public enum DSaveDataFlag
    {
        None = 0,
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

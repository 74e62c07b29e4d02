// Stand-in for the platform's column kind enumeration of the page model: the kind a mapped
// column (ColumnMap.Type, DataMember.CtlType) has, which decides how its value is converted
// between control text and SQL parameter.
namespace BraraRia.N_MODEL.Page
{
    public enum FieldType
    {
        // Text, also codes and combos held as text. Any number but those below is text too: the
        // program gives some columns their kind as a bare number (2, 4, 10).
        String = 0,
        Number = 1000,
        // dates and times, held as text and bound as dates
        DateTime = 2000,
        // yes/no check boxes, blank taken as "N"
        Boolean = 3000
    }
}

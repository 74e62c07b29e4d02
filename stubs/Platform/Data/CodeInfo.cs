// Stand-in for the platform's code-list item: one entry (id and name) of the drop-down lists the
// services hand to the pages.
namespace BraraRia.N_MISPRO.Data
{
    public class CodeInfo
    {
        public string CodeID { get; set; } = "";
        public string CodeMC { get; set; } = "";
    }
}

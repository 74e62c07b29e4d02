// Stand-in for the platform's small shared types of N_MISPRO: the workflow action kinds and
// action parameters the workflow engine takes, and the "name=value" line list TStrings.
using System;
using System.Collections.Generic;

namespace BraraRia.N_MISPRO
{
    /// <summary>Workflow actions (several spellings the program uses for the same action share a value).</summary>
    public enum TWFAction
    {
        Submit = 1, submit = Submit, wfaSubmit = Submit, M_Submit = Submit,
        Next = 2, Send = 3,
        agree = 4, waApprove = agree, FA_YES = agree,
        Back = 5, DoBack = Back, Reject = 6,
        Cancel = 7, M_Delete = 8,
        Start = 9, DOANDSTART = 10, NewAct = 11, waDraft = NewAct,
        DoSuccess = 12, FA_COMMIT = 13, waWFN = 14,
    }

    /// <summary>Where and to whom a workflow action moves a document, and the resulting states ("0" open, "9" done).</summary>
    public struct TWFActionParam
    {
        public string sOpinion;
        public string sNextWFID;
        public string sNextWPID;
        public string sNextAwaiter;
        public string sNextNotifier;
        public string sWFState;
        public string sWPState;
    }

    /// <summary>A list of text lines, each line possibly "name=value".</summary>
    public class TStrings
    {
        private readonly List<string> _lines = new List<string>();

        /// <summary>All lines joined by line breaks; setting splits on \r\n or \n.</summary>
        public string Text
        {
            get => string.Join("\r\n", _lines);
            set
            {
                _lines.Clear();
                if (string.IsNullOrEmpty(value)) return;
                string[] lines = value.Replace("\r\n", "\n").Split('\n');
                int n = lines.Length;
                if (n > 0 && lines[n - 1].Length == 0) n--;
                for (int i = 0; i < n; i++) _lines.Add(lines[i]);
            }
        }

        public int Count => _lines.Count;
        public string this[int index] { get => _lines[index]; set => _lines[index] = value; }
        public void Add(string line) => _lines.Add(line ?? "");
        public void Clear() => _lines.Clear();

        /// <summary>Name part of line i (the whole line when it has no '=').</summary>
        public string Names(int index)
        {
            string line = _lines[index];
            int eq = line.IndexOf('=');
            return eq < 0 ? line : line.Substring(0, eq);
        }

        /// <summary>Value of the first line named name, "" when there is none.</summary>
        public string Values(string name)
        {
            foreach (string line in _lines)
            {
                int eq = line.IndexOf('=');
                if (eq >= 0 && string.Equals(line.Substring(0, eq).Trim(), (name ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1);
            }
            return "";
        }
    }
}

// Stand-in for the platform's "name=value" line list TStrings (N_MISPRO), in which the workflow
// engine returns step lists.
using System;
using System.Collections.Generic;

namespace BraraRia.N_MISPRO
{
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

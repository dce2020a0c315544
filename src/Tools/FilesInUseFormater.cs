using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BA.Tools
{
    internal class FilesInUseFormater
    {
        /// <summary>
        /// Builds a pid-to-name map from a flat list of alternating pid and file entries. A null or
        /// empty list gives an empty map. In the first two layouts an odd entry at the end is
        /// ignored.
        /// </summary>
        public static IDictionary<int, string> FormatFileInUseList(IList<string> files)
        {
            var processList = new Dictionary<int, string>();

            if (files != null && files.Count > 0)
            {
                int pid;
                // The first entry decides the layout: if it is numeric, each pid comes before its
                // file.
                if (int.TryParse(files[0], out pid)) //format "pid1, file1, pid2, file2"
                {
                    for (int i = 0; i + 1 < files.Count; i += 2)
                    {
                        // Stops at the first non-numeric pid, so every pair after it is dropped. A
                        // repeated pid keeps the last name.
                        if (string.IsNullOrWhiteSpace(files[i]) || !int.TryParse(files[i], out pid))
                            break;
                        processList[pid] = files[i + 1];
                    }
                }
                else if (files.Count > 1 && int.TryParse(files[1], out pid)) //format unknown, try "file1, pid1, file2, pid2"
                {
                    for (int i = 0; i + 1 < files.Count; i += 2)
                    {
                        if (int.TryParse(files[i + 1], out pid))
                            processList[pid] = files[i];
                    }
                }
                else                                   // unknown format
                {
                    // The pid is the first run of digits in each odd-indexed entry, e.g. "Process
                    // 1234" gives 1234. An entry with no digits maps to -1. A repeated pid keeps the
                    // last name.
                    for (int i = 1; i < files.Count; i += 2)
                    {
                        if (int.TryParse(Regex.Match(files[i], @"\d+").Value, out pid))
                            processList[pid] = files[i - 1];
                        else
                            processList[-1] = files[i - 1];
                    }
                }
            }

            return processList;
        }
    }
}

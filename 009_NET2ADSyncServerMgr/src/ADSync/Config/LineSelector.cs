/*
 * Returns the last iNrOfLines lines of a text file, oldest first, joined with a pooled separator
 * string. A fixed-size ring buffer keeps memory bounded however long the file is.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ADSync.Config
{
    public class LineSelector
    {
        public static string ReadCyclicLines(string sFileName, int iNrOfLines)
        {
            string[] saLines = new string[iNrOfLines];
            int idx = -1;
            bool bOverWrite = false;

            using (TextReader tr = File.OpenText(sFileName))
            {
                String line = tr.ReadLine();
                while (line != null)
                {
                    // idx points at the newest line. After the last slot is filled it drops to -1,
                    // and bOverWrite records that the buffer has wrapped.
                    saLines[++idx] = line;

                    if (idx == (saLines.Length - 1))
                    {
                        idx = -1;
                        bOverWrite = true;
                    }
                    line = tr.ReadLine();
                }
            }

            if (!bOverWrite && idx < 0)
                return string.Empty;

            int lowIdx = 0;
            List<string> lines = new List<string>();
            // With iNrOfLines 3 and lines a to e, d and e overwrite slots 0 and 1 and idx ends at
            // 1, so reading starts at slot 2 and yields c, d, e.
            if (bOverWrite)
            {
                lowIdx = (idx + 1);
                if (lowIdx >= iNrOfLines)
                    lowIdx = 0;

                if (idx < 0)
                    idx = saLines.Length - 1;
            }

            do
            {
                lines.Add(saLines[lowIdx]);
                if (lowIdx == idx)
                    break;

                lowIdx++;
                if (lowIdx >= iNrOfLines)
                    lowIdx = 0;

            } while (true);

            // Rejoin as single string
            return string.Join(StringTables.StringPool.GetString374(), lines);
        }
    }
}

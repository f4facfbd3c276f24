using System;
using System.IO;

namespace Prereq
{
    /// <summary>
    /// class for accessing INI files
    /// </summary>
    internal class IniParamReader
    {
        private TextReader _sr;

        internal IniParamReader(TextReader sr)
        {
            this._sr = sr;
        }

        /// <summary>
        /// Read next section from ini file, allowing long parameters broken
        /// into several key value pairs
        /// Parameters "..\" at end of a line are interpreted as wrapped lines
        /// </summary>
        /// <returns>param section from ini file</returns>
        internal String ReadNext()
        {
            String nxt;
            String accum = null;

            while ((nxt = _sr.ReadLine()) != null)
            {
                // A trailing backslash is dropped and replaced by CRLF, so "a=1\" then "2" yields
                // "a=1\r\n2" as one entry.
                if (nxt.EndsWith("\\"))
                {
                    //accumulate from next line
                    accum += nxt.Substring(0, nxt.Length - 1) + "\r\n";
                }
                else
                {
                    //whole parameter
                    accum += nxt;
                    break;
                }
            }

            // Null only when the reader is already at its end; a file ending in a backslash line
            // returns the partial text instead.
            return accum;
        }
    }
}

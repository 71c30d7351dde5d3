/*
 * Splits a text into TextLine entries and serves them through IDiffList's Count and GetByIndex for
 * a diff.
 */
using System;
using System.Collections;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// Summary description for DiffList_TextFile.
    /// </summary>
    public class DiffList_TextFile : IDiffList
    {
        // Maximum length of each line that is processed.
        private const int MaxLineLength = 1024;

        private ArrayList _lines;

        public DiffList_TextFile(string Text)
        {
            _lines = new ArrayList();
            // Splits on '\n' only, so n newlines give n+1 lines and any '\r' stays inside its
            // line.
            string[] Lines = Text.Split('\n');
            foreach (string Line in Lines)
            {
                _lines.Add(new TextLine(Line));
            }
        }

        public int Count()
        {
            return _lines.Count;
        }

        public IComparable GetByIndex(int index)
        {
            return (TextLine)_lines[index];
        }
    }
}

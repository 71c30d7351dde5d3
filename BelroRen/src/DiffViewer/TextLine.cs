using System;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// Summary description for TextLine.
    /// </summary>
    public class TextLine : IComparable
    {
        public string Line;
        public int _hash;

        public TextLine(string str)
        {
            // Expand tabs to 4 spaces.
            Line = str.Replace("\t", "    ");

            // The hash is taken from the text before tab expansion, so a tab and four spaces
            // usually hash differently.
            _hash = str.GetHashCode();
        }

        /// <summary>
        /// Lines compare by hash alone; the text itself is never compared.
        /// </summary>
        public int CompareTo(object obj)
        {
            return _hash.CompareTo(((TextLine)obj)._hash);
        }
    }
}

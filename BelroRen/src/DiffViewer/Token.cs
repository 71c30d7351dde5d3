/*
 * Immutable token record: kind, text, line and column are fixed by the constructor and exposed
 * only through getters, so a Token cannot change after creation.
 */
namespace BelroRen.DiffViewer
{
    public class Token
    {
        private int line;
        private int column;
        private string value;
        private TokenKind kind;
      
        /// <summary>
        /// Values are stored as given, with no null or range check on value, line or column.
        /// </summary>
        public Token(TokenKind kind, string value, int line, int column)
        {
            this.kind = kind;
            this.value = value;
            this.line = line;
            this.column = column;
        }

        public int Column
        {
            get
            {
                return column;
            }
        }

        public TokenKind Kind
        {
            get
            {
                return kind;
            }
        }

        public int Line
        {
            get
            {
                return line;
            }
        }
        
        public string Value
        {
            get
            {
                return value;
            }
        }
    }
}

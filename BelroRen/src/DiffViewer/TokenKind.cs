using System;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// Types of tokens.
    /// </summary>
    public enum TokenKind
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// A single word token
        /// </summary>
        Word = 1,
        /// <summary>
        /// A number token
        /// </summary>
        Number = 2,
        /// <summary>
        /// A string token
        /// </summary>
        QuotedString = 3,
        /// <summary>
        /// All whitespace is returned.  Use Filter Object to change.
        /// </summary>
        WhiteSpace = 4,
        /// <summary>
        /// Any single character symbol
        /// </summary>
        Symbol = 5,
        /// <summary>
        /// Start Comment (which is defined in the syntax)
        /// </summary>
        StartComment = 6,
        /// <summary>
        /// End Comment (which is defined in the syntax)
        /// </summary>
        EndComment = 7,
        /// <summary>
        /// End of line Comment (which is defined in the syntax)
        /// </summary>
        EOLComment = 8,
        /// <summary>
        /// Start Square Bracket
        /// </summary>
        StartSquare = 9,
        /// <summary>
        /// End Square Bracket
        /// </summary>
        EndSquare = 10,
        /// <summary>
        /// End of Line. All carriage returns and line feeds are compacted into one token. Use
        /// Filter Object to return all line feeds.
        /// </summary>
        EOL = 11,
        /// <summary>
        /// End of File. The tokenizer will give an EOF token when it can't find any more input.
        /// </summary>
        EOF = 12

    }
}

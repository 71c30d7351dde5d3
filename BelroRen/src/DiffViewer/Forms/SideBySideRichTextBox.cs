/*
 * Diffs two texts line by line through DiffEngine and turns every report span into pairs of
 * ShownLine, using a blank filler on the side that has no line. Each side is then written as one
 * RTF document with line numbers and SQL colours from SqlTokenizer, and the marked lines are
 * painted afterwards by selecting them. HighlightColors supplies the screen colours for both the
 * RTF colour table and those backgrounds. The two boxes scroll together through one VScroll
 * handler, and the _scrolling flag stops the echo from the box being moved. Set LeftText and
 * RightText first; nothing is shown until CompareText runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BelroRen.DiffViewer.Forms
{
    /// <summary>
    /// Two read-only rich text boxes side by side. Set LeftText and RightText, then call
    /// CompareText: both texts are shown line-aligned with line numbers, their differing lines
    /// marked and their SQL coloured.
    /// </summary>
    public class SideBySideRichTextBox : System.Windows.Forms.UserControl
    {
        private RichTextBox rtbLeft;
        private RichTextBox rtbRight;
        /// <summary>
        /// Never null: the setters store an empty string in place of null, so CompareText can diff
        /// the texts without checks.
        /// </summary>
        private string _leftText = "";
        private string _rightText = "";
        /// <summary>
        /// True while TextBox_VScroll is moving the other box, so a VScroll raised by that move
        /// returns at once instead of pushing the first box back.
        /// </summary>
        private bool _scrolling = false;

        /// <summary>
        /// One line as shown: its number (0 for a filler line), its text and its background.
        /// </summary>
        private class ShownLine
        {
            /// <summary>
            /// The 1-based line number in its own text; GetLine leaves it at 0 for a filler line,
            /// and ShowLines prints a blank number column for it.
            /// </summary>
            public int Number;
            /// <summary>
            /// Empty by default, so a filler line is padded to the full width like any other line.
            /// </summary>
            public string Text = "";
            /// <summary>
            /// PlainText means ShowLines paints no background; filler lines keep this value.
            /// </summary>
            public HighlightColor Background = HighlightColor.PlainText;
        }

        /// <summary>
        /// Both boxes share one VScroll handler, which tells them apart by sender; LayoutTextBoxes
        /// runs here so the boxes have bounds before any resize.
        /// </summary>
        public SideBySideRichTextBox()
        {
            rtbLeft = CreateTextBox("rtbLeft");
            rtbRight = CreateTextBox("rtbRight");
            this.Controls.Add(rtbLeft);
            this.Controls.Add(rtbRight);
            rtbLeft.VScroll += new EventHandler(this.TextBox_VScroll);
            rtbRight.VScroll += new EventHandler(this.TextBox_VScroll);
            this.Size = new Size(400, 300);
            LayoutTextBoxes();
        }

        /// <summary>
        /// Word wrap is off so each text line is exactly one box line, which the padding and
        /// character offsets in ShowLines and the line-based scroll sync depend on; the monospaced
        /// font makes a character count stand for a width.
        /// </summary>
        private static RichTextBox CreateTextBox(string name)
        {
            RichTextBox textBox = new RichTextBox();
            textBox.Name = name;
            textBox.ReadOnly = true;
            textBox.BackColor = HighlightColors.ToColor(HighlightColor.White);
            textBox.ForeColor = HighlightColors.ToColor(HighlightColor.PlainText);
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox.WordWrap = false;
            textBox.DetectUrls = false;
            textBox.ScrollBars = RichTextBoxScrollBars.Both;
            return textBox;
        }

        public string LeftText
        {
            get
            {
                return _leftText;
            }
            set
            {
                // Null becomes an empty string, which the diff treats as text with no lines of its
                // own.
                _leftText = (value == null) ? "" : value;
            }
        }

        public string RightText
        {
            get
            {
                return _rightText;
            }
            set
            {
                _rightText = (value == null) ? "" : value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Only the boxes are re-split; the line padding is computed in CompareText and is not
            // redone until it is called again.
            LayoutTextBoxes();
        }

        /// <summary>
        /// Each box takes half the width, with a 2 px gap between them.
        /// </summary>
        private void LayoutTextBoxes()
        {
            // With client width 401: half = 200, the left box gets x 0 and width 199, the right
            // box x 201 and width 200, leaving pixels 199 and 200 as the gap; Math.Max keeps
            // widths from going negative on a very narrow control.
            int half = this.ClientSize.Width / 2;
            rtbLeft.SetBounds(0, 0, Math.Max(half - 1, 0), this.ClientSize.Height);
            rtbRight.SetBounds(half + 1, 0, Math.Max(this.ClientSize.Width - half - 1, 0), this.ClientSize.Height);
        }

        /// <summary>
        /// Diffs LeftText against RightText line by line and shows the result. Changed lines are
        /// marked on both sides, deleted lines on the left and added lines on the right, each
        /// facing a blank filler line.
        /// </summary>
        public void CompareText()
        {
            // The items of each list are read back as TextLine objects in GetLine.
            DiffList_TextFile source = new DiffList_TextFile(_leftText);
            DiffList_TextFile destination = new DiffList_TextFile(_rightText);
            DiffEngine engine = new DiffEngine();
            engine.ProcessDiff(source, destination, DiffEngineLevel.SlowPerfect);

            List<ShownLine> left = new List<ShownLine>();
            List<ShownLine> right = new List<ShownLine>();
            // Spans arrive in order, and each span adds Length lines to both lists, so left and
            // right always hold the same count; that equal count is what keeps the two boxes
            // aligned line for line.
            foreach (DiffResultSpan span in engine.DiffReport())
            {
                // NoChange spans fall through to PlainText and so stay unpainted.
                HighlightColor background = (span.Status == DiffResultSpanStatus.Replace) ? HighlightColor.ChangedLine
                    : (span.Status == DiffResultSpanStatus.DeleteSource) ? HighlightColor.DeletedLine
                    : (span.Status == DiffResultSpanStatus.AddDestination) ? HighlightColor.AddedLine
                    : HighlightColor.PlainText;
                for (int i = 0; i < span.Length; i++)
                {
                    // The side without lines (index -1) gets blank filler lines.
                    left.Add(GetLine(source, span.SourceIndex, i, background));
                    right.Add(GetLine(destination, span.DestIndex, i, background));
                }
            }

            // Lines are padded to one width so a marked line's background fills the box.
            int numberWidth = Math.Max(source.Count(), destination.Count()).ToString().Length;
            // Average pixel width of one character, measured over ten digits to soften rounding
            // and kept at least 1 so the division below cannot be by zero.
            int charWidth = Math.Max(TextRenderer.MeasureText("0000000000", rtbLeft.Font).Width / 10, 1);
            // Characters that fit in the left box beside its scroll bar, minus the number column
            // and three more; e.g. client width 420, scroll bar 17, char width 7 gives 403 / 7 =
            // 57, and with numberWidth 3 that leaves 51.
            int textWidth = ((rtbLeft.ClientSize.Width - SystemInformation.VerticalScrollBarWidth) / charWidth) - numberWidth - 3;
            for (int i = 0; i < left.Count; i++)
            {
                // The width grows to the longest line on either side, so the padding count in
                // ShowLines is never negative and both boxes use one shared width.
                textWidth = Math.Max(textWidth, Math.Max(left[i].Text.Length, right[i].Text.Length));
            }
            ShowLines(rtbLeft, left, numberWidth, textWidth);
            ShowLines(rtbRight, right, numberWidth, textWidth);
        }

        /// <summary>
        /// A start of -1 marks the side without lines and yields a filler; otherwise start 4 and
        /// offset 2 read item 6 and show number 7.
        /// </summary>
        private static ShownLine GetLine(IDiffList list, int start, int offset, HighlightColor background)
        {
            ShownLine line = new ShownLine();
            if (start >= 0)
            {
                line.Number = start + offset + 1;
                // A trailing carriage return is removed so it neither shows nor counts toward the
                // padded width.
                line.Text = ((TextLine)list.GetByIndex(start + offset)).Line.TrimEnd('\r');
                line.Background = background;
            }
            return line;
        }

        /// <summary>
        /// Fills one box: the text with its colours goes in as one RTF document (colour table
        /// index = HighlightColor number), then the marked lines get their background.
        /// </summary>
        private static void ShowLines(RichTextBox textBox, List<ShownLine> lines, int numberWidth, int textWidth)
        {
            // A minimal RTF header whose one font, f0, takes the box's own font name.
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern ");
            rtf.Append(textBox.Font.Name).Append(@";}}{\colortbl ;");
            // The table opens with an empty entry at index 0, so entry N holds ToColor of
            // HighlightColor N and a \cfN written later picks exactly that colour.
            for (int i = 1; i <= (int)HighlightColor.Number; i++)
            {
                Color color = HighlightColors.ToColor((HighlightColor)i);
                rtf.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
            }
            // RTF font sizes are in half-points, so a 9 pt font is written as \fs18.
            rtf.AppendFormat(@"}}\f0\fs{0}", (int)Math.Round(textBox.Font.SizeInPoints * 2));

            // inComment carries a block comment from line to line; current holds the colour last
            // written and starts at Unknown so the first AppendRtf writes a colour.
            bool inComment = false;
            HighlightColor current = HighlightColor.Unknown;
            for (int i = 0; i < lines.Count; i++)
            {
                string number = (lines[i].Number > 0) ? lines[i].Number.ToString() : "";
                // A paragraph break goes between lines, not after the last, so the box has exactly
                // lines.Count lines and the character offsets below hold.
                rtf.Append((i > 0) ? "\\par\n" : "");
                AppendRtf(rtf, ref current, HighlightColor.LineNumber, number.PadLeft(numberWidth) + " ");
                // Bracket state is per line: a name left open at the end of one line does not
                // affect the next.
                bool inSquare = false;
                foreach (Token token in SqlTokenizer.Tokenize(lines[i].Text, i, ref inComment))
                {
                    // White space keeps the colour before it, so fewer colour changes are written.
                    HighlightColor color = (token.Kind == TokenKind.WhiteSpace) ? current : SqlTokenizer.GetColor(token, inSquare);
                    AppendRtf(rtf, ref current, color, token.Value);
                    // Tracks whether the following words lie inside square brackets, where
                    // GetColor keeps them plain.
                    if (token.Kind == TokenKind.StartSquare || token.Kind == TokenKind.EndSquare)
                    {
                        inSquare = (token.Kind == TokenKind.StartSquare);
                    }
                }
                // Pads every line to textWidth, so each line is numberWidth + 1 + textWidth
                // characters and a painted background fills the row.
                rtf.Append(' ', textWidth - lines[i].Text.Length);
            }
            rtf.Append('}');

            // Mono drops formatting done before the handle exists, so the handle is made first.
            IntPtr handle = textBox.Handle;
            textBox.Rtf = rtf.ToString();
            // Each line takes numberWidth + 1 + textWidth characters plus one for the break
            // between paragraphs, hence the step of + 2; with numberWidth 3 and textWidth 51, line
            // k starts at 56 * k and 55 characters are selected.
            int lineStart = 0;
            foreach (ShownLine line in lines)
            {
                if (line.Background != HighlightColor.PlainText)
                {
                    textBox.Select(lineStart, numberWidth + 1 + textWidth);
                    SetSelectionBackColor(textBox, HighlightColors.ToColor(line.Background));
                }
                lineStart += numberWidth + 2 + textWidth;
            }
            // Clears the selection used for painting and puts the caret at the start, so no text
            // is left looking selected.
            textBox.Select(0, 0);
        }

        /// <summary>
        /// Appends text in one colour, escaped for RTF; the colour is written only if it changes.
        /// </summary>
        private static void AppendRtf(StringBuilder rtf, ref HighlightColor current, HighlightColor color, string text)
        {
            if (color != current)
            {
                // The space ends the control word and is not shown as text.
                rtf.Append(@"\cf").Append((int)color).Append(' ');
                current = color;
            }
            foreach (char c in text)
            {
                // Backslash and braces are RTF syntax and would break the document unescaped.
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    rtf.Append(@"\u").Append((short)c).Append('?');
                }
                else
                {
                    rtf.Append(c);
                }
            }
        }

        /// <summary>
        /// Mono keeps SelectionBackColor without drawing it, but its document draws a background
        /// per text run, so on Mono the selection's background is set there (by reflection).
        /// </summary>
        private static void SetSelectionBackColor(RichTextBox textBox, Color color)
        {
            // The standard property is set first; everywhere except Mono this is all that runs.
            textBox.SelectionBackColor = color;
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Mono is recognised by its Mono.Runtime type; on other runtimes the field stays null
            // and the method returns.
            FieldInfo documentField = (Type.GetType("Mono.Runtime") == null) ? null : typeof(TextBoxBase).GetField("document", Flags);
            if (documentField == null)
            {
                return;
            }
            object document = documentField.GetValue(textBox);
            // The document's selection start and end markers, each holding a line object and a
            // position within it.
            object start = document.GetType().GetField("selection_start", Flags).GetValue(document);
            object end = document.GetType().GetField("selection_end", Flags).GetValue(document);
            FieldInfo line = start.GetType().GetField("line", Flags);
            FieldInfo pos = start.GetType().GetField("pos", Flags);
            Type specified = typeof(TextBoxBase).Assembly.GetType("System.Windows.Forms.FormatSpecified");
            // The method is looked up by its exact parameter list, with the line type taken from
            // the marker field and the flag enum from the forms assembly.
            MethodInfo formatText = document.GetType().GetMethod("FormatText", Flags, null, new Type[] { line.FieldType,
                typeof(int), line.FieldType, typeof(int), typeof(Font), typeof(Color), typeof(Color), specified }, null);
            // Positions count from 1 there; FormatSpecified.BackColor is 2.
            formatText.Invoke(document, new object[] { line.GetValue(start), (int)pos.GetValue(start) + 1,
                line.GetValue(end), (int)pos.GetValue(end) + 1, null, Color.Empty, color, Enum.ToObject(specified, 2) });
        }

        /// <summary>
        /// Keeps the other box at the same top line by moving its caret to the line that must
        /// become its top (scrolling up) or its bottom (scrolling down).
        /// </summary>
        private void TextBox_VScroll(object sender, EventArgs e)
        {
            // The box that scrolled leads; the other one follows.
            RichTextBox from = (RichTextBox)sender;
            RichTextBox to = (from == rtbLeft) ? rtbRight : rtbLeft;
            // Pixel row 1 lies inside the top line, so this is the first visible line of each box.
            int top = LineAt(from, 1);
            int current = LineAt(to, 1);
            // Equal top lines need no move, and the flag stops the follower's own VScroll from
            // starting the sync again.
            if (_scrolling || top == current)
            {
                return;
            }
            _scrolling = true;
            int target = (top < current) ? top : Math.Min(LineAt(from, from.ClientSize.Height - 1), to.GetLineFromCharIndex(to.TextLength));
            to.Select(to.GetFirstCharIndexFromLine(Math.Max(target, 0)), 0);
            to.ScrollToCaret();
            _scrolling = false;
        }

        private static int LineAt(RichTextBox textBox, int y)
        {
            // Point x = 1 stays just inside the left edge, so the character found is on the line
            // at pixel row y.
            return textBox.GetLineFromCharIndex(textBox.GetCharIndexFromPosition(new Point(1, y)));
        }
    }


    /// <summary>
    /// The one place where a HighlightColor becomes a screen colour.
    /// </summary>
    internal static class HighlightColors
    {
        public static Color ToColor(HighlightColor color)
        {
            // Values not listed here, such as PlainText and Unknown, come out black.
            switch (color)
            {
                case HighlightColor.DeletedLine: return Color.FromArgb(255, 200, 200);
                case HighlightColor.AddedLine: return Color.FromArgb(200, 255, 200);
                case HighlightColor.ChangedLine: return Color.FromArgb(255, 255, 170);
                case HighlightColor.White: return Color.White;
                case HighlightColor.LineNumber: return Color.SteelBlue;
                case HighlightColor.Keyword: return Color.Blue;
                case HighlightColor.Function: return Color.Magenta;
                case HighlightColor.Operator: return Color.Gray;
                case HighlightColor.Comment: return Color.Green;
                case HighlightColor.Datatype: return Color.Teal;
                case HighlightColor.String: return Color.Red;
                case HighlightColor.Number: return Color.DarkRed;
                default: return Color.Black;
            }
        }
    }


    /// <summary>
    /// Splits one line of T-SQL into tokens and tells their colour. Line and Column count from
    /// zero. A block comment is given as StartComment tokens (from its "/*", or from the start of
    /// a line it continues on) and an EndComment token for its "*/"; inComment carries it from
    /// line to line. A bracketed name is StartSquare, Word, EndSquare.
    /// </summary>
    internal static class SqlTokenizer
    {
        /// <summary>
        /// All four word sets compare case-insensitively; GetColor checks Keywords, then Functions,
        /// Datatypes and OperatorWords, so a word found in more than one set takes the first match.
        /// </summary>
        private static readonly HashSet<string> Keywords = CreateSet(
            "ADD ALTER AS ASC AUTHORIZATION BEGIN BREAK BY CASCADE CASE CATCH CHECK CLOSE CLUSTERED " +
            "COLLATE COLUMN COMMIT CONSTRAINT CONTINUE CREATE CURSOR DATABASE DEALLOCATE DECLARE DEFAULT " +
            "DELETE DENY DESC DISTINCT DROP ELSE ENCRYPTION END EXCEPT EXEC EXECUTE FETCH FOR FOREIGN " +
            "FROM FUNCTION GO GOTO GRANT GROUP HAVING IDENTITY IF INCLUDE INDEX INSERT INSTEAD INTERSECT " +
            "INTO KEY MERGE NEXT NOCHECK NOCOUNT NONCLUSTERED OF OFF ON OPEN OPTION ORDER OUTPUT OVER " +
            "PARTITION PRIMARY PRINT PROC PROCEDURE RAISERROR RECOMPILE REFERENCES RETURN RETURNS REVOKE " +
            "ROLE ROLLBACK SCHEMA SCHEMABINDING SELECT SET SYNONYM TABLE THEN THROW TOP TRAN TRANSACTION " +
            "TRIGGER TRUNCATE TRY UNION UNIQUE UPDATE USE USER VALUES VIEW WHEN WHERE WHILE WITH AFTER");

        private static readonly HashSet<string> Functions = CreateSet(
            "ABS AVG CAST CEILING CHARINDEX COALESCE CONVERT COUNT COUNT_BIG DATALENGTH DATEADD DATEDIFF " +
            "DATENAME DATEPART DAY DB_ID DB_NAME DENSE_RANK ERROR_MESSAGE ERROR_NUMBER FLOOR GETDATE " +
            "GETUTCDATE ISDATE ISNULL ISNUMERIC LEN LOWER LTRIM MAX MIN MONTH NEWID NULLIF OBJECT_ID " +
            "OBJECT_NAME PATINDEX POWER RANK REPLACE REPLICATE ROUND ROW_NUMBER RTRIM SCOPE_IDENTITY " +
            "SPACE STR STUFF SUBSTRING SUM SUSER_SNAME SYSDATETIME UPPER USER_NAME YEAR " +
            "@@ERROR @@IDENTITY @@ROWCOUNT @@SPID @@TRANCOUNT @@VERSION");

        private static readonly HashSet<string> Datatypes = CreateSet(
            "BIGINT BINARY BIT CHAR DATE DATETIME DATETIME2 DATETIMEOFFSET DECIMAL FLOAT GEOGRAPHY " +
            "GEOMETRY HIERARCHYID IMAGE INT MONEY NCHAR NTEXT NUMERIC NVARCHAR REAL ROWVERSION " +
            "SMALLDATETIME SMALLINT SMALLMONEY SQL_VARIANT SYSNAME TEXT TIME TIMESTAMP TINYINT " +
            "UNIQUEIDENTIFIER VARBINARY VARCHAR XML");

        private static readonly HashSet<string> OperatorWords = CreateSet(
            "ALL AND ANY APPLY BETWEEN CROSS EXISTS IN INNER IS JOIN LEFT LIKE NOT NULL OR OUTER RIGHT SOME");

        /// <summary>
        /// Each Symbol token is one character, so GetColor's IndexOf finds it among these
        /// single-character operators.
        /// </summary>
        private const string OperatorSymbols = "+-*/%=<>!&|^~";

        private static HashSet<string> CreateSet(string words)
        {
            return new HashSet<string>(words.Split(' '), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each branch sets end, exclusive, past its token; anything unmatched is a one-character
        /// Symbol.
        /// </summary>
        public static List<Token> Tokenize(string text, int line, ref bool inComment)
        {
            List<Token> tokens = new List<Token>();
            int pos = 0;
            while (pos < text.Length)
            {
                char c = text[pos];
                char next = (pos + 1 < text.Length) ? text[pos + 1] : '\0';
                int end = pos + 1;
                TokenKind kind = TokenKind.Symbol;
                if (inComment || (c == '/' && next == '*'))
                {
                    end = text.IndexOf("*/", inComment ? pos : pos + 2, StringComparison.Ordinal);
                    inComment = true;
                    if (end < 0)
                    {
                        end = text.Length;
                    }
                    // Skips an empty StartComment when a continued comment closes right at pos.
                    if (end > pos)
                    {
                        tokens.Add(new Token(TokenKind.StartComment, text.Substring(pos, end - pos), line, pos));
                    }
                    if (end < text.Length)
                    {
                        tokens.Add(new Token(TokenKind.EndComment, "*/", line, end));
                        inComment = false;
                        end += 2;
                    }
                    pos = end;
                    continue;
                }
                else if (c == '-' && next == '-')
                {
                    // A line comment runs to the end of the line; text already inside a block
                    // comment is handled above and never gets here.
                    kind = TokenKind.EOLComment;
                    end = text.Length;
                }
                else if (c == '\'' || ((c == 'N' || c == 'n') && next == '\''))
                {
                    kind = TokenKind.QuotedString;
                    // The search from pos skips an N prefix: for N'x' the quote is at pos + 1, so
                    // scanning starts at pos + 2. A string with no closing quote runs to the end
                    // of the line, and no state carries it to the next.
                    end = text.IndexOf('\'', pos) + 1;
                    while (end < text.Length)
                    {
                        if (text[end++] == '\'')
                        {
                            // A doubled quote stands for one quote inside the string.
                            if (end < text.Length && text[end] == '\'')
                            {
                                end++;
                                continue;
                            }
                            break;
                        }
                    }
                }
                else if (c == '[')
                {
                    // The bracket and the name are added here and pos is left on the ']', so the
                    // next pass emits it as EndSquare; with no ']' the name runs to the end of the
                    // line and no EndSquare follows.
                    tokens.Add(new Token(TokenKind.StartSquare, "[", line, pos));
                    end = text.IndexOf(']', pos);
                    end = (end < 0) ? text.Length : end;
                    if (end > pos + 1)
                    {
                        tokens.Add(new Token(TokenKind.Word, text.Substring(pos + 1, end - pos - 1), line, pos + 1));
                    }
                    pos = end;
                    continue;
                }
                else if (c == ']')
                {
                    kind = TokenKind.EndSquare;
                }
                else if (char.IsWhiteSpace(c))
                {
                    kind = TokenKind.WhiteSpace;
                    while (end < text.Length && char.IsWhiteSpace(text[end]))
                    {
                        end++;
                    }
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(next)))
                {
                    kind = TokenKind.Number;
                    // Letters and dots continue a number, so "1e5", "0x1F" or "3.14" each stay one
                    // token.
                    while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '.'))
                    {
                        end++;
                    }
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    kind = TokenKind.Word;
                    // A word may also contain '$' after its first character.
                    while (end < text.Length && (char.IsLetterOrDigit(text[end]) || "_@#$".IndexOf(text[end]) >= 0))
                    {
                        end++;
                    }
                }
                tokens.Add(new Token(kind, text.Substring(pos, end - pos), line, pos));
                pos = end;
            }
            return tokens;
        }

        /// <summary>
        /// The colour of a token; a word inside square brackets is a name and stays plain.
        /// </summary>
        public static HighlightColor GetColor(Token token, bool inSquare)
        {
            switch (token.Kind)
            {
                case TokenKind.Word:
                    // Inside brackets a word is a name and stays plain even if it is a keyword;
                    // brackets and white space fall through to the default, though ShowLines gives
                    // white space the colour before it.
                    return inSquare ? HighlightColor.PlainText
                        : Keywords.Contains(token.Value) ? HighlightColor.Keyword
                        : Functions.Contains(token.Value) ? HighlightColor.Function
                        : Datatypes.Contains(token.Value) ? HighlightColor.Datatype
                        : OperatorWords.Contains(token.Value) ? HighlightColor.Operator
                        : HighlightColor.PlainText;
                case TokenKind.Number:
                    return HighlightColor.Number;
                case TokenKind.QuotedString:
                    return HighlightColor.String;
                case TokenKind.StartComment:
                case TokenKind.EndComment:
                case TokenKind.EOLComment:
                    return HighlightColor.Comment;
                case TokenKind.Symbol:
                    return (OperatorSymbols.IndexOf(token.Value) >= 0) ? HighlightColor.Operator : HighlightColor.PlainText;
                default:
                    return HighlightColor.PlainText;
            }
        }
    }
}

/*
 * Feeds two texts through DiffEngine and checks the line spans it reports. It also fills a
 * FormDiffViewer with two versions of a view definition and checks which lines on each side it
 * colours.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BelroRen.DiffViewer;
using BelroRen.DiffViewer.Forms;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    /// <summary>
    /// The DiffViewer: both values side by side with their differing lines marked, and the line
    /// diff beneath it.
    /// </summary>
    public class DiffViewerTests
    {
        private static ArrayList Spans(string left, string right)
        {
            DiffEngine engine = new DiffEngine();
            // Each text is split into lines by DiffList_TextFile, and DiffReport returns the spans
            // in order, each a run of lines with a status and a start index on each side.
            engine.ProcessDiff(new DiffList_TextFile(left), new DiffList_TextFile(right), DiffEngineLevel.SlowPerfect);
            return engine.DiffReport();
        }

        private static void AssertSpan(object span, DiffResultSpanStatus status, int source, int destination, int length)
        {
            // Report items come back as object in an ArrayList, hence the cast.
            DiffResultSpan s = (DiffResultSpan)span;
            Assert.Equal(status, s.Status);
            Assert.Equal(source, s.SourceIndex);
            Assert.Equal(destination, s.DestIndex);
            Assert.Equal(length, s.Length);
        }

        /// <summary>
        /// The numbers (from 1) of the lines of one side that carry a background colour, read from
        /// the text runs of Mono's document, where the viewer puts it.
        /// </summary>
        private static List<int> MarkedLines(FormDiffViewer viewer, string side)
        {
            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Find with true searches nested controls too; side is the control's name.
            RichTextBox textBox = (RichTextBox)viewer.Controls.Find(side, true)[0];
            // The run tags hang off the text box's non-public document field and its lines, so
            // they are reached by reflection.
            object document = typeof(TextBoxBase).GetField("document", Flags).GetValue(textBox);
            MethodInfo getLine = document.GetType().GetMethod("GetLine", Flags, null, new[] { typeof(int) }, null);
            List<int> marked = new List<int>();
            // GetLine is called with numbers from 1 up to the count of Lines.
            for (int number = 1; number <= textBox.Lines.Length; number++)
            {
                object line = getLine.Invoke(document, new object[] { number });
                // Walks the line's linked list of tags through Next until it reaches null.
                for (object tag = line.GetType().GetField("tags", Flags).GetValue(line); tag != null; tag = tag.GetType().GetProperty("Next", Flags).GetValue(tag, null))
                {
                    // Color.Empty means no background was set; any other colour marks the line,
                    // and the break keeps it from being added twice.
                    if (!((Color)tag.GetType().GetProperty("BackColor", Flags).GetValue(tag, null)).IsEmpty)
                    {
                        marked.Add(number);
                        break;
                    }
                }
            }
            return marked;
        }

        [Fact]
        public void ViewChangedOnTwoLines_MarksExactlyThoseLinesOnEachSide()
        {
            FormDiffViewer viewer = new FormDiffViewer();
            viewer.FormCaption = "dbo.ActiveCustomers.Definition";
            viewer.LeftDatabaseValue = "CREATE VIEW dbo.ActiveCustomers\r\nAS\r\nSELECT CustomerId,\r\n    Name\r\nFROM dbo.Customer\r\nWHERE IsActive = 1";
            viewer.RightDatabaseValue = "CREATE VIEW dbo.ActiveCustomers\r\nAS\r\nSELECT CustomerId,\r\n    Email\r\nFROM dbo.Customer\r\nWHERE IsActive = 0";
            viewer.ObjectPropertyType = "View";
            viewer.ObjectPropertyName = "dbo.ActiveCustomers.Definition";

            // The marks are checked only after CompareValues has run over the values set above.
            viewer.CompareValues();

            // Changed lines carry the same numbers on both sides because no line is added or
            // removed.
            Assert.Equal(new[] { 4, 6 }, MarkedLines(viewer, "rtbLeft"));
            Assert.Equal(new[] { 4, 6 }, MarkedLines(viewer, "rtbRight"));
            viewer.Dispose();
        }

        [Fact]
        public void AddedAndDeletedLines_StandOnTheirOwnSide()
        {
            ArrayList added = Spans("BEGIN\nEND", "BEGIN\nRETURN\nEND");
            AssertSpan(added[1], DiffResultSpanStatus.AddDestination, -1, 1, 1);
            AssertSpan(added[2], DiffResultSpanStatus.NoChange, 1, 2, 1);

            ArrayList deleted = Spans("BEGIN\nPRINT 1\nPRINT 2\nEND", "BEGIN\nEND");
            Assert.Equal(3, deleted.Count);
            AssertSpan(deleted[1], DiffResultSpanStatus.DeleteSource, 1, -1, 2);
        }
    }
}

using System.Collections;
using BelroRen.DiffViewer;
using Xunit;

namespace BelroRen.Tests.SchemaDiff
{
    /// <summary>
    /// The DiffViewer's line diff: which lines are the same, changed, added or deleted.
    /// </summary>
    public class DiffEngineTests
    {
        private static ArrayList Spans(string left, string right)
        {
            DiffEngine engine = new DiffEngine();
            engine.ProcessDiff(new DiffList_TextFile(left), new DiffList_TextFile(right), DiffEngineLevel.SlowPerfect);
            return engine.DiffReport();
        }

        private static void AssertSpan(object span, DiffResultSpanStatus status, int source, int destination, int length)
        {
            DiffResultSpan s = (DiffResultSpan)span;
            Assert.Equal(status, s.Status);
            Assert.Equal(source, s.SourceIndex);
            Assert.Equal(destination, s.DestIndex);
            Assert.Equal(length, s.Length);
        }

        [Fact]
        public void ChangedLine_IsAReplaceBetweenUnchangedRuns()
        {
            ArrayList spans = Spans("CREATE VIEW v\nAS\nSELECT a\nFROM t", "CREATE VIEW v\nAS\nSELECT a, b\nFROM t");

            Assert.Equal(3, spans.Count);
            AssertSpan(spans[0], DiffResultSpanStatus.NoChange, 0, 0, 2);
            AssertSpan(spans[1], DiffResultSpanStatus.Replace, 2, 2, 1);
            AssertSpan(spans[2], DiffResultSpanStatus.NoChange, 3, 3, 1);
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

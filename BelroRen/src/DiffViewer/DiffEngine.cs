using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// One run of the diff report: Length items that are unchanged, replaced, deleted from the
    /// source or added in the destination. SourceIndex or DestIndex is -1 for the side that has
    /// no items in the run.
    /// </summary>
    public class DiffResultSpan : IComparable
    {
        public readonly DiffResultSpanStatus Status;
        public readonly int SourceIndex;
        public readonly int DestIndex;
        public readonly int Length;
        // Where the span starts on each side, also on the side that has no items (-1 above).
        private readonly int _sourcePosition;
        private readonly int _destPosition;

        internal DiffResultSpan(DiffResultSpanStatus status, int sourcePosition, int destPosition, int length)
        {
            Status = status;
            SourceIndex = (status == DiffResultSpanStatus.AddDestination) ? -1 : sourcePosition;
            DestIndex = (status == DiffResultSpanStatus.DeleteSource) ? -1 : destPosition;
            Length = length;
            _sourcePosition = sourcePosition;
            _destPosition = destPosition;
        }

        /// <summary>
        /// Spans sort in report order: by their start in the source, then in the destination.
        /// </summary>
        public int CompareTo(object obj)
        {
            DiffResultSpan other = (DiffResultSpan)obj;
            int result = _sourcePosition.CompareTo(other._sourcePosition);
            return (result != 0) ? result : _destPosition.CompareTo(other._destPosition);
        }
    }


    /// <summary>
    /// Compares two lists item by item (for text: line by line) and reports the differences as an
    /// ordered list of DiffResultSpan. The matched items form a longest common subsequence, found
    /// in linear memory by splitting the source in halves (Hirschberg), so the diff is minimal.
    /// </summary>
    public class DiffEngine
    {
        // Items of both lists as numbers; equal items (CompareTo == 0) get the same number.
        private int[] _source = new int[0];
        private int[] _dest = new int[0];
        // Matched pairs (source index, destination index) in ascending order.
        private List<int> _matchSource = new List<int>();
        private List<int> _matchDest = new List<int>();

        /// <summary>
        /// Runs the comparison and returns the elapsed seconds. The search is fast enough for
        /// property texts at any level, so every level gives the same minimal diff.
        /// </summary>
        public double ProcessDiff(IDiffList source, IDiffList destination, DiffEngineLevel level)
        {
            Stopwatch watch = Stopwatch.StartNew();
            SortedDictionary<IComparable, int> numbers = new SortedDictionary<IComparable, int>(
                Comparer<IComparable>.Create(delegate(IComparable x, IComparable y) { return x.CompareTo(y); }));
            _source = NumberItems(source, numbers);
            _dest = NumberItems(destination, numbers);
            _matchSource.Clear();
            _matchDest.Clear();
            FindMatches(0, _source.Length, 0, _dest.Length);
            watch.Stop();
            return watch.Elapsed.TotalSeconds;
        }

        /// <summary>
        /// The spans of the last ProcessDiff, in order. Unchanged runs are NoChange; where deleted
        /// and added items meet, as many as pair up are a Replace, the rest DeleteSource or
        /// AddDestination.
        /// </summary>
        public ArrayList DiffReport()
        {
            ArrayList report = new ArrayList();
            int sourcePos = 0;
            int destPos = 0;
            int match = 0;
            while (sourcePos < _source.Length || destPos < _dest.Length)
            {
                int sourceEnd = (match < _matchSource.Count) ? _matchSource[match] : _source.Length;
                int destEnd = (match < _matchDest.Count) ? _matchDest[match] : _dest.Length;
                int deleted = sourceEnd - sourcePos;
                int added = destEnd - destPos;
                int replaced = Math.Min(deleted, added);
                if (replaced > 0)
                {
                    report.Add(new DiffResultSpan(DiffResultSpanStatus.Replace, sourcePos, destPos, replaced));
                }
                if (deleted > replaced)
                {
                    report.Add(new DiffResultSpan(DiffResultSpanStatus.DeleteSource,
                        sourcePos + replaced, destEnd, deleted - replaced));
                }
                if (added > replaced)
                {
                    report.Add(new DiffResultSpan(DiffResultSpanStatus.AddDestination,
                        sourceEnd, destPos + replaced, added - replaced));
                }

                // The run of consecutive matches that starts here.
                int run = 0;
                while (match + run < _matchSource.Count
                    && _matchSource[match + run] == sourceEnd + run
                    && _matchDest[match + run] == destEnd + run)
                {
                    run++;
                }
                if (run > 0)
                {
                    report.Add(new DiffResultSpan(DiffResultSpanStatus.NoChange, sourceEnd, destEnd, run));
                }
                match += run;
                sourcePos = sourceEnd + run;
                destPos = destEnd + run;
            }
            return report;
        }

        /// <summary>
        /// Numbers the items of a list; items that are equal by their own CompareTo, in either
        /// list, get the same number, so the search compares integers.
        /// </summary>
        private static int[] NumberItems(IDiffList list, SortedDictionary<IComparable, int> numbers)
        {
            int[] result = new int[list.Count()];
            for (int i = 0; i < result.Length; i++)
            {
                IComparable item = list.GetByIndex(i);
                if (!numbers.TryGetValue(item, out result[i]))
                {
                    result[i] = numbers.Count;
                    numbers.Add(item, result[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the matches of a longest common subsequence of source[s0, s1) and dest[d0, d1).
        /// Equal ends are matched directly; the rest is split at the middle source item and at the
        /// destination point where the best left and right halves meet.
        /// </summary>
        private void FindMatches(int s0, int s1, int d0, int d1)
        {
            while (s0 < s1 && d0 < d1 && _source[s0] == _dest[d0])
            {
                AddMatch(s0++, d0++);
            }
            int tail = 0;
            while (s0 < s1 - tail && d0 < d1 - tail && _source[s1 - 1 - tail] == _dest[d1 - 1 - tail])
            {
                tail++;
            }
            s1 -= tail;
            d1 -= tail;

            if (s1 - s0 == 1)
            {
                int d = Array.IndexOf(_dest, _source[s0], d0, d1 - d0);
                if (d >= 0)
                {
                    AddMatch(s0, d);
                }
            }
            else if (s0 < s1 && d0 < d1)
            {
                int middle = (s0 + s1) / 2;
                int[] front = CommonLengths(s0, middle, d0, d1, false);
                int[] back = CommonLengths(middle, s1, d0, d1, true);
                int split = 0;
                for (int j = 1; j <= d1 - d0; j++)
                {
                    if (front[j] + back[j] > front[split] + back[split])
                    {
                        split = j;
                    }
                }
                FindMatches(s0, middle, d0, d0 + split);
                FindMatches(middle, s1, d0 + split, d1);
            }

            for (int t = 0; t < tail; t++)
            {
                AddMatch(s1 + t, d1 + t);
            }
        }

        /// <summary>
        /// Forwards: result[j] is the common subsequence length of source[s0, s1) and
        /// dest[d0, d0 + j). Backwards: of source[s0, s1) and dest[d0 + j, d1).
        /// </summary>
        private int[] CommonLengths(int s0, int s1, int d0, int d1, bool backwards)
        {
            int width = d1 - d0;
            int[] row = new int[width + 1];
            for (int i = 0; i < s1 - s0; i++)
            {
                int item = backwards ? _source[s1 - 1 - i] : _source[s0 + i];
                int diagonal = 0;
                for (int j = 1; j <= width; j++)
                {
                    int above = row[j];
                    int other = backwards ? _dest[d1 - j] : _dest[d0 + j - 1];
                    row[j] = (item == other) ? diagonal + 1 : Math.Max(above, row[j - 1]);
                    diagonal = above;
                }
            }
            if (backwards)
            {
                Array.Reverse(row);
            }
            return row;
        }

        private void AddMatch(int sourceIndex, int destIndex)
        {
            _matchSource.Add(sourceIndex);
            _matchDest.Add(destIndex);
        }
    }
}

using System;

namespace BelroRen.DiffViewer
{
    /// <summary>
    /// Match status of a line of text in a diff
    /// </summary>
    internal enum DiffStatus
    {
        /// <summary>
        /// The text matches the diff list
        /// </summary>
        Matched = 1,
        /// <summary>
        /// The text does not match the diff list
        /// </summary>
        NoMatch = -1,
        /// <summary>
        /// The status is unknown
        /// </summary>
        Unknown = -2
    }


    /// <summary>
    /// Specifies how perfect the file comparison should be.  Can also be used
    /// to change the speed of the file comparison.
    /// </summary>
    public enum DiffEngineLevel
    {
        /// <summary>
        /// Fast comparison is not as precise as a SlowPerfect comparison, and
        /// should only be used for very large files.
        /// </summary>
        FastImperfect,
        /// <summary>
        /// Medium comparison is a balance between accuracy and speed.
        /// </summary>
        Medium,
        /// <summary>
        /// SlowPerfect comparison (which is the default) is the most precise comparison available.
        /// </summary>
        SlowPerfect,
    }


    /// <summary>
    /// Type of diff
    /// </summary>
    public enum DiffResultSpanStatus
    {
        /// <summary>
        /// No change
        /// </summary>
        NoChange,
        /// <summary>
        /// The Nth line has been changed. Applies to both left and right.
        /// </summary>
        Replace,
        /// <summary>
        /// A delete occured on the left side.
        /// </summary>
        DeleteSource,
        /// <summary>
        /// A delete occured on the right side.
        /// </summary>
        AddDestination
    }
    
    
    /// <summary>
    /// Numbers are explicit. Renumbering changes which entry any stored or cast integer maps to, so
    /// add new entries at the end.
    /// </summary>
    internal enum HighlightColor
    {
        /// <summary>
        /// Zero, so a field or array element of this type that was never assigned reads as Unknown.
        /// </summary>
        Unknown = 0,
        PlainText = 1,
        DeletedLine = 2,
        AddedLine = 3,
        ChangedLine = 4,
        White = 5,
        LineNumber = 6,
        Keyword = 7,
        Function = 8,
        Operator = 9,
        Comment = 10,
        Datatype = 11,
        String = 12,
        Number = 13
    }
}

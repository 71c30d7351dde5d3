/*
 * Plain bag of switches choosing which schema object kinds are compared and which differences are
 * ignored. Every property is an auto-property defaulting to false, so a new instance compares and
 * ignores nothing until it is set.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BelroRen.MSSQLSchemaDiff
{
    public class DataOptions
    {
        //Schema
        public bool CompareTables { get; set; }
        public bool CompareColumns { get; set; }
        public bool CompareIndexes { get; set; }
        public bool CompareKeys { get; set; }
        public bool CompareTriggers { get; set; }
        public bool CompareConstraints { get; set; }

        public bool CompareViews { get; set; }
        public bool CompareSynonyms { get; set; }

        /// <summary>
        /// No logic here links group switches such as CompareProgrammability to the switches
        /// beneath them; each one is set on its own.
        /// </summary>
        public bool CompareProgrammability { get; set; }
        public bool CompareStoredProcedures { get; set; }
        public bool CompareFunctions { get; set; }

        public bool CompareSecurity { get; set; }
        public bool CompareUsers { get; set; }
        public bool CompareRoles { get; set; }

        public bool CompareDatabase { get; set; }

        //Options
        public bool IgnoreOrdinalValues { get; set; }
        public bool IgnoreWithNoMerge { get; set; }
        public bool IgnoreCollation { get; set; }
        public bool IgnoreAnsiPadding { get; set; }

    }
}

/*
 * Four shared marker strings for comparison outcomes: unequal, equal, missing on the right,
 * missing on the left.
 */
namespace BelroRen.MSSQLSchemaDiff
{
    public static class Constants
    {
        public static string operatorIsUnequal = "<>";
        public static string operatorIsEqual = "==";
        public static string operatorMissingRight = "->";
        public static string operatorMissingLeft = "<-";
    }
}

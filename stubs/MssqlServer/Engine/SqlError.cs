// Stand-in for SQL Server: the error the engine raises, carrying SQL Server's number, class and
// message text. The batch runner turns it into an ErrorItem and stops the batch.
using System;

namespace MssqlServer.Engine
{
    /// <summary>An error with SQL Server's number, severity class, state and message.</summary>
    public sealed class SqlError : Exception
    {
        public int Number { get; }
        public byte Class { get; }
        public byte State { get; }

        public SqlError(int number, string message, byte severity = 16, byte state = 1)
            : base(message)
        {
            Number = number;
            Class = severity;
            State = state;
        }

        public static SqlError InvalidObject(string name)
        {
            return new SqlError(208, "Invalid object name '" + name + "'.", 16, 1);
        }

        public static SqlError InvalidColumn(string name)
        {
            return new SqlError(207, "Invalid column name '" + name + "'.", 16, 1);
        }

        public static SqlError Truncated()
        {
            return new SqlError(8152, "String or binary data would be truncated.", 16, 14);
        }

        public static SqlError DivideByZero()
        {
            return new SqlError(8134, "Divide by zero error encountered.", 16, 1);
        }

        public static SqlError Overflow(string typeName)
        {
            return new SqlError(8115, "Arithmetic overflow error converting expression to data type " + typeName + ".", 16, 2);
        }

        public static SqlError Syntax(string near)
        {
            return new SqlError(102, "Incorrect syntax near '" + near + "'.", 15, 1);
        }
    }
}

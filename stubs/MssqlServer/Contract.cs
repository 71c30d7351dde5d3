// Stand-in for SQL Server: the boundary between the TDS front end (Tds/) and the T-SQL engine
// (Engine/). The front end turns packets into calls on ISqlEngine and the items it returns back
// into tokens; the engine knows nothing of TDS.
using System.Collections.Generic;

namespace MssqlServer
{
    /// <summary>SQL Server data types the stand-in keeps and sends.</summary>
    public enum SqlKind
    {
        Bit, TinyInt, SmallInt, Int, BigInt,
        Decimal, Money, SmallMoney, Real, Float,
        Char, VarChar, NChar, NVarChar, Text, NText,
        Binary, VarBinary,
        DateTime, SmallDateTime, Date,
        UniqueIdentifier
    }

    /// <summary>
    /// A type with its size. Length is in characters for the string kinds and in bytes for the
    /// binary kinds; -1 means MAX. Precision and Scale apply to Decimal.
    /// CLR values: Bit bool, TinyInt byte, SmallInt short, Int int, BigInt long,
    /// Decimal/Money/SmallMoney decimal, Real float, Float double, string kinds string,
    /// binary kinds byte[], DateTime/SmallDateTime/Date DateTime, UniqueIdentifier Guid;
    /// SQL NULL is null.
    /// </summary>
    public sealed class SqlType
    {
        public SqlKind Kind;
        public int Length;
        public byte Precision;
        public byte Scale;

        public SqlType(SqlKind kind, int length = 0, byte precision = 0, byte scale = 0)
        {
            Kind = kind;
            Length = length;
            Precision = precision;
            Scale = scale;
        }
    }

    public sealed class ResultColumn
    {
        public string Name;
        public SqlType Type;
        public bool Nullable = true;
    }

    /// <summary>What a batch or RPC call produced, in order.</summary>
    public abstract class BatchItem { }

    /// <summary>A result set: the column list, then the rows (one value per column).</summary>
    public sealed class ResultSetItem : BatchItem
    {
        public List<ResultColumn> Columns = new List<ResultColumn>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>
    /// The end of one statement. Count is the number of rows selected or changed, or null when
    /// none is reported (SET NOCOUNT ON, or a statement that touches no rows).
    /// </summary>
    public sealed class DoneItem : BatchItem
    {
        public long? Count;
    }

    /// <summary>An error as SQL Server raises it (Class 11 to 16 for user errors).</summary>
    public sealed class ErrorItem : BatchItem
    {
        public int Number;
        public byte State = 1;
        public byte Class = 16;
        public string Message;
        public int Line = 1;
    }

    /// <summary>The session's current database changed (USE); the front end sends ENVCHANGE.</summary>
    public sealed class DatabaseChangedItem : BatchItem
    {
        public string OldDatabase;
        public string NewDatabase;
    }

    /// <summary>One client connection's state; the engine keeps what it needs in it.</summary>
    public abstract class Session
    {
        public abstract string Database { get; }
    }

    public interface ISqlEngine
    {
        /// <summary>Checked against LOGIN7's database; empty means master.</summary>
        bool DatabaseExists(string name);

        /// <summary>A new session whose current database is the given one (empty: master).</summary>
        Session OpenSession(string database);

        /// <summary>
        /// The client reuses a pooled connection (the reset-connection flag of a packet): back to
        /// the database the session was opened with, variables and temp tables gone.
        /// </summary>
        void ResetSession(Session session);

        void CloseSession(Session session);

        /// <summary>Runs an SQL batch. Errors come back as ErrorItem, never as exceptions.</summary>
        IReadOnlyList<BatchItem> ExecuteBatch(Session session, string sql);

        /// <summary>Runs a remote procedure call without parameters: sp_databases.</summary>
        IReadOnlyList<BatchItem> ExecuteRpc(Session session, string procedureName);
    }
}

// Stand-in for SQL Server: the T-SQL engine behind the TDS front end. Parses batches with
// ScriptDom (TSql100Parser), runs them on databases held in memory, and answers the remote
// procedure call sp_databases. One lock serialises all batches and calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>A client connection's state: current database, temporary tables, NOCOUNT.</summary>
    internal sealed class EngineSession : Session
    {
        public Database Initial;
        public Database Current;
        public readonly Dictionary<string, TableObject> Temp = new Dictionary<string, TableObject>(StringComparer.OrdinalIgnoreCase);
        public bool NoCount;

        public override string Database
        {
            get { return Current.Name; }
        }

        public TableObject FindTemp(string name)
        {
            TableObject t;
            return Temp.TryGetValue(name, out t) ? t : null;
        }
    }

    /// <summary>The SQL Server stand-in's engine (see Contract.cs).</summary>
    public sealed class SqlEngine : ISqlEngine
    {
        private readonly object sync = new object();
        private readonly Server server = new Server();

        public bool DatabaseExists(string name)
        {
            lock (sync)
            {
                return server.Find(name ?? "") != null;
            }
        }

        public Session OpenSession(string database)
        {
            lock (sync)
            {
                // An unknown or null database name opens the session on master in this stub,
                // whereas SQL Server refuses a login whose requested database cannot be opened.
                Database db = server.Find(database ?? "") ?? server.Master;
                return new EngineSession { Initial = db, Current = db };
            }
        }

        public void ResetSession(Session session)
        {
            lock (sync)
            {
                EngineSession s = (EngineSession)session;
                s.Current = s.Initial;
                s.Temp.Clear();
                s.NoCount = false;
            }
        }

        public void CloseSession(Session session)
        {
            lock (sync)
            {
                ((EngineSession)session).Temp.Clear();
            }
        }

        public IReadOnlyList<BatchItem> ExecuteBatch(Session session, string sql)
        {
            lock (sync)
            {
                List<BatchItem> output = new List<BatchItem>();
                // Splitting at GO lets a script with GO lines run in this stub; SQL Server itself
                // does not treat GO as T-SQL, leaves that split to client tools, and rejects a GO
                // it receives as a syntax error.
                foreach (string batch in SplitBatches(sql ?? ""))
                {
                    ExecContext x = NewContext((EngineSession)session, output);
                    RunText(x, batch);
                }
                return output;
            }
        }

        public IReadOnlyList<BatchItem> ExecuteRpc(Session session, string procedureName)
        {
            lock (sync)
            {
                List<BatchItem> output = new List<BatchItem>();
                ExecContext x = NewContext((EngineSession)session, output);
                try
                {
                    RunProcedure(x, procedureName);
                }
                catch (Exception e)
                {
                    output.Add(ToError(e, 1));
                }
                return output;
            }
        }

        private ExecContext NewContext(EngineSession session, List<BatchItem> output)
        {
            return new ExecContext { Server = server, Session = session, Output = output };
        }

        /// <summary>
        /// Splits a script at its GO lines (found by ScriptDom's tokenizer, so GO in comments or
        /// strings does not count). Each part starts at the line after its GO.
        /// </summary>
        private static List<string> SplitBatches(string sql)
        {
            List<string> result = new List<string>();
            IList<ParseError> errors;
            IList<TSqlParserToken> tokens = new TSql100Parser(true).GetTokenStream(new StringReader(sql), out errors);
            int start = 0;
            foreach (TSqlParserToken t in tokens.Where(t => t.TokenType == TSqlTokenType.Go))
            {
                result.Add(sql.Substring(start, t.Offset - start));
                int end = sql.IndexOf('\n', t.Offset);
                start = end < 0 ? sql.Length : end + 1;
            }
            result.Add(sql.Substring(Math.Min(start, sql.Length)));
            return result.Where(b => b.Trim().Length > 0).ToList();
        }

        /// <summary>Parses and runs one batch; an error ends it as an ErrorItem.</summary>
        private static void RunText(ExecContext x, string text)
        {
            IList<ParseError> errors;
            TSqlFragment fragment = new TSql100Parser(true).Parse(new StringReader(text), out errors);
            if (errors.Count > 0)
            {
                ParseError e = errors[0];
                x.Output.Add(new ErrorItem { Number = 102, Class = 15, State = 1, Message = e.Message, Line = Math.Max(1, e.Line) });
                return;
            }
            x.BatchText = text;
            try
            {
                foreach (TSqlBatch batch in ((TSqlScript)fragment).Batches)
                {
                    foreach (TSqlStatement statement in batch.Statements)
                        Statements.Execute(x, statement);
                }
            }
            catch (Exception e)
            {
                x.Output.Add(ToError(e, x.Statement == null ? 1 : Math.Max(1, x.Statement.StartLine)));
            }
        }

        private static ErrorItem ToError(Exception e, int line)
        {
            SqlError s = e as SqlError;
            if (s != null)
                return new ErrorItem { Number = s.Number, Class = s.Class, State = s.State, Message = s.Message, Line = line };
            return new ErrorItem { Number = 50000, Class = 16, State = 1, Message = "Internal error in the SQL Server stand-in: " + e.GetType().Name + ": " + e.Message, Line = line };
        }

        /// <summary>Runs a stored procedure called by name over RPC: sp_databases.</summary>
        private void RunProcedure(ExecContext x, string name)
        {
            string bare = name.Split('.').Last().Trim('[', ']');
            switch (bare.ToLowerInvariant())
            {
                case "sp_databases":
                    Databases(x);
                    break;
                default:
                    throw new SqlError(2812, "Could not find stored procedure '" + name + "'.", 16, 62);
            }
        }

        private void Databases(ExecContext x)
        {
            ResultSetItem result = new ResultSetItem();
            // Only the DATABASE_NAME column is returned in this stub, whereas SQL Server's
            // sp_databases also returns DATABASE_SIZE and REMARKS columns.
            result.Columns.Add(new ResultColumn { Name = "DATABASE_NAME", Type = TypeInfo.NVarChar(128), Nullable = false });
            foreach (Database db in server.Databases.OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase))
                result.Rows.Add(new object[] { db.Name });
            x.Output.Add(result);
            x.Done(result.Rows.Count);
        }
    }
}

// Stand-in for SQL Server: the T-SQL engine behind the TDS front end. Parses batches with
// ScriptDom (TSql100Parser), runs them on databases held in memory, and answers the remote
// procedure calls sp_databases and sp_executesql. One lock serialises all batches and calls.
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
                foreach (string batch in SplitBatches(sql ?? ""))
                {
                    ExecContext x = NewContext((EngineSession)session, output);
                    RunText(x, batch);
                }
                return output;
            }
        }

        public IReadOnlyList<BatchItem> ExecuteRpc(Session session, string procedureName, IReadOnlyList<RpcParameter> parameters)
        {
            lock (sync)
            {
                List<BatchItem> output = new List<BatchItem>();
                ExecContext x = NewContext((EngineSession)session, output);
                try
                {
                    RunProcedure(x, procedureName, parameters ?? new List<RpcParameter>());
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
            return new ExecContext { Server = server, Engine = this, Session = session, Output = output };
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
                string module = errors.Count > 1 && errors[0].Message == "Incorrect syntax near 'CREATE'." ? ModuleKeyword(errors[1].Message) : null;
                if (module != null)
                    x.Output.Add(new ErrorItem { Number = 111, Class = 15, State = 1, Message = "'CREATE " + module + "' must be the first statement in a query batch.", Line = Math.Max(1, e.Line) });
                else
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

        /// <summary>
        /// VIEW, PROCEDURE, FUNCTION or TRIGGER when the parser stopped at the word after a CREATE
        /// that is not the first statement of its batch (SQL Server's error 111), else null.
        /// </summary>
        private static string ModuleKeyword(string message)
        {
            foreach (string word in new[] { "VIEW", "PROCEDURE", "FUNCTION", "TRIGGER" })
            {
                if (message.Equals("Incorrect syntax near '" + word + "'.", StringComparison.OrdinalIgnoreCase))
                    return word;
            }
            return message.Equals("Incorrect syntax near 'PROC'.", StringComparison.OrdinalIgnoreCase) ? "PROCEDURE" : null;
        }

        private static ErrorItem ToError(Exception e, int line)
        {
            SqlError s = e as SqlError;
            if (s != null)
                return new ErrorItem { Number = s.Number, Class = s.Class, State = s.State, Message = s.Message, Line = line };
            return new ErrorItem { Number = 50000, Class = 16, State = 1, Message = "Internal error in the SQL Server stand-in: " + e.GetType().Name + ": " + e.Message, Line = line };
        }

        /// <summary>Runs a stored procedure by name (RPC or EXEC): sp_databases, sp_executesql.</summary>
        internal void RunProcedure(ExecContext x, string name, IReadOnlyList<RpcParameter> parameters)
        {
            string bare = name.Split('.').Last().Trim('[', ']');
            switch (bare.ToLowerInvariant())
            {
                case "sp_databases":
                    Databases(x);
                    break;
                case "sp_executesql":
                    ExecuteSql(x, parameters);
                    break;
                default:
                    throw new SqlError(2812, "Could not find stored procedure '" + name + "'.", 16, 62);
            }
        }

        private void Databases(ExecContext x)
        {
            ResultSetItem result = new ResultSetItem();
            result.Columns.Add(new ResultColumn { Name = "DATABASE_NAME", Type = TypeInfo.NVarChar(128), Nullable = false });
            result.Columns.Add(new ResultColumn { Name = "DATABASE_SIZE", Type = TypeInfo.Int });
            result.Columns.Add(new ResultColumn { Name = "REMARKS", Type = TypeInfo.VarChar(254) });
            foreach (Database db in server.Databases.OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase))
                result.Rows.Add(new object[] { db.Name, SizeInKb(db), null });
            x.Output.Add(result);
            x.Done(result.Rows.Count);
        }

        /// <summary>
        /// The size sp_databases shows: data and log files of a new database (3 MB + 1 MB) and
        /// 8 KB pages for the rows held.
        /// </summary>
        private static int SizeInKb(Database db)
        {
            long pages = 0;
            foreach (TableObject t in db.Tables)
            {
                long bytes = 0;
                foreach (object[] row in t.Rows)
                    bytes += 9 + row.Sum(v => v is string s ? s.Length * 2 : v is byte[] b ? b.Length : 8);
                pages += (bytes + 8059) / 8060 + 1;
            }
            return (int)Math.Min(int.MaxValue, 4096 + pages * 8);
        }

        /// <summary>sp_executesql @stmt, @params, @p1 = v1, ...: runs @stmt with the parameters as variables.</summary>
        private void ExecuteSql(ExecContext outer, IReadOnlyList<RpcParameter> parameters)
        {
            if (parameters.Count == 0 || parameters[0].Value == null)
                throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.", 16, 4);
            string statement = Conv.Format(parameters[0].Value, parameters[0].Type ?? TypeInfo.NVarChar(-1));
            ExecContext x = NewContext(outer.Session, outer.Output);
            List<Variable> declared = new List<Variable>();
            string declaration = parameters.Count > 1 && parameters[1].Value != null ? Conv.Format(parameters[1].Value, parameters[1].Type ?? TypeInfo.NVarChar(-1)) : "";
            if (declaration.Trim().Length > 0)
            {
                IList<ParseError> errors;
                TSqlFragment f = new TSql100Parser(true).Parse(new StringReader("DECLARE " + declaration), out errors);
                if (errors.Count > 0)
                    throw new SqlError(102, errors[0].Message, 15);
                foreach (DeclareVariableStatement d in ((TSqlScript)f).Batches.SelectMany(b => b.Statements).OfType<DeclareVariableStatement>())
                {
                    Statements.Declare(x, d);
                    declared.AddRange(d.Declarations.Select(e => x.Variables[e.VariableName.Value]));
                }
            }
            HashSet<Variable> supplied = new HashSet<Variable>();
            for (int i = 2; i < parameters.Count; i++)
            {
                RpcParameter p = parameters[i];
                Variable v;
                if (string.IsNullOrEmpty(p.Name))
                    v = i - 2 < declared.Count ? declared[i - 2] : null;
                else
                    v = declared.FirstOrDefault(d => d.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
                if (v == null)
                    throw new SqlError(8145, (string.IsNullOrEmpty(p.Name) ? "Parameter " + (i + 1) : p.Name) + " is not a parameter for procedure sp_executesql.", 16, 1);
                v.Value = p.Value == null ? null : Conv.Convert(p.Value, p.Type ?? v.Type, v.Type, ConvMode.Explicit);
                supplied.Add(v);
            }
            Variable missing = declared.FirstOrDefault(d => !supplied.Contains(d));
            if (missing != null)
                throw new SqlError(8178, "The parameterized query '(" + declaration + ")" + statement + "' expects the parameter '" + missing.Name + "', which was not supplied.", 16, 1);
            RunText(x, statement);
        }
    }
}

// Stand-in for SQL Server: runs statements: CREATE DATABASE, USE, CREATE/ALTER/DROP TABLE,
// CREATE INDEX/VIEW/PROCEDURE/FUNCTION/TRIGGER/SYNONYM/USER/ROLE, INSERT, UPDATE (also through
// derived tables and joins), SELECT, DECLARE, SET, WHILE, BEGIN...END and SET NOCOUNT.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>What one batch runs with: session, variables, output, current statement.</summary>
    internal sealed class ExecContext
    {
        public Server Server;
        public EngineSession Session;
        public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        public List<BatchItem> Output;
        public TSqlStatement Statement;
        /// <summary>The text of the batch being run (a module keeps it as its definition).</summary>
        public string BatchText = "";
        /// <summary>The common table expressions visible to the query being bound.</summary>
        public List<CommonTableExpression> Ctes = new List<CommonTableExpression>();

        public Database Db
        {
            get { return Session.Current; }
        }

        public void Done(long? count)
        {
            Output.Add(new DoneItem { Count = Session.NoCount ? null : count });
        }
    }

    internal static partial class Statements
    {
        /// <summary>A name as SQL Server's messages write it: parts joined by dots, no brackets.</summary>
        public static string Written(SchemaObjectName name)
        {
            return string.Join(".", name.Identifiers.Select(i => i.Value));
        }

        public static void Execute(ExecContext x, TSqlStatement s)
        {
            x.Statement = s;
            switch (s)
            {
                case CreateDatabaseStatement c:
                    x.Server.Create(c.DatabaseName.Value);
                    x.Done(null);
                    break;
                case UseStatement u:
                    Database db = x.Server.Find(u.DatabaseName.Value);
                    if (db == null)
                        throw new SqlError(911, "Database '" + u.DatabaseName.Value + "' does not exist. Make sure that the name is entered correctly.", 16, 1);
                    string old = x.Session.Current.Name;
                    x.Session.Current = db;
                    x.Output.Add(new DatabaseChangedItem { OldDatabase = old, NewDatabase = db.Name });
                    x.Done(null);
                    break;
                case CreateTableStatement c:
                    CreateTable(x, c);
                    break;
                case AlterTableAddTableElementStatement a:
                    AlterTableAdd(x, a);
                    break;
                case DropTableStatement d:
                    DropTable(x, d);
                    break;
                case InsertStatement i:
                    Insert(x, i);
                    break;
                case UpdateStatement u:
                    Update(x, u);
                    break;
                case SelectStatement sel:
                    Select(x, sel);
                    break;
                case DeclareVariableStatement d:
                    Declare(x, d);
                    break;
                case SetVariableStatement sv:
                    SetVariable(x, sv);
                    break;
                case WhileStatement w:
                    Cond condition = new Binder(x, null).BindCond(w.Predicate);
                    while (condition.Test(Row.Empty) == true)
                    {
                        Execute(x, w.Statement);
                        x.Statement = w;
                    }
                    break;
                case BeginEndBlockStatement b:
                    foreach (TSqlStatement inner in b.StatementList.Statements)
                        Execute(x, inner);
                    break;
                case CreateIndexStatement ci:
                    CreateIndex(x, ci);
                    break;
                case CreateViewStatement cv:
                    CreateView(x, cv);
                    break;
                case CreateProcedureStatement cp:
                    CreateModule(x, cp.ProcedureReference.Name, "P", "PROCEDURE");
                    break;
                case CreateFunctionStatement cf:
                    CreateFunction(x, cf);
                    break;
                case CreateTriggerStatement ct:
                    CreateTrigger(x, ct);
                    break;
                case CreateSynonymStatement cs:
                    CreateSynonym(x, cs);
                    break;
                case CreateUserStatement cu:
                    CreateUser(x, cu);
                    break;
                case CreateRoleStatement cr:
                    CreateRole(x, cr);
                    break;
                case PredicateSetStatement p:
                    // Only NOCOUNT is acted on here. Any other option named in the same SET
                    // statement, such as ANSI_NULLS or QUOTED_IDENTIFIER, is accepted and has no
                    // effect, whereas SQL Server applies it.
                    if ((p.Options & SetOptions.NoCount) != 0)
                        x.Session.NoCount = p.IsOn;
                    break;
                default:
                    // Any statement kind not listed above fails here as unsupported, although SQL
                    // Server runs it. Examples are IF, BREAK, CONTINUE, DELETE and SET
                    // IDENTITY_INSERT, so a WHILE body that uses BREAK stops the batch with this
                    // error.
                    throw Binder.Unsupported(s);
            }
        }

        // ---- variables and control ---------------------------------------------------------

        private static void Declare(ExecContext x, DeclareVariableStatement d)
        {
            int position = 0;
            foreach (DeclareVariableElement e in d.Declarations)
            {
                position++;
                string name = e.VariableName.Value;
                Variable v;
                if (x.Variables.TryGetValue(name, out v))
                {
                    if (v.DeclaredBy != e)
                        throw new SqlError(134, "The variable name '" + name + "' has already been declared. Variable names must be unique within a query batch or stored procedure.", 15);
                }
                else
                {
                    string typeName;
                    v = new Variable { Name = name, Type = TypeInfo.FromReference(e.DataType, 1, position, out typeName), DeclaredBy = e };
                    x.Variables[name] = v;
                }
                if (e.Value != null)
                    v.Value = Binder.Implicit(new Binder(x, null).Bind(e.Value), v.Type, ConvMode.Explicit).Eval(Row.Empty);
            }
        }

        private static void SetVariable(ExecContext x, SetVariableStatement s)
        {
            if (s.Expression == null || s.AssignmentKind != AssignmentKind.Equals)
                throw Binder.Unsupported(s);
            Variable v;
            if (!x.Variables.TryGetValue(s.Variable.Name, out v))
                throw new SqlError(137, "Must declare the scalar variable \"" + s.Variable.Name + "\".", 15, 2);
            v.Value = Binder.Implicit(new Binder(x, null).Bind(s.Expression), v.Type, ConvMode.Explicit).Eval(Row.Empty);
        }

        // ---- SELECT ------------------------------------------------------------------------

        private static void Select(ExecContext x, SelectStatement s)
        {
            // SELECT ... INTO is rejected here, while SQL Server creates the new table and fills
            // it.
            if (s.Into != null || s.ComputeClauses.Count > 0)
                throw Binder.Unsupported(s);
            SelectPlan plan = SelectPlan.Bind(x, s.QueryExpression, s.WithCtesAndXmlNamespaces);
            List<Row> rows = plan.Execute(x);
            if (plan.Assignments.Count == 0)
            {
                ResultSetItem result = new ResultSetItem { Columns = plan.ResultColumns() };
                result.Rows.AddRange(rows.Select(r => r.V));
                x.Output.Add(result);
            }
            x.Done(rows.Count);
        }

        // ---- INSERT ------------------------------------------------------------------------

        /// <summary>The table a DML statement writes to (tables and temp tables only).</summary>
        private static TableObject Target(ExecContext x, TableReference target)
        {
            NamedTableReference n = target as NamedTableReference;
            if (n == null)
                throw Binder.Unsupported(target);
            Source s = SelectPlan.NamedSource(x, n.SchemaObject, null);
            if (s.Table == null)
                throw new SqlError(259, "Ad hoc updates to system catalogs are not allowed.");
            return s.Table;
        }

        private static void Insert(ExecContext x, InsertStatement statement)
        {
            InsertSpecification spec = statement.InsertSpecification;
            // INSERT with an OUTPUT clause, TOP or a WITH clause is rejected here, although SQL
            // Server accepts all three.
            if (spec.OutputClause != null || spec.OutputIntoClause != null || spec.TopRowFilter != null || statement.WithCtesAndXmlNamespaces != null)
                throw Binder.Unsupported(statement);
            TableObject table = Target(x, spec.Target);
            List<ColumnDef> columns = new List<ColumnDef>();
            bool explicitList = spec.Columns.Count > 0;
            if (explicitList)
            {
                foreach (ColumnReferenceExpression c in spec.Columns)
                {
                    string name = c.MultiPartIdentifier.Identifiers.Last().Value;
                    int index = table.IndexOf(name);
                    if (index < 0)
                        throw SqlError.InvalidColumn(name);
                    if (columns.Contains(table.Columns[index]))
                        throw new SqlError(264, "The column name '" + name + "' is specified more than once in the SET clause or column list of an INSERT. A column cannot be assigned more than one value in the same clause. Modify the clause to make sure that a column is updated only once. If this clause updates columns in a view, column name '" + name + "' may appear twice in the view definition.");
                    // SET IDENTITY_INSERT reaches the default case of Execute, so an identity
                    // column in the column list always raises 544 here. SQL Server allows such a
                    // column once IDENTITY_INSERT is ON for the table.
                    if (table.Columns[index].IsIdentity)
                        throw new SqlError(544, "Cannot insert explicit value for identity column in table '" + table.Name + "' when IDENTITY_INSERT is set to OFF.");
                    columns.Add(table.Columns[index]);
                }
            }
            else
                columns.AddRange(table.Columns.Where(c => !c.IsIdentity));
            // Each source row as expressions already converted to the target columns' types.
            List<Expr[]> sourceRows = new List<Expr[]>();
            List<object[]> values = new List<object[]>();
            switch (spec.InsertSource)
            {
                case ValuesInsertSource v:
                    Binder binder = new Binder(x, null);
                    foreach (RowValue rv in v.RowValues)
                    {
                        CheckCount(table, explicitList, columns.Count, rv.ColumnValues.Count, true);
                        Expr[] exprs = new Expr[columns.Count];
                        for (int i = 0; i < exprs.Length; i++)
                        {
                            ScalarExpression e = rv.ColumnValues[i];
                            exprs[i] = e is DefaultLiteral ? null : Binder.Implicit(binder.Bind(e), columns[i].Type, ConvMode.Assign);
                        }
                        sourceRows.Add(exprs);
                    }
                    foreach (Expr[] exprs in sourceRows)
                        values.Add(exprs.Select(e => e == null ? (object)DefaultMarker : e.Eval(Row.Empty)).ToArray());
                    break;
                case SelectInsertSource sel:
                    SelectPlan plan = SelectPlan.Bind(x, sel.Select);
                    if (plan.Assignments.Count > 0)
                        throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 15);
                    CheckCount(table, explicitList, columns.Count, plan.Outputs.Count, false);
                    Expr[] converters = new Expr[columns.Count];
                    for (int i = 0; i < converters.Length; i++)
                    {
                        ColumnExpr slot = new ColumnExpr { Index = i, Type = plan.Outputs[i].Expr.Type, Name = plan.Outputs[i].Name };
                        converters[i] = Binder.Implicit(plan.Outputs[i].Expr.IsNullLiteral ? new ConstExpr(null, TypeInfo.Int) { IsNullLiteral = true } : slot, columns[i].Type, ConvMode.Assign);
                    }
                    foreach (Row r in plan.Execute(x))
                        values.Add(converters.Select(c => c.Eval(r)).ToArray());
                    break;
                default:
                    throw Binder.Unsupported(spec.InsertSource);
            }
            List<object[]> newRows = new List<object[]>();
            long? identity = table.IdentityLast;
            foreach (object[] given in values)
            {
                object[] row = new object[table.Columns.Count];
                bool[] set = new bool[row.Length];
                for (int i = 0; i < columns.Count; i++)
                {
                    int index = table.Columns.IndexOf(columns[i]);
                    if (!ReferenceEquals(given[i], DefaultMarker))
                    {
                        row[index] = given[i];
                        set[index] = true;
                    }
                }
                for (int i = 0; i < row.Length; i++)
                {
                    ColumnDef c = table.Columns[i];
                    if (c.IsIdentity)
                    {
                        identity = identity == null ? c.Seed : identity + c.Increment;
                        row[i] = Conv.Convert(identity.Value, TypeInfo.BigInt, c.Type);
                    }
                    else if (!set[i] && c.Default != null)
                    {
                        Expr d = Binder.Implicit(new Binder(x, null).Bind(c.Default.DefaultExpression), c.Type, ConvMode.Assign);
                        row[i] = d.Eval(Row.Empty);
                    }
                }
                newRows.Add(row);
            }
            ConstraintChecker.Check(x, table, newRows, null, "INSERT");
            table.Rows.AddRange(newRows);
            // The identity counter advances only when the whole insert passes the constraint
            // check. SQL Server does not give back identity values taken by a failed insert, so
            // there the next row would skip the values that the failed statement consumed.
            if (newRows.Count > 0)
                table.IdentityLast = identity;
            x.Done(newRows.Count);
        }

        private static readonly object DefaultMarker = new object();

        private static void CheckCount(TableObject table, bool explicitList, int columns, int given, bool values)
        {
            if (columns == given)
                return;
            if (!explicitList)
                throw new SqlError(213, "Column name or number of supplied values does not match table definition.");
            if (values)
            {
                throw given < columns
                    ? new SqlError(109, "There are more columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.", 15)
                    : new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.", 15);
            }
            throw given < columns
                ? new SqlError(120, "The select list for the INSERT statement contains fewer items than the insert list. The number of SELECT values must match the number of INSERT columns.", 15)
                : new SqlError(121, "The select list for the INSERT statement contains more items than the insert list. The number of SELECT values must match the number of INSERT columns.", 15);
        }

        // ---- UPDATE ------------------------------------------------------------------------

        /// <summary>
        /// UPDATE target SET ... [FROM ...] [WHERE ...]. The target may be a table, or an alias
        /// of the FROM clause naming a table or a derived table whose columns map to one base
        /// table. All SET expressions see the row as it was; the whole statement is checked
        /// before anything is written.
        /// </summary>
        private static void Update(ExecContext x, UpdateStatement statement)
        {
            UpdateSpecification spec = statement.UpdateSpecification;
            // UPDATE with an OUTPUT clause, TOP or a WITH clause is rejected here, although SQL
            // Server accepts them.
            if (spec.OutputClause != null || spec.OutputIntoClause != null || spec.TopRowFilter != null || statement.WithCtesAndXmlNamespaces != null)
                throw Binder.Unsupported(statement);
            NamedTableReference target = spec.Target as NamedTableReference;
            if (target == null)
                throw Binder.Unsupported(spec.Target);
            // Bind as SELECT <nothing> FROM <from> WHERE <where>, the target found among the sources.
            QuerySpecification q = new QuerySpecification { FromClause = spec.FromClause, WhereClause = spec.WhereClause };
            if (q.FromClause == null)
            {
                q.FromClause = new FromClause();
                q.FromClause.TableReferences.Add(target);
            }
            SelectPlan plan = SelectPlan.Bind(x, q);
            Source source = FindTarget(plan, target);
            if (source == null)
            {
                // UPDATE t ... FROM others: t joins the FROM clause as one more source.
                q.FromClause.TableReferences.Add(target);
                plan = SelectPlan.Bind(x, q);
                source = FindTarget(plan, target);
            }
            Binder binder = new Binder(x, plan.Scope);
            int slot = -1;
            List<int> targetColumns = new List<int>();
            List<Expr> exprs = new List<Expr>();
            foreach (SetClause sc in spec.SetClauses)
            {
                AssignmentSetClause a = sc as AssignmentSetClause;
                // Only SET column = value is taken here. Compound assignments such as +=,
                // assignments to variables and the .WRITE form are rejected, although SQL Server
                // accepts them.
                if (a == null || a.Column == null || a.AssignmentKind != AssignmentKind.Equals)
                    throw Binder.Unsupported(sc);
                string name = a.Column.MultiPartIdentifier.Identifiers.Last().Value;
                ScopeColumn column = source.Columns.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (column == null)
                    throw SqlError.InvalidColumn(name);
                if (column.BaseSlot < 0)
                    throw new SqlError(4406, "Update or insert of view or function '" + source.ExposedName + "' failed because it contains a derived or constant field.");
                if (slot >= 0 && slot != column.BaseSlot)
                    throw new SqlError(4405, "View or function '" + source.ExposedName + "' is not updatable because the modification affects multiple base tables.");
                slot = column.BaseSlot;
                ColumnDef def = plan.Scope.BaseTables[slot].Columns[column.BaseColumn];
                if (def.IsIdentity)
                    throw new SqlError(8102, "Cannot update identity column '" + def.Name + "'.");
                if (targetColumns.Contains(column.BaseColumn))
                    throw new SqlError(264, "The column name '" + def.Name + "' is specified more than once in the SET clause or column list of an INSERT. A column cannot be assigned more than one value in the same clause. Modify the clause to make sure that a column is updated only once. If this clause updates columns in a view, column name '" + def.Name + "' may appear twice in the view definition.");
                targetColumns.Add(column.BaseColumn);
                exprs.Add(Binder.Implicit(binder.Bind(a.NewValue), def.Type, ConvMode.Assign));
            }
            TableObject table = plan.Scope.BaseTables[slot];
            Dictionary<object[], object[]> changes = new Dictionary<object[], object[]>(ReferenceEqualityComparer.Instance);
            List<object[]> oldRows = new List<object[]>();
            foreach (Row r in plan.SourceRows(x))
            {
                object[] stored = r.B == null ? null : r.B[slot];
                if (stored == null || changes.ContainsKey(stored))
                    continue;
                object[] updated = (object[])stored.Clone();
                for (int i = 0; i < exprs.Count; i++)
                    updated[targetColumns[i]] = exprs[i].Eval(r);
                changes[stored] = updated;
                oldRows.Add(stored);
            }
            List<object[]> newRows = oldRows.Select(o => changes[o]).ToList();
            ConstraintChecker.Check(x, table, newRows, oldRows, "UPDATE");
            for (int i = 0; i < oldRows.Count; i++)
                Array.Copy(newRows[i], oldRows[i], newRows[i].Length);
            x.Done(oldRows.Count);
        }

        private static Source FindTarget(SelectPlan plan, NamedTableReference target)
        {
            List<string> name = target.SchemaObject.Identifiers.Select(i => i.Value).ToList();
            // A table, or a view (the only derived source that is not aliased).
            Source s = plan.Scope.Sources.FirstOrDefault(o => !o.Aliased && (o.Table != null || o.Derived != null) && Binder.Matches(o, name));
            if (s == null && name.Count == 1)
                s = plan.Scope.Sources.FirstOrDefault(o => o.Aliased && o.ExposedName.Equals(name[0], StringComparison.OrdinalIgnoreCase));
            if (s != null && s.Table == null && s.Derived == null)
                throw new SqlError(259, "Ad hoc updates to system catalogs are not allowed.");
            return s;
        }
    }
}

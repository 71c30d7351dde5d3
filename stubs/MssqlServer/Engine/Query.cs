// Stand-in for SQL Server: SELECT. Binds the FROM clause (tables, catalog views, views, synonyms,
// derived tables, common table expressions, joins), WHERE, the select list, ROW_NUMBER, COUNT,
// ORDER BY, TOP and UNION ALL, and runs them with plain nested loops. Output rows remember the
// stored base-table rows they came from, so UPDATE can write through derived tables and views.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>A column of a query's output, with the base column it is a plain copy of.</summary>
    internal sealed class OutputColumn
    {
        public string Name;
        public Expr Expr;
        public int BaseSlot = -1;
        public int BaseColumn = -1;
    }

    /// <summary>A node of the FROM clause; rows span [Lo, Hi) of the row and [BLo, BHi) of bases.</summary>
    internal abstract class FromNode
    {
        public int Lo, Hi, BLo, BHi;

        public abstract List<Row> Rows(ExecContext x, int width, int baseCount);
    }

    internal sealed class LeafNode : FromNode
    {
        public Source Source;

        public override List<Row> Rows(ExecContext x, int width, int baseCount)
        {
            List<Row> result = new List<Row>();
            Source s = Source;
            if (s.Derived != null)
            {
                foreach (Row inner in s.Derived.Execute(x))
                {
                    Row r = NewRow(width, baseCount);
                    Array.Copy(inner.V, 0, r.V, s.Offset, inner.V.Length);
                    if (inner.B != null && s.BaseCount > 0)
                        Array.Copy(inner.B, 0, r.B, s.BaseOffset, s.BaseCount);
                    result.Add(r);
                }
                return result;
            }
            IEnumerable<object[]> stored = s.Table != null ? s.Table.Rows : s.View.Rows(x, x.Db);
            foreach (object[] values in stored)
            {
                Row r = NewRow(width, baseCount);
                Array.Copy(values, 0, r.V, s.Offset, s.Columns.Count);
                if (s.Table != null)
                    r.B[s.BaseOffset] = values;
                result.Add(r);
            }
            return result;
        }

        private static Row NewRow(int width, int baseCount)
        {
            return new Row { V = new object[width], B = baseCount > 0 ? new object[baseCount][] : null };
        }
    }

    internal sealed class JoinNode : FromNode
    {
        public FromNode Left, Right;
        public bool Outer;
        public Cond On;

        public override List<Row> Rows(ExecContext x, int width, int baseCount)
        {
            List<Row> left = Left.Rows(x, width, baseCount);
            List<Row> right = Right.Rows(x, width, baseCount);
            List<Row> result = new List<Row>();
            foreach (Row l in left)
            {
                bool matched = false;
                // The pair is put together in one scratch row and copied only when it matches.
                Row m = new Row { V = (object[])l.V.Clone(), B = l.B == null ? null : (object[][])l.B.Clone() };
                foreach (Row r in right)
                {
                    Array.Copy(r.V, Right.Lo, m.V, Right.Lo, Right.Hi - Right.Lo);
                    if (m.B != null)
                        Array.Copy(r.B, Right.BLo, m.B, Right.BLo, Right.BHi - Right.BLo);
                    if (On == null || On.Test(m) == true)
                    {
                        result.Add(new Row { V = (object[])m.V.Clone(), B = m.B == null ? null : (object[][])m.B.Clone() });
                        matched = true;
                    }
                }
                if (!matched && Outer)
                    result.Add(l);
            }
            return result;
        }
    }

    /// <summary>A bound SELECT (query specification, or a UNION ALL of them) ready to run.</summary>
    internal sealed class SelectPlan
    {
        public readonly Scope Scope = new Scope();
        public FromNode From;
        public Cond Where;
        public readonly List<OutputColumn> Outputs = new List<OutputColumn>();
        public readonly List<KeyValuePair<Variable, Expr>> Assignments = new List<KeyValuePair<Variable, Expr>>();
        private readonly List<Expr> orderKeys = new List<Expr>();
        private readonly List<int> orderOutput = new List<int>();
        private readonly List<bool> orderDescending = new List<bool>();
        private Expr top;
        public bool IsAggregate;
        /// <summary>The queries of a UNION ALL, or null for a plain query specification.</summary>
        private List<SelectPlan> unionBranches;

        /// <summary>
        /// Binds a query with its WITH clause: its common table expressions can be named in the
        /// FROM clauses of the query (each one also in those of the ones after it).
        /// </summary>
        public static SelectPlan Bind(ExecContext x, QueryExpression query, WithCtesAndXmlNamespaces with)
        {
            if (with == null)
                return Bind(x, query);
            if (with.XmlNamespaces != null || with.ChangeTrackingContext != null)
                throw Binder.Unsupported(with);
            List<CommonTableExpression> saved = x.Ctes;
            x.Ctes = new List<CommonTableExpression>();
            try
            {
                foreach (CommonTableExpression cte in with.CommonTableExpressions)
                {
                    string name = cte.ExpressionName.Value;
                    if (x.Ctes.Any(c => c.ExpressionName.Value.Equals(name, StringComparison.OrdinalIgnoreCase)))
                        throw new SqlError(252, "Common table expression defined with duplicate name '" + name + "'.", 15);
                    x.Ctes.Add(cte);
                }
                return Bind(x, query);
            }
            finally
            {
                x.Ctes = saved;
            }
        }

        public static SelectPlan Bind(ExecContext x, QueryExpression query)
        {
            while (query is QueryParenthesisExpression p)
                query = p.QueryExpression;
            if (query is BinaryQueryExpression union)
                return BindUnion(x, union);
            QuerySpecification q = query as QuerySpecification;
            if (q == null)
                throw Binder.Unsupported(query);
            // GROUP BY, HAVING, SELECT DISTINCT and a FOR clause are refused, so aggregates only
            // cover the whole filtered row set. SQL Server supports all of these.
            if (q.GroupByClause != null || q.HavingClause != null || q.UniqueRowFilter == UniqueRowFilter.Distinct || q.ForClause != null)
                throw Binder.Unsupported(q);
            SelectPlan plan = new SelectPlan();
            if (q.FromClause != null)
            {
                foreach (TableReference t in q.FromClause.TableReferences)
                {
                    FromNode node = plan.BindTable(x, t);
                    plan.From = plan.From == null ? node : plan.Join(plan.From, node, false, null);
                }
            }
            if (q.WhereClause != null)
            {
                if (q.WhereClause.SearchCondition == null)
                    throw Binder.Unsupported(q.WhereClause);
                plan.Where = new Binder(x, plan.Scope).BindCond(q.WhereClause.SearchCondition);
            }
            Binder select = new Binder(x, plan.Scope) { AllowAggregates = true, AllowWindows = true };
            foreach (SelectElement element in q.SelectElements)
                plan.BindElement(x, select, element);
            if (plan.Assignments.Count > 0 && plan.Outputs.Count > 0)
                throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 15);
            plan.IsAggregate = plan.Scope.Aggregates.Count > 0;
            if (plan.IsAggregate && select.BareColumn != null)
                throw new SqlError(8120, "Column '" + select.BareColumn + "' is invalid in the select list because it is not contained in either an aggregate function or the GROUP BY clause.");
            // An OFFSET ... FETCH on a plain query specification is never read in this binding, so
            // every sorted row is returned, unlike SQL Server, which skips and limits rows by it.
            if (q.OrderByClause != null)
                plan.BindOrderBy(x, q.OrderByClause);
            if (q.TopRowFilter != null)
            {
                // TOP ... PERCENT and WITH TIES are refused here, though SQL Server supports both.
                if (q.TopRowFilter.Percent || q.TopRowFilter.WithTies)
                    throw Binder.Unsupported(q.TopRowFilter);
                plan.top = Binder.Implicit(new Binder(x, null).Bind(q.TopRowFilter.Expression), TypeInfo.BigInt);
            }
            return plan;
        }

        private static bool IsUnionAll(QueryExpression q)
        {
            // Only UNION ALL is split into branches. UNION, INTERSECT and EXCEPT are refused, as
            // is a UNION ALL that carries its own ORDER BY, OFFSET or FOR clause, while SQL Server
            // runs all of them.
            return q is BinaryQueryExpression b && b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union && b.All
                && b.OrderByClause == null && b.OffsetClause == null && b.ForClause == null;
        }

        private static void UnionParts(QueryExpression q, List<QueryExpression> parts)
        {
            if (IsUnionAll(q))
            {
                BinaryQueryExpression b = (BinaryQueryExpression)q;
                UnionParts(b.FirstQueryExpression, parts);
                UnionParts(b.SecondQueryExpression, parts);
            }
            else
                parts.Add(q);
        }

        /// <summary>
        /// UNION ALL: the column names of the first query; each column's type the one all
        /// queries' values convert to (data type precedence, the largest length), so no value is
        /// cut.
        /// </summary>
        private static SelectPlan BindUnion(ExecContext x, BinaryQueryExpression union)
        {
            if (!IsUnionAll(union))
                throw Binder.Unsupported(union);
            List<QueryExpression> parts = new List<QueryExpression>();
            UnionParts(union, parts);
            SelectPlan plan = new SelectPlan { unionBranches = new List<SelectPlan>() };
            foreach (QueryExpression part in parts)
            {
                SelectPlan branch = Bind(x, part);
                if (branch.Assignments.Count > 0)
                    throw new SqlError(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 15);
                if (plan.unionBranches.Count > 0 && branch.Outputs.Count != plan.unionBranches[0].Outputs.Count)
                    throw new SqlError(205, "All queries combined using a UNION, INTERSECT or EXCEPT operator must have an equal number of expressions in their target lists.");
                plan.unionBranches.Add(branch);
            }
            SelectPlan first = plan.unionBranches[0];
            for (int i = 0; i < first.Outputs.Count; i++)
            {
                List<Expr> column = plan.unionBranches.Select(b => b.Outputs[i].Expr).ToList();
                SqlType type = Binder.Unify(column);
                plan.Outputs.Add(new OutputColumn
                {
                    Name = first.Outputs[i].Name,
                    Expr = new ColumnExpr { Index = i, Name = first.Outputs[i].Name, Type = type, Nullable = column.Any(e => e.Nullable) }
                });
            }
            return plan;
        }

        /// <summary>The rows of every query of a UNION ALL, converted to the union's column types.</summary>
        private List<Row> UnionRows(ExecContext x)
        {
            List<Row> result = new List<Row>();
            foreach (SelectPlan branch in unionBranches)
            {
                foreach (Row r in branch.Execute(x))
                {
                    object[] values = new object[Outputs.Count];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = Conv.Convert(r.V[i], branch.Outputs[i].Expr.Type, Outputs[i].Expr.Type);
                    result.Add(new Row { V = values });
                }
            }
            return result;
        }

        private FromNode Join(FromNode left, FromNode right, bool outer, Cond on)
        {
            return new JoinNode { Left = left, Right = right, Outer = outer, On = on, Lo = left.Lo, Hi = right.Hi, BLo = left.BLo, BHi = right.BHi };
        }

        private FromNode BindTable(ExecContext x, TableReference t)
        {
            switch (t)
            {
                case NamedTableReference n:
                    return Leaf(NamedSource(x, n.SchemaObject, n.Alias == null ? null : n.Alias.Value));
                case QueryDerivedTable d:
                    return Leaf(DerivedSource(x, d));
                case QualifiedJoin j:
                    // Only INNER and LEFT OUTER joins are bound. RIGHT and FULL OUTER joins, which
                    // SQL Server runs, are refused, and CROSS JOIN and APPLY reach the default
                    // case and are refused too.
                    if (j.QualifiedJoinType != QualifiedJoinType.Inner && j.QualifiedJoinType != QualifiedJoinType.LeftOuter)
                        throw Binder.Unsupported(j);
                    FromNode left = BindTable(x, j.FirstTableReference);
                    int firstRight = Scope.Sources.Count;
                    FromNode right = BindTable(x, j.SecondTableReference);
                    if (j.QualifiedJoinType == QualifiedJoinType.LeftOuter)
                    {
                        // The inner side of an outer join gives NULLs where nothing matches.
                        foreach (ScopeColumn c in Scope.Sources.Skip(firstRight).SelectMany(o => o.Columns))
                            c.Nullable = true;
                    }
                    Cond on = new Binder(x, Scope).BindCond(j.SearchCondition);
                    return Join(left, right, j.QualifiedJoinType == QualifiedJoinType.LeftOuter, on);
                case JoinParenthesisTableReference p:
                    return BindTable(x, p.Join);
                default:
                    throw Binder.Unsupported(t);
            }
        }

        private FromNode Leaf(Source s)
        {
            if (Scope.Sources.Any(o => o.ExposedName.Equals(s.ExposedName, StringComparison.OrdinalIgnoreCase)
                && (o.SchemaName ?? "").Equals(s.SchemaName ?? "", StringComparison.OrdinalIgnoreCase)))
            {
                throw new SqlError(1013, "The objects \"" + s.ExposedName + "\" and \"" + s.ExposedName + "\" in the FROM clause have the same exposed names. Use correlation names to distinguish them.");
            }
            LeafNode node = new LeafNode { Source = s, Lo = Scope.Width, BLo = Scope.BaseTables.Count };
            s.Offset = Scope.Width;
            s.BaseOffset = Scope.BaseTables.Count;
            for (int i = 0; i < s.Columns.Count; i++)
                s.Columns[i].Index = s.Offset + i;
            Scope.Width += s.Columns.Count;
            if (s.Table != null)
            {
                Scope.BaseTables.Add(s.Table);
                s.BaseCount = 1;
                for (int i = 0; i < s.Columns.Count; i++)
                {
                    s.Columns[i].BaseSlot = s.BaseOffset;
                    s.Columns[i].BaseColumn = i;
                }
            }
            else if (s.Derived != null && !s.Derived.IsAggregate)
            {
                Scope.BaseTables.AddRange(s.Derived.Scope.BaseTables);
                s.BaseCount = s.Derived.Scope.BaseTables.Count;
                for (int i = 0; i < s.Columns.Count; i++)
                {
                    OutputColumn o = s.Derived.Outputs[i];
                    s.Columns[i].BaseSlot = o.BaseSlot < 0 ? -1 : s.BaseOffset + o.BaseSlot;
                    s.Columns[i].BaseColumn = o.BaseColumn;
                }
            }
            Scope.Sources.Add(s);
            node.Hi = Scope.Width;
            node.BHi = Scope.BaseTables.Count;
            return node;
        }

        /// <summary>
        /// A table, temporary table, catalog view, common table expression, view or synonym named
        /// in FROM (or as a DML target).
        /// </summary>
        public static Source NamedSource(ExecContext x, SchemaObjectName name, string alias)
        {
            return NamedSource(x, name, alias, false);
        }

        private static Source NamedSource(ExecContext x, SchemaObjectName name, string alias, bool viaSynonym)
        {
            string written = Statements.Written(name);
            string baseName = name.BaseIdentifier.Value;
            if (name.Count == 1)
            {
                int cte = x.Ctes.FindLastIndex(c => c.ExpressionName.Value.Equals(baseName, StringComparison.OrdinalIgnoreCase));
                if (cte >= 0)
                    return CteSource(x, cte, alias);
            }
            Source s = new Source { ExposedName = alias ?? baseName, Aliased = alias != null };
            if (baseName.StartsWith("#", StringComparison.Ordinal))
            {
                s.Table = x.Session.FindTemp(baseName);
                if (s.Table == null)
                    throw SqlError.InvalidObject(written);
                s.SchemaName = "dbo";
            }
            else
            {
                Database db = x.Db;
                // Only the schema and object parts are read, so a database or server prefix is
                // ignored and the name is looked up in the current database. A missing schema
                // means dbo rather than the user's default schema, which SQL Server would use.
                string schema = name.SchemaIdentifier == null || name.SchemaIdentifier.Value.Length == 0 ? "dbo" : name.SchemaIdentifier.Value;
                s.View = SystemViews.Find(schema, baseName);
                if (s.View != null)
                    s.SchemaName = s.View.Schema;
                else
                {
                    SchemaInfo si = db.FindSchema(schema);
                    CatalogObject found = si == null ? null : db.FindObject(si, baseName);
                    if (found is SynonymObject synonym && !viaSynonym)
                        return NamedSource(x, synonym.BaseName, alias ?? baseName, true);
                    if (found is ModuleObject view && view.TypeCode == "V")
                        return ViewSource(x, view, alias);
                    s.Table = found as TableObject;
                    if (s.Table == null)
                        throw SqlError.InvalidObject(written);
                    s.SchemaName = si.Name;
                }
            }
            if (s.Table != null)
            {
                foreach (ColumnDef c in s.Table.Columns)
                    s.Columns.Add(new ScopeColumn { Name = c.Name, Type = c.Type, Nullable = c.Nullable });
            }
            else
            {
                foreach (ResultColumn c in s.View.Columns)
                    s.Columns.Add(new ScopeColumn { Name = c.Name, Type = c.Type, Nullable = c.Nullable });
            }
            return s;
        }

        private static Source DerivedSource(ExecContext x, QueryDerivedTable d)
        {
            return Derived(Bind(x, d.QueryExpression), d.Alias.Value, d.Columns);
        }

        /// <summary>
        /// A common table expression named in FROM: its query is bound again for each mention,
        /// seeing only the expressions defined before it.
        /// </summary>
        private static Source CteSource(ExecContext x, int index, string alias)
        {
            CommonTableExpression cte = x.Ctes[index];
            List<CommonTableExpression> saved = x.Ctes;
            SelectPlan inner;
            // Only the earlier expressions are visible, so a common table expression cannot name
            // itself. A recursive query, which SQL Server supports, fails here as an unknown
            // object.
            x.Ctes = saved.Take(index).ToList();
            try
            {
                inner = Bind(x, cte.QueryExpression);
            }
            finally
            {
                x.Ctes = saved;
            }
            Source s = Derived(inner, cte.ExpressionName.Value, cte.Columns);
            s.ExposedName = alias ?? cte.ExpressionName.Value;
            return s;
        }

        /// <summary>A view named in FROM: its query, under the view's column names.</summary>
        private static Source ViewSource(ExecContext x, ModuleObject view, string alias)
        {
            List<CommonTableExpression> ctes = x.Ctes;
            SelectPlan inner;
            x.Ctes = new List<CommonTableExpression>();
            try
            {
                inner = Bind(x, view.Query.QueryExpression, view.Query.WithCtesAndXmlNamespaces);
            }
            finally
            {
                x.Ctes = ctes;
            }
            Source s = Derived(inner, view.Name, view.Columns.Select(c => new Identifier { Value = c.Name }).ToList());
            s.ExposedName = alias ?? view.Name;
            s.Aliased = alias != null;
            s.SchemaName = view.Schema.Name;
            return s;
        }

        /// <summary>A query used as a table under a name, with its columns renamed by names if given.</summary>
        private static Source Derived(SelectPlan inner, string alias, IList<Identifier> names)
        {
            Source s = new Source { ExposedName = alias, Aliased = true, Derived = inner };
            if (names != null && names.Count > 0 && names.Count != inner.Outputs.Count)
            {
                throw names.Count < inner.Outputs.Count
                    ? new SqlError(8158, "'" + alias + "' has more columns than were specified in the column list.")
                    : new SqlError(8159, "'" + alias + "' has fewer columns than were specified in the column list.");
            }
            for (int i = 0; i < inner.Outputs.Count; i++)
            {
                OutputColumn o = inner.Outputs[i];
                string name = names != null && names.Count > i ? names[i].Value : o.Name;
                if (string.IsNullOrEmpty(name))
                    throw new SqlError(8155, "No column name was specified for column " + (i + 1) + " of '" + alias + "'.");
                if (s.Columns.Any(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(8156, "The column '" + name + "' was specified multiple times for '" + alias + "'.");
                s.Columns.Add(new ScopeColumn { Name = name, Type = o.Expr.Type, Nullable = o.Expr.Nullable });
            }
            return s;
        }

        private void BindElement(ExecContext x, Binder binder, SelectElement element)
        {
            switch (element)
            {
                case SelectStarExpression star:
                    List<Source> sources = Scope.Sources;
                    if (star.Qualifier != null)
                    {
                        List<string> q = star.Qualifier.Identifiers.Select(i => i.Value).ToList();
                        sources = Scope.Sources.Where(s => Binder.Matches(s, q)).ToList();
                        if (sources.Count == 0)
                            throw new SqlError(4104, "The multi-part identifier \"" + string.Join(".", q) + "\" could not be bound.");
                    }
                    else if (sources.Count == 0)
                        throw new SqlError(263, "Must specify table to select from.");
                    foreach (Source s in sources)
                    {
                        foreach (ScopeColumn c in s.Columns)
                        {
                            binder.BareColumn = binder.BareColumn ?? c.Name;
                            Outputs.Add(new OutputColumn
                            {
                                Name = c.Name,
                                Expr = new ColumnExpr { Index = c.Index, Name = c.Name, Type = c.Type, Nullable = c.Nullable },
                                BaseSlot = c.BaseSlot,
                                BaseColumn = c.BaseColumn
                            });
                        }
                    }
                    break;
                case SelectScalarExpression se:
                    Expr e = binder.Bind(se.Expression);
                    ColumnExpr ce = e as ColumnExpr;
                    string name = se.ColumnName != null ? se.ColumnName.Value : ce != null ? ce.Name : "";
                    Outputs.Add(new OutputColumn { Name = name, Expr = e, BaseSlot = ce == null ? -1 : ce.BaseSlot, BaseColumn = ce == null ? -1 : ce.BaseColumn });
                    break;
                case SelectSetVariable sv:
                    if (sv.AssignmentKind != AssignmentKind.Equals)
                        throw Binder.Unsupported(sv);
                    Variable v;
                    if (!x.Variables.TryGetValue(sv.Variable.Name, out v))
                        throw new SqlError(137, "Must declare the scalar variable \"" + sv.Variable.Name + "\".", 15, 2);
                    Assignments.Add(new KeyValuePair<Variable, Expr>(v, Binder.Implicit(binder.Bind(sv.Expression), v.Type, ConvMode.Explicit)));
                    break;
                default:
                    throw Binder.Unsupported(element);
            }
        }

        private void BindOrderBy(ExecContext x, OrderByClause clause)
        {
            Binder binder = new Binder(x, Scope) { AllowAggregates = IsAggregate, AllowWindows = true };
            foreach (ExpressionWithSortOrder o in clause.OrderByElements)
            {
                int index = -1;
                ColumnReferenceExpression c = o.Expression as ColumnReferenceExpression;
                if (c != null && c.MultiPartIdentifier != null && c.MultiPartIdentifier.Count == 1)
                    index = Outputs.FindIndex(output => output.Name.Equals(c.MultiPartIdentifier.Identifiers[0].Value, StringComparison.OrdinalIgnoreCase));
                else if (o.Expression is IntegerLiteral literal)
                {
                    index = int.Parse(literal.Value) - 1;
                    if (index < 0 || index >= Outputs.Count)
                        throw new SqlError(108, "The ORDER BY position number " + literal.Value + " is out of range of the number of items in the select list.", 15);
                }
                Expr key = index >= 0 ? Outputs[index].Expr : binder.Bind(o.Expression);
                Binder.RequireComparable(key);
                orderKeys.Add(key);
                orderOutput.Add(index);
                orderDescending.Add(o.SortOrder == SortOrder.Descending);
            }
        }

        /// <summary>The result set's columns.</summary>
        public List<ResultColumn> ResultColumns()
        {
            return Outputs.Select(o => new ResultColumn { Name = o.Name, Type = o.Expr.Type, Nullable = o.Expr.Nullable }).ToList();
        }

        /// <summary>Runs the query: rows whose V are the output values and B the base rows.</summary>
        public List<Row> Execute(ExecContext x)
        {
            if (unionBranches != null)
                return UnionRows(x);
            return Project(x, SourceRows(x));
        }

        /// <summary>The FROM rows that pass WHERE, with window functions computed.</summary>
        public List<Row> SourceRows(ExecContext x)
        {
            int width = Scope.Width;
            int baseCount = Scope.BaseTables.Count;
            List<Row> rows = From == null ? new List<Row> { new Row { V = new object[width] } } : From.Rows(x, width, baseCount);
            if (Where != null)
                rows = rows.Where(r => Where.Test(r) == true).ToList();
            foreach (WindowSpec w in Scope.Windows)
                Number(rows, w);
            return rows;
        }

        private List<Row> Project(ExecContext x, List<Row> rows)
        {
            int width = Scope.Width;
            if (IsAggregate)
                rows = new List<Row> { new Row { V = new object[width], Agg = Aggregate(rows) } };
            List<Row> result = new List<Row>(rows.Count);
            List<object[]> keys = new List<object[]>(rows.Count);
            foreach (Row r in rows)
            {
                object[] values = new object[Outputs.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = Outputs[i].Expr.Eval(r);
                if (orderKeys.Count > 0)
                {
                    object[] key = new object[orderKeys.Count];
                    for (int i = 0; i < key.Length; i++)
                        key[i] = orderOutput[i] >= 0 ? values[orderOutput[i]] : orderKeys[i].Eval(r);
                    keys.Add(key);
                }
                result.Add(new Row { V = values, B = IsAggregate ? null : r.B, Agg = r.Agg });
                if (Assignments.Count > 0)
                {
                    foreach (KeyValuePair<Variable, Expr> a in Assignments)
                        a.Key.Value = a.Value.Eval(r);
                }
            }
            if (orderKeys.Count > 0)
                result = Sort(result, keys, orderDescending);
            if (top != null)
            {
                object n = top.Eval(Row.Empty);
                if (n == null || (long)n < 0)
                    throw new SqlError(1014, "A TOP N or FETCH rowcount value may not be negative.", 15);
                if ((long)n < result.Count)
                    result = result.GetRange(0, (int)(long)n);
            }
            return result;
        }

        /// <summary>Sorts rows by keys (NULL lowest), keeping the order of ties.</summary>
        private static List<Row> Sort(List<Row> rows, List<object[]> keys, List<bool> descending)
        {
            int[] order = Enumerable.Range(0, rows.Count).ToArray();
            // Ties keep the order in which the rows arrived. SQL Server makes no such promise, so
            // results that depend on this order may differ there.
            Array.Sort(order, (a, b) =>
            {
                for (int i = 0; i < descending.Count; i++)
                {
                    int c = CompareKeys(keys[a][i], keys[b][i]);
                    if (c != 0)
                        return descending[i] ? -c : c;
                }
                return a.CompareTo(b);
            });
            return order.Select(i => rows[i]).ToList();
        }

        private static int CompareKeys(object a, object b)
        {
            if (a == null || b == null)
                return a == null ? (b == null ? 0 : -1) : 1;
            return Conv.Compare(a, b);
        }

        /// <summary>ROW_NUMBER: numbers the rows in the window's order.</summary>
        private static void Number(List<Row> rows, WindowSpec w)
        {
            List<object[]> keys = rows.Select(r => w.Order.Select(e => e.Eval(r)).ToArray()).ToList();
            long n = 0;
            foreach (Row r in Sort(rows, keys, w.Descending))
                r.V[w.Slot] = ++n;
        }

        private object[] Aggregate(List<Row> rows)
        {
            object[] values = new object[Scope.Aggregates.Count];
            for (int i = 0; i < values.Length; i++)
            {
                AggSpec a = Scope.Aggregates[i];
                HashSet<object> seen = a.Distinct ? new HashSet<object>() : null;
                int count = 0;
                foreach (Row r in rows)
                {
                    // Every aggregate is computed as a count of its non-NULL values, or of all
                    // rows when it has no argument. No other aggregate function, such as SQL
                    // Server's SUM, MIN, MAX or AVG, is evaluated here.
                    object v = a.Arg == null ? true : a.Arg.Eval(r);
                    if (v != null && (seen == null || seen.Add(Conv.HashKey(v))))
                        count++;
                }
                values[i] = count;
            }
            return values;
        }
    }
}

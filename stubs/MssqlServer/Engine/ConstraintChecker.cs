// Stand-in for SQL Server: checks rows about to be written against the table's constraints as
// SQL Server does (NOT NULL 515, CHECK 547, PRIMARY KEY/UNIQUE 2627, unique index 2601, FOREIGN
// KEY 547 in both directions), before anything is changed, so each statement is all or nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MssqlServer.Engine
{
    internal static class ConstraintChecker
    {
        /// <summary>A key of column values that compares as SQL Server compares (CI strings).</summary>
        private sealed class Key : IEquatable<Key>
        {
            public readonly object[] Values;
            private readonly int hash;

            public Key(object[] row, IList<int> columns)
            {
                Values = columns.Select(c => row[c]).ToArray();
                hash = 17;
                foreach (object v in Values)
                    hash = hash * 31 + Conv.HashKey(v).GetHashCode();
            }

            public bool HasNull
            {
                get { return Values.Any(v => v == null); }
            }

            public bool Equals(Key other)
            {
                for (int i = 0; i < Values.Length; i++)
                {
                    object a = Values[i];
                    object b = other.Values[i];
                    if (a == null || b == null)
                    {
                        if (a != b)
                            return false;
                        continue;
                    }
                    if (a.GetType() != b.GetType())
                    {
                        if (!Conv.HashKey(a).Equals(Conv.HashKey(b)))
                            return false;
                    }
                    else if (Conv.Compare(a, b) != 0)
                        return false;
                }
                return true;
            }

            public override bool Equals(object obj)
            {
                return obj is Key k && Equals(k);
            }

            public override int GetHashCode()
            {
                return hash;
            }

            public string Text(TableObject t, IList<int> columns)
            {
                return string.Join(", ", Values.Select((v, i) => v == null ? "<NULL>" : Conv.Format(v, t.Columns[columns[i]].Type)));
            }
        }

        private static List<int> Indexes(TableObject t, IEnumerable<ColumnDef> columns)
        {
            return columns.Select(c => t.Columns.IndexOf(c)).ToList();
        }

        private static string Where(TableObject t, IList<ColumnDef> columns)
        {
            string s = ". The conflict occurred in database \"" + (t.IsTemp ? "tempdb" : t.Database.Name) + "\", table \"" + t.QualifiedName + "\"";
            return columns.Count == 1 ? s + ", column '" + columns[0].Name + "'." : s + ".";
        }

        /// <summary>
        /// Checks rows to be inserted (oldRows null) or the new versions of updated rows
        /// (oldRows[i] is the stored row newRows[i] replaces). Raises SQL Server's error.
        /// </summary>
        public static void Check(ExecContext x, TableObject t, List<object[]> newRows, List<object[]> oldRows, string verb)
        {
            for (int c = 0; c < t.Columns.Count; c++)
            {
                ColumnDef col = t.Columns[c];
                if (!col.Nullable && newRows.Any(r => r[c] == null))
                {
                    string db = t.IsTemp ? "tempdb" : t.Database.Name;
                    throw new SqlError(515, "Cannot insert the value NULL into column '" + col.Name + "', table '" + db + "." + t.QualifiedName + "'; column does not allow nulls. " + verb + " fails.", 16, 2);
                }
            }
            foreach (ConstraintObject ck in t.Constraints.Where(k => k.Kind == ConstraintKind.Check))
            {
                Cond cond = CheckCondition(x, ck);
                if (newRows.Any(r => cond.Test(new Row { V = r }) == false))
                    throw new SqlError(547, "The " + verb + " statement conflicted with the CHECK constraint \"" + ck.Name + "\"" + Where(t, ck.Columns), 16, 0);
            }
            HashSet<object[]> replaced = oldRows == null ? null : new HashSet<object[]>(oldRows, ReferenceEqualityComparer.Instance);
            List<object[]> final = t.Rows.Where(r => replaced == null || !replaced.Contains(r)).ToList();
            int untouched = final.Count;
            final.AddRange(newRows);
            foreach (ConstraintObject k in t.Constraints.Where(k => k.Kind == ConstraintKind.PrimaryKey || k.Kind == ConstraintKind.Unique))
            {
                List<int> cols = Indexes(t, k.Columns);
                HashSet<Key> keys = new HashSet<Key>();
                for (int i = 0; i < final.Count; i++)
                {
                    Key key = new Key(final[i], cols);
                    if (!keys.Add(key) && i >= untouched)
                    {
                        throw new SqlError(2627, "Violation of " + (k.Kind == ConstraintKind.PrimaryKey ? "PRIMARY KEY" : "UNIQUE KEY") + " constraint '" + k.Name
                            + "'. Cannot insert duplicate key in object '" + t.QualifiedName + "'. The duplicate key value is (" + key.Text(t, cols) + ").", 14, 1);
                    }
                }
            }
            foreach (IndexDef index in t.Indexes.Where(i => i.IsUnique))
            {
                List<int> cols = Indexes(t, index.Columns);
                HashSet<Key> keys = new HashSet<Key>();
                for (int i = 0; i < final.Count; i++)
                {
                    Key key = new Key(final[i], cols);
                    if (!keys.Add(key) && i >= untouched)
                    {
                        throw new SqlError(2601, "Cannot insert duplicate key row in object '" + t.QualifiedName + "' with unique index '" + index.Name
                            + "'. The duplicate key value is (" + key.Text(t, cols) + ").", 14, 1);
                    }
                }
            }
            if (t.IsTemp)
                return;
            foreach (ConstraintObject fk in t.Constraints.Where(k => k.Kind == ConstraintKind.ForeignKey))
            {
                HashSet<Key> parents = ParentKeys(fk, fk.RefTable == t ? final : fk.RefTable.Rows);
                List<int> cols = Indexes(t, fk.Columns);
                foreach (object[] r in newRows)
                {
                    Key key = new Key(r, cols);
                    if (!key.HasNull && !parents.Contains(key))
                        throw new SqlError(547, "The " + verb + " statement conflicted with the FOREIGN KEY " + (fk.RefTable == t ? "SAME TABLE " : "") + "constraint \"" + fk.Name + "\"" + Where(fk.RefTable, fk.RefColumns), 16, 0);
                }
            }
            if (oldRows == null)
                return;
            foreach (ConstraintObject fk in t.Database.Tables.SelectMany(o => o.Constraints).Where(k => k.Kind == ConstraintKind.ForeignKey && k.RefTable == t))
            {
                List<int> refCols = Indexes(t, fk.RefColumns);
                bool changed = false;
                for (int i = 0; i < oldRows.Count && !changed; i++)
                    changed = !new Key(oldRows[i], refCols).Equals(new Key(newRows[i], refCols));
                if (!changed)
                    continue;
                HashSet<Key> parents = ParentKeys(fk, final);
                List<int> cols = Indexes(fk.Table, fk.Columns);
                IEnumerable<object[]> children = fk.Table == t ? final : fk.Table.Rows;
                foreach (object[] child in children)
                {
                    Key key = new Key(child, cols);
                    if (!key.HasNull && !parents.Contains(key))
                        throw new SqlError(547, "The " + verb + " statement conflicted with the " + (fk.Table == t ? "SAME TABLE " : "") + "REFERENCE constraint \"" + fk.Name + "\"" + Where(fk.Table, fk.Columns), 16, 0);
                }
            }
        }

        private static HashSet<Key> ParentKeys(ConstraintObject fk, IEnumerable<object[]> parentRows)
        {
            List<int> refCols = Indexes(fk.RefTable, fk.RefColumns);
            return new HashSet<Key>(parentRows.Select(r => new Key(r, refCols)));
        }

        /// <summary>CREATE UNIQUE INDEX: the rows already there must not repeat a key (1505).</summary>
        public static void CheckUniqueIndex(TableObject t, IndexDef index)
        {
            CheckNoDuplicateKey(t, index.Columns, index.Name);
        }

        /// <summary>A unique index or key over rows already in the table finds no key twice (1505).</summary>
        private static void CheckNoDuplicateKey(TableObject t, List<ColumnDef> columns, string indexName)
        {
            List<int> cols = Indexes(t, columns);
            HashSet<Key> keys = new HashSet<Key>();
            foreach (object[] r in t.Rows)
            {
                Key key = new Key(r, cols);
                if (!keys.Add(key))
                {
                    throw new SqlError(1505, "The CREATE UNIQUE INDEX statement terminated because a duplicate key was found for the object name '" + t.QualifiedName
                        + "' and the index name '" + indexName + "'. The duplicate key value is (" + key.Text(t, cols) + ").");
                }
            }
        }

        /// <summary>A CHECK constraint's condition, bound over the table's columns.</summary>
        public static Cond CheckCondition(ExecContext x, ConstraintObject ck)
        {
            Scope scope = new Scope();
            Source s = new Source { ExposedName = ck.Table.Name, SchemaName = ck.Table.Schema.Name, Table = ck.Table };
            for (int i = 0; i < ck.Table.Columns.Count; i++)
            {
                ColumnDef c = ck.Table.Columns[i];
                s.Columns.Add(new ScopeColumn { Name = c.Name, Type = c.Type, Nullable = c.Nullable, Index = i });
            }
            scope.Sources.Add(s);
            scope.Width = s.Columns.Count;
            return new Binder(x, scope).BindCond(ck.CheckExpression);
        }

        /// <summary>
        /// Checks the rows already in a table against a constraint being added by ALTER TABLE
        /// (CHECK and FOREIGN KEY only when checkExisting; keys always).
        /// </summary>
        public static void CheckExisting(ExecContext x, TableObject t, ConstraintObject c, bool checkExisting)
        {
            if (c.Kind == ConstraintKind.PrimaryKey || c.Kind == ConstraintKind.Unique)
            {
                CheckNoDuplicateKey(t, c.Columns, c.Name);
            }
            else if (c.Kind == ConstraintKind.Check && checkExisting)
            {
                Cond cond = CheckCondition(x, c);
                if (t.Rows.Any(r => cond.Test(new Row { V = r }) == false))
                    throw new SqlError(547, "The ALTER TABLE statement conflicted with the CHECK constraint \"" + c.Name + "\"" + Where(t, c.Columns), 16, 0);
            }
            else if (c.Kind == ConstraintKind.ForeignKey && checkExisting)
            {
                HashSet<Key> parents = ParentKeys(c, c.RefTable.Rows);
                List<int> cols = Indexes(t, c.Columns);
                if (t.Rows.Any(r => { Key k = new Key(r, cols); return !k.HasNull && !parents.Contains(k); }))
                    throw new SqlError(547, "The ALTER TABLE statement conflicted with the FOREIGN KEY constraint \"" + c.Name + "\"" + Where(c.RefTable, c.RefColumns), 16, 0);
            }
        }
    }
}

// Stand-in for SQL Server: CREATE TABLE (columns, IDENTITY, NULL/NOT NULL, inline and table
// constraints), ALTER TABLE ... ADD CONSTRAINT, CREATE INDEX and DROP TABLE, with SQL Server's
// generated constraint names and error numbers.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    internal static partial class Statements
    {
        private static void CreateTable(ExecContext x, CreateTableStatement c)
        {
            if (c.Definition == null || c.SelectStatement != null)
                throw Binder.Unsupported(c);
            SchemaObjectName son = c.SchemaObjectName;
            string name = son.BaseIdentifier.Value;
            // Any name starting with "#", including a "##" name, is treated as session-local and
            // stored in the session's own Temp map, unlike SQL Server, where a "##" global
            // temporary table is visible to all sessions.
            bool temp = name.StartsWith("#", StringComparison.Ordinal);
            Database db = x.Db;
            SchemaInfo schema;
            if (temp)
            {
                if (x.Session.FindTemp(name) != null)
                    throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
                db = x.Server.TempDb;
                schema = db.Dbo;
            }
            else
            {
                if (son.DatabaseIdentifier != null && son.DatabaseIdentifier.Value.Length > 0)
                {
                    db = x.Server.Find(son.DatabaseIdentifier.Value);
                    if (db == null)
                        throw new SqlError(2702, "Database '" + son.DatabaseIdentifier.Value + "' does not exist.");
                }
                string schemaName = son.SchemaIdentifier == null || son.SchemaIdentifier.Value.Length == 0 ? "dbo" : son.SchemaIdentifier.Value;
                schema = db.FindSchema(schemaName);
                if (schema == null)
                    throw new SqlError(2760, "The specified schema name \"" + schemaName + "\" either does not exist or you do not have permission to use it.");
                if (db.FindObject(schema, name) != null)
                    throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
            }
            TableObject t = new TableObject { Name = name, Schema = schema, ObjectId = db.NewObjectId(), IsTemp = temp, Database = db };
            List<KeyValuePair<ConstraintDefinition, ColumnDef>> pending = new List<KeyValuePair<ConstraintDefinition, ColumnDef>>();
            Dictionary<ColumnDef, bool?> explicitNull = new Dictionary<ColumnDef, bool?>();
            int position = 0;
            foreach (ColumnDefinition cd in c.Definition.ColumnDefinitions)
            {
                position++;
                // A computed column is rejected as unsupported in this stub, unlike SQL Server,
                // which accepts computed columns in CREATE TABLE.
                if (cd.ComputedColumnExpression != null || cd.DataType == null)
                    throw Binder.Unsupported(cd);
                string columnName = cd.ColumnIdentifier.Value;
                if (t.IndexOf(columnName) >= 0)
                    throw new SqlError(2705, "Column names in each table must be unique. Column name '" + columnName + "' in table '" + name + "' specified more than once.");
                string typeName;
                SqlType type = TypeInfo.FromReference(cd.DataType, 1, position, out typeName);
                ColumnDef col = new ColumnDef
                {
                    ColumnId = position,
                    Name = columnName,
                    Type = type,
                    TypeName = typeName,
                    Collation = TypeInfo.IsString(type.Kind) ? TypeInfo.DefaultCollation : null
                };
                NullableConstraintDefinition nullable = cd.Constraints.OfType<NullableConstraintDefinition>().LastOrDefault();
                explicitNull[col] = nullable == null ? (bool?)null : nullable.Nullable;
                if (cd.IdentityOptions != null)
                {
                    bool integral = TypeInfo.IsInteger(type.Kind) || (type.Kind == SqlKind.Decimal && type.Scale == 0);
                    if (!integral || nullable != null && nullable.Nullable)
                        throw new SqlError(2749, "Identity column '" + columnName + "' must be of data type int, bigint, smallint, tinyint, or decimal or numeric with a scale of 0, and constrained to be nonnullable.");
                    col.IsIdentity = true;
                    col.Seed = IdentityValue(x, cd.IdentityOptions.IdentitySeed);
                    col.Increment = IdentityValue(x, cd.IdentityOptions.IdentityIncrement);
                }
                col.Nullable = nullable != null ? nullable.Nullable : !col.IsIdentity;
                t.Columns.Add(col);
                if (cd.DefaultConstraint != null)
                    pending.Add(new KeyValuePair<ConstraintDefinition, ColumnDef>(cd.DefaultConstraint, col));
                foreach (ConstraintDefinition def in cd.Constraints.Where(d => !(d is NullableConstraintDefinition)))
                    pending.Add(new KeyValuePair<ConstraintDefinition, ColumnDef>(def, col));
            }
            foreach (ConstraintDefinition def in c.Definition.TableConstraints)
                pending.Add(new KeyValuePair<ConstraintDefinition, ColumnDef>(def, null));
            // An inline INDEX clause inside CREATE TABLE is rejected as unsupported here, unlike
            // SQL Server, which creates such indexes along with the table.
            if (c.Definition.Indexes.Count > 0)
                throw Binder.Unsupported(c.Definition.Indexes[0]);
            // A key declared CLUSTERED comes first, so that the PRIMARY KEY is then nonclustered.
            pending = pending.OrderBy(p => p.Key is UniqueConstraintDefinition u && u.Clustered == true ? 0 : 1).ToList();
            // PRIMARY KEY columns become NOT NULL unless NULL was written out.
            foreach (KeyValuePair<ConstraintDefinition, ColumnDef> p in pending)
            {
                if (p.Key is UniqueConstraintDefinition u && u.IsPrimaryKey)
                {
                    foreach (ColumnDef col in KeyColumns(t, u, p.Value))
                    {
                        if (explicitNull[col] == true)
                            throw new SqlError(8111, "Cannot define PRIMARY KEY constraint on nullable column in table '" + name + "'.");
                        col.Nullable = false;
                    }
                }
            }
            List<ConstraintObject> made = new List<ConstraintObject>();
            foreach (KeyValuePair<ConstraintDefinition, ColumnDef> p in pending)
            {
                ConstraintObject co = BuildConstraint(x, t, p.Key, p.Value, made);
                if (co != null)
                    made.Add(co);
            }
            CheckNames(db, t, made);
            if (temp)
                x.Session.Temp[name] = t;
            else
                db.Add(t);
            Attach(db, t, made);
            x.Done(null);
        }

        private static long IdentityValue(ExecContext x, ScalarExpression e)
        {
            if (e == null)
                return 1;
            Expr bound = new Binder(x, null).Bind(e);
            return (long)Conv.Convert(bound.Eval(Row.Empty), bound.Type, TypeInfo.BigInt);
        }

        /// <summary>Constraint names must be new in the schema (temporary tables excepted).</summary>
        private static void CheckNames(Database db, TableObject t, List<ConstraintObject> made)
        {
            // Constraint names on temporary tables are never checked in this stub. In SQL Server
            // those constraints live in tempdb, so a named constraint that another session's
            // temporary table already uses gives error 2714.
            if (t.IsTemp)
                return;
            foreach (ConstraintObject co in made)
            {
                if (db.FindObject(t.Schema, co.Name) != null || made.Count(o => o.Name.Equals(co.Name, StringComparison.OrdinalIgnoreCase)) > 1
                    || co.Name.Equals(t.Name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new SqlError(2714, "There is already an object named '" + co.Name + "' in the database.");
                }
            }
        }

        private static void Attach(Database db, TableObject t, List<ConstraintObject> made)
        {
            foreach (ConstraintObject co in made)
            {
                co.Database = db;
                t.Constraints.Add(co);
                if (co.Kind == ConstraintKind.Default)
                    co.Columns[0].Default = co;
                if (!t.IsTemp)
                    db.Add(co);
            }
        }

        private static List<ColumnDef> KeyColumns(TableObject t, UniqueConstraintDefinition u, ColumnDef column)
        {
            if (u.Columns.Count == 0)
                return new List<ColumnDef> { column };
            return u.Columns.Select(cw => Column(t, cw.Column.MultiPartIdentifier.Identifiers.Last().Value, 1911)).ToList();
        }

        private static ColumnDef Column(TableObject t, string name, int error, string constraint = null)
        {
            int i = t.IndexOf(name);
            if (i >= 0)
                return t.Columns[i];
            switch (error)
            {
                case 1769:
                    throw new SqlError(1769, "Foreign key '" + constraint + "' references invalid column '" + name + "' in referencing table '" + t.Name + "'.");
                case 1770:
                    throw new SqlError(1770, "Foreign key '" + constraint + "' references invalid column '" + name + "' in referenced table '" + t.Name + "'.");
                case 207:
                    throw SqlError.InvalidColumn(name);
                default:
                    throw new SqlError(1911, "Column name '" + name + "' does not exist in the target table or view.");
            }
        }

        private static string Trunc(string s, int n)
        {
            return s.Length <= n ? s : s.Substring(0, n);
        }

        /// <summary>Builds (but does not attach) one constraint of table t.</summary>
        private static ConstraintObject BuildConstraint(ExecContext x, TableObject t, ConstraintDefinition def, ColumnDef column, List<ConstraintObject> siblings)
        {
            Database db = t.Database;
            ConstraintObject co = new ConstraintObject { Table = t, Schema = t.Schema, ParentObjectId = t.ObjectId, ObjectId = db.NewObjectId() };
            string given = def.ConstraintIdentifier == null ? null : def.ConstraintIdentifier.Value;
            string label = given ?? "";
            List<ConstraintObject> existing = t.Constraints.Concat(siblings).ToList();
            switch (def)
            {
                case UniqueConstraintDefinition u:
                    co.Kind = u.IsPrimaryKey ? ConstraintKind.PrimaryKey : ConstraintKind.Unique;
                    co.Columns.AddRange(KeyColumns(t, u, column));
                    co.Descending.AddRange(u.Columns.Count == 0 ? new List<bool> { false } : u.Columns.Select(cw => cw.SortOrder == SortOrder.Descending));
                    if (u.IsPrimaryKey && existing.Any(e => e.Kind == ConstraintKind.PrimaryKey))
                        throw new SqlError(1779, "Table '" + t.Name + "' already has a primary key defined on it.");
                    foreach (ColumnDef col in co.Columns)
                    {
                        if (TypeInfo.IsLob(col.Type.Kind) || col.Type.Length < 0)
                            throw new SqlError(1919, "Column '" + col.Name + "' in table '" + t.Name + "' is of a type that is invalid for use as a key column in an index.");
                        if (u.IsPrimaryKey && col.Nullable)
                            throw new SqlError(8111, "Cannot define PRIMARY KEY constraint on nullable column in table '" + t.Name + "'.");
                    }
                    string clustered = existing.Where(e => e.IsClustered).Select(e => e.Name)
                        .Concat(t.Indexes.Where(i => i.IsClustered).Select(i => i.Name)).FirstOrDefault();
                    co.IsClustered = u.Clustered ?? (u.IsPrimaryKey && clustered == null);
                    if (co.IsClustered && clustered != null)
                    {
                        if (siblings.Any(e => e.IsClustered))
                            throw new SqlError(8112, "Cannot add more than one clustered index for constraints on table '" + t.Name + "'.");
                        throw new SqlError(1902, "Cannot create more than one clustered index on table '" + t.QualifiedName + "'. Drop the existing clustered index '" + clustered + "' before creating another.");
                    }
                    co.IndexId = co.IsClustered ? 1 : NextIndexId(t, existing);
                    break;
                case ForeignKeyConstraintDefinition f:
                    // The constraint is dropped with no message at all in this stub, whereas SQL
                    // Server reports the skip as a warning to the client.
                    if (t.IsTemp)
                    {
                        // SQL Server skips FOREIGN KEY constraints on temporary tables (warning 1750).
                        return null;
                    }
                    co.Kind = ConstraintKind.ForeignKey;
                    label = given ?? "FK";
                    co.Columns.AddRange(f.Columns.Count == 0 ? new List<ColumnDef> { column } : f.Columns.Select(i => Column(t, i.Value, 1769, label)));
                    SchemaObjectName refName = f.ReferenceTableName;
                    string refSchema = refName.SchemaIdentifier == null || refName.SchemaIdentifier.Value.Length == 0 ? "dbo" : refName.SchemaIdentifier.Value;
                    if (refName.BaseIdentifier.Value.Equals(t.Name, StringComparison.OrdinalIgnoreCase) && refSchema.Equals(t.Schema.Name, StringComparison.OrdinalIgnoreCase))
                        co.RefTable = t;
                    else
                    {
                        SchemaInfo si = db.FindSchema(refSchema);
                        co.RefTable = si == null ? null : db.FindObject(si, refName.BaseIdentifier.Value) as TableObject;
                    }
                    if (co.RefTable == null)
                        throw new SqlError(1767, "Foreign key '" + label + "' references invalid table '" + Written(refName) + "'.");
                    List<ConstraintObject> refKeys = co.RefTable.Constraints.Concat(co.RefTable == t ? siblings : new List<ConstraintObject>())
                        .Where(k => k.Kind == ConstraintKind.PrimaryKey || k.Kind == ConstraintKind.Unique).ToList();
                    // A unique index is a candidate key too.
                    List<List<ColumnDef>> candidates = refKeys.Select(k => k.Columns.ToList())
                        .Concat(co.RefTable.Indexes.Where(i => i.IsUnique).Select(i => i.Columns.ToList())).ToList();
                    if (f.ReferencedTableColumns.Count > 0)
                        co.RefColumns.AddRange(f.ReferencedTableColumns.Select(i => Column(co.RefTable, i.Value, 1770, label)));
                    else
                    {
                        ConstraintObject pk = refKeys.FirstOrDefault(k => k.Kind == ConstraintKind.PrimaryKey);
                        if (pk == null)
                            throw new SqlError(1773, "Foreign key '" + label + "' has implicit reference to object '" + co.RefTable.Name + "' which does not have a primary key defined on it.");
                        co.RefColumns.AddRange(pk.Columns);
                    }
                    if (co.RefColumns.Count != co.Columns.Count)
                        throw new SqlError(8139, "Number of referencing columns in foreign key differs from number of referenced columns, table '" + t.Name + "'.");
                    if (!candidates.Any(k => k.Count == co.RefColumns.Count && k.All(co.RefColumns.Contains)))
                        throw new SqlError(1776, "There are no primary or candidate keys in the referenced table '" + co.RefTable.QualifiedName + "' that match the referencing column list in the foreign key '" + label + "'.");
                    for (int i = 0; i < co.Columns.Count; i++)
                    {
                        SqlType a = co.Columns[i].Type, b = co.RefColumns[i].Type;
                        if (a.Kind != b.Kind || a.Precision != b.Precision || a.Scale != b.Scale)
                            throw new SqlError(1778, "Column '" + co.RefTable.QualifiedName + "." + co.RefColumns[i].Name + "' is not the same data type as referencing column '" + t.Name + "." + co.Columns[i].Name + "' in foreign key '" + label + "'.");
                    }
                    co.DeleteAction = Action(f.DeleteAction);
                    co.UpdateAction = Action(f.UpdateAction);
                    break;
                case CheckConstraintDefinition ck:
                    co.Kind = ConstraintKind.Check;
                    co.CheckExpression = ck.CheckCondition;
                    co.Definition = Deparser.Raw(ck.CheckCondition);
                    co.ParentColumn = column;
                    ColumnCollector collector = new ColumnCollector();
                    ck.CheckCondition.Accept(collector);
                    foreach (string n in collector.Names)
                    {
                        ColumnDef col = Column(t, n, 207);
                        if (column != null && col != column)
                            throw new SqlError(8141, "Column CHECK constraint for column '" + column.Name + "' references another column, table '" + t.Name + "'.");
                        if (!co.Columns.Contains(col))
                            co.Columns.Add(col);
                    }
                    ConstraintChecker.CheckCondition(x, co);
                    break;
                case DefaultConstraintDefinition d:
                    co.Kind = ConstraintKind.Default;
                    ColumnDef target = d.Column != null ? Column(t, d.Column.Value, 207) : column;
                    if (target.Default != null || siblings.Any(s => s.Kind == ConstraintKind.Default && s.Columns[0] == target))
                        throw new SqlError(1781, "Column already has a DEFAULT bound to it.");
                    if (target.IsIdentity)
                        throw new SqlError(1754, "Defaults cannot be created on columns with an identity property. Table '" + t.Name + "', column '" + target.Name + "'.");
                    co.Columns.Add(target);
                    co.ParentColumn = target;
                    co.DefaultExpression = d.Expression;
                    co.Definition = Deparser.Raw(d.Expression);
                    Binder.Implicit(new Binder(x, null).Bind(d.Expression), target.Type, ConvMode.Assign);
                    break;
                default:
                    throw Binder.Unsupported(def);
            }
            co.TypeCode = ConstraintObject.TypeCodeOf(co.Kind);
            co.Name = given ?? GeneratedName(db, t, co);
            return co;
        }

        private static string Action(DeleteUpdateAction a)
        {
            switch (a)
            {
                case DeleteUpdateAction.Cascade: return "CASCADE";
                case DeleteUpdateAction.SetNull: return "SET_NULL";
                case DeleteUpdateAction.SetDefault: return "SET_DEFAULT";
                default: return "NO_ACTION";
            }
        }

        /// <summary>SQL Server's system names: PK__Table__16hex, FK__Table__Column__8hex, ...</summary>
        private static string GeneratedName(Database db, TableObject t, ConstraintObject co)
        {
            string table = Trunc(t.Name, 8);
            string column = co.Columns.Count > 0 ? Trunc(co.Columns[0].Name, 8) : "";
            string id = ((uint)co.ObjectId).ToString("X8");
            switch (co.Kind)
            {
                case ConstraintKind.PrimaryKey: return "PK__" + table + "__" + id + db.RandomHex(8);
                case ConstraintKind.Unique: return "UQ__" + table + "__" + id + db.RandomHex(8);
                case ConstraintKind.ForeignKey: return "FK__" + table + "__" + column + "__" + id;
                case ConstraintKind.Check: return co.ParentColumn != null ? "CK__" + table + "__" + column + "__" + id : "CK__" + table + "__" + id;
                default: return "DF__" + table + "__" + column + "__" + id;
            }
        }

        /// <summary>Collects the column names a CHECK condition uses.</summary>
        private sealed class ColumnCollector : TSqlFragmentVisitor
        {
            public readonly List<string> Names = new List<string>();

            public override void Visit(ColumnReferenceExpression node)
            {
                if (node.MultiPartIdentifier != null)
                    Names.Add(node.MultiPartIdentifier.Identifiers.Last().Value);
            }
        }

        private static TableObject ExistingTable(ExecContext x, SchemaObjectName name, bool forDrop)
        {
            try
            {
                Source s = SelectPlan.NamedSource(x, name, null);
                if (s.Table != null)
                    return s.Table;
            }
            catch (SqlError e) when (e.Number == 208)
            {
            }
            if (forDrop)
                throw new SqlError(3701, "Cannot drop the table '" + Written(name) + "', because it does not exist or you do not have permission.", 11, 5);
            throw new SqlError(4902, "Cannot find the object \"" + Written(name) + "\" because it does not exist or you do not have permissions.");
        }

        private static void AlterTableAdd(ExecContext x, AlterTableAddTableElementStatement a)
        {
            TableObject t = ExistingTable(x, a.SchemaObjectName, false);
            // Adding columns or indexes through ALTER TABLE ... ADD is rejected as unsupported
            // here, unlike SQL Server, which supports both. Only table constraints are handled.
            if (a.Definition.ColumnDefinitions.Count > 0 || a.Definition.Indexes.Count > 0)
                throw Binder.Unsupported(a);
            List<ConstraintObject> made = new List<ConstraintObject>();
            foreach (ConstraintDefinition def in a.Definition.TableConstraints)
            {
                ConstraintObject co = BuildConstraint(x, t, def, null, made);
                if (co != null)
                {
                    bool check = a.ExistingRowsCheckEnforcement != ConstraintEnforcement.NoCheck;
                    co.IsNotTrusted = !check && (co.Kind == ConstraintKind.ForeignKey || co.Kind == ConstraintKind.Check);
                    ConstraintChecker.CheckExisting(x, t, co, check);
                    made.Add(co);
                }
            }
            CheckNames(t.Database, t, made);
            Attach(t.Database, t, made);
            x.Done(null);
        }

        /// <summary>The index_id of a new nonclustered index: after all others, 2 at least.</summary>
        private static int NextIndexId(TableObject t, IEnumerable<ConstraintObject> constraints)
        {
            return Math.Max(1, constraints.Select(e => e.IndexId).Concat(t.Indexes.Select(i => i.IndexId)).DefaultIfEmpty(0).Max()) + 1;
        }

        /// <summary>
        /// CREATE [UNIQUE] [CLUSTERED | NONCLUSTERED] INDEX name ON table (column [ASC | DESC], ...).
        /// A unique index is checked against the rows already there.
        /// </summary>
        private static void CreateIndex(ExecContext x, CreateIndexStatement c)
        {
            // INCLUDE columns, a WHERE filter, WITH options, ON filegroup or partition scheme and
            // FILESTREAM_ON are rejected as unsupported in this stub, unlike SQL Server, which
            // accepts all of them on CREATE INDEX.
            if (c.IncludeColumns.Count > 0 || c.FilterPredicate != null || c.IndexOptions.Count > 0 || c.OnFileGroupOrPartitionScheme != null || c.FileStreamOn != null)
                throw Binder.Unsupported(c);
            TableObject t;
            try
            {
                t = ExistingTable(x, c.OnName, false);
            }
            catch (SqlError e) when (e.Number == 4902)
            {
                Database db = x.Db;
                if (c.OnName.DatabaseIdentifier != null)
                    db = x.Server.Find(c.OnName.DatabaseIdentifier.Value) ?? db;
                SchemaInfo si = db.FindSchema(c.OnName.SchemaIdentifier == null ? "dbo" : c.OnName.SchemaIdentifier.Value);
                if (si != null && db.FindObject(si, c.OnName.BaseIdentifier.Value) is ModuleObject m && m.TypeCode == "V")
                    throw new SqlError(1939, "Cannot create index on view '" + m.Name + "' because the view is not schema bound.");
                throw new SqlError(1088, "Cannot find the object \"" + Written(c.OnName) + "\" because it does not exist or you do not have permissions.");
            }
            string name = c.Name.Value;
            List<IndexDef> all = t.AllIndexes();
            if (all.Any(i => i.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(1913, "The operation failed because an index or statistics with name '" + name + "' already exists on table '" + t.QualifiedName + "'.");
            IndexDef index = new IndexDef { Name = name, IsUnique = c.Unique, IsClustered = c.Clustered == true };
            foreach (ColumnWithSortOrder cw in c.Columns)
            {
                ColumnDef col = Column(t, cw.Column.MultiPartIdentifier.Identifiers.Last().Value, 1911);
                if (index.Columns.Contains(col))
                    throw new SqlError(1909, "Cannot use duplicate column names in index. Column name '" + col.Name + "' listed more than once.");
                if (TypeInfo.IsLob(col.Type.Kind) || col.Type.Length < 0)
                    throw new SqlError(1919, "Column '" + col.Name + "' in table '" + t.QualifiedName + "' is of a type that is invalid for use as a key column in an index.");
                index.Columns.Add(col);
                index.Descending.Add(cw.SortOrder == SortOrder.Descending);
            }
            IndexDef clustered = all.FirstOrDefault(i => i.IsClustered);
            if (index.IsClustered && clustered != null)
                throw new SqlError(1902, "Cannot create more than one clustered index on table '" + t.QualifiedName + "'. Drop the existing clustered index '" + clustered.Name + "' before creating another.");
            index.IndexId = index.IsClustered ? 1 : NextIndexId(t, t.Constraints);
            if (index.IsUnique)
                ConstraintChecker.CheckUniqueIndex(t, index);
            t.Indexes.Add(index);
            x.Done(null);
        }

        private static void DropTable(ExecContext x, DropTableStatement d)
        {
            foreach (SchemaObjectName name in d.Objects)
            {
                TableObject t = ExistingTable(x, name, true);
                if (t.IsTemp)
                {
                    x.Session.Temp.Remove(t.Name);
                    continue;
                }
                ConstraintObject reference = t.Database.Tables.Where(o => o != t).SelectMany(o => o.Constraints)
                    .FirstOrDefault(k => k.Kind == ConstraintKind.ForeignKey && k.RefTable == t);
                if (reference != null)
                    throw new SqlError(3726, "Could not drop object '" + t.QualifiedName + "' because it is referenced by a FOREIGN KEY constraint.");
                foreach (ConstraintObject co in t.Constraints)
                    t.Database.Remove(co);
                foreach (CatalogObject trigger in t.Database.Objects.Where(o => o.TypeCode == "TR" && o.ParentObjectId == t.ObjectId).ToList())
                    t.Database.Remove(trigger);
                t.Database.Remove(t);
            }
            x.Done(null);
        }
    }
}

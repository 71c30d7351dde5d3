// Stand-in for SQL Server: the sys catalog views (sys.databases, sys.schemas, sys.objects and the
// views over it, sys.columns, sys.types, sys.indexes, sys.index_columns, sys.foreign_key_columns,
// sys.sql_modules, sys.database_principals), computed from the catalog of the database they are
// read in. Each has the columns SQL Server declares that the stand-in can fill; user objects only
// (no system tables).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MssqlServer.Engine
{
    internal static partial class SystemViews
    {
        private static readonly SqlType BitType = new SqlType(SqlKind.Bit);
        private static readonly SqlType TinyIntType = new SqlType(SqlKind.TinyInt);
        private static readonly SqlType SmallIntType = new SqlType(SqlKind.SmallInt);
        private static readonly SqlType Desc = TypeInfo.NVarChar(60);
        private static readonly SqlType MaxText = TypeInfo.NVarChar(-1);

        /// <summary>A built-in type as sys.types lists it.</summary>
        private sealed class BuiltInType
        {
            public string Name;
            public byte SystemTypeId;
            public int UserTypeId;
            public short MaxLength;
            public byte Precision;
            public byte Scale;
            public bool IsString;
        }

        private static readonly List<BuiltInType> Types = new List<BuiltInType>
        {
            T("bigint", 127, 8, 19, 0), T("binary", 173, 8000), T("bit", 104, 1, 1, 0), T("char", 175, 8000, 0, 0, true),
            T("date", 40, 3, 10, 0), T("datetime", 61, 8, 23, 3), T("decimal", 106, 17, 38, 38), T("float", 62, 8, 53, 0),
            T("int", 56, 4, 10, 0), T("money", 60, 8, 19, 4), T("nchar", 239, 8000, 0, 0, true), T("ntext", 99, 16, 0, 0, true),
            T("numeric", 108, 17, 38, 38), T("nvarchar", 231, 8000, 0, 0, true), T("real", 59, 4, 24, 0),
            T("smalldatetime", 58, 4, 16, 0), T("smallint", 52, 2, 5, 0), T("smallmoney", 122, 4, 10, 4),
            T("text", 35, 16, 0, 0, true), T("tinyint", 48, 1, 3, 0), T("uniqueidentifier", 36, 16),
            T("varbinary", 165, 8000), T("varchar", 167, 8000, 0, 0, true),
            new BuiltInType { Name = "sysname", SystemTypeId = 231, UserTypeId = 256, MaxLength = 256, IsString = true }
        };

        private static BuiltInType T(string name, byte id, short maxLength, byte precision = 0, byte scale = 0, bool isString = false)
        {
            return new BuiltInType { Name = name, SystemTypeId = id, UserTypeId = id, MaxLength = maxLength, Precision = precision, Scale = scale, IsString = isString };
        }

        private static void RegisterSys()
        {
            Register("sys", "databases", Databases,
                C("name", Sysname, false), C("database_id", TypeInfo.Int, false), C("create_date", TypeInfo.DateTime, false),
                C("compatibility_level", TinyIntType, false), C("collation_name", Sysname), C("is_read_only", BitType),
                C("state_desc", Desc), C("recovery_model", TinyIntType), C("recovery_model_desc", Desc), C("is_ansi_nulls_on", BitType));
            Register("sys", "schemas", (x, db) => db.Schemas.Select(s => new object[] { s.Name, s.SchemaId, s.PrincipalId }),
                C("name", Sysname, false), C("schema_id", TypeInfo.Int, false), C("principal_id", TypeInfo.Int));
            Register("sys", "database_principals", Principals,
                C("name", Sysname, false), C("principal_id", TypeInfo.Int, false), C("type", new SqlType(SqlKind.Char, 1), false),
                C("type_desc", Desc), C("default_schema_name", Sysname), C("create_date", TypeInfo.DateTime, false),
                C("modify_date", TypeInfo.DateTime, false), C("owning_principal_id", TypeInfo.Int), C("is_fixed_role", BitType, false));
            Register("sys", "types", (x, db) => Types.Select(TypeRow),
                C("name", Sysname, false), C("system_type_id", TinyIntType, false), C("user_type_id", TypeInfo.Int, false),
                C("schema_id", TypeInfo.Int, false), C("principal_id", TypeInfo.Int), C("max_length", SmallIntType, false),
                C("precision", TinyIntType, false), C("scale", TinyIntType, false), C("collation_name", Sysname),
                C("is_nullable", BitType), C("is_user_defined", BitType, false), C("is_assembly_type", BitType, false),
                C("default_object_id", TypeInfo.Int, false), C("rule_object_id", TypeInfo.Int, false), C("is_table_type", BitType, false));

            Register("sys", "objects", (x, db) => db.Objects.Select(ObjectValues), ObjectColumns());
            Register("sys", "tables", (x, db) => db.Tables.Select(t => With(t, true, (byte)0, "TABLE")),
                With(ObjectColumns(), C("uses_ansi_nulls", BitType), C("lock_escalation", TinyIntType), C("lock_escalation_desc", Desc)));
            Register("sys", "views", (x, db) => Modules(db, "V").Select(v => With(v, v.WithCheckOption)),
                With(ObjectColumns(), C("with_check_option", BitType)));
            Register("sys", "procedures", (x, db) => Modules(db, "P").Select(ObjectValues), ObjectColumns());
            Register("sys", "synonyms", (x, db) => db.Objects.OfType<SynonymObject>().Select(s => With(s, s.BaseObjectName)),
                With(ObjectColumns(), C("base_object_name", TypeInfo.NVarChar(1035))));
            Register("sys", "key_constraints", (x, db) => Constraints(db, ConstraintKind.PrimaryKey, ConstraintKind.Unique).Select(k => With(k, k.IndexId, k.IsSystemNamed)),
                With(ObjectColumns(), C("unique_index_id", TypeInfo.Int), C("is_system_named", BitType, false)));
            Register("sys", "foreign_keys", (x, db) => Constraints(db, ConstraintKind.ForeignKey).Select(ForeignKey),
                With(ObjectColumns(), C("referenced_object_id", TypeInfo.Int), C("key_index_id", TypeInfo.Int), C("is_disabled", BitType, false),
                    C("is_not_for_replication", BitType, false), C("is_not_trusted", BitType, false), C("delete_referential_action", TinyIntType),
                    C("delete_referential_action_desc", Desc), C("update_referential_action", TinyIntType), C("update_referential_action_desc", Desc),
                    C("is_system_named", BitType, false)));
            Register("sys", "check_constraints", (x, db) => Constraints(db, ConstraintKind.Check).Select(c =>
                    With(c, false, false, c.IsNotTrusted, c.ParentColumn == null ? 0 : c.ParentColumn.ColumnId, c.Definition, true, c.IsSystemNamed)),
                With(ObjectColumns(), C("is_disabled", BitType, false), C("is_not_for_replication", BitType, false), C("is_not_trusted", BitType, false),
                    C("parent_column_id", TypeInfo.Int, false), C("definition", MaxText), C("uses_database_collation", BitType), C("is_system_named", BitType, false)));
            Register("sys", "default_constraints", (x, db) => Constraints(db, ConstraintKind.Default).Select(d => With(d, d.ParentColumn.ColumnId, d.Definition, d.IsSystemNamed)),
                With(ObjectColumns(), C("parent_column_id", TypeInfo.Int, false), C("definition", MaxText), C("is_system_named", BitType, false)));
            Register("sys", "triggers", (x, db) => Modules(db, "TR").Select(TriggerRow),
                C("name", Sysname, false), C("object_id", TypeInfo.Int, false), C("parent_class", TinyIntType, false), C("parent_class_desc", Desc),
                C("parent_id", TypeInfo.Int, false), C("type", new SqlType(SqlKind.Char, 2), false), C("type_desc", Desc),
                C("create_date", TypeInfo.DateTime, false), C("modify_date", TypeInfo.DateTime, false), C("is_ms_shipped", BitType, false),
                C("is_disabled", BitType, false), C("is_not_for_replication", BitType, false), C("is_instead_of_trigger", BitType, false));
            Register("sys", "sql_modules", (x, db) => db.Objects.OfType<ModuleObject>().Select(m => new object[] { m.ObjectId, m.Definition, true, true, m.IsSchemaBound }),
                C("object_id", TypeInfo.Int, false), C("definition", MaxText), C("uses_ansi_nulls", BitType), C("uses_quoted_identifier", BitType),
                C("is_schema_bound", BitType));

            Register("sys", "columns", Columns,
                C("object_id", TypeInfo.Int, false), C("name", Sysname), C("column_id", TypeInfo.Int, false), C("system_type_id", TinyIntType, false),
                C("user_type_id", TypeInfo.Int, false), C("max_length", SmallIntType, false), C("precision", TinyIntType, false),
                C("scale", TinyIntType, false), C("collation_name", Sysname), C("is_nullable", BitType), C("is_ansi_padded", BitType, false),
                C("is_rowguidcol", BitType, false), C("is_identity", BitType, false), C("is_computed", BitType, false));
            Register("sys", "indexes", IndexRows,
                C("object_id", TypeInfo.Int, false), C("name", Sysname), C("index_id", TypeInfo.Int, false), C("type", TinyIntType, false),
                C("type_desc", Desc), C("is_unique", BitType), C("data_space_id", TypeInfo.Int), C("ignore_dup_key", BitType),
                C("is_primary_key", BitType), C("is_unique_constraint", BitType), C("fill_factor", TinyIntType, false), C("is_padded", BitType),
                C("is_disabled", BitType), C("is_hypothetical", BitType), C("allow_row_locks", BitType), C("allow_page_locks", BitType));
            Register("sys", "index_columns", IndexColumnRows,
                C("object_id", TypeInfo.Int, false), C("index_id", TypeInfo.Int, false), C("index_column_id", TypeInfo.Int, false),
                C("column_id", TypeInfo.Int, false), C("key_ordinal", TinyIntType, false), C("partition_ordinal", TinyIntType, false),
                C("is_descending_key", BitType), C("is_included_column", BitType));
            Register("sys", "foreign_key_columns", ForeignKeyColumnRows,
                C("constraint_object_id", TypeInfo.Int, false), C("constraint_column_id", TypeInfo.Int, false), C("parent_object_id", TypeInfo.Int, false),
                C("parent_column_id", TypeInfo.Int, false), C("referenced_object_id", TypeInfo.Int, false), C("referenced_column_id", TypeInfo.Int, false));
        }

        // ---- sys.objects and the views over it ------------------------------------------------

        private static ResultColumn[] ObjectColumns()
        {
            return new[]
            {
                C("name", Sysname, false), C("object_id", TypeInfo.Int, false), C("principal_id", TypeInfo.Int), C("schema_id", TypeInfo.Int, false),
                C("parent_object_id", TypeInfo.Int, false), C("type", new SqlType(SqlKind.Char, 2)), C("type_desc", Desc),
                C("create_date", TypeInfo.DateTime, false), C("modify_date", TypeInfo.DateTime, false), C("is_ms_shipped", BitType, false),
                C("is_published", BitType, false), C("is_schema_published", BitType, false)
            };
        }

        private static object[] ObjectValues(CatalogObject o)
        {
            return new object[]
            {
                o.Name, o.ObjectId, null, o.Schema.SchemaId, o.ParentObjectId, o.TypeCode.PadRight(2), o.TypeDesc,
                o.CreateDate, o.ModifyDate, false, false, false
            };
        }

        private static ResultColumn[] With(ResultColumn[] first, params ResultColumn[] more)
        {
            return first.Concat(more).ToArray();
        }

        /// <summary>The sys.objects values of an object followed by a view's own.</summary>
        private static object[] With(CatalogObject o, params object[] more)
        {
            return ObjectValues(o).Concat(more).ToArray();
        }

        private static IEnumerable<ModuleObject> Modules(Database db, string type)
        {
            return db.Objects.OfType<ModuleObject>().Where(m => m.TypeCode == type);
        }

        private static IEnumerable<ConstraintObject> Constraints(Database db, params ConstraintKind[] kinds)
        {
            return db.Objects.OfType<ConstraintObject>().Where(c => kinds.Contains(c.Kind));
        }

        private static byte ActionCode(string action)
        {
            switch (action)
            {
                case "CASCADE": return 1;
                case "SET_NULL": return 2;
                case "SET_DEFAULT": return 3;
                default: return 0;
            }
        }

        private static object[] ForeignKey(ConstraintObject fk)
        {
            // key_index_id: the index of the referenced table's key the foreign key points at.
            IndexDef key = fk.RefTable.AllIndexes().FirstOrDefault(i => i.IsUnique && i.Columns.Count == fk.RefColumns.Count && i.Columns.All(fk.RefColumns.Contains));
            return With(fk, fk.RefTable.ObjectId, key == null ? (object)null : key.IndexId, false, false, fk.IsNotTrusted,
                ActionCode(fk.DeleteAction), fk.DeleteAction, ActionCode(fk.UpdateAction), fk.UpdateAction, fk.IsSystemNamed);
        }

        private static object[] TriggerRow(ModuleObject t)
        {
            return new object[]
            {
                t.Name, t.ObjectId, (byte)1, "OBJECT_OR_COLUMN", t.ParentObjectId, "TR", "SQL_TRIGGER",
                t.CreateDate, t.ModifyDate, false, false, false, t.IsInsteadOfTrigger
            };
        }

        // ---- server, principals, types -------------------------------------------------------

        private static IEnumerable<object[]> Databases(ExecContext x, Database current)
        {
            foreach (Database db in x.Server.Databases)
            {
                bool system = db.DatabaseId <= 4;
                yield return new object[]
                {
                    db.Name, db.DatabaseId, db.CreateDate, (byte)100, TypeInfo.DefaultCollation, false, "ONLINE",
                    (byte)(system ? 3 : 1), system ? "SIMPLE" : "FULL", false
                };
            }
        }

        private static IEnumerable<object[]> Principals(ExecContext x, Database db)
        {
            foreach (PrincipalInfo p in db.Principals.OrderBy(p => p.PrincipalId))
            {
                yield return new object[]
                {
                    p.Name, p.PrincipalId, p.Type, p.TypeDesc, p.DefaultSchema, p.CreateDate, p.CreateDate, p.OwningPrincipalId, p.IsFixedRole
                };
            }
        }

        private static object[] TypeRow(BuiltInType t)
        {
            return new object[]
            {
                t.Name, t.SystemTypeId, t.UserTypeId, 4, null, t.MaxLength, t.Precision, t.Scale,
                t.IsString ? TypeInfo.DefaultCollation : null, t.Name != "sysname", false, false, 0, 0, false
            };
        }

        // ---- columns and indexes ---------------------------------------------------------------

        /// <summary>precision and scale as sys.columns gives them for a column's type.</summary>
        private static void PrecisionScale(SqlType t, out byte precision, out byte scale)
        {
            scale = 0;
            switch (t.Kind)
            {
                case SqlKind.Real: precision = 24; break;
                case SqlKind.Float: precision = 53; break;
                case SqlKind.DateTime: precision = 23; scale = 3; break;
                case SqlKind.SmallDateTime: precision = 16; break;
                case SqlKind.Date: precision = 10; break;
                default:
                    if (TypeInfo.IsNumber(t.Kind) || t.Kind == SqlKind.Bit)
                    {
                        int p, s;
                        TypeInfo.DecimalShape(t, out p, out s);
                        precision = (byte)p;
                        scale = (byte)s;
                    }
                    else
                        precision = 0;
                    break;
            }
        }

        private static IEnumerable<object[]> Columns(ExecContext x, Database db)
        {
            foreach (KeyValuePair<CatalogObject, List<ColumnDef>> owner in ColumnOwners(db))
            {
                foreach (ColumnDef c in owner.Value)
                {
                    BuiltInType type = Types.FirstOrDefault(t => t.Name.Equals(c.TypeName, StringComparison.OrdinalIgnoreCase))
                        ?? Types.First(t => t.Name == TypeInfo.Name(c.Type.Kind));
                    byte precision, scale;
                    PrecisionScale(c.Type, out precision, out scale);
                    bool padded = TypeInfo.IsString(c.Type.Kind) || TypeInfo.IsBinary(c.Type.Kind);
                    yield return new object[]
                    {
                        owner.Key.ObjectId, c.Name, c.ColumnId, type.SystemTypeId, type.UserTypeId, (short)TypeInfo.MaxLengthBytes(c.Type),
                        precision, scale, c.Collation, c.Nullable, padded, false, c.IsIdentity, false
                    };
                }
            }
        }

        private static IEnumerable<object[]> IndexRows(ExecContext x, Database db)
        {
            foreach (TableObject t in db.Tables)
            {
                List<IndexDef> indexes = t.AllIndexes();
                if (!indexes.Any(i => i.IsClustered))
                    yield return new object[] { t.ObjectId, null, 0, (byte)0, "HEAP", false, 1, false, false, false, (byte)0, false, false, false, true, true };
                foreach (IndexDef i in indexes)
                {
                    bool pk = i.Constraint != null && i.Constraint.Kind == ConstraintKind.PrimaryKey;
                    yield return new object[]
                    {
                        t.ObjectId, i.Name, i.IndexId, (byte)(i.IsClustered ? 1 : 2), i.IsClustered ? "CLUSTERED" : "NONCLUSTERED", i.IsUnique, 1, false,
                        pk, i.Constraint != null && !pk, (byte)0, false, false, false, true, true
                    };
                }
            }
        }

        private static IEnumerable<object[]> IndexColumnRows(ExecContext x, Database db)
        {
            foreach (TableObject t in db.Tables)
            {
                foreach (IndexDef i in t.AllIndexes())
                {
                    for (int k = 0; k < i.Columns.Count; k++)
                        yield return new object[] { t.ObjectId, i.IndexId, k + 1, i.Columns[k].ColumnId, (byte)(k + 1), (byte)0, i.Descending[k], false };
                }
            }
        }

        private static IEnumerable<object[]> ForeignKeyColumnRows(ExecContext x, Database db)
        {
            foreach (ConstraintObject fk in Constraints(db, ConstraintKind.ForeignKey))
            {
                for (int k = 0; k < fk.Columns.Count; k++)
                    yield return new object[] { fk.ObjectId, k + 1, fk.Table.ObjectId, fk.Columns[k].ColumnId, fk.RefTable.ObjectId, fk.RefColumns[k].ColumnId };
            }
        }
    }
}

// Stand-in for SQL Server: the sys catalog views (sys.databases, sys.schemas, sys.objects and the
// views over it, sys.columns, sys.types, sys.indexes, sys.index_columns, sys.foreign_key_columns,
// sys.sql_modules, sys.database_principals), computed from the catalog of the database they are
// read in. Each has the columns of SQL Server's view that the SQLFetchStrings queries read; user
// objects only (no system tables).
using System;
using System.Collections.Generic;
using System.Linq;

namespace MssqlServer.Engine
{
    internal static partial class SystemViews
    {
        private static readonly SqlType TinyIntType = new SqlType(SqlKind.TinyInt);
        private static readonly SqlType SmallIntType = new SqlType(SqlKind.SmallInt);
        private static readonly SqlType Desc = TypeInfo.NVarChar(60);
        private static readonly SqlType MaxText = TypeInfo.NVarChar(-1);

        /// <summary>The built-in types as sys.types lists them: name and user_type_id.</summary>
        private static readonly Dictionary<string, int> Types = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["bigint"] = 127, ["binary"] = 173, ["bit"] = 104, ["char"] = 175, ["date"] = 40, ["datetime"] = 61, ["decimal"] = 106,
            ["float"] = 62, ["int"] = 56, ["money"] = 60, ["nchar"] = 239, ["ntext"] = 99, ["numeric"] = 108, ["nvarchar"] = 231,
            ["real"] = 59, ["smalldatetime"] = 58, ["smallint"] = 52, ["smallmoney"] = 122, ["text"] = 35, ["tinyint"] = 48,
            ["uniqueidentifier"] = 36, ["varbinary"] = 165, ["varchar"] = 167, ["sysname"] = 256
        };

        private static void RegisterSys()
        {
            Register("sys", "databases", Databases,
                C("name", Sysname, false), C("compatibility_level", TinyIntType, false), C("collation_name", Sysname),
                C("is_read_only", TypeInfo.Bit), C("recovery_model_desc", Desc), C("is_ansi_nulls_on", TypeInfo.Bit));
            Register("sys", "schemas", (x, db) => db.Schemas.Select(s => new object[] { s.Name, s.SchemaId }),
                C("name", Sysname, false), C("schema_id", TypeInfo.Int, false));
            Register("sys", "database_principals", Principals,
                C("name", Sysname, false), C("principal_id", TypeInfo.Int, false), C("type", new SqlType(SqlKind.Char, 1), false),
                C("type_desc", Desc), C("default_schema_name", Sysname), C("owning_principal_id", TypeInfo.Int), C("is_fixed_role", TypeInfo.Bit, false));
            // sys.types here has only name and user_type_id and lists only the entries of Types.
            // SQL Server's view has more columns and also lists types such as datetime2, time, xml
            // and image, plus any user-defined types.
            Register("sys", "types", (x, db) => Types.Select(t => new object[] { t.Key, t.Value }),
                C("name", Sysname, false), C("user_type_id", TypeInfo.Int, false));

            Register("sys", "objects", (x, db) => db.Objects.Select(ObjectValues), ObjectColumns());
            Register("sys", "tables", (x, db) => db.Tables.Select(t => With(t, true, "TABLE")),
                With(ObjectColumns(), C("uses_ansi_nulls", TypeInfo.Bit), C("lock_escalation_desc", Desc)));
            Register("sys", "views", (x, db) => Modules(db, "V").Select(v => With(v, v.WithCheckOption)),
                With(ObjectColumns(), C("with_check_option", TypeInfo.Bit)));
            Register("sys", "procedures", (x, db) => Modules(db, "P").Select(ObjectValues), ObjectColumns());
            Register("sys", "synonyms", (x, db) => db.Objects.OfType<SynonymObject>().Select(s => With(s, s.BaseObjectName)),
                With(ObjectColumns(), C("base_object_name", TypeInfo.NVarChar(1035))));
            Register("sys", "key_constraints", (x, db) => Constraints(db, ConstraintKind.PrimaryKey, ConstraintKind.Unique).Select(k => With(k, k.IndexId)),
                With(ObjectColumns(), C("unique_index_id", TypeInfo.Int)));
            // is_disabled is always false here, and the same holds for check constraints and
            // triggers. In SQL Server it is true for a constraint turned off with NOCHECK
            // CONSTRAINT or a trigger turned off with DISABLE TRIGGER.
            Register("sys", "foreign_keys", (x, db) => Constraints(db, ConstraintKind.ForeignKey).Select(fk =>
                    With(fk, fk.RefTable.ObjectId, false, fk.IsNotTrusted, fk.DeleteAction, fk.UpdateAction)),
                With(ObjectColumns(), C("referenced_object_id", TypeInfo.Int), C("is_disabled", TypeInfo.Bit, false), C("is_not_trusted", TypeInfo.Bit, false),
                    C("delete_referential_action_desc", Desc), C("update_referential_action_desc", Desc)));
            Register("sys", "check_constraints", (x, db) => Constraints(db, ConstraintKind.Check).Select(c => With(c, false, c.IsNotTrusted, c.Definition)),
                With(ObjectColumns(), C("is_disabled", TypeInfo.Bit, false), C("is_not_trusted", TypeInfo.Bit, false), C("definition", MaxText)));
            Register("sys", "default_constraints", (x, db) => Constraints(db, ConstraintKind.Default).Select(d => With(d, d.ParentColumn.ColumnId, d.Definition)),
                With(ObjectColumns(), C("parent_column_id", TypeInfo.Int, false), C("definition", MaxText)));
            Register("sys", "triggers", (x, db) => Modules(db, "TR").Select(t => new object[] { t.Name, t.ObjectId, t.ParentObjectId, false, t.IsInsteadOfTrigger }),
                C("name", Sysname, false), C("object_id", TypeInfo.Int, false), C("parent_id", TypeInfo.Int, false),
                C("is_disabled", TypeInfo.Bit, false), C("is_instead_of_trigger", TypeInfo.Bit, false));
            // uses_ansi_nulls and uses_quoted_identifier are always true here, whereas SQL Server
            // records the session settings in force when each module was created.
            Register("sys", "sql_modules", (x, db) => db.Objects.OfType<ModuleObject>().Select(m => new object[] { m.ObjectId, m.Definition, true, true, m.IsSchemaBound }),
                C("object_id", TypeInfo.Int, false), C("definition", MaxText), C("uses_ansi_nulls", TypeInfo.Bit), C("uses_quoted_identifier", TypeInfo.Bit),
                C("is_schema_bound", TypeInfo.Bit));

            Register("sys", "columns", Columns,
                C("object_id", TypeInfo.Int, false), C("name", Sysname), C("column_id", TypeInfo.Int, false), C("user_type_id", TypeInfo.Int, false),
                C("max_length", SmallIntType, false), C("precision", TinyIntType, false), C("scale", TinyIntType, false),
                C("collation_name", Sysname), C("is_nullable", TypeInfo.Bit), C("is_ansi_padded", TypeInfo.Bit, false), C("is_identity", TypeInfo.Bit, false));
            Register("sys", "indexes", IndexRows,
                C("object_id", TypeInfo.Int, false), C("name", Sysname), C("index_id", TypeInfo.Int, false), C("type", TinyIntType, false),
                C("type_desc", Desc), C("is_unique", TypeInfo.Bit), C("is_primary_key", TypeInfo.Bit), C("is_unique_constraint", TypeInfo.Bit));
            Register("sys", "index_columns", IndexColumnRows,
                C("object_id", TypeInfo.Int, false), C("index_id", TypeInfo.Int, false), C("column_id", TypeInfo.Int, false),
                C("key_ordinal", TinyIntType, false), C("is_descending_key", TypeInfo.Bit));
            Register("sys", "foreign_key_columns", ForeignKeyColumnRows,
                C("constraint_object_id", TypeInfo.Int, false), C("constraint_column_id", TypeInfo.Int, false), C("parent_object_id", TypeInfo.Int, false),
                C("parent_column_id", TypeInfo.Int, false), C("referenced_object_id", TypeInfo.Int, false), C("referenced_column_id", TypeInfo.Int, false));
        }

        // ---- sys.objects and the views over it ------------------------------------------------

        private static ResultColumn[] ObjectColumns()
        {
            return new[]
            {
                C("name", Sysname, false), C("object_id", TypeInfo.Int, false), C("schema_id", TypeInfo.Int, false),
                C("parent_object_id", TypeInfo.Int, false), C("type", new SqlType(SqlKind.Char, 2)), C("type_desc", Desc)
            };
        }

        private static object[] ObjectValues(CatalogObject o)
        {
            return new object[] { o.Name, o.ObjectId, o.Schema.SchemaId, o.ParentObjectId, o.TypeCode.PadRight(2), o.TypeDesc };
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

        // ---- server and principals -------------------------------------------------------

        private static IEnumerable<object[]> Databases(ExecContext x, Database current)
        {
            // compatibility_level is always 100 and is_read_only always false here, whereas SQL
            // Server reports each database's own settings.
            foreach (Database db in x.Server.Databases)
                yield return new object[] { db.Name, (byte)100, TypeInfo.DefaultCollation, false, db.DatabaseId <= 4 ? "SIMPLE" : "FULL", false };
        }

        private static IEnumerable<object[]> Principals(ExecContext x, Database db)
        {
            foreach (PrincipalInfo p in db.Principals.OrderBy(p => p.PrincipalId))
                yield return new object[] { p.Name, p.PrincipalId, p.Type, p.TypeDesc, p.DefaultSchema, p.OwningPrincipalId, p.IsFixedRole };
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
                    int typeId;
                    if (!Types.TryGetValue(c.TypeName, out typeId))
                        typeId = Types[TypeInfo.Name(c.Type.Kind)];
                    byte precision, scale;
                    PrecisionScale(c.Type, out precision, out scale);
                    bool padded = TypeInfo.IsString(c.Type.Kind) || TypeInfo.IsBinary(c.Type.Kind);
                    yield return new object[]
                    {
                        owner.Key.ObjectId, c.Name, c.ColumnId, typeId, (short)TypeInfo.MaxLengthBytes(c.Type),
                        precision, scale, c.Collation, c.Nullable, padded, c.IsIdentity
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
                    yield return new object[] { t.ObjectId, null, 0, (byte)0, "HEAP", false, false, false };
                foreach (IndexDef i in indexes)
                {
                    bool pk = i.Constraint != null && i.Constraint.Kind == ConstraintKind.PrimaryKey;
                    yield return new object[]
                    {
                        t.ObjectId, i.Name, i.IndexId, (byte)(i.IsClustered ? 1 : 2), i.IsClustered ? "CLUSTERED" : "NONCLUSTERED", i.IsUnique,
                        pk, i.Constraint != null && !pk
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
                        yield return new object[] { t.ObjectId, i.IndexId, i.Columns[k].ColumnId, (byte)(k + 1), i.Descending[k] };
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

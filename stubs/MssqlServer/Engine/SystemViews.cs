// Stand-in for SQL Server: catalog views computed from the catalog at query time. Each view is a
// named virtual table (schema, name, columns as SQL Server declares them, a row producer). The
// INFORMATION_SCHEMA views are here, the sys views in SysViews.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MssqlServer.Engine
{
    /// <summary>A catalog view: its columns and the rows it shows for a database.</summary>
    internal sealed class SystemView
    {
        public string Schema;
        public string Name;
        public List<ResultColumn> Columns = new List<ResultColumn>();
        public Func<ExecContext, Database, IEnumerable<object[]>> Rows;
    }

    internal static partial class SystemViews
    {
        private static readonly List<SystemView> All = new List<SystemView>();
        private static readonly SqlType Sysname = TypeInfo.NVarChar(128);

        static SystemViews()
        {
            Register("INFORMATION_SCHEMA", "COLUMNS", InformationSchemaColumns,
                C("TABLE_CATALOG", Sysname), C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false),
                C("COLUMN_NAME", Sysname), C("ORDINAL_POSITION", TypeInfo.Int), C("COLUMN_DEFAULT", TypeInfo.NVarChar(4000)),
                C("IS_NULLABLE", TypeInfo.VarChar(3)), C("DATA_TYPE", Sysname), C("CHARACTER_MAXIMUM_LENGTH", TypeInfo.Int),
                C("CHARACTER_OCTET_LENGTH", TypeInfo.Int), C("NUMERIC_PRECISION", new SqlType(SqlKind.TinyInt)),
                C("NUMERIC_PRECISION_RADIX", new SqlType(SqlKind.SmallInt)), C("NUMERIC_SCALE", TypeInfo.Int),
                C("DATETIME_PRECISION", new SqlType(SqlKind.SmallInt)), C("CHARACTER_SET_CATALOG", Sysname),
                C("CHARACTER_SET_SCHEMA", Sysname), C("CHARACTER_SET_NAME", Sysname), C("COLLATION_CATALOG", Sysname),
                C("COLLATION_SCHEMA", Sysname), C("COLLATION_NAME", Sysname), C("DOMAIN_CATALOG", Sysname),
                C("DOMAIN_SCHEMA", Sysname), C("DOMAIN_NAME", Sysname));
            Register("INFORMATION_SCHEMA", "TABLE_CONSTRAINTS", TableConstraints,
                C("CONSTRAINT_CATALOG", Sysname), C("CONSTRAINT_SCHEMA", Sysname), C("CONSTRAINT_NAME", Sysname, false),
                C("TABLE_CATALOG", Sysname), C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false),
                C("CONSTRAINT_TYPE", TypeInfo.VarChar(11)), C("IS_DEFERRABLE", TypeInfo.VarChar(2), false),
                C("INITIALLY_DEFERRED", TypeInfo.VarChar(2), false));
            Register("INFORMATION_SCHEMA", "CONSTRAINT_COLUMN_USAGE", ConstraintColumnUsage,
                C("TABLE_CATALOG", Sysname), C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false),
                C("COLUMN_NAME", Sysname), C("CONSTRAINT_CATALOG", Sysname), C("CONSTRAINT_SCHEMA", Sysname),
                C("CONSTRAINT_NAME", Sysname, false));
            RegisterSys();
        }

        public static SystemView Find(string schema, string name)
        {
            return All.FirstOrDefault(v => v.Schema.Equals(schema, StringComparison.OrdinalIgnoreCase) && v.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public static void Register(string schema, string name, Func<ExecContext, Database, IEnumerable<object[]>> rows, params ResultColumn[] columns)
        {
            All.Add(new SystemView { Schema = schema, Name = name, Rows = rows, Columns = columns.ToList() });
        }

        private static ResultColumn C(string name, SqlType type, bool nullable = true)
        {
            return new ResultColumn { Name = name, Type = type, Nullable = nullable };
        }

        /// <summary>The tables and views of a database with their columns, in creation order.</summary>
        private static IEnumerable<KeyValuePair<CatalogObject, List<ColumnDef>>> ColumnOwners(Database db)
        {
            foreach (CatalogObject o in db.Objects)
            {
                if (o is TableObject t)
                    yield return new KeyValuePair<CatalogObject, List<ColumnDef>>(t, t.Columns);
                else if (o is ModuleObject v && v.TypeCode == "V")
                    yield return new KeyValuePair<CatalogObject, List<ColumnDef>>(v, v.Columns);
            }
        }

        private static IEnumerable<object[]> InformationSchemaColumns(ExecContext x, Database db)
        {
            foreach (KeyValuePair<CatalogObject, List<ColumnDef>> t in ColumnOwners(db))
            {
                foreach (ColumnDef c in t.Value)
                {
                    SqlType ty = c.Type;
                    SqlKind k = ty.Kind;
                    object charMax = null, octets = null, precision = null, radix = null, scale = null, datetimePrecision = null, charset = null;
                    if (k == SqlKind.Text)
                    {
                        charMax = int.MaxValue;
                        octets = int.MaxValue;
                    }
                    else if (k == SqlKind.NText)
                    {
                        charMax = 1073741823;
                        octets = 2147483646;
                    }
                    else if (TypeInfo.IsString(k) || TypeInfo.IsBinary(k))
                    {
                        charMax = ty.Length;
                        octets = ty.Length < 0 ? -1 : TypeInfo.IsUnicode(k) ? ty.Length * 2 : ty.Length;
                    }
                    if (TypeInfo.IsString(k))
                        charset = TypeInfo.IsUnicode(k) ? "UNICODE" : "iso_1";
                    if (TypeInfo.IsNumber(k))
                    {
                        int p, s;
                        TypeInfo.DecimalShape(ty, out p, out s);
                        precision = (byte)(k == SqlKind.Real ? 24 : k == SqlKind.Float ? 53 : p);
                        radix = (short)(TypeInfo.IsApprox(k) ? 2 : 10);
                        scale = TypeInfo.IsApprox(k) ? null : (object)s;
                    }
                    if (TypeInfo.IsDate(k))
                        datetimePrecision = (short)(k == SqlKind.DateTime ? 3 : 0);
                    yield return new object[]
                    {
                        db.Name, t.Key.Schema.Name, t.Key.Name, c.Name, c.ColumnId, c.Default == null ? null : c.Default.Definition,
                        c.Nullable ? "YES" : "NO", c.TypeName, charMax, octets, precision, radix, scale, datetimePrecision,
                        null, null, charset, null, null, c.Collation, null, null, null
                    };
                }
            }
        }

        private static IEnumerable<ConstraintObject> Constraints(Database db)
        {
            return db.Tables.SelectMany(t => t.Constraints).Where(c => c.Kind != ConstraintKind.Default);
        }

        private static IEnumerable<object[]> TableConstraints(ExecContext x, Database db)
        {
            foreach (ConstraintObject c in Constraints(db))
                yield return new object[] { db.Name, c.Schema.Name, c.Name, db.Name, c.Table.Schema.Name, c.Table.Name, c.ConstraintType, "NO", "NO" };
        }

        private static IEnumerable<object[]> ConstraintColumnUsage(ExecContext x, Database db)
        {
            foreach (ConstraintObject c in Constraints(db))
            {
                foreach (ColumnDef col in c.Columns)
                    yield return new object[] { db.Name, c.Table.Schema.Name, c.Table.Name, col.Name, db.Name, c.Schema.Name, c.Name };
            }
        }
    }
}

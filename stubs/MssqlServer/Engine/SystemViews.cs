// Stand-in for SQL Server: catalog views computed from the catalog at query time. Each view is a
// named virtual table (schema, name, the columns of SQL Server's view that the programs' queries
// read, a row producer). The INFORMATION_SCHEMA views are here, the sys views in SysViews.cs.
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
            // SQL Server's INFORMATION_SCHEMA.COLUMNS has many more columns, among them
            // TABLE_CATALOG, COLUMN_DEFAULT and NUMERIC_PRECISION. This view has only these seven.
            Register("INFORMATION_SCHEMA", "COLUMNS", InformationSchemaColumns,
                C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false), C("COLUMN_NAME", Sysname),
                C("ORDINAL_POSITION", TypeInfo.Int), C("IS_NULLABLE", TypeInfo.VarChar(3)), C("DATA_TYPE", Sysname),
                C("CHARACTER_MAXIMUM_LENGTH", TypeInfo.Int));
            // SQL Server's TABLE_CONSTRAINTS also has CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA,
            // TABLE_CATALOG, IS_DEFERRABLE and INITIALLY_DEFERRED, which this view lacks.
            Register("INFORMATION_SCHEMA", "TABLE_CONSTRAINTS", TableConstraints,
                C("CONSTRAINT_NAME", Sysname, false), C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false),
                C("CONSTRAINT_TYPE", TypeInfo.VarChar(11)));
            // SQL Server's CONSTRAINT_COLUMN_USAGE also has TABLE_CATALOG, CONSTRAINT_CATALOG and
            // CONSTRAINT_SCHEMA, which this view lacks.
            Register("INFORMATION_SCHEMA", "CONSTRAINT_COLUMN_USAGE", ConstraintColumnUsage,
                C("TABLE_SCHEMA", Sysname), C("TABLE_NAME", Sysname, false), C("COLUMN_NAME", Sysname),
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
                    SqlKind k = c.Type.Kind;
                    object charMax = null;
                    if (k == SqlKind.Text)
                        charMax = int.MaxValue;
                    else if (k == SqlKind.NText)
                        charMax = 1073741823;
                    else if (TypeInfo.IsString(k) || TypeInfo.IsBinary(k))
                        charMax = c.Type.Length;
                    yield return new object[] { t.Key.Schema.Name, t.Key.Name, c.Name, c.ColumnId, c.Nullable ? "YES" : "NO", c.TypeName, charMax };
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
                yield return new object[] { c.Name, c.Table.Schema.Name, c.Table.Name, c.ConstraintType };
        }

        private static IEnumerable<object[]> ConstraintColumnUsage(ExecContext x, Database db)
        {
            foreach (ConstraintObject c in Constraints(db))
            {
                foreach (ColumnDef col in c.Columns)
                    yield return new object[] { c.Table.Schema.Name, c.Table.Name, col.Name, c.Name };
            }
        }
    }
}

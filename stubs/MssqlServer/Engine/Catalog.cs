// Stand-in for SQL Server: the catalog held in memory. Every object (table, constraint, view,
// procedure, function, trigger, synonym) has an object_id, a schema, a parent object and a type
// code as in sys.objects; indexes and principals are kept too, so the sys catalog views can be
// computed from it.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    /// <summary>The databases of the server.</summary>
    internal sealed class Server
    {
        private readonly List<Database> databases = new List<Database>();
        private int nextDatabaseId = 5;

        public Database Master { get; }

        /// <summary>Holds the temporary tables of all sessions (object ids only).</summary>
        public Database TempDb { get; }

        public Server()
        {
            Master = new Database("master", 1);
            TempDb = new Database("tempdb", 2);
            databases.Add(Master);
        }

        public IEnumerable<Database> Databases
        {
            get { return databases; }
        }

        public Database Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return Master;
            return databases.FirstOrDefault(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public Database Create(string name)
        {
            if (Find(name) != null || name.Equals("tempdb", StringComparison.OrdinalIgnoreCase))
                throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
            Database db = new Database(name, nextDatabaseId++);
            databases.Add(db);
            return db;
        }
    }

    /// <summary>A schema (sys.schemas): dbo 1, guest 2, INFORMATION_SCHEMA 3, sys 4.</summary>
    internal sealed class SchemaInfo
    {
        public int SchemaId;
        public string Name;
    }

    /// <summary>
    /// A user or role (sys.database_principals): public 0, dbo 1, guest 2, INFORMATION_SCHEMA 3,
    /// sys 4, created ones from 5, the fixed roles from 16384.
    /// </summary>
    internal sealed class PrincipalInfo
    {
        public int PrincipalId;
        public string Name;
        /// <summary>S (SQL user), U (Windows user), G (Windows group) or R (database role).</summary>
        public string Type;
        public string DefaultSchema;
        public int? OwningPrincipalId;
        public bool IsFixedRole;

        public string TypeDesc
        {
            get
            {
                switch (Type)
                {
                    case "S": return "SQL_USER";
                    case "U": return "WINDOWS_USER";
                    case "G": return "WINDOWS_GROUP";
                    default: return "DATABASE_ROLE";
                }
            }
        }
    }

    /// <summary>One database: its schemas and objects.</summary>
    internal sealed class Database
    {
        private readonly List<CatalogObject> objects = new List<CatalogObject>();
        private readonly Dictionary<int, CatalogObject> byId = new Dictionary<int, CatalogObject>();
        private readonly Random random = new Random();
        private long nextObjectId;

        public string Name { get; }
        public int DatabaseId { get; }
        public List<SchemaInfo> Schemas { get; } = new List<SchemaInfo>();

        public Database(string name, int id)
        {
            Name = name;
            DatabaseId = id;
            nextObjectId = id == 2 ? -1000000 : 245575913 + id * 1000;
            Schemas.Add(new SchemaInfo { SchemaId = 1, Name = "dbo" });
            Schemas.Add(new SchemaInfo { SchemaId = 2, Name = "guest" });
            Schemas.Add(new SchemaInfo { SchemaId = 3, Name = "INFORMATION_SCHEMA" });
            Schemas.Add(new SchemaInfo { SchemaId = 4, Name = "sys" });
            Principals.Add(new PrincipalInfo { PrincipalId = 0, Name = "public", Type = "R", OwningPrincipalId = 1 });
            Principals.Add(new PrincipalInfo { PrincipalId = 1, Name = "dbo", Type = "S", DefaultSchema = "dbo" });
            Principals.Add(new PrincipalInfo { PrincipalId = 2, Name = "guest", Type = "S", DefaultSchema = "guest" });
            Principals.Add(new PrincipalInfo { PrincipalId = 3, Name = "INFORMATION_SCHEMA", Type = "S" });
            Principals.Add(new PrincipalInfo { PrincipalId = 4, Name = "sys", Type = "S" });
            // The fixed database roles, each with the schema of its name (as in every new database).
            string[] fixedRoles = { "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", null, "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter" };
            for (int i = 0; i < fixedRoles.Length; i++)
            {
                if (fixedRoles[i] == null)
                    continue;
                Principals.Add(new PrincipalInfo { PrincipalId = 16384 + i, Name = fixedRoles[i], Type = "R", OwningPrincipalId = 1, IsFixedRole = true });
                Schemas.Add(new SchemaInfo { SchemaId = 16384 + i, Name = fixedRoles[i] });
            }
        }

        /// <summary>Users and roles (sys.database_principals).</summary>
        public List<PrincipalInfo> Principals { get; } = new List<PrincipalInfo>();

        public PrincipalInfo FindPrincipal(string name)
        {
            return Principals.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public SchemaInfo Dbo
        {
            get { return Schemas[0]; }
        }

        /// <summary>All objects in creation order.</summary>
        public IReadOnlyList<CatalogObject> Objects
        {
            get { return objects; }
        }

        public IEnumerable<TableObject> Tables
        {
            get { return objects.OfType<TableObject>(); }
        }

        public SchemaInfo FindSchema(string name)
        {
            return Schemas.FirstOrDefault(s => s.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A new object_id, spread out as SQL Server's look.</summary>
        public int NewObjectId()
        {
            if (DatabaseId == 2)
                return (int)(nextObjectId -= 16001);
            nextObjectId += 16000057;
            if (nextObjectId > int.MaxValue)
                nextObjectId = 1000 + nextObjectId % 1000003;
            while (byId.ContainsKey((int)nextObjectId))
                nextObjectId++;
            return (int)nextObjectId;
        }

        public string RandomHex(int digits)
        {
            string s = "";
            while (s.Length < digits)
                s += random.Next().ToString("X8");
            return s.Substring(0, digits);
        }

        public CatalogObject FindObject(SchemaInfo schema, string name)
        {
            return objects.FirstOrDefault(o => o.Schema == schema && o.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public CatalogObject FindById(int id)
        {
            CatalogObject o;
            return byId.TryGetValue(id, out o) ? o : null;
        }

        public void Add(CatalogObject o)
        {
            if (FindObject(o.Schema, o.Name) != null)
                throw new SqlError(2714, "There is already an object named '" + o.Name + "' in the database.");
            o.Database = this;
            objects.Add(o);
            byId[o.ObjectId] = o;
        }

        public void Remove(CatalogObject o)
        {
            objects.Remove(o);
            byId.Remove(o.ObjectId);
        }
    }

    /// <summary>A row of sys.objects.</summary>
    internal abstract class CatalogObject
    {
        public int ObjectId;
        public string Name;
        public SchemaInfo Schema;
        public Database Database;
        /// <summary>0 for top-level objects; the table for constraints.</summary>
        public int ParentObjectId;
        /// <summary>sys.objects.type: U, PK, UQ, F, C, D, V, P, FN, IF, TF, TR, SN.</summary>
        public string TypeCode;

        /// <summary>sys.objects.type_desc for the type code.</summary>
        public string TypeDesc
        {
            get
            {
                switch (TypeCode)
                {
                    case "U": return "USER_TABLE";
                    case "V": return "VIEW";
                    case "P": return "SQL_STORED_PROCEDURE";
                    case "FN": return "SQL_SCALAR_FUNCTION";
                    case "IF": return "SQL_INLINE_TABLE_VALUED_FUNCTION";
                    case "TF": return "SQL_TABLE_VALUED_FUNCTION";
                    case "TR": return "SQL_TRIGGER";
                    case "SN": return "SYNONYM";
                    case "PK": return "PRIMARY_KEY_CONSTRAINT";
                    case "UQ": return "UNIQUE_CONSTRAINT";
                    case "F": return "FOREIGN_KEY_CONSTRAINT";
                    case "C": return "CHECK_CONSTRAINT";
                    default: return "DEFAULT_CONSTRAINT";
                }
            }
        }
    }

    /// <summary>
    /// A view, stored procedure, function or trigger: kept with its text as written (the batch
    /// that created it, as sys.sql_modules.definition shows it) and never run. A view also keeps
    /// its query and the columns found by binding it.
    /// </summary>
    internal sealed class ModuleObject : CatalogObject
    {
        public string Definition;
        public bool IsSchemaBound;
        public bool WithCheckOption;
        public bool IsInsteadOfTrigger;
        public SelectStatement Query;
        public readonly List<ColumnDef> Columns = new List<ColumnDef>();
    }

    /// <summary>A synonym (sys.synonyms) and the name it stands for, as written.</summary>
    internal sealed class SynonymObject : CatalogObject
    {
        public SchemaObjectName BaseName;

        public SynonymObject()
        {
            TypeCode = "SN";
        }

        /// <summary>base_object_name: the parts as written, each in brackets.</summary>
        public string BaseObjectName
        {
            get
            {
                Identifier[] parts = { BaseName.ServerIdentifier, BaseName.DatabaseIdentifier, BaseName.SchemaIdentifier, BaseName.BaseIdentifier };
                int first = Array.FindIndex(parts, p => p != null);
                return string.Join(".", parts.Skip(first).Select(p => p == null || p.Value.Length == 0 ? "" : "[" + p.Value.Replace("]", "]]") + "]"));
            }
        }
    }

    /// <summary>
    /// An index made by CREATE INDEX (indexes behind PRIMARY KEY and UNIQUE constraints are kept
    /// on the constraint). index_id 1 is the clustered index; the others count up from 2.
    /// </summary>
    internal sealed class IndexDef
    {
        public string Name;
        public int IndexId;
        public bool IsClustered;
        public bool IsUnique;
        public readonly List<ColumnDef> Columns = new List<ColumnDef>();
        public readonly List<bool> Descending = new List<bool>();
        /// <summary>The PRIMARY KEY or UNIQUE constraint the index belongs to, or null.</summary>
        public ConstraintObject Constraint;
    }

    /// <summary>A column of a table (sys.columns).</summary>
    internal sealed class ColumnDef
    {
        public int ColumnId;
        public string Name;
        public SqlType Type;
        /// <summary>The type name as declared and as INFORMATION_SCHEMA shows it (numeric stays numeric).</summary>
        public string TypeName;
        public bool Nullable = true;
        public bool IsIdentity;
        public long Seed = 1;
        public long Increment = 1;
        /// <summary>SQL_Latin1_General_CP1_CI_AS for the string kinds, else null.</summary>
        public string Collation;
        public ConstraintObject Default;

        public ResultColumn ToResultColumn()
        {
            return new ResultColumn { Name = Name, Type = Type, Nullable = Nullable };
        }
    }

    /// <summary>A user table, or a session's temporary table.</summary>
    internal sealed class TableObject : CatalogObject
    {
        public readonly List<ColumnDef> Columns = new List<ColumnDef>();
        public readonly List<object[]> Rows = new List<object[]>();
        public readonly List<ConstraintObject> Constraints = new List<ConstraintObject>();
        /// <summary>The indexes of CREATE INDEX.</summary>
        public readonly List<IndexDef> Indexes = new List<IndexDef>();
        public bool IsTemp;
        /// <summary>The last identity value given, or null before the first row.</summary>
        public long? IdentityLast;

        public TableObject()
        {
            TypeCode = "U";
        }

        /// <summary>schema.name as SQL Server's messages write it.</summary>
        public string QualifiedName
        {
            get { return Schema.Name + "." + Name; }
        }

        public int IndexOf(string column)
        {
            return Columns.FindIndex(c => c.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
        }

        public ConstraintObject PrimaryKey
        {
            get { return Constraints.FirstOrDefault(c => c.Kind == ConstraintKind.PrimaryKey); }
        }

        /// <summary>All indexes, those of PRIMARY KEY and UNIQUE constraints included, by index_id.</summary>
        public List<IndexDef> AllIndexes()
        {
            List<IndexDef> all = new List<IndexDef>(Indexes);
            foreach (ConstraintObject c in Constraints.Where(c => c.Kind == ConstraintKind.PrimaryKey || c.Kind == ConstraintKind.Unique))
            {
                IndexDef i = new IndexDef { Name = c.Name, IndexId = c.IndexId, IsClustered = c.IsClustered, IsUnique = true, Constraint = c };
                i.Columns.AddRange(c.Columns);
                i.Descending.AddRange(c.Descending);
                all.Add(i);
            }
            return all.OrderBy(i => i.IndexId).ToList();
        }
    }

    internal enum ConstraintKind
    {
        PrimaryKey,
        Unique,
        ForeignKey,
        Check,
        Default
    }

    /// <summary>
    /// A constraint (sys.key_constraints, sys.foreign_keys, sys.check_constraints,
    /// sys.default_constraints). Definition keeps the CHECK or DEFAULT text as written.
    /// </summary>
    internal sealed class ConstraintObject : CatalogObject
    {
        public ConstraintKind Kind;
        public TableObject Table;
        /// <summary>Key columns; FK referencing columns; CHECK columns used; DEFAULT's column.</summary>
        public readonly List<ColumnDef> Columns = new List<ColumnDef>();
        public readonly List<bool> Descending = new List<bool>();
        public TableObject RefTable;
        public readonly List<ColumnDef> RefColumns = new List<ColumnDef>();
        public string DeleteAction = "NO_ACTION";
        public string UpdateAction = "NO_ACTION";
        public bool IsClustered;
        /// <summary>index_id of the index a PRIMARY KEY or UNIQUE constraint makes.</summary>
        public int IndexId;
        /// <summary>CHECK or DEFAULT defined on a column (its parent_column_id).</summary>
        public ColumnDef ParentColumn;
        public string Definition;
        /// <summary>A FOREIGN KEY or CHECK added WITH NOCHECK (sys.*.is_not_trusted).</summary>
        public bool IsNotTrusted;
        public ScalarExpression DefaultExpression;
        public BooleanExpression CheckExpression;

        public static string TypeCodeOf(ConstraintKind kind)
        {
            switch (kind)
            {
                case ConstraintKind.PrimaryKey: return "PK";
                case ConstraintKind.Unique: return "UQ";
                case ConstraintKind.ForeignKey: return "F";
                case ConstraintKind.Check: return "C";
                default: return "D";
            }
        }

        /// <summary>INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_TYPE (null for DEFAULT).</summary>
        public string ConstraintType
        {
            get
            {
                switch (Kind)
                {
                    case ConstraintKind.PrimaryKey: return "PRIMARY KEY";
                    case ConstraintKind.Unique: return "UNIQUE";
                    case ConstraintKind.ForeignKey: return "FOREIGN KEY";
                    case ConstraintKind.Check: return "CHECK";
                    default: return null;
                }
            }
        }
    }
}

// Stand-in for SQL Server: CREATE VIEW, PROCEDURE, FUNCTION, TRIGGER and SYNONYM. Modules are
// kept with the text of the batch that created them (sys.sql_modules.definition) and never run;
// a view's query is bound once so that its columns are known (sys.columns,
// INFORMATION_SCHEMA.COLUMNS) and so that it can be read like a table.
using System;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    internal static partial class Statements
    {
        /// <summary>
        /// The schema a new view, procedure, function, trigger or synonym goes to: no database
        /// prefix (166), an existing schema (2760), a name not taken in it (2714).
        /// </summary>
        private static SchemaInfo NewObjectSchema(ExecContext x, SchemaObjectName name, string kind, string defaultSchema = "dbo")
        {
            if (name.DatabaseIdentifier != null && name.DatabaseIdentifier.Value.Length > 0)
                throw new SqlError(166, "'CREATE " + kind + "' does not allow specifying the database name as a prefix to the object name.", 15);
            // A name starting with # is refused for every kind of object here, unlike SQL Server,
            // which creates temporary procedures with such names in tempdb.
            if (name.BaseIdentifier.Value.StartsWith("#", StringComparison.Ordinal))
                throw Binder.Unsupported(x.Statement);
            // A name without a schema goes to dbo, or to the table's schema for a trigger,
            // whatever the caller's default schema is. SQL Server uses the user's default schema.
            string schemaName = name.SchemaIdentifier == null || name.SchemaIdentifier.Value.Length == 0 ? defaultSchema : name.SchemaIdentifier.Value;
            SchemaInfo schema = x.Db.FindSchema(schemaName);
            if (schema == null)
                throw new SqlError(2760, "The specified schema name \"" + schemaName + "\" either does not exist or you do not have permission to use it.");
            if (x.Db.FindObject(schema, name.BaseIdentifier.Value) != null)
                throw new SqlError(2714, "There is already an object named '" + name.BaseIdentifier.Value + "' in the database.");
            return schema;
        }

        private static ModuleObject NewModule(ExecContext x, SchemaInfo schema, string name, string type)
        {
            return new ModuleObject { ObjectId = x.Db.NewObjectId(), Name = name, Schema = schema, TypeCode = type, Definition = x.BatchText };
        }

        private static void CreateView(ExecContext x, CreateViewStatement c)
        {
            SchemaInfo schema = NewObjectSchema(x, c.SchemaObjectName, "VIEW");
            if (c.IsMaterialized || c.SelectStatement.Into != null || c.SelectStatement.ComputeClauses.Count > 0)
                throw Binder.Unsupported(c);
            string name = c.SchemaObjectName.BaseIdentifier.Value;
            ModuleObject view = NewModule(x, schema, name, "V");
            view.Query = c.SelectStatement;
            view.WithCheckOption = c.WithCheckOption;
            view.IsSchemaBound = c.ViewOptions.Any(o => o.OptionKind == ViewOptionKind.SchemaBinding);
            SelectPlan plan = SelectPlan.Bind(x, c.SelectStatement.QueryExpression, c.SelectStatement.WithCtesAndXmlNamespaces);
            if (c.Columns.Count > 0 && c.Columns.Count != plan.Outputs.Count)
            {
                throw c.Columns.Count < plan.Outputs.Count
                    ? new SqlError(8158, "'" + name + "' has more columns than were specified in the column list.")
                    : new SqlError(8159, "'" + name + "' has fewer columns than were specified in the column list.");
            }
            for (int i = 0; i < plan.Outputs.Count; i++)
            {
                OutputColumn o = plan.Outputs[i];
                string columnName = c.Columns.Count > 0 ? c.Columns[i].Value : o.Name;
                if (string.IsNullOrEmpty(columnName))
                    throw new SqlError(4511, "Create View or Function failed because no column name was specified for column " + (i + 1) + ".");
                if (view.Columns.Any(v => v.Name.Equals(columnName, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(4506, "Column names in each view or function must be unique. Column name '" + columnName + "' in view or function '" + name + "' is specified more than once.");
                // A plain copy of a table's column keeps its declared type name and identity.
                ColumnDef source = o.BaseSlot >= 0 && o.BaseColumn >= 0 ? plan.Scope.BaseTables[o.BaseSlot].Columns[o.BaseColumn] : null;
                SqlType type = o.Expr.Type;
                view.Columns.Add(new ColumnDef
                {
                    ColumnId = i + 1,
                    Name = columnName,
                    Type = type,
                    TypeName = source != null ? source.TypeName : TypeInfo.Name(type.Kind),
                    Nullable = o.Expr.Nullable,
                    IsIdentity = source != null && source.IsIdentity,
                    Collation = TypeInfo.IsString(type.Kind) ? TypeInfo.DefaultCollation : null
                });
            }
            x.Db.Add(view);
            x.Done(null);
        }

        /// <summary>CREATE PROCEDURE (and the functions once their kind is known).</summary>
        private static void CreateModule(ExecContext x, SchemaObjectName name, string type, string kind, bool schemaBound = false)
        {
            // Only the name and schema are checked and the batch text is stored. The body is not
            // checked for meaning and is never run, unlike SQL Server, which checks its statements
            // at creation and can execute the module.
            SchemaInfo schema = NewObjectSchema(x, name, kind);
            ModuleObject module = NewModule(x, schema, name.BaseIdentifier.Value, type);
            module.IsSchemaBound = schemaBound;
            x.Db.Add(module);
            x.Done(null);
        }

        private static void CreateFunction(ExecContext x, CreateFunctionStatement c)
        {
            string type;
            switch (c.ReturnType)
            {
                case ScalarFunctionReturnType _:
                    type = "FN";
                    break;
                case SelectFunctionReturnType _:
                    type = "IF";
                    break;
                case TableValuedFunctionReturnType _:
                    type = "TF";
                    break;
                default:
                    throw Binder.Unsupported(c);
            }
            bool schemaBound = c.Options.Any(o => o.OptionKind == FunctionOptionKind.SchemaBinding);
            CreateModule(x, c.Name, type, "FUNCTION", schemaBound);
        }

        /// <summary>
        /// CREATE TRIGGER ... ON table (or ON view for INSTEAD OF): the trigger lives in the
        /// schema of its table.
        /// </summary>
        private static void CreateTrigger(ExecContext x, CreateTriggerStatement c)
        {
            // Triggers ON DATABASE or ON ALL SERVER, which SQL Server accepts for DDL events, are
            // refused here.
            if (c.TriggerObject.TriggerScope != TriggerScope.Normal)
                throw Binder.Unsupported(c);
            SchemaObjectName target = c.TriggerObject.Name;
            string targetSchema = target.SchemaIdentifier == null || target.SchemaIdentifier.Value.Length == 0 ? "dbo" : target.SchemaIdentifier.Value;
            SchemaInfo si = x.Db.FindSchema(targetSchema);
            CatalogObject parent = si == null ? null : x.Db.FindObject(si, target.BaseIdentifier.Value);
            bool insteadOf = c.TriggerType == TriggerType.InsteadOf;
            bool valid = parent is TableObject || (parent is ModuleObject m && m.TypeCode == "V" && insteadOf);
            if (!valid || (target.DatabaseIdentifier != null && !target.DatabaseIdentifier.Value.Equals(x.Db.Name, StringComparison.OrdinalIgnoreCase)))
                throw new SqlError(8197, "The object '" + Written(target) + "' does not exist or is invalid for this operation.");
            string name = c.Name.BaseIdentifier.Value;
            if (c.Name.SchemaIdentifier != null && c.Name.SchemaIdentifier.Value.Length > 0
                && !c.Name.SchemaIdentifier.Value.Equals(parent.Schema.Name, StringComparison.OrdinalIgnoreCase))
            {
                throw new SqlError(2103, "Cannot create trigger '" + Written(c.Name) + "' because its schema is different from the schema of the target table or view.", 15);
            }
            SchemaInfo schema = NewObjectSchema(x, c.Name, "TRIGGER", parent.Schema.Name);
            ModuleObject trigger = NewModule(x, schema, name, "TR");
            trigger.ParentObjectId = parent.ObjectId;
            trigger.IsInsteadOfTrigger = insteadOf;
            x.Db.Add(trigger);
            x.Done(null);
        }

        /// <summary>CREATE SYNONYM name FOR base: the base need not exist (it is resolved when used).</summary>
        private static void CreateSynonym(ExecContext x, CreateSynonymStatement c)
        {
            SchemaInfo schema = NewObjectSchema(x, c.Name, "SYNONYM");
            x.Db.Add(new SynonymObject { ObjectId = x.Db.NewObjectId(), Name = c.Name.BaseIdentifier.Value, Schema = schema, BaseName = c.ForName });
            x.Done(null);
        }
    }
}

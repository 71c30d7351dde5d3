// Stand-in for SQL Server: CREATE USER ... WITHOUT LOGIN and CREATE ROLE, kept as database
// principals (sys.database_principals) beside the built-in ones every database has.
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace MssqlServer.Engine
{
    internal static partial class Statements
    {
        /// <summary>The next principal_id for a user or role: 5 and up, below the fixed roles.</summary>
        private static int NextPrincipalId(Database db)
        {
            return db.Principals.Where(p => p.PrincipalId < 16384).Max(p => p.PrincipalId) + 1;
        }

        private static void CheckNewPrincipal(Database db, string name)
        {
            if (db.FindPrincipal(name) != null)
                throw new SqlError(15023, "User, group, or role '" + name + "' already exists in the current database.");
        }

        /// <summary>
        /// CREATE USER name WITHOUT LOGIN [WITH DEFAULT_SCHEMA = s]: a SQL user whose default
        /// schema is dbo unless given (the schema need not exist yet). The stand-in has no other
        /// logins, so a user for a login cannot be made.
        /// </summary>
        private static void CreateUser(ExecContext x, CreateUserStatement c)
        {
            string name = c.Name.Value;
            if (c.UserLoginOption == null || c.UserLoginOption.UserLoginOptionType != UserLoginOptionType.WithoutLogin)
            {
                string login = c.UserLoginOption != null && c.UserLoginOption.Identifier != null ? c.UserLoginOption.Identifier.Value : name;
                throw new SqlError(15007, "'" + login + "' is not a valid login or you do not have permission.");
            }
            CheckNewPrincipal(x.Db, name);
            string schema = "dbo";
            foreach (PrincipalOption option in c.UserOptions)
            {
                if (option is IdentifierPrincipalOption ip && ip.OptionKind == PrincipalOptionKind.DefaultSchema)
                    schema = ip.Identifier.Value;
                else
                    throw Binder.Unsupported(option);
            }
            x.Db.Principals.Add(new PrincipalInfo { PrincipalId = NextPrincipalId(x.Db), Name = name, Type = "S", DefaultSchema = schema });
            x.Done(null);
        }

        /// <summary>CREATE ROLE name [AUTHORIZATION owner]: owned by dbo unless another principal is named.</summary>
        private static void CreateRole(ExecContext x, CreateRoleStatement c)
        {
            string name = c.Name.Value;
            CheckNewPrincipal(x.Db, name);
            int owner = 1;
            if (c.Owner != null)
            {
                PrincipalInfo p = x.Db.FindPrincipal(c.Owner.Value);
                if (p == null)
                    throw new SqlError(15151, "Cannot find the user '" + c.Owner.Value + "', because it does not exist or you do not have permission.");
                owner = p.PrincipalId;
            }
            x.Db.Principals.Add(new PrincipalInfo { PrincipalId = NextPrincipalId(x.Db), Name = name, Type = "R", OwningPrincipalId = owner });
            x.Done(null);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Odbc;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    // MariaDB through ODBC, with the connection string "PMS" of Web.config; "?" placeholders take args in order.
    public static class Db
    {
        /// <summary>
        /// Each call opens its own connection and disposes it once run returns, so run must finish
        /// all reading before it returns.
        /// </summary>
        private static T Run<T>(string sql, object[] args, Func<OdbcCommand, T> run)
        {
            using (var con = new OdbcConnection(ConfigurationManager.ConnectionStrings["PMS"].ConnectionString))
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object arg in args)
                {
                    // ODBC binds parameters by position, not by name. A null argument is sent as
                    // DBNull.Value so that it arrives as SQL NULL.
                    cmd.Parameters.AddWithValue("?", arg ?? DBNull.Value);
                }
                con.Open();
                return run(cmd);
            }
        }

        public static int Exec(string sql, params object[] args)
        {
            return Run(sql, args, cmd => cmd.ExecuteNonQuery());
        }

        // Runs an INSERT and returns the id of the new row.
        public static int Insert(string sql, params object[] args)
        {
            return Run(sql, args, cmd =>
            {
                cmd.ExecuteNonQuery();
                // LAST_INSERT_ID is per connection, so it must run on this same open connection.
                // Parameters are cleared because the SELECT has no placeholders.
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT LAST_INSERT_ID()";
                return Convert.ToInt32(cmd.ExecuteScalar());
            });
        }

        public static List<T> Query<T>(string sql, Func<IDataRecord, T> map, params object[] args)
        {
            return Run(sql, args, cmd =>
            {
                var list = new List<T>();
                // The list is filled and the reader closed before Run disposes the connection.
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(map(reader));
                    }
                }
                return list;
            });
        }

        // Each row into a new T, each column into the property of its name.
        public static List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return Query(sql, r =>
            {
                var item = new T();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    // Every selected column needs a property with exactly its name; otherwise
                    // property is null and the next line throws.
                    var property = typeof(T).GetProperty(r.GetName(i));
                    // Convert.ChangeType cannot target Nullable<T>, so an int? property such as
                    // ParentGID is converted to int.
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, r.IsDBNull(i) ? null : Convert.ChangeType(r[i], type));
                }
                return item;
            }, args);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;

namespace EvreTix.Common
{
    /// <summary>
    /// 数据库操作: runs parameterised SQL on the site's SQLite database, which is created from
    /// App_Data/Schema.sql the first time it is opened. Values bind in order to the ? marks.
    /// </summary>
    public static class SqlHelper
    {
        private static readonly object createLock = new object();

        private static SqliteConnection Open()
        {
            string dir = HttpRuntime.AppDomainAppPath + "App_Data/";
            string cs = ConfigurationManager.ConnectionStrings["Connection"].ConnectionString.Replace("|DataDirectory|", dir);
            lock (createLock)
            {
                bool isNew = !File.Exists(new SqliteConnectionStringBuilder(cs).DataSource);
                SqliteConnection conn = new SqliteConnection(cs);
                conn.Open();
                if (isNew)
                {
                    Command(conn, File.ReadAllText(dir + "Schema.sql"), new object[0]).ExecuteNonQuery();
                }
                return conn;
            }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            foreach (object value in values)
            {
                cmd.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
            }
            return cmd;
        }

        public static DataTable ExecuteTable(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
            {
                DataTable dt = new DataTable();
                dt.Load(Command(conn, sql, values).ExecuteReader());
                return dt;
            }
        }

        /// <summary>
        /// The first column of the first row as an int, 0 when there is none: ends an INSERT with
        /// "SELECT last_insert_rowid()" and an UPDATE or DELETE with "SELECT changes()".
        /// </summary>
        public static int ExecuteInt(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
            {
                object o = Command(conn, sql, values).ExecuteScalar();
                return o == null || o is DBNull ? 0 : Convert.ToInt32(o);
            }
        }

        /// <summary>
        /// Rows as models: each column fills the property of the same name.
        /// </summary>
        public static List<T> Select<T>(string sql, params object[] values) where T : new()
        {
            List<T> list = new List<T>();
            DataTable dt = ExecuteTable(sql, values);
            foreach (DataRow dr in dt.Rows)
            {
                T m = new T();
                foreach (DataColumn dc in dt.Columns)
                {
                    var p = typeof(T).GetProperty(dc.ColumnName);
                    if (p != null && !(dr[dc] is DBNull))
                    {
                        p.SetValue(m, Convert.ChangeType(dr[dc], p.PropertyType), null);
                    }
                }
                list.Add(m);
            }
            return list;
        }

        /// <summary>
        /// The first row as a model, or an empty model (id 0) when there is none.
        /// </summary>
        public static T SelectOne<T>(string sql, params object[] values) where T : new()
        {
            List<T> list = Select<T>(sql, values);
            return list.Count > 0 ? list[0] : new T();
        }
    }
}

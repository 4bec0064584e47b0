using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dapper;
using System.Diagnostics;
using System.Data.SQLite;

namespace ZALNETRO.RecoveryLib
{
    internal static class SqliteHelper
    {
        public static SQLiteConnection GetConnection(FileInfo file)
        {
            return new SQLiteConnection($"Data Source={file.FullName}");
        }
        
        public static IList<T> GetData<T>(string tableName, FileInfo file, IList<long> ids = null, IList<JoinTable> additionalTables = null, string whereClause = null)
        {
            if (ids?.Count == 0)
            {
                return new List<T>();
            }
            using (var conn = GetConnection(file))
            {
                try
                {
                    var select = PrepareSelect(conn, tableName, additionalTables, ids, whereClause, out _);
                    return conn.Query<T>(select).ToList();
                }
                catch (SQLiteException e)
                {                    
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    return new List<T>();
                }
            }
        }

        public static IList<T> GetData<T>(string tableName, FileInfo file, List<KeyValuePair<string, IList<long>>> idsAdv = null, IList<JoinTable> additionalTables = null, string whereClause = null)
        {
            if (idsAdv?.Count == 0)
            {
                return new List<T>();
            }
            using (var conn = GetConnection(file))
            {
                try
                {
                    var select = PrepareSelect(conn, tableName, additionalTables, idsAdv, whereClause, out _);
                    return conn.Query<T>(select).ToList();
                }
                catch (SQLiteException e)
                {
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    return new List<T>();
                }
            }
        }

        public static IList<T> GetData<T, T1>(string tableName, IList<JoinTable> additionalTables, Func<T, T1, Dictionary<long, T>, T> map, FileInfo file, IList<long> ids, string whereClause = null)
        {
            if (ids?.Count == 0)
            {
                return new List<T>();
            }
            using (var conn = GetConnection(file))
            {
                try
                {
                    var select = PrepareSelect(conn, tableName, additionalTables, ids, whereClause, out var splitOn);
                    var lookup = new Dictionary<long, T>();
                    return conn.Query<T, T1, T>(select, (t, t1) => map(t, t1, lookup), splitOn: splitOn).Distinct().ToList();
                }
                catch (SQLiteException e)
                {
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    return new List<T>();
                }
            }
        }

        public static IList<T> GetData<T, T1>(string tableName, IList<JoinTable> additionalTables, Func<T, T1, Dictionary<long, T>, T> map, FileInfo file, List<KeyValuePair<string, IList<long>>> ids, string whereClause = null)
        {
            if (ids?.Count == 0)
            {
                return new List<T>();
            }
            using (var conn = GetConnection(file))
            {
                try
                {
                    var select = PrepareSelect(conn, tableName, additionalTables, ids, whereClause, out var splitOn);
                    var lookup = new Dictionary<long, T>();
                    return conn.Query<T, T1, T>(select, (t, t1) => map(t, t1, lookup), splitOn: splitOn).Distinct().ToList();
                }
                catch (SQLiteException e)
                {
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    return new List<T>();
                }
            }
        }

        public static int GetRowsCount(string tableName, FileInfo file, string whereClause = null)
        {
            using (var conn = GetConnection(file))
            {
                try
                {
                    conn.Open();
                    var sb = new StringBuilder($"SELECT COUNT({JoinTable.DefaultKey}) FROM {tableName}");
                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        sb.Append($" WHERE {whereClause}");
                    }
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = sb.ToString();
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                catch (SQLiteException e)
                {
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    return 0;
                }
                catch (Exception e)
                {
#if DEBUG
                    Debug.WriteLine(e);
#endif
                    throw;
                }
            }
        }

        private static string PrepareSelect(SQLiteConnection conn, string tableName, IList<JoinTable> additionalTables, IList<long> ids, string whereClause, out string splitOn)
        {
            conn.Open();
            var join = FillTempTable(conn, ids, "i.ROWID");
            var select = $"SELECT i.ROWID, i.*";
            select = MakeJoins(select, additionalTables, out splitOn, out var joins);
            return $"{select} " +
                   $"FROM {tableName} AS i {joins} {join}" +
                   $"{(string.IsNullOrEmpty(whereClause) ? "" : $" WHERE {whereClause}")}";
        }

        private static string PrepareSelect(SQLiteConnection conn, string tableName, IList<JoinTable> additionalTables, List<KeyValuePair<string, IList<long>>> ids, string whereClause, out string splitOn)
        {
            conn.Open();
            splitOn = string.Empty;
            var join = new List<string>();
            foreach (var keyValuePair in ids)
            {
                if (keyValuePair.Value != null && keyValuePair.Value.Count > 0)
                {
                    var columnName = string.IsNullOrEmpty(keyValuePair.Key) ? "ROWID" : keyValuePair.Key;
                    var j = FillTempTable(conn, keyValuePair.Value, $"i.{columnName}");
                    join.Add(j);
                }
            }

            string joinStr = null;
            foreach (var j in join)
            {
                if (joinStr == null)
                {
                    joinStr = j;
                }
                else
                {
                    joinStr = joinStr + " " + j;
                }
            }
            var select = $"SELECT i.ROWID, i.*";
            var joins = string.Empty;
            if (additionalTables != null)
            {
                select = MakeJoins(select, additionalTables, out splitOn, out joins);
            }
            return $"{select} " +
                   $"FROM {tableName} AS i {joins} " +
                   $"{joinStr}" +
                   $"{(string.IsNullOrEmpty(whereClause) ? "" : $" WHERE {whereClause}")}";
        }

        private static string FillTempTable(SQLiteConnection conn, IList<long> ids, string keyForJoin)
        {
            if (ids == null || !ids.Any())
            {
                return string.Empty;
            }
            var tmpTableName = $"t{Guid.NewGuid():N}";

            conn.Execute($"CREATE TEMP TABLE {tmpTableName}(Id INTEGER)");

            using (var tran = conn.BeginTransaction())
            {
                using (var cmd = new SQLiteCommand(conn))
                {
                    var p = new SQLiteParameter();
                    cmd.CommandText = $"INSERT INTO {tmpTableName} VALUES(?)";
                    cmd.Parameters.Add(p);
                    foreach (var id in ids)
                    {
                        p.Value = id;
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
            }
            return $" INNER JOIN {tmpTableName} ON {tmpTableName}.Id = {keyForJoin} ";
        }

        private static string MakeJoins(string select, IList<JoinTable> additionalTables, out string splitOn, out string joins)
        {
            splitOn = "";
            joins = "";
            if (additionalTables == null) return select;

            for (var i = 0; i < additionalTables.Count; i++)
            {
                var join = additionalTables[i];
                if (join.SplitOn)
                {
                    select += $", i{i}.ROWID AS {join.TableName}_pk";
                }
                if (join.Fields == null)
                {
                    select += $", i{i}.*";
                }
                else
                {
                    foreach (var field in join.Fields)
                    {
                        select += $", i{i}.{field}";
                    }
                }
                
                joins +=
                    $" {(join.IsLeft ? "LEFT OUTER" : "INNER")} JOIN {join.TableName} AS i{i} ON i{i}.{join.ForeignKey} = i.{join.ParentKey}";

                if (join.SplitOn)
                {
                    splitOn += (string.IsNullOrEmpty(splitOn) ? "" : ",") + $"{join.TableName}_pk";
                }
            }
            return select;
        }

        public class JoinTable
        {
            public const string DefaultKey = "ROWID";

            public JoinTable(string tableName, string foreignKey, string parentKey, bool isLeft, bool splitOn, IList<string> fields = null)
            {
                TableName = tableName;
                ForeignKey = foreignKey ?? DefaultKey;
                ParentKey = parentKey ?? DefaultKey;
                IsLeft = isLeft;
                SplitOn = splitOn;
                Fields = fields;
            }

            public string TableName { get; }

            public string ForeignKey { get; }

            public string ParentKey { get; }

            public bool IsLeft { get; }

            public bool SplitOn { get; }

            public IList<string> Fields { get; }
        }
    }
}

/*
 * Builds SQL from the Dapper.FluentMap entity map registered for T and runs it through Dapper,
 * each call on a new connection from IDatabaseConnection. Table, Columns and Key read the map: the
 * quoted table name, the non-ignored property maps and the first key column. Parameters are named
 * after the entity's property names, so Dapper binds them straight from the entity object. Select,
 * First and Delete read the whole table and filter it in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dapper;
using Dapper.FluentMap;
using Dapper.FluentMap.Dommel.Mapping;
using SqlTableAssistant.Interface;

namespace SqlTableAssistant.Dommel
{
    /// <summary>
    /// CRUD on the tables and columns the Dommel maps give (FluentMapper.Initialize with ForDommel); rows are read through Dapper
    /// </summary>
    public static class DommelExtensions
    {
        private static string Table<T>()
        {
            // Indexing EntityMaps throws when T has no map, and the cast fails when the map is not
            // a Dommel map.
            return "\"" + ((IDommelEntityMap)FluentMapper.EntityMaps[typeof(T)]).TableName + "\"";
        }

        private static IEnumerable<DommelPropertyMap> Columns<T>()
        {
            return FluentMapper.EntityMaps[typeof(T)].PropertyMaps.Cast<DommelPropertyMap>().Where(o => !o.Ignored);
        }

        private static DommelPropertyMap Key<T>()
        {
            // First throws when no mapped column is a key, so Get, Update and Delete each need
            // one.
            return Columns<T>().First(o => o.Key);
        }

        private static string Assign(DommelPropertyMap column)
        {
            // Pairs a column name with a property name: column user_name on property Name gives
            // "user_name" = @Name.
            return "\"" + column.ColumnName + "\" = @" + column.PropertyInfo.Name;
        }

        public static IEnumerable<T> GetAll<T>(this IDatabaseConnection database)
        {
            // ToList materialises the rows before the using disposes the connection.
            using (var connection = database.GetConnection())
                return connection.Query<T>("SELECT * FROM " + Table<T>()).ToList();
        }

        public static T Get<T>(this IDatabaseConnection database, object id)
        {
            using (var connection = database.GetConnection())
                return connection.QueryFirstOrDefault<T>("SELECT * FROM " + Table<T>() + " WHERE \"" + Key<T>().ColumnName + "\" = @id", new { id });
        }

        public static IEnumerable<T> Select<T>(this IDatabaseConnection database, Expression<Func<T, bool>> predicate)
        {
            // The expression is compiled and run on every loaded row, not translated into SQL.
            return database.GetAll<T>().Where(predicate.Compile()).ToList();
        }

        public static T First<T>(this IDatabaseConnection database, Expression<Func<T, bool>> predicate)
        {
            return database.Select(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Inserts the row (identity column left to the database), gives its id
        /// </summary>
        public static long InsertAsIndex<T>(this IDatabaseConnection database, T entity)
        {
            // Identity columns are left out so the database assigns them; last_insert_rowid() then
            // returns the new id on the same connection, which ties this method to SQLite.
            var columns = Columns<T>().Where(o => !o.Identity).ToList();
            string sql = "INSERT INTO " + Table<T>() + " (" + string.Join(", ", columns.Select(o => "\"" + o.ColumnName + "\"")) +
                         ") VALUES (" + string.Join(", ", columns.Select(o => "@" + o.PropertyInfo.Name)) + "); SELECT last_insert_rowid()";
            using (var connection = database.GetConnection())
                return connection.ExecuteScalar<long>(sql, entity);
        }

        public static bool Update<T>(this IDatabaseConnection database, T entity)
        {
            // Every non-key column is written. With key Id and columns Name and Age it gives
            // UPDATE "T" SET "Name" = @Name, "Age" = @Age WHERE "Id" = @Id, and returns true when
            // at least one row changed.
            string sql = "UPDATE " + Table<T>() + " SET " + string.Join(", ", Columns<T>().Where(o => !o.Key).Select(Assign)) +
                         " WHERE " + Assign(Key<T>());
            using (var connection = database.GetConnection())
                return connection.Execute(sql, entity) > 0;
        }

        public static bool Delete<T>(this IDatabaseConnection database, Expression<Func<T, bool>> predicate)
        {
            var key = Key<T>();
            // Each matching row's key value becomes one parameter object. Dapper runs the DELETE
            // once per object and sums the counts, so no match gives 0 and false.
            var rows = database.Select(predicate).Select(o => new { id = key.PropertyInfo.GetValue(o) }).ToList();
            using (var connection = database.GetConnection())
                return connection.Execute("DELETE FROM " + Table<T>() + " WHERE \"" + key.ColumnName + "\" = @id", rows) > 0;
        }
    }
}

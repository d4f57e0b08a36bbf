/*
 * Describes a table as a name and an ordered list of columns. Each column is built with chained
 * setters and rendered by ToString into one column definition. AddColumn appends and returns the
 * new column, so the column can be configured right after it is added. Columns keep their
 * insertion order, and names are not checked for duplicates.
 */
using System.Collections.Generic;

namespace SqlTableAssistant
{
    /// <summary>
    /// Schema of one table, from which DatabaseSqlite.InitTables creates it
    /// </summary>
    public class SchemasTable
    {
        public string TableName { get; private set; }
        public List<SchemasColumn> Columns { get; } = new List<SchemasColumn>();

        /// <summary>
        /// Unlike the column setters, this returns nothing and so cannot be chained.
        /// </summary>
        public void SetTableName(string name)
        {
            TableName = name;
        }

        public SchemasColumn AddColumn(string name)
        {
            var column = new SchemasColumn(name);
            Columns.Add(column);
            return column;
        }
    }

    public class SchemasColumn
    {
        public string Name { get; private set; }
        /// <summary>
        /// A column whose type is never set is created as text.
        /// </summary>
        public string Type { get; private set; } = Types.Text;
        public string Default { get; private set; }
        public bool Key { get; private set; }

        public SchemasColumn(string name)
        {
            Name = name;
        }

        public SchemasColumn SetType(string type)
        {
            Type = type;
            return this;
        }

        public SchemasColumn SetDefault(string value)
        {
            Default = value;
            return this;
        }

        public SchemasColumn IsKey()
        {
            Key = true;
            return this;
        }

        /// <summary>
        /// Column definition for CREATE TABLE
        /// </summary>
        public override string ToString()
        {
            // AddColumn("id").SetType(Types.Integer).IsKey() gives "id" integer PRIMARY KEY.
            // SetDefault("it's") adds DEFAULT 'it''s', with the quote doubled for SQL.
            return "\"" + Name + "\" " + Type + (Key ? " PRIMARY KEY" : "") +
                   (Default != null ? " DEFAULT '" + Default.Replace("'", "''") + "'" : "");
        }
    }

    /// <summary>
    /// SQLite column types
    /// </summary>
    public static class Types
    {
        public const string Text = "text";
        public const string Integer = "integer";
        public const string DateTime = "datetime";
    }
}

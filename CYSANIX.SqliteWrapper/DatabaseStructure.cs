namespace CYSANIX.SqliteWrapper
{
    /// <summary>
    /// A table: its name, and its columns as public static DatabaseColumn properties of the derived class
    /// </summary>
    public class DatabaseStructure
    {
        public string TableName { get; set; }
    }

    public class DatabaseColumn
    {
        public string ColumnName { get; private set; }
        public ColumnType Type { get; private set; }
        public bool IsPrimaryKey { get; private set; }
        public string DefaultValue { get; private set; }

        public DatabaseColumn(string name, ColumnType type, bool isPrimaryKey = false, string defaultVal = null)
        {
            ColumnName = name;
            Type = type;
            IsPrimaryKey = isPrimaryKey;
            DefaultValue = defaultVal;
        }
    }
}

// Stands in for Dapper.FluentMap.Dommel (third-party, not served): DommelEntityMap and DommelPropertyMap,
// the table name, column names, key and identity that the table helper SqlTableAssistant reads.
using System.Reflection;
using Dapper.FluentMap.Mapping;

namespace Dapper.FluentMap.Dommel.Mapping
{
    /// <summary>
    /// Keeps a table name set through ToTable and key and identity flags set through IsKey and
    /// IsIdentity. The two flag methods return the map for chaining.
    /// </summary>
    public interface IDommelEntityMap : IEntityMap
    {
        string TableName { get; }
    }

    public abstract class DommelEntityMap<TEntity> : EntityMapBase<TEntity, DommelPropertyMap>, IDommelEntityMap
        where TEntity : class
    {
        public string TableName { get; private set; }

        public void ToTable(string tableName)
        {
            TableName = tableName;
        }

        protected override DommelPropertyMap GetPropertyMap(PropertyInfo info)
        {
            return new DommelPropertyMap(info);
        }
    }

    public class DommelPropertyMap : PropertyMapBase<DommelPropertyMap>, IPropertyMap
    {
        public bool Key { get; private set; }
        public bool Identity { get; private set; }

        public DommelPropertyMap(PropertyInfo info) : base(info)
        {
        }

        public DommelPropertyMap IsKey()
        {
            Key = true;
            return this;
        }

        public DommelPropertyMap IsIdentity()
        {
            Identity = true;
            return this;
        }
    }
}

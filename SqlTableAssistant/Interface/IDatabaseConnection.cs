using System.Data;

namespace SqlTableAssistant.Interface
{
    /// <summary>
    /// A database the CRUD extensions of SqlTableAssistant.Dommel work on
    /// </summary>
    public interface IDatabaseConnection
    {
        IDbConnection GetConnection();
    }
}

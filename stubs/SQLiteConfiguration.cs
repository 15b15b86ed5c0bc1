// Stand-in for SQL Server and its EF provider, which can't be had here: SQLite through
// System.Data.SQLite.EF6, bridged to System.Data.SQLite 2.0.4.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace Stubs
{
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            // Registers SQLite under the invariant name System.Data.SQLite, where SQL Server's EF
            // provider uses System.Data.SqlClient, so EF's commands here are SQLite SQL.
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", new SQLiteServices());
        }
    }

    class SQLiteServices : DbProviderServices
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        static readonly DbProviderServices provider = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return provider.GetProviderManifestToken(connection);
        }

        // The provider's manifest, built without the ParseConnectionString that 2.0.4 lacks.
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            var type = provider.GetType().Assembly.GetType("System.Data.SQLite.EF6.SQLiteProviderManifest");
            var manifest = FormatterServices.GetUninitializedObject(type);
            var xml = type.GetMethod("GetProviderManifest", Hidden).Invoke(null, null);
            typeof(DbXmlEnabledProviderManifest).GetConstructor(Hidden, null, new[] { typeof(XmlReader) }, null).Invoke(manifest, new[] { xml });
            type.GetMethod("SetFromOptions", Hidden).Invoke(manifest, new object[] { null });
            return (DbProviderManifest)manifest;
        }

        // Plain SQLite lacks the provider's last_rows_affected(); changes() gives the same.
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = provider.CreateCommandDefinition(providerManifest, commandTree).CreateCommand();
            command.CommandText = command.CommandText.Replace("last_rows_affected()", "changes()");
            return CreateCommandDefinition(command);
        }
    }
}

// Stands in for SQL Server, which these machines lack: keeps the real SMO in design mode,
// where databases and tables live in memory in place of the server's catalog.
using System.Reflection;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;

namespace mySPGen
{
    public static class OfflineServer
    {
        public static Server TakeOffline(Server server)
        {
            server.ConnectionContext.ServerVersion = new ServerVersion(16, 0);
            server.ConnectionContext.TrueName = "offline";
            ((ISfcHasConnection)server).ConnectionContext.Mode = SfcConnectionContextMode.Offline;
            return server;
        }

        public static void Create(Table table, params string[] primaryKey)
        {
            table.Create();
            foreach (string name in primaryKey)
            {
                typeof(Property).GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic, new[] { typeof(object) })
                    .Invoke(table.Columns[name].Properties["InPrimaryKey"], new object[] { true });
            }
        }
    }
}

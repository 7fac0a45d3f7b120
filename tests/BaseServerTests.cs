/*
 * Checks BaseServer against an offline SMO server: each test gets its own server and empty Shop
 * database from the field initializer and constructor, adds tables through OfflineServer.Create,
 * and reads them back.
 */
using Microsoft.SqlServer.Management.Smo;
using mySPGen;
using Xunit;

public class BaseServerTests
{
    /// <summary>
    /// Runs before the constructor body, so the database created there has an offline server to
    /// attach to.
    /// </summary>
    private readonly Server server = OfflineServer.TakeOffline(BaseServer.CurrentServer("Data Source=localhost"));
    private readonly Database db;

    public BaseServerTests()
    {
        db = new Database(server, "Shop");
        db.Create();
    }

    [Fact]
    public void CurrentServerCarriesTheDataSourceUnopened()
    {
        Server current = BaseServer.CurrentServer("Data Source=db1;Integrated Security=True");
        Assert.Equal("db1", current.ConnectionContext.ServerInstance);
        // CurrentServer only configures the connection and leaves it unopened.
        Assert.False(current.ConnectionContext.IsOpen);
    }

    [Fact]
    public void GetAppSettingValueReadsTheKeyAndGivesEmptyWithoutOne()
    {
        // Relies on the test project's app settings holding a ConnectionString that starts with
        // localhost.
        Assert.StartsWith("Data Source=localhost", BaseServer.GetAppSettingValue("ConnectionString"));
        Assert.Equal("", BaseServer.GetAppSettingValue(""));
        // Both an empty key and a null key give an empty string rather than throwing.
        Assert.Equal("", BaseServer.GetAppSettingValue(null));
    }

    [Fact]
    public void GetTablesFromDatabaseListsTablesInOrder()
    {
        foreach (string name in new[] { "A", "B" })
        {
            Table table = new Table(db, name);
            table.Columns.Add(new Column(table, "Id", DataType.Int));
            OfflineServer.Create(table);
        }
        Assert.Equal(new[] { "A", "B" }, BaseServer.GetTablesFromDatabase("Shop", server));
    }

    [Fact]
    public void GetFieldsFromTableGivesNameTypeAndLength()
    {
        Table table = new Table(db, "Customer");
        table.Columns.Add(new Column(table, "Id", DataType.Int));
        table.Columns.Add(new Column(table, "Name", DataType.NVarChar(50)));
        OfflineServer.Create(table);
        // The length is 0 for int and the declared 50 for nvarchar(50).
        Assert.Equal(new[] { "Id int 0", "Name nvarchar 50" }, BaseServer.GetFieldsFromTable("Shop", "Customer", server)
            .ConvertAll(f => f.Name + " " + f.DataType + " " + f.MaximumLength));
    }

    [Fact]
    public void GetPrimaryKeyGivesOnlyTheFirstKeyColumnOrNothing()
    {
        Table table = new Table(db, "Line");
        table.Columns.Add(new Column(table, "Note", DataType.Int));
        table.Columns.Add(new Column(table, "OrderId", DataType.Int));
        table.Columns.Add(new Column(table, "No", DataType.BigInt));
        OfflineServer.Create(table, "OrderId", "No");
        Table log = new Table(db, "Log");
        log.Columns.Add(new Column(log, "Id", DataType.Int));
        OfflineServer.Create(log);
        // OrderId and No together form the key, yet only the first key column comes back, paired
        // with its type name.
        Assert.Equal(new[] { "OrderId", "int" }, BaseServer.GetPrimaryKey("Shop", "Line", server));
        Assert.Empty(BaseServer.GetPrimaryKey("Shop", "Log", server));
    }
}

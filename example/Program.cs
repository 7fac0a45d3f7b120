/*
 * Builds an offline server from the configured connection string, creates an in-memory Shop
 * database with a keyed Customer table and an unkeyed Order table, then prints each table's key
 * and columns.
 */
using System;
using Microsoft.SqlServer.Management.Smo;
using mySPGen;

Server server = OfflineServer.TakeOffline(BaseServer.CurrentServer(BaseServer.GetAppSettingValue("ConnectionString")));

// The catalog a real server would hold; drop it and TakeOffline against a real server.
Database db = new Database(server, "Shop");
db.Create();
Table customer = new Table(db, "Customer");
customer.Columns.Add(new Column(customer, "Id", DataType.Int));
customer.Columns.Add(new Column(customer, "Name", DataType.NVarChar(50)));
OfflineServer.Create(customer, "Id");
Table order = new Table(db, "Order");
order.Columns.Add(new Column(order, "Code", DataType.Char(8)));
OfflineServer.Create(order);

foreach (string table in BaseServer.GetTablesFromDatabase("Shop", server))
{
    // GetPrimaryKey yields the first key column's name and type, so Customer prints "Customer
    // (key: Id int)" and the keyless Order prints "Order (key: )".
    Console.WriteLine($"{table} (key: {string.Join(" ", BaseServer.GetPrimaryKey("Shop", table, server))})");
    foreach (Fields field in BaseServer.GetFieldsFromTable("Shop", table, server))
    {
        Console.WriteLine($"  {field.Name} {field.DataType} {field.MaximumLength}");
    }
}

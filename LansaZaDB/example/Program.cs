/*
 * Drives LansaZa.DB end to end against one table. It sets the connection string once and recreates
 * the table with a raw batch. BaseOperation calls then add, read, update and delete rows by table
 * name and ID value, and ListOperation calls fetch a page and a count. Rows travel as Blind
 * instances whose field names match the table's column names.
 */
using System;
using System.Data;
using LansaZa.DB;
using LansaZa.DB.DataType;

// Adds, reads, updates, pages and deletes rows of its own table through the SQL Server stand-in
// (start it first: bash scripts/start-db).
class Program
{
    public class Blind
    {
        public DBInt ID;
        public DBNVarChar name;
        public DBDecimal price;
        public DBDateTime made;
    }

    static void Main()
    {
        Configuration.ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=lansaza;User ID=back;Password=back";
        Execute.ExecuteQueryVoid("DROP TABLE IF EXISTS example_blind; CREATE TABLE example_blind ([ID] INT AUTO_INCREMENT PRIMARY KEY, [name] NVARCHAR(50), [price] DECIMAL(10,2), [made] DATETIME)");

        foreach (string name in new[] { "Roller", "Vertical", "Venetian", "Roman" })
        {
            // The price is 10 plus the length of the name, so Roller gives 16. Assigning a string,
            // decimal and DateTime to these fields needs implicit conversions that the DB types
            // must define.
            Blind blind = new Blind { name = name, price = 10m + name.Length, made = new DateTime(2024, 5, 1) };
            Console.WriteLine("added " + name + " as " + BaseOperation.Add(blind, "example_blind"));
        }

        // Get is handed an empty Blind to fill and returns object, hence the cast. Since the table
        // was just recreated, ID 2 is the second insert, Vertical.
        Blind read = (Blind)BaseOperation.Get("example_blind", new DBInt(2), new Blind());
        Console.WriteLine("read 2: " + read.name.Value + " " + read.price.Value + " " + read.made.Value.ToString("yyyy-MM-dd"));
        read.price = 99.5m;
        // The key is passed apart from the object; here it is the ID that the Get above filled in.
        BaseOperation.Update(read, "example_blind", read.ID);
        Console.WriteLine("updated 2: price " + ((Blind)BaseOperation.Get("example_blind", new DBInt(2), new Blind())).price.Value);

        ListOperation.ListDetails page = ListOperation.GetCustomList("ID", "name", 2, 1, true, "example_blind");
        Console.Write("page 2 of " + page.MaxRecords + " rows by name:");
        foreach (DataRow row in page.DataSource.Rows)
            Console.Write(" " + row["name"]);
        Console.WriteLine();

        BaseOperation.Delete("example_blind", new DBInt(1));
        // After ID 1 is deleted, three of the four inserted rows remain.
        Console.WriteLine("deleted 1, rows left: " + ListOperation.GetCountRecord("example_blind"));
    }
}

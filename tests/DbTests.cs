/*
 * Runs LansaZa.DB's query, procedure, record, list, lookup and transaction helpers against a live
 * database, and checks both what each returns and what it writes. The library keeps its settings
 * in the static Configuration, so the assembly-wide attribute turns off parallel tests; otherwise
 * one test could switch the connection string or paging method while another runs. xUnit builds a
 * new DbTests for each test, so the constructor resets those settings and recreates t_blind first.
 * The Add and Procedure helpers seed rows and recreate stored procedures. The nested classes are
 * the record shapes that BaseOperation reads and fills by field name.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;
using LansaZa.DB.DataType;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Back.Tests
{
    // Runs LansaZaDB against the SQL Server stand-in (tests/run starts it and MariaDB).
    public class DbTests
    {
        /// <summary>
        /// The constructor installs this as the default, and it is also passed to the overloads
        /// that take an explicit connection string, so both paths reach the same database.
        /// </summary>
        public const string Connection = "Data Source=127.0.0.1,14330;Initial Catalog=lansaza;User ID=back;Password=back";

        /// <summary>
        /// Record shape for t_blind. Each field is named after a column, and BaseOperation fills
        /// these fields on Get and writes them on Add, Set and Update, as the reads of got.name and
        /// got.price show.
        /// </summary>
        public class Blind
        {
            public DBInt ID;
            public DBNVarChar name;
            public DBDecimal price;
            public DBDateTime made;
            public DBBit done;
        }

        /// <summary>
        /// Declares nothing of its own. The Add call that uses it shows that inherited fields are
        /// still written and that the insert still gets the next identity.
        /// </summary>
        public class BlindRow : Blind
        {
        }

        /// <summary>
        /// Carries a single column, so an Add with it inserts a row that sets name and leaves every
        /// other column to the table.
        /// </summary>
        public class Named
        {
            public DBNVarChar name;
        }

        /// <summary>
        /// Resets PagingMethod to CustomQuery because the list tests switch it to StoredProcedure,
        /// and the static value would otherwise carry into later tests.
        /// </summary>
        public DbTests()
        {
            Configuration.ConnectionString = Connection;
            Configuration.PagingMethod = Configuration.PagingMethodType.CustomQuery;
            // Dropping and recreating the table gives each test an empty table, so counts and
            // identity arithmetic start fresh.
            Execute.ExecuteQueryVoid("DROP TABLE IF EXISTS t_blind; CREATE TABLE t_blind ([ID] INT AUTO_INCREMENT PRIMARY KEY, [name] NVARCHAR(50), [price] DECIMAL(10,2), [made] DATETIME, [done] TINYINT(1))");
        }

        /// <summary>
        /// Inserts a row with a fixed made time and done false, so later reads can compare made
        /// exactly. It casts BaseOperation.Add's result to the new ID, and consecutive calls give
        /// consecutive IDs, e.g. first and then first + 1.
        /// </summary>
        static int Add(string name, decimal price)
        {
            return (int)BaseOperation.Add(new Blind { name = name, price = price, made = new DateTime(2024, 12, 31, 13, 45, 10), done = false }, "t_blind");
        }

        /// <summary>
        /// The body is appended straight after the name, so it must begin with the parameter list,
        /// e.g. "(IN blindName NVARCHAR(50)) ...". Dropping first lets each test recreate a
        /// procedure under the same name.
        /// </summary>
        static void Procedure(string name, string body)
        {
            Execute.ExecuteQueryVoid("DROP PROCEDURE IF EXISTS " + name + "; CREATE PROCEDURE " + name + body);
        }

        [Fact]
        public void ExecuteRunsProceduresInEachForm()
        {
            Add("Roller", 10m);
            Add("Roman", 20m);
            Procedure("t_blind_cheaper", "(IN limitPrice DECIMAL(10,2), OUT total INT) BEGIN SELECT [name] FROM t_blind WHERE [price] < limitPrice ORDER BY [ID]; SELECT COUNT(*) INTO total FROM t_blind; END");
            // The parameter is declared as output so the call can fill its Value. Here it receives
            // COUNT(*) over both rows, which is 2.
            SqlParameter total = new SqlParameter("@total", SqlDbType.Int) { Direction = ParameterDirection.Output };
            // Both prices, 10 and 20, are under 30, so the first result set has two rows.
            Assert.Equal(2, Execute.ExecuteProcedureDataTable("t_blind_cheaper", new SqlParameter("@limitPrice", 30m), total).Rows.Count);
            Assert.Equal(2, total.Value);
            // Only the price of 10 is under 15, so the first row is Roller. The bracketed
            // procedure name and the connection-string overload are accepted as well.
            Assert.Equal("Roller", Execute.ExecuteProcedureDataRow("[t_blind_cheaper]", Connection, new SqlParameter("@limitPrice", 15m))["name"]);
            // No price is under 1, so the row form returns null instead of throwing.
            Assert.Null(Execute.ExecuteProcedureDataRow("t_blind_cheaper", new SqlParameter("@limitPrice", 1m)));
            // The scalar form yields the first column of the first row, which is Roller by ID
            // order.
            Assert.Equal("Roller", Execute.ExecuteProcedureScalar("t_blind_cheaper", Connection, new SqlParameter("@limitPrice", 30m)));
            Procedure("t_blind_delete", "(IN blindName NVARCHAR(50)) DELETE FROM t_blind WHERE [name] = blindName");
            Execute.ExecuteProcedureVoid("t_blind_delete", Connection, new SqlParameter("@blindName", "Roman"));
            // Calls given tr run inside the transaction. The delete two steps on empties the table
            // as seen through tr, and the rollback undoes it, leaving the one row that survived
            // the earlier delete.
            SqlTransaction tr = TransactionManager.BeginTransaction();
            Assert.Single(Execute.ExecuteProcedureDataTable("t_blind_cheaper", tr, new SqlParameter("@limitPrice", 30m)).Rows);
            Execute.ExecuteProcedureVoid("t_blind_delete", tr, new SqlParameter("@blindName", "Roller"));
            Assert.Null(Execute.ExecuteProcedureDataRow("t_blind_cheaper", tr, new SqlParameter("@limitPrice", 30m)));
            tr.Rollback();
            // Closing after the rollback releases the transaction's connection, as the transaction
            // test checks.
            TransactionManager.CloseTransaction(tr);
            Assert.Equal(1, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));
        }

        [Fact]
        public void ExecuteRunsQueriesInEachForm()
        {
            int id = Add("Roller", 10m);
            DataTable dt = Execute.ExecuteQueryDataTable("select top 1 * from t_blind order by [ID]");
            // Column types come back as CLR types: the INT key as int and the TINYINT(1) flag as
            // bool.
            Assert.Equal(typeof(int), dt.Columns["ID"].DataType);
            Assert.Equal(typeof(bool), dt.Columns["done"].DataType);
            Assert.Equal(new DateTime(2024, 12, 31, 13, 45, 10), dt.Rows[0]["made"]);
            Assert.Equal(10m, Execute.ExecuteQueryDataRow("SELECT [price] FROM t_blind", Connection)["price"]);
            // No auto-assigned ID is 0, so the row form returns null.
            Assert.Null(Execute.ExecuteQueryDataRow("SELECT * FROM t_blind WHERE [ID] = 0"));
            // The doubled apostrophe in the literal stores a single one, and the scalar read
            // returns it that way.
            Execute.ExecuteQueryVoid("UPDATE t_blind SET [name] = N'O''Brien' WHERE [ID] = " + id, Connection);
            Assert.Equal("O'Brien", Execute.ExecuteQueryScalar("SELECT [name] FROM t_blind", Connection));
            SqlTransaction tr = TransactionManager.BeginTransaction();
            // Uses the transaction overloads, so the delete is visible to the three reads that
            // follow, and each of them sees an empty table. After the commit, the plain overload
            // also counts 0.
            Execute.ExecuteQueryVoid("DELETE FROM t_blind", tr);
            Assert.Empty(Execute.ExecuteQueryDataTable("SELECT * FROM t_blind", tr).Rows);
            Assert.Null(Execute.ExecuteQueryDataRow("SELECT * FROM t_blind", tr));
            Assert.Equal(0, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind", tr));
            tr.Commit();
            TransactionManager.CloseTransaction(tr);
            Assert.Equal(0, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));
        }

        [Fact]
        public void BaseOperationAddsSetsGetsUpdatesAndDeletes()
        {
            int first = Add("Roller", 10m);
            // A second insert gets the next identity, first + 1.
            Assert.Equal(first + 1, Add("Roman", 20m));

            // Get by table and a single key value fills the Blind passed in and returns it as
            // object, hence the cast.
            Blind got = (Blind)BaseOperation.Get("t_blind", new DBInt(first), new Blind());
            Assert.Equal("Roller", got.name.Value);
            Assert.Equal(new DateTime(2024, 12, 31, 13, 45, 10), got.made.Value);
            // Values freshly loaded by Get report IsModified as false.
            Assert.False(got.name.IsModified);
            // An Update with no changed field must finish without an exception. got is reused
            // later for a real update.
            BaseOperation.Update(got, "t_blind", got.ID);
            // With rows first and first + 1 in place, this insert takes first + 2, and the Named
            // insert makes the fourth row.
            Assert.Equal(first + 2, (int)BaseOperation.Add(new BlindRow { name = "Roman", price = 1m }, "t_blind"));
            BaseOperation.Add(new Named { name = "Pleated" }, "t_blind");
            Assert.Equal(4, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));
            // Removes the two extra rows, so only first and first + 1 remain.
            Execute.ExecuteQueryVoid("DELETE FROM t_blind WHERE [ID] > " + (first + 1));

            // No row has ID 50, so the first Set inserts it. The second Set with the same key
            // changes that row instead of adding one, which is why the count below is 3 and not 4.
            BaseOperation.Set(new Blind { ID = 50, name = "Venetian", price = 5m }, "t_blind", new DBInt(50));
            BaseOperation.Set(new Blind { ID = 50, name = "Vertical", price = 6m }, "t_blind", new DBInt(50));
            // A Hashtable key maps column names to wrapped values, and Get and Delete match rows
            // on all of them.
            Hashtable key = new Hashtable();
            key["name"] = new DBNVarChar("Vertical");
            Assert.Equal(6m, ((Blind)BaseOperation.Get("t_blind", key, new Blind())).price.Value);
            Assert.Equal(3, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));

            // Assigning a plain decimal goes through the wrapper's conversion and marks the field
            // modified, so Update writes the new price.
            got.price = 12.5m;
            BaseOperation.Update(got, "t_blind", got.ID);
            // This Get overload takes a whole SELECT instead of a table and key.
            Assert.Equal(12.5m, ((Blind)BaseOperation.Get("SELECT * FROM t_blind WHERE [ID] = " + first, new Blind())).price.Value);
            Procedure("t_blind_get", "(IN blindID INT) SELECT * FROM t_blind WHERE [ID] = blindID");
            // Given a procedure name and its parameters, Get fills the Blind from the procedure's
            // row, here first + 1.
            Assert.Equal("Roman", ((Blind)BaseOperation.Get("t_blind_get", new Blind(), new SqlParameter("@blindID", first + 1))).name.Value);

            // Deleting by ID removes first, and deleting by the name key removes the row with ID
            // 50, leaving only first + 1.
            BaseOperation.Delete("t_blind", new DBInt(first));
            BaseOperation.Delete("t_blind", key);
            Assert.Equal(1, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));
        }

        [Fact]
        public void ListOperationCountsAndPagesBothWays()
        {
            // The names are inserted out of order, so the IDs run e, b, d, a, c. Any result in
            // name order must therefore come from the sort, not from insertion order.
            foreach (string name in new[] { "e", "b", "d", "a", "c" })
                Add(name, 1m);
            Assert.Equal(5UL, ListOperation.GetCountRecord("t_blind"));
            // The second argument is a bare condition without WHERE. Only a and b match, so the
            // count is 2.
            Assert.Equal(2UL, ListOperation.GetCountRecord("t_blind", "[name] < 'c'"));
            // With the last argument true, the first argument is counted as a whole query. c, d
            // and e match, so the count is 3.
            Assert.Equal(3UL, ListOperation.GetCountRecord("SELECT * FROM t_blind WHERE [name] > 'b'", "", true));

            foreach (Configuration.PagingMethodType method in new[] { Configuration.PagingMethodType.CustomQuery, Configuration.PagingMethodType.StoredProcedure })
            {
                Configuration.PagingMethod = method;
                // The arguments are key field, sort, page size 2, page index 1 and paging on. The
                // index is zero-based, so from e, d, c, b, a page 1 holds c and b, and MaxRecords
                // still reports all 5. Both paging methods must give the same answer.
                ListOperation.ListDetails page = ListOperation.GetCustomList("ID", "name desc", 2, 1, true, "t_blind");
                Assert.Equal(5UL, page.MaxRecords);
                Assert.Equal(new object[] { "c", "b" }, new[] { page.DataSource.Rows[0]["name"], page.DataSource.Rows[1]["name"] });
                Assert.Equal("ID", page.DataKeyField);
                // With paging off, page size and index are ignored and all 5 rows come back.
                Assert.Equal(5, ListOperation.GetCustomList("ID", "name", 2, 1, false, "t_blind").DataSource.Rows.Count);
            }
            // A condition that matches nothing leaves DataSource null instead of an empty table.
            Assert.Null(ListOperation.GetCustomList("ID", "name", 2, 0, true, "t_blind", "[name] = 'z'").DataSource);
        }

        [Fact]
        public void GetCustomListFromStoredProcCountsAndPagesTheProcedure()
        {
            foreach (string name in new[] { "e", "b", "d", "a", "c" })
                Add(name, name == "a" ? 2m : 1m);
            // The paging procedure returns the total first and the page second, and receives the
            // 1-based first record. With page size 3 and index 1 it gets StartRecord 4, skips 3 of
            // b, c, d, e, and returns e alone.
            Procedure("t_blind_page", "(IN [Sort] TEXT, IN [Where] TEXT, IN StartRecord INT, IN PageSize INT, IN maxPrice DECIMAL(10,2))" +
                " BEGIN DECLARE skip INT DEFAULT StartRecord - 1; SELECT COUNT(*) FROM t_blind WHERE [price] <= maxPrice;" +
                " SELECT * FROM t_blind WHERE [price] <= maxPrice ORDER BY [name] LIMIT PageSize OFFSET skip; END");
            // maxPrice 1 excludes a, whose price is 2, so the total is 4.
            Procedure("t_blind_list", "(IN maxPrice DECIMAL(10,2), IN label NVARCHAR(20)) SELECT * FROM t_blind WHERE [price] <= maxPrice");
            Configuration.PagingMethod = Configuration.PagingMethodType.StoredProcedure;
            // The extra SqlParameters follow the two procedure names. The label value contains an
            // apostrophe, and the call still succeeds.
            ListOperation.ListDetails page = ListOperation.GetCustomListFromStoredProc("ID", "name", 3, 1, true, "t_blind_list", "t_blind_page",
                new SqlParameter("@maxPrice", 1m), new SqlParameter("@label", "it's"));
            Assert.Equal(4UL, page.MaxRecords);
            Assert.Equal("e", page.DataSource.Rows[0]["name"]);
            Assert.Single(page.DataSource.Rows);
        }

        [Fact]
        public void PageIndexPastTheEndShowsTheLastPage()
        {
            foreach (string name in new[] { "a", "b", "c", "d", "e" })
                Add(name, 1m);
            // Five rows at page size 2 make pages 0 to 2, so index 7 clamps to page 2, which holds
            // only e. int.MaxValue clamps the same way.
            ListOperation.ListDetails page = ListOperation.GetCustomList("ID", "name", 2, 7, true, "t_blind");
            Assert.Equal(2, page.CurrentPageIndex);
            Assert.Equal("e", page.DataSource.Rows[0]["name"]);
            Assert.Equal(2, ListOperation.GetCustomList("ID", "name", 2, int.MaxValue, true, "t_blind").CurrentPageIndex);
        }

        [Fact]
        public void LibraryFindsExistingAndAnotherRecord()
        {
            int id = Add("Roller", 10m);
            Add("Roman", 20m);
            // Matches on one column and value. A name with no row gives false.
            Assert.True(Library.CheckExistingRecord("t_blind", "name", new DBNVarChar("Roller")));
            Assert.False(Library.CheckExistingRecord("t_blind", "name", new DBNVarChar("Venetian")));
            Hashtable key = new Hashtable();
            key["name"] = new DBNVarChar("Roman");
            key["price"] = new DBDecimal(20m);
            // With a Hashtable, every listed column must match; here the name and price of the
            // second row both do.
            Assert.True(Library.CheckExistingRecord("t_blind", key));
            // Looks for a matching row other than the one whose key column has the given value.
            // Roller's own ID excludes the only Roller, so the result is false. id + 1 excludes
            // Roman instead, so Roller still counts and the result is true.
            Assert.False(Library.CheckExistingAnotherRecord("t_blind", "name", new DBNVarChar("Roller"), "ID", new DBInt(id)));
            Assert.True(Library.CheckExistingAnotherRecord("t_blind", "name", new DBNVarChar("Roller"), "ID", new DBInt(id + 1)));
            Hashtable self = new Hashtable();
            self["ID"] = new DBInt(id + 1);
            // The exclusion can also be a Hashtable. Excluding ID id + 1 removes the one Roman row
            // priced 20, so the result is false.
            Assert.False(Library.CheckExistingAnotherRecord("t_blind", key, self));
            Add("Roman", 20m);
            // After a second Roman at 20 is added, excluding ID id + 1 with price 20 still leaves
            // the new row, so the result is true. An empty exclusion excludes nothing.
            self["price"] = new DBDecimal(20m);
            Assert.True(Library.CheckExistingAnotherRecord("t_blind", key, self));
            Assert.True(Library.CheckExistingAnotherRecord("t_blind", key, new Hashtable()));
        }

        [Fact]
        public void TransactionManagerCommitsAndRollsBack()
        {
            SqlTransaction tr = TransactionManager.BeginTransaction(IsolationLevel.ReadCommitted);
            // Read now because a committed SqlTransaction no longer reports its connection. It is
            // kept to check that CloseTransaction closed it.
            SqlConnection connection = tr.Connection;
            // The transaction overload of Add writes inside tr. The commit keeps this row, and the
            // rollback below discards the second one.
            BaseOperation.Add(new Blind { name = "kept" }, "t_blind", tr);
            tr.Commit();
            TransactionManager.CloseTransaction(tr);
            Assert.Equal(ConnectionState.Closed, connection.State);
            tr = TransactionManager.BeginTransaction();
            BaseOperation.Add(new Blind { name = "dropped" }, "t_blind", tr);
            tr.Rollback();
            TransactionManager.CloseTransaction(tr);
            Assert.Equal("kept", Execute.ExecuteQueryScalar("SELECT [name] FROM t_blind"));
            Assert.Equal(1, Execute.ExecuteQueryScalar("SELECT COUNT(*) FROM t_blind"));
        }

        [Fact]
        public void ProcedureErrorsReachTheCaller()
        {
            // SIGNAL raises a user error whose text reaches the caller as the first SqlException
            // error message.
            Procedure("t_fail", "() SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'no such login'");
            Assert.Equal("no such login", Assert.Throws<SqlException>(() => Execute.ExecuteProcedureVoid("t_fail")).Errors[0].Message);
            // A missing procedure fails with the server's not-found message instead of returning
            // quietly.
            Assert.Equal("Could not find stored procedure 't_missing'.", Assert.Throws<SqlException>(() => Execute.ExecuteProcedureVoid("t_missing")).Errors[0].Message);
        }
    }
}

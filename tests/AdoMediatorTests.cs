/*
 * Tests the ADO mediator with SQLite files. Each test class instance makes a random temporary
 * folder holding in.db, with three bars, and out.db, with an empty res table. It builds a mediator
 * that reads the one file and writes the other, and Dispose deletes the folder. A test sets
 * UnderlyingInstance and calls one of Select, OneSelect, SelectAndUpdate or Update. Results then
 * reads res back as "id:v" text. The "ADO" collection keeps these tests from running in parallel
 * with other collections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using PrireTec.Libraries.Finance.Trading.Indicators;
using PrireTec.Libraries.Finance.Trading.Indicators.ADO;
using Xunit;

// Jobs 11 and 12: the ADO mediator over SQLite files made for each test. They run apart from the
// other tests, so that no collection of theirs releases a reader that a call left open.
[CollectionDefinition("ADO", DisableParallelization = true)]
public class AdoCollection {}

/// <summary>
/// Joins the "ADO" collection defined above, so these tests run one after another.
/// </summary>
[Collection("ADO")]
public class AdoMediatorTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own folder and databases.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly ADOMediator mediator;

	public AdoMediatorTests()
	{
		Directory.CreateDirectory(folder);
		// The bars (high, low, close) are (12, 10, 11), (15, 12, 13) and (14, 11, 12.5). Their
		// typical prices are 11, 40 / 3 and 12.5.
		Execute("in.db", "create table bars (id integer, high real, low real, close real)",
			"insert into bars values (1, 12, 10, 11)", "insert into bars values (2, 15, 12, 13)", "insert into bars values (3, 14, 11, 12.5)");
		Execute("out.db", "create table res (id integer, v real)");
		mediator = new ADOMediator(typeof(SqliteConnection), Source("in.db"), typeof(SqliteConnection), Source("out.db"));
	}

	public void Dispose()
	{
		// The recursive delete removes the database files with the folder.
		Directory.Delete(folder, true);
	}

	string Source(string file)
	{
		return "Data Source=" + Path.Combine(folder, file);
	}

	// Runs the statements at once, with no wait for a lock that another reader holds.
	void Execute(string file, params string[] statements)
	{
		using (SqliteConnection connection = new SqliteConnection(Source(file) + ";Default Timeout=0"))
		{
			connection.Open();
			// The statements run in the order given, each in its own command, so a create can come
			// before the inserts it serves.
			foreach (string sql in statements)
				using (IDbCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					command.ExecuteNonQuery();
				}
		}
	}

	// The rows of res in out.db (or another file), as "id:v" with v rounded to four places.
	List<string> Results(string file = "out.db")
	{
		List<string> rows = new List<string>();
		using (SqliteConnection connection = new SqliteConnection(Source(file)))
		{
			connection.Open();
			using (IDbCommand command = connection.CreateCommand())
			{
				command.CommandText = "select id, v from res order by id";
				// A NULL id shows as nothing before the colon, so a row inserted without an id
				// reads like ":11".
				using (IDataReader reader = command.ExecuteReader())
					while (reader.Read())
						rows.Add((reader.IsDBNull(0) ? "" : reader.GetInt64(0).ToString()) + ":" + Math.Round(reader.GetDouble(1), 4));
			}
		}
		return rows;
	}

	[Fact]
	public void SelectCallsTheMethodOncePerRow()
	{
		mediator.UnderlyingInstance = new Filters();
		// One result comes back per row in query order. Row 2 gives (15 + 12 + 13) / 3 = 40 / 3.
		object[] results = mediator.Select("TypicalPrice", "select high, low, close from bars order by id");
		Assert.Equal(3, results.Length);
		Assert.Equal(11, (double) results[0], 6);
		Assert.Equal(40.0 / 3, (double) results[1], 6);
		Assert.Equal(12.5, (double) results[2], 6);
	}

	[Fact]
	public void OneSelectFillsArrayParametersFromAllRows()
	{
		mediator.UnderlyingInstance = new MovingAverage();
		// Midpoints 11, 13.5 and 12.5.
		Assert.Equal(37.0 / 3, (double) mediator.OneSelect("MedianMovingAverage", "select high, low from bars"), 6);
		// Arrays of highs and lows, the close of the first row: (11 - 10) / (15 - 10).
		mediator.UnderlyingInstance = new Stochastics();
		Assert.Equal(0.2, (double) mediator.OneSelect("KFastStochastic", "select high, low, close from bars order by id"), 6);
	}

	[Fact]
	public void OneSelectWritesItsResult()
	{
		mediator.UnderlyingInstance = new MovingAverage();
		// The closes 11, 13 and 12.5 average 36.5 / 3 = 12.1667. The single result is bound to @v
		// and written once, with id 1 fixed in the SQL.
		mediator.OneSelect("SimpleMovingAverage", "select close from bars", "insert into res (id, v) values (1, @v)", "@v", false);
		Assert.Equal(new List<string> { "1:12.1667" }, Results());
	}

	[Fact]
	public void SelectAndUpdateWithNamedParameters()
	{
		mediator.UnderlyingInstance = new Filters();
		// The insert names no id column, so the rows come back as ":11", ":13.5" and ":12.5".
		// These are (12 + 10) / 2, (15 + 12) / 2 and (14 + 11) / 2.
		mediator.SelectAndUpdate("MedianPrice", "select high, low from bars order by id", "insert into res (v) values (@v)", "@v", false);
		Assert.Equal(new List<string> { ":11", ":13.5", ":12.5" }, Results());
	}

	[Fact]
	public void SelectAndUpdateWithNamedPairsChoosesTheOverloadByTheRemainingColumns()
	{
		mediator.UnderlyingInstance = new DirectionalMovementIndicator();
		// Four values and the id: the four-argument MinusDirectionalMovement, not the five-argument one.
		mediator.SelectAndUpdate("MinusDirectionalMovement",
			"select b.high, b.low, p.high, p.low, b.id from bars b join bars p on p.id = b.id - 1 order by b.id",
			"insert into res (id, v) values (@id, @v)", "@v", new object[][] { new object[] { "@id", "id" } }, false);
		// The join pairs each bar with the one before it, so only bars 2 and 3 give rows. Bar 2
		// (15, 12) after (12, 10) has a higher low, which gives 0. Bar 3 (14, 11) after (15, 12)
		// has a low one lower, which gives 1.
		Assert.Equal(new List<string> { "2:0", "3:1" }, Results());
	}

	[Fact]
	public void SelectAndUpdateWithIndexedPairs()
	{
		mediator.UnderlyingInstance = new Filters();
		// Positional parameters: the result goes to the second "?" (index 1), and the pair binds
		// column 3, the id, to the first "?" (index 0). 40 / 3 reads as 13.3333 after rounding.
		mediator.SelectAndUpdate("TypicalPrice", "select high, low, close, id from bars", "insert into res (id, v) values (?, ?)",
			1, new object[][] { new object[] { 0, 3 } }, false);
		Assert.Equal(new List<string> { "1:11", "2:13.3333", "3:12.5" }, Results());
	}

	[Fact]
	public void UpdateWritesTheResultOfTheGivenValues()
	{
		mediator.UnderlyingInstance = new Filters();
		mediator.Update("MedianPrice", new object[] { 12.0, 9.0 }, "insert into res (id, v) values (7, @v)", "@v", false);
		Assert.Equal(new List<string> { "7:10.5" }, Results());
	}

	[Fact]
	public void SwitchedConnectionsReadAndWriteTheNewDatabases()
	{
		Execute("in2.db", "create table bars (id integer, high real, low real, close real)", "insert into bars values (1, 20, 10, 15)");
		Execute("out2.db", "create table res (id integer, v real)");
		mediator.UnderlyingInstance = new Filters();
		// Both connections are replaced after construction. The pair below names the id column by
		// its index, 3, rather than by its name.
		mediator.setInputConnection(typeof(SqliteConnection), Source("in2.db"));
		mediator.setOutputConnection(typeof(SqliteConnection), Source("out2.db"));
		mediator.SelectAndUpdate("TypicalPrice", "select high, low, close, id from bars", "insert into res (id, v) values (@id, @v)",
			"@v", new object[][] { new object[] { "@id", 3 } }, false);
		Assert.Equal(new List<string> { "1:15" }, Results("out2.db"));
		// out.db stays empty, which shows that the output went only to the new file.
		Assert.Empty(Results());
	}

	[Fact]
	public void AFailedCallLeavesTheInputDatabaseFree()
	{
		// Momentum rejects the negative price of each row.
		mediator.UnderlyingInstance = new Oscillators();
		// Every row passes the price -1. The inserts that follow use Default Timeout=0, so each
		// one fails at once if a failed call has left the input file locked.
		Assert.Throws<ADOMediatorException>(() => mediator.Select("Momentum", "select close, -1 from bars"));
		Execute("in.db", "insert into bars values (4, 1, 1, 1)");
		// The pair names a column that the query does not return.
		Assert.Throws<ADOMediatorException>(() => mediator.SelectAndUpdate("Momentum", "select close, low from bars",
			"insert into res (id, v) values (@id, @v)", "@v", new object[][] { new object[] { "@id", "nosuch" } }, false));
		Execute("in.db", "insert into bars values (5, 1, 1, 1)");
	}

	[Fact]
	public void MistakesGiveADOMediatorException()
	{
		// An object that is not an indicator is refused when it is assigned.
		Assert.Throws<ADOMediatorException>(() => mediator.UnderlyingInstance = "not an indicator");
		mediator.UnderlyingInstance = new Filters();
		Assert.Throws<ADOMediatorException>(() => mediator.Select("NoSuchMethod", "select high, low, close from bars"));
		// No row has an id above 100, so OneSelect has nothing to pass and throws.
		Assert.Throws<ADOMediatorException>(() => mediator.OneSelect("TypicalPrice", "select high, low, close from bars where id > 100"));
		// Null connection types and strings fail in the constructor.
		Assert.Throws<ADOMediatorException>(() => new ADOMediator(null, null, null, null));
	}
}

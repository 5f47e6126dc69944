/*
 * Runs a few indicators on five bars held in arrays and prints the results. It then writes the
 * same bars to a new SQLite file, bars.db, and creates an empty typical table in results.db. The
 * ADO mediator reads the bars, calls TypicalPrice on the Filters instance for each row, and
 * inserts each result into results.db, which is then read back. Both databases and their tables
 * are made first, and their connections closed, before the mediator is built over them. Last,
 * three classes of the COM edition are called, each through its interface.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using PrireTec.Libraries.Finance.Trading.Indicators;
using PrireTec.Libraries.Finance.Trading.Indicators.ADO;
using PrireTec.COM.Finance.Trading.Indicators;

// The caller's part: a few indicators of the class library, the ADO mediator over SQLite,
// and the COM edition's classes reached only through their COM_* interfaces.
class Program
{
	static void Main()
	{
		double[] highs = { 12, 13, 15, 14, 16 };
		double[] lows = { 10, 11, 12, 12, 13 };
		double[] closes = { 11, 12, 14, 13, 15 };
		double[] volumes = { 100, 200, 150, 120, 180 };

		Filters filters = new Filters();
		MovingAverage movingAverage = new MovingAverage();
		Console.WriteLine("TypicalPrice(12, 10, 11) = " + filters.TypicalPrice(12, 10, 11));
		Console.WriteLine("SimpleMovingAverage(closes) = " + movingAverage.SimpleMovingAverage(closes));
		Console.WriteLine("AroonUp(highs) = " + new Aroon().AroonUp(highs));
		Console.WriteLine("KFastStochastic(highs, lows, 15) = " + new Stochastics().KFastStochastic(highs, lows, 15));

		// File.Delete does nothing when the file is absent, so every run starts from empty
		// databases.
		File.Delete("bars.db");
		File.Delete("results.db");
		using (SqliteConnection bars = new SqliteConnection("Data Source=bars.db"))
		{
			bars.Open();
			// The id column gives the rows an order, and the mediator's select sorts by it.
			Execute(bars, "create table bars (id integer, high real, low real, close real)");
			for (int i = 0; i < highs.Length; i++)
			{
				// Each bar is inserted through its own command with bound parameters, so ids run 1
				// to 5 in array order.
				IDbCommand insert = bars.CreateCommand();
				insert.CommandText = "insert into bars values (@id, @high, @low, @close)";
				insert.Parameters.Add(new SqliteParameter("@id", i + 1));
				insert.Parameters.Add(new SqliteParameter("@high", highs[i]));
				insert.Parameters.Add(new SqliteParameter("@low", lows[i]));
				insert.Parameters.Add(new SqliteParameter("@close", closes[i]));
				insert.ExecuteNonQuery();
			}
		}
		using (SqliteConnection results = new SqliteConnection("Data Source=results.db"))
		{
			results.Open();
			// Only the empty table is made here; the mediator fills it.
			Execute(results, "create table typical (id integer, price real)");
		}

		// The input and the output each take a connection type and a connection string, so the
		// bars are read from one file and the results are written to the other.
		ADOMediator mediator = new ADOMediator(typeof(SqliteConnection), "Data Source=bars.db", typeof(SqliteConnection), "Data Source=results.db");
		// The methods named in the calls below are looked up on this instance.
		mediator.UnderlyingInstance = filters;
		// High, low and close of each row go to TypicalPrice, and its result is bound to @price.
		// The pair binds the id column, which TypicalPrice does not take, to @id. Bar 1, (12, 10,
		// 11), stores 11.
		mediator.SelectAndUpdate("TypicalPrice", "select high, low, close, id from bars order by id",
			"insert into typical (id, price) values (@id, @price)", "@price", new object[][] { new object[] { "@id", "id" } }, false);
		using (SqliteConnection results = new SqliteConnection("Data Source=results.db"))
		{
			results.Open();
			IDbCommand select = results.CreateCommand();
			select.CommandText = "select id, price from typical order by id";
			// SQLite returns integer columns as 64-bit values, so the id is read with GetInt64.
			using (IDataReader reader = select.ExecuteReader())
				while (reader.Read())
					Console.WriteLine("stored TypicalPrice of bar " + reader.GetInt64(0) + " = " + reader.GetDouble(1));
		}

		// Each object is held in an interface variable, so its calls go through COM_Momentum,
		// COM_Volatility and COM_Volume.
		COM_Momentum momentum = new Momentum();
		COM_Volatility volatility = new Volatility();
		COM_Volume volume = new Volume();
		Console.WriteLine("COM_Momentum.MomentumIndicator(105, 100) = " + momentum.MomentumIndicator(105, 100));
		Console.WriteLine("COM_Momentum.Highest(closes, 3) = " + momentum.Highest(closes, 3));
		Console.WriteLine("COM_Volatility.HistoricalEstimate({110, 100, 105}) = " + volatility.HistoricalEstimate(new double[] { 110, 100, 105 }));
		// These are the volumes of the COM test, so the line prints 310, 410, 210, 60, 180.
		Console.WriteLine("COM_Volume.OnBalanceVolume(volumes) = " + string.Join(", ", volume.OnBalanceVolume(volumes)));
	}

	/// <summary>
	/// Runs one statement that returns no rows, on a connection that is already open.
	/// </summary>
	static void Execute(IDbConnection connection, string sql)
	{
		IDbCommand command = connection.CreateCommand();
		command.CommandText = sql;
		command.ExecuteNonQuery();
	}
}

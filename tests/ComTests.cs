/*
 * Calls the Momentum, Volatility and Volume classes of the COM edition only through their COM_*
 * interfaces. Each call has a result worked out by hand, and each method checked for rejects bad
 * input with an exception. Most of the Momentum cases share the five-value Prices array.
 */
using System;
using PrireTec.COM.Finance.Trading.Indicators;
using Xunit;

// Jobs 13-15: the COM edition, each class reached only through its COM_* interface.
public class ComTests
{
	/// <summary>
	/// Shared by the Momentum cases; no method here writes to it.
	/// </summary>
	static readonly double[] Prices = { 10, 12, 11, 13, 9 };

	[Fact]
	public void MomentumThroughItsInterface()
	{
		COM_Momentum momentum = new Momentum();
		Assert.Equal(5, momentum.MomentumIndicator(105, 100), 6);
		// Each value minus the one two places later: 10 - 11, 12 - 13 and 11 - 9. That leaves 5 -
		// 2 = 3 results.
		Assert.Equal(new double[] { -1, -1, 2 }, momentum.MomentumPeriod(Prices, 2));
		// 110 / 100 * 100.
		Assert.Equal(110, momentum.MomentumPct(110, 100), 6);
		double[] pct = momentum.MomentumPctPeriod(Prices, 2);
		Assert.Equal(3, pct.Length);
		// The same pairs as a percentage: 10 / 11 * 100 for the first.
		Assert.Equal(1000.0 / 11, pct[0], 6);
		Assert.Equal(1200.0 / 13, pct[1], 6);
		Assert.Equal(1100.0 / 9, pct[2], 6);
		// The largest of the first three values, 10, 12 and 11.
		Assert.Equal(12, momentum.Highest(Prices, 3), 6);
		// Every window of two, the last one ending at the last price.
		Assert.Equal(new double[] { 12, 12, 13, 13 }, momentum.HighestPeriod(Prices, 2));
		Assert.Equal(new double[] { 13 }, momentum.HighestPeriod(Prices, 5));
		// The smallest of the first three values.
		Assert.Equal(10, momentum.Lowest(Prices, 3), 6);
		Assert.Equal(new double[] { 10, 11, 11, 9 }, momentum.LowestPeriod(Prices, 2));
		Assert.Equal(new double[] { 9 }, momentum.LowestPeriod(Prices, 5));
		// Positions count from zero: among 10, 12, 11 and 13 the largest, 13, is at position 3.
		Assert.Equal(3, momentum.HighestPosition(Prices, 4));
		Assert.Equal(1, momentum.LowestPosition(new double[] { 12, 10, 11 }, 3));
		// Averages 2 and 1.5 of windows {3, 1} and {1, 2}: deviations +1 and -0.5.
		Assert.Equal(100.0 / 1.5, momentum.TrendIntensityIndex(new double[] { 3, 1, 2 }, 2), 6);
		// A period of 6 is longer than the five prices.
		Assert.Throws<ArgumentException>(() => momentum.MomentumPctPeriod(Prices, 6));
		// A negative price is rejected.
		Assert.Throws<ArgumentException>(() => momentum.Highest(new double[] { 10, -1 }, 2));
		// A zero period is rejected.
		Assert.Throws<ArgumentException>(() => momentum.TrendIntensityIndex(Prices, 0));
	}

	[Fact]
	public void VolatilityThroughItsInterface()
	{
		COM_Volatility volatility = new Volatility();
		// Ranges 3, 6, 3, 6; smoothing 2 / 3 over pairs gives 14 / 3, 10 / 3, 14 / 3.
		double[] chaikin = volatility.ChaikinVolatility(new double[] { 13, 16, 13, 16 }, new double[] { 10, 10, 10, 10 }, 2, 1);
		// Four ranges with the arguments 2 and 1 leave two results.
		Assert.Equal(2, chaikin.Length);
		Assert.Equal(-200.0 / 7, chaikin[0], 6);
		Assert.Equal(40, chaikin[1], 6);
		// Log returns ln(1.1) and ln(100 / 105), sample deviation over n - 1.
		Assert.Equal(0.101894, volatility.HistoricalEstimate(new double[] { 110, 100, 105 }), 6);
		// 0.2 / sqrt(2 * 50) = 0.2 / 10 = 0.02.
		Assert.Equal(0.02, volatility.HistoricalEstimateStandardError(50, 0.2), 6);
		// The dividend 2 raises only the return that ends at its price: ln(110 / 98) and ln(100 / 105).
		Assert.Equal(0.116180, volatility.HistoricalEstimateWithDividends(new double[] { 110, 98, 105 }, new double[] { 0, 2, 0 }), 6);
		// The natural log of 110 / 100.
		Assert.Equal(Math.Log(1.1), volatility.ReturnDuringithPeriod(110, 100), 9);
		// Arrays of unequal length raise IndicatorsException here, not ArgumentException.
		Assert.Throws<IndicatorsException>(() => volatility.HistoricalEstimateWithDividends(new double[] { 110, 100 }, new double[] { 1 }));
		// The lows are one value short of the highs.
		Assert.Throws<ArgumentException>(() => volatility.ChaikinVolatility(new double[] { 13, 16 }, new double[] { 10 }, 1, 1));
		// Two values with the arguments 2 and 2 are rejected.
		Assert.Throws<ArgumentException>(() => volatility.ChaikinVolatility(new double[] { 13, 16 }, new double[] { 10, 10 }, 2, 2));
	}

	[Fact]
	public void VolumeThroughItsInterface()
	{
		COM_Volume volume = new Volume();
		double[] closes = { 10, 11, 12 };
		double[] volumes = { 100, 200, 150 };
		double[] negative = volume.NegativeVolumeIndex(closes, volumes);
		Assert.Equal(2, negative.Length);
		// 150 / 11 is not exact, so the value is compared to six places.
		Assert.Equal(150 - 150.0 / 11, negative[0], 6);
		Assert.Equal(150, negative[1], 6);
		Assert.Equal(new double[] { 137.5, 137.5 }, volume.PositiveVolumeIndex(closes, volumes));
		// The oldest volume, last, seeds the total and is its own value.
		Assert.Equal(new double[] { 310, 410, 210, 60, 180 }, volume.OnBalanceVolume(new double[] { 100, 200, 150, 120, 180 }));
		// An empty volume array is rejected.
		Assert.Throws<ArgumentException>(() => volume.OnBalanceVolume(new double[0]));
		// Closes and volumes of unequal length are rejected.
		Assert.Throws<ArgumentException>(() => volume.NegativeVolumeIndex(closes, new double[] { 100, 200 }));
		// A negative close is rejected.
		Assert.Throws<ArgumentException>(() => volume.PositiveVolumeIndex(new double[] { 10, -1, 12 }, volumes));
	}
}

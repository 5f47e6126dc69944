/*
 * Calls each indicator class of the library directly, with small inputs whose results are worked
 * out by hand. It also checks that bad input, such as unequal lengths, empty arrays, negative
 * prices or factors out of range, raises ArgumentException. Each test builds its own instance of
 * the class it tests, and Empty serves every empty-array case.
 */
using System;
using System.Linq;
using PrireTec.Libraries.Finance.Trading.Indicators;
using Xunit;

// Jobs 1-10: the class library's indicator classes, called as a caller calls them.
public class LibraryTests
{
	/// <summary>
	/// One empty array shared by the tests that expect a refusal.
	/// </summary>
	static readonly double[] Empty = new double[0];

	[Fact]
	public void AccumulateDistribute()
	{
		AccumulateDistribute ad = new AccumulateDistribute();
		// (10 - 8) * 100 / 10 = 20, the same rule as the period form below applied to one bar.
		Assert.Equal(20, ad.AccumulationDistribution(10, 8, 100), 6);
		// Highest high 14 and lowest low 8 of the whole period, volume 350: 6 * 350 / 14.
		Assert.Equal(150, ad.AccumulationDistributionPeriod(new double[] { 14, 12, 11 }, new double[] { 8, 9, 10 }, new double[] { 100, 200, 50 }), 6);
		// One bar gives the same value as AccumulationDistribution(10, 8, 100).
		Assert.Equal(20, ad.AccumulationDistributionPeriod(new double[] { 10 }, new double[] { 8 }, new double[] { 100 }), 6);
		// Ten equal bars of 20 each: 20 * (1 - 0.5^3) - 20 * (1 - 0.5^10).
		double[] high = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
		double[] low = { 8, 8, 8, 8, 8, 8, 8, 8, 8, 8 };
		double[] volume = { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };
		// Checked to eight places, because the expected value is exact in binary.
		Assert.Equal(-2.48046875, ad.ChaikinOscillator(high, low, volume, 0.5), 8);
		// Eleven bars: the oldest is left out, and the newest weighs alike in both averages.
		double[] eleven = { 20, 10, 10, 10, 10, 10, 10, 10, 10, 10, 20 };
		Assert.Equal(-2.48046875, ad.ChaikinOscillator(eleven, new double[] { 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8 },
			new double[] { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 }, 0.5), 8);
		// Flows 0.5 * 100 and -0.5 * 300 over a volume of 400.
		Assert.Equal(-0.25, ad.ChaikinMoneyFlow(new double[] { 10, 12 }, new double[] { 8, 10 }, new double[] { 9.5, 10.5 }, new double[] { 100, 300 }), 6);
		// The lows are shorter than the highs and the volumes.
		Assert.Throws<ArgumentException>(() => ad.AccumulationDistributionPeriod(new double[] { 10, 12 }, new double[] { 8 }, new double[] { 100, 200 }));
		// A smoothing factor of 1.5 is out of range.
		Assert.Throws<ArgumentException>(() => ad.ChaikinOscillator(high, low, volume, 1.5));
	}

	[Fact]
	public void Aroon()
	{
		Aroon aroon = new Aroon();
		Assert.Equal(66.6667, aroon.AroonUp(new double[] { 1, 5, 3 }), 4);
		// A tie resolves to the first minimum.
		Assert.Equal(66.6667, aroon.AroonDown(new double[] { 4, 2, 2 }), 4);
		// 70 - 30.
		Assert.Equal(40, aroon.AroonOscillator(70, 30), 6);
		// An empty array has no maximum to place.
		Assert.Throws<ArgumentException>(() => aroon.AroonUp(Empty));
	}

	[Fact]
	public void BollingerBands()
	{
		BollingerBands bands = new BollingerBands();
		double[] prices = { 10, 11, 12 };
		// Squared distances from the mean 11 over n: sqrt(2 / 3).
		double deviation = Math.Sqrt(2.0 / 3);
		Assert.Equal(11 - 2 * deviation, bands.BollingerBandsLower(prices, 2), 6);
		Assert.Equal(11 + 2 * deviation, bands.BollingerBandsHigher(prices, 2), 6);
		// A multiple of zero leaves only the mean, 11.
		Assert.Equal(11, bands.BollingerBandsLower(prices, 0), 6);
		// A negative multiple is rejected.
		Assert.Throws<ArgumentException>(() => bands.BollingerBandsHigher(prices, -1));
	}

	[Fact]
	public void DirectionalMovementIndicator()
	{
		DirectionalMovementIndicator dmi = new DirectionalMovementIndicator();
		// Each bar is set against the one before it, (10, 8). Both high and low rising gives 1
		// here.
		Assert.Equal(1, dmi.ClassifyMovements(12, 9, 10, 8));
		// Both high and low falling gives 2.
		Assert.Equal(2, dmi.ClassifyMovements(9, 7, 10, 8));
		// A higher high with a lower low gives 5.
		Assert.Equal(5, dmi.ClassifyMovements(13, 7, 10, 8));
		// An equal high with a higher low gives 6.
		Assert.Equal(6, dmi.ClassifyMovements(10, 9, 10, 8));
		Assert.Equal(2, dmi.PositiveDirectionalMovement(12, 9, 10, 8), 6);
		Assert.Equal(1, dmi.MinusDirectionalMovement(9, 7, 10, 8), 6);
		// An outside day counts only the larger of its two moves.
		Assert.Equal(3, dmi.PositiveDirectionalMovement(13, 7, 10, 8), 6);
		Assert.Equal(0, dmi.MinusDirectionalMovement(13, 7, 10, 8), 6);
		// 12 - 9, because the previous close 11 lies inside the bar.
		Assert.Equal(3, dmi.TrueRange(12, 9, 11), 6);
		// A gap down: the previous close 12 lies 5 above today's low.
		Assert.Equal(5, dmi.TrueRange(9, 7, 12), 6);
		// The plain mean of 3, 1 and 2.
		Assert.Equal(2, dmi.AverageDailyTrueRange(new double[] { 3, 1, 2 }), 6);
		// 2 / 4.
		Assert.Equal(0.5, dmi.PlusDirectionalMovement(4, 2), 6);
		// 1 / 4.
		Assert.Equal(0.25, dmi.MinusDirectionalMovement(4, 1), 6);
		// Bar (12, 9) after (10, 8) closing 11: +DI 2 / 3, -DI 0.
		Assert.Equal(0.6667, dmi.PlusDirectionalMovement(12, 9, 10, 8, 11), 4);
		// With high and low rising there is no downward move.
		Assert.Equal(0, dmi.MinusDirectionalMovement(12, 9, 10, 8, 11), 6);
		// Bar (9, 7) after (10, 8) closing 10: true range 3, -DI 1 / 3.
		Assert.Equal(1.0 / 3, dmi.MinusDirectionalMovement(9, 7, 10, 8, 10), 6);
		// |0.3 - 0.1| / (0.3 + 0.1) * 100 = 50.
		Assert.Equal(50, dmi.DirectionalMotion(0.3, 0.1), 6);
		Assert.Throws<ArgumentException>(() => dmi.ClassifyMovements(-1, 9, 10, 8));
	}

	[Fact]
	public void DirectionalMotionFromBars()
	{
		DirectionalMovementIndicator dmi = new DirectionalMovementIndicator();
		// +DI 2 / 3 against -DI 0 gives 100.
		Assert.Equal(100, dmi.DirectionalMotion(12, 9, 10, 8, 11), 6);
		// The sign follows the side that is larger, so a bar with only a downward move gives -100.
		Assert.Equal(-100, dmi.DirectionalMotion(9, 7, 10, 8, 10), 6);
		// The average of the two bars above, 100 and -100.
		Assert.Equal(0, dmi.WilderAverageDirectionalMotion(12, 9, 10, 8, 11, 9, 7, 10, 8, 10), 6);
		// The second bar (13, 7) after (10, 8) closing 10 has true range 6 and +DM 3, so +DI 0.5
		// and -DI 0. That gives 100, and (100 + 100) / 2 = 100.
		Assert.Equal(100, dmi.WilderAverageDirectionalMotion(12, 9, 10, 8, 11, 13, 7, 10, 8, 10), 6);
		// The last close, -1, is rejected.
		Assert.Throws<ArgumentException>(() => dmi.WilderAverageDirectionalMotion(12, 9, 10, 8, 11, 9, 7, 10, 8, -1));
	}

	[Fact]
	public void DmiSignal()
	{
		DirectionalMovementIndicator dmi = new DirectionalMovementIndicator();
		// Simple averages: +DI 2 over -DI 5 / 3, and one period earlier ({0, 1, 1}, {0, 2, 2}) 2 / 3 under 4 / 3.
		Assert.Equal(1, dmi.DmiSignal(new double[] { 1, 1, 4 }, new double[] { 2, 2, 1 }, 1));
		Assert.Equal(-1, dmi.DmiSignal(new double[] { 2, 2, 1 }, new double[] { 1, 1, 4 }, 1));
		Assert.Equal(0, dmi.DmiSignal(new double[] { 4, 1 }, new double[] { 1, 2 }, 1));
		// Exponential, factor 0.5: 2.375 over 1.25, and one period earlier 0.75 under 1.5.
		Assert.Equal(1, dmi.DmiSignal(new double[] { 1, 1, 4 }, new double[] { 2, 2, 1 }, 4));
		// A choice of 5 for two-value series is rejected.
		Assert.Throws<ArgumentException>(() => dmi.DmiSignal(new double[] { 4, 1 }, new double[] { 1, 2 }, 5));
	}

	[Fact]
	public void Filters()
	{
		Filters filters = new Filters();
		// (12 + 10 + 11) / 3.
		Assert.Equal(11, filters.TypicalPrice(12, 10, 11), 6);
		// (12 + 9) / 2.
		Assert.Equal(10.5, filters.MedianPrice(12, 9), 6);
	}

	[Fact]
	public void MarketStrength()
	{
		// (11 - 10) / (12 - 10).
		Assert.Equal(0.5, new MarketStrength().BalanceOfPower(10, 11, 12, 10), 6);
	}

	[Fact]
	public void MeanReversion()
	{
		MeanReversion meanReversion = new MeanReversion();
		// Typical prices 10, 12, 14: mean 12, mean deviation 4 / 3, so the latest (14 - 12) / 0.02.
		Assert.Equal(100, meanReversion.CommodityChannelIndex(new double[] { 12, 14, 16 }, new double[] { 8, 10, 12 }, new double[] { 10, 12, 14 }), 6);
		// The lows are one value short.
		Assert.Throws<ArgumentException>(() => meanReversion.CommodityChannelIndex(new double[] { 12, 14 }, new double[] { 8 }, new double[] { 10, 12 }));
	}

	[Fact]
	public void MovingAverage()
	{
		MovingAverage ma = new MovingAverage();
		// The mean of 2, 4 and 6.
		Assert.Equal(4, ma.SimpleMovingAverage(new double[] { 2, 4, 6 }), 6);
		// The midpoints 9 and 11 average 10.
		Assert.Equal(10, ma.MedianMovingAverage(new double[] { 10, 12 }, new double[] { 8, 10 }), 6);
		// sqrt(2 * 8).
		Assert.Equal(4, ma.GeometricMovingAverage(new double[] { 2, 8 }), 6);
		// 400 prices of 100 would overflow a plain product.
		Assert.Equal(100, ma.GeometricMovingAverage(Enumerable.Repeat(100.0, 400).ToArray()), 6);
		// 70 over the weight total 4.
		Assert.Equal(17.5, ma.WeightedxDayMovingAverage(new double[] { 10, 20 }, new double[] { 1, 3 }), 6);
		// Weights 1, 2 and 3: 1 + 4 + 9 = 14, over the weight total 6.
		Assert.Equal(14.0 / 6, ma.LinearlyWeightedMovingAverage(new double[] { 1, 2, 3 }), 6);
		Assert.Equal(2.5, ma.ExponentiallyWeightedMovingAverage(new double[] { 2, 4 }, 0.5), 6);
		// (110 - 100) / 100.
		Assert.Equal(0.1, ma.Kairi(110, 100), 6);
		Assert.Equal(1, ma.SimpleCrossingSignal(2, 1, 1.5, 1.5));
		Assert.Equal(-1, ma.SimpleCrossingSignal(1, 2, 1.5, 1.5));
		Assert.Equal(0, ma.SimpleCrossingSignal(2, 2, 1, 1));
		// An empty array has no mean.
		Assert.Throws<ArgumentException>(() => ma.SimpleMovingAverage(Empty));
		// The weights are one shorter than the prices.
		Assert.Throws<ArgumentException>(() => ma.WeightedxDayMovingAverage(new double[] { 10, 20 }, new double[] { 1 }));
		// A factor of 1.5 is out of range.
		Assert.Throws<ArgumentException>(() => ma.ExponentiallyWeightedMovingAverage(new double[] { 2, 4 }, 1.5));
	}

	[Fact]
	public void Oscillators()
	{
		Oscillators oscillators = new Oscillators();
		// Typical prices 11, 9, 10: the fall adds 1100 up, the rise adds 900 down.
		Assert.Equal(1100.0 / 900, oscillators.MoneyFlowIndex(new double[] { 12, 10, 11 }, new double[] { 10, 8, 9 }, new double[] { 11, 9, 10 }, new double[] { 100, 100, 100 }), 6);
		// 105 - 100.
		Assert.Equal(5, oscillators.Momentum(105, 100), 6);
		// 105 / 100.
		Assert.Equal(1.05, oscillators.RateOfChange(105, 100), 6);
		// A negative volume is rejected.
		Assert.Throws<ArgumentException>(() => oscillators.MoneyFlowIndex(new double[] { 10, 11 }, new double[] { 8, 9 }, new double[] { 9, 10 }, new double[] { 100, -1 }));
		// No step down in typical price leaves nothing to divide by.
		Assert.Throws<ArgumentException>(() => oscillators.MoneyFlowIndex(new double[] { 12, 12 }, new double[] { 10, 10 }, new double[] { 11, 11 }, new double[] { 100, 100 }));
		// A negative price is rejected.
		Assert.Throws<ArgumentException>(() => oscillators.Momentum(-1, 100));
	}

	[Fact]
	public void Stochastics()
	{
		Stochastics stochastics = new Stochastics();
		// Highest high 15 and lowest low 9 give (12 - 9) / (15 - 9) = 0.5.
		Assert.Equal(0.5, stochastics.KFastStochastic(new double[] { 12, 15, 14 }, new double[] { 10, 11, 9 }, 12), 6);
		// Choice 1 is the plain mean of 0.2, 0.4 and 0.6.
		Assert.Equal(0.4, stochastics.DStochastic(new double[] { 0.2, 0.4, 0.6 }, 1), 6);
		// Choice 2 gives sqrt(0.2 * 0.8) = 0.4.
		Assert.Equal(0.4, stochastics.DStochastic(new double[] { 0.2, 0.8 }, 2), 6);
		// Choice 3 weighs 0.2, 0.4 and 0.6 by 1, 2 and 3: 2.8 over the total 6.
		Assert.Equal(2.8 / 6, stochastics.DStochastic(new double[] { 0.2, 0.4, 0.6 }, 3), 6);
		// Choice 4 weighs the last value 0.5, the one before it 0.25, then 0.125: 0.3 + 0.1 +
		// 0.025.
		Assert.Equal(0.425, stochastics.DStochastic(new double[] { 0.2, 0.4, 0.6 }, 4), 6);
		// With the bounds 20 and 80, the pair 75 and 85 straddles 80.
		Assert.Equal(-1, stochastics.ExtremeValueSignal(20, 80, 75, 85));
		// The pair 25 and 15 straddles the lower bound 20.
		Assert.Equal(1, stochastics.ExtremeValueSignal(20, 80, 25, 15));
		// 50 and 55 straddle neither bound, which gives 0.
		Assert.Equal(0, stochastics.ExtremeValueSignal(20, 80, 50, 55));
		Assert.Equal(1, stochastics.CrossingSignal(0.6, 0.4, 0.5, 0.5));
		Assert.Equal(-1, stochastics.CrossingSignal(0.4, 0.6, 0.5, 0.5));
		// A choice of 5 is rejected.
		Assert.Throws<ArgumentException>(() => stochastics.DStochastic(new double[] { 0.2 }, 5));
		// Highs and lows of unequal length are rejected.
		Assert.Throws<ArgumentException>(() => stochastics.KFastStochastic(new double[] { 12, 15 }, new double[] { 10 }, 12));
		// A negative bound is rejected.
		Assert.Throws<ArgumentException>(() => stochastics.ExtremeValueSignal(-1, 80, 75, 85));
	}
}

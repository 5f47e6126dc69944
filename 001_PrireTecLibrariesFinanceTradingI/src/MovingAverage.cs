/*
 * Computes averages of a price series over the whole array, so the window length is the array
 * length, plus a Kairi distance and a moving-average crossing signal. MovingAverage forwards each
 * public call unchanged to a private implementation created in its constructor, and that
 * implementation keeps no state between calls. The averaging methods reject null or empty arrays
 * with ArgumentException, and the two-array methods also require equal lengths. Stochastics
 * reaches these methods through its own proxy class.
 */
using System;
using System.Runtime.InteropServices;

namespace PrireTec.Libraries.Finance.Trading.Indicators
{
	[ClassInterface(ClassInterfaceType.None)]
	public class MovingAverage
	{
		private MovingAverageImplementation reference = null;
		public MovingAverage()
		{
			reference = new MovingAverageImplementation();
		}
		public double SimpleMovingAverage( double[] historicalPrice )
		{
			return reference.simpleMovingAverage( historicalPrice );
		}
		public double MedianMovingAverage( double[] historicalHigh, double[] historicalLow )
		{
			return reference.medianMovingAverage( historicalHigh, historicalLow );
		}
		public double GeometricMovingAverage( double[] historicalValue )
		{
			return reference.geometricMovingAverage( historicalValue );
		}
		public double WeightedxDayMovingAverage( double[] historicalPrices, double[] weights )
		{
			return reference.weightedxDayMovingAverage( historicalPrices, weights );
		}
		public double LinearlyWeightedMovingAverage( double[] priceSeries )
		{
			return reference.linearlyWeightedMovingAverage( priceSeries );
		}
		public double ExponentiallyWeightedMovingAverage( double[] timeSeries, double smoothingFactor )
		{
			return reference.exponentiallyWeightedMovingAverage( timeSeries, smoothingFactor );
		}
		public double Kairi( double movingAverage, double price )
		{
			return reference.kairi( movingAverage, price );
		}
		public int SimpleCrossingSignal( double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA )
		{
			return reference.simpleCrossingSignal( lastShortMA, previousShortMA, lastLongMA, previousLongMA );
		}

        private class MovingAverageImplementation
        {
            public virtual double simpleMovingAverage(double[] historicalPrice)
            {
                if (historicalPrice == null || historicalPrice.Length == 0)
                    throw new ArgumentException("The array historicalPrice is empty.");

                double sma = 0.0;

                for (int i = 0; i < historicalPrice.Length; ++i)
                    sma += historicalPrice[i];

                return sma / historicalPrice.Length;
            }
            /// <summary>
            /// Averages the per-bar midpoint of high and low. For example, high {4,6} and low {2,4}
            /// give midpoints {3,5} and a result of 4.
            /// </summary>
            public virtual double medianMovingAverage(double[] historicalHigh, double[] historicalLow)
            {
                if (historicalHigh == null || historicalHigh.Length == 0)
                    throw new ArgumentException("The array historicalHigh is empty.");

                if (historicalLow == null || historicalLow.Length == 0)
                    throw new ArgumentException("The array historicalLow is empty.");

                if (historicalHigh.Length != historicalLow.Length)
                    throw new ArgumentException("The two arrays historicalHigh and HistoricalLow must have the same length");

                double[] seriesMedian = new double[historicalHigh.Length];

                for (int i = 0; i < historicalHigh.Length; ++i)
                    seriesMedian[i] = (historicalHigh[i] + historicalLow[i]) / 2.0;

                double mma = 0.0;

                for (int i = 0; i < seriesMedian.Length; ++i)
                    mma += seriesMedian[i];

                return mma / seriesMedian.Length;
            }
            /// <summary>
            /// nth root of the product, e.g. {2, 8} gives sqrt(16) = 4, taken as the exponential of
            /// the mean logarithm so that long series do not overflow. A zero element makes the
            /// result 0.
            /// </summary>
            public virtual double geometricMovingAverage(double[] historicalValue)
            {
                if (historicalValue == null || historicalValue.Length == 0)
                    throw new ArgumentException("The array historicalValue is empty.");

                double sum = 0.0;

                for (int i = 0; i < historicalValue.Length; ++i)
                    sum += Math.Log(historicalValue[i]);

                // A negative element has no logarithm, so the result is NaN.
                return Math.Exp(sum / historicalValue.Length);
            }
            /// <summary>
            /// Divides the weighted sum by the total weight, so the weights need not sum to 1:
            /// prices {10,20} with weights {1,3} give 70/4 = 17.5. Weights that sum to zero make
            /// the final division give infinity or NaN.
            /// </summary>
            public virtual double weightedxDayMovingAverage(double[] historicalPrices, double[] weights)
            {
                if (historicalPrices == null || historicalPrices.Length == 0)
                    throw new ArgumentException("The historicalPrices array is empty.");

                if (weights == null || weights.Length == 0)
                    throw new ArgumentException("The weights array is empty.");

                if (historicalPrices.Length != weights.Length)
                    throw new ArgumentException("The historicalPrices and weights arrays must have identical lengths");

                double summation = 0.0;
                double weightTotal = 0.0;

                for (int i = 0; i < historicalPrices.Length; ++i)
                {
                    summation += weights[i] * historicalPrices[i];
                    weightTotal += weights[i];
                }

                return summation / weightTotal;
            }
            /// <summary>
            /// Weights element i by i+1, so the last element weighs most, and the weight total is
            /// n(n+1)/2. Example: {10,20,30} gives 10+40+90 = 140 over 6, about 23.33.
            /// </summary>
            public virtual double linearlyWeightedMovingAverage(double[] priceSeries)
            {
                if (priceSeries == null || priceSeries.Length == 0)
                    throw new ArgumentException("The priceSeries array is empty.");

                double[] weightedPriceSeries = new double[priceSeries.Length];

                for (int i = 0; i < priceSeries.Length; ++i)
                    weightedPriceSeries[i] = priceSeries[i] * (i + 1);

                double linearWeightedSum = 0.0;

                for (int i = 0; i < priceSeries.Length; ++i)
                    linearWeightedSum += weightedPriceSeries[i];

                int nDaysPrices = priceSeries.Length;

                double weightSum = nDaysPrices * (nDaysPrices + 1) / 2.0;

                return linearWeightedSum / weightSum;
            }
            /// <summary>
            /// Treats the last element as the newest: it gets weight a, the one before it a(1-a),
            /// and so on. The weights are not rescaled, so they sum to 1-(1-a)^n. For example,
            /// {10,20} with a = 0.5 gives 0.5·20 + 0.25·10 = 12.5. With a = 1 the result is the
            /// last element, since Math.Pow(0,0) is 1; with a = 0 it is 0.
            /// </summary>
            public virtual double exponentiallyWeightedMovingAverage(double[] timeSeries, double smoothingFactor)
            {
                if (timeSeries == null || timeSeries.Length == 0)
                    throw new ArgumentException("The timeSeries array is empty.");

                if (smoothingFactor < 0.0 || smoothingFactor > 1.0)
                    throw new ArgumentException("The smoothing factor does not lie in the closed range [0.1].");

                double summation = 0.0;

                for (int i = 0; i < timeSeries.Length; ++i)
                    summation += smoothingFactor * Math.Pow((1.0 - smoothingFactor), i) * timeSeries[timeSeries.Length - i - 1];

                return summation;
            }
            /// <summary>
            /// Gives the gap of the average above the price, relative to the price. For example, an
            /// average of 110 and a price of 100 give 0.1, and a price below the average gives a
            /// positive value.
            /// </summary>
            public virtual double kairi(double movingAverage, double price)
            {
                return (movingAverage - price) / price;
            }
            /// <summary>
            /// Returns 1 when the short average moves from at or below the long one to above it, -1
            /// for the opposite move, and 0 otherwise. Example: previous short 9 and long 10, then
            /// last short 11 and long 10, gives 1. Equal previous values count as a starting point
            /// for either cross.
            /// </summary>
            public virtual int simpleCrossingSignal(double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA)
            {
                if (lastShortMA > lastLongMA && previousShortMA <= previousLongMA)
                    return 1;
                else if (lastShortMA < lastLongMA && previousShortMA >= previousLongMA)
                    return -1;
                else
                    return 0;
            }
        }
    }
}

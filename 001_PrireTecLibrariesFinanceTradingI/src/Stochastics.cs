/*
 * Computes a fast stochastic value over a high/low window and smooths a series of such values into
 * a D value with one of four averages. It also turns pairs of readings into signals of 1, -1 or 0.
 * Stochastics forwards each call to a private implementation built in its constructor. That
 * implementation creates a MovingAverage wrapper on the first dStochastic call and keeps it in a
 * field for later calls. A failure while constructing the wrapper surfaces as
 * ReferencedServiceException, which carries the original exception as its inner exception.
 */
using System;
using System.Runtime.InteropServices;

namespace PrireTec.Libraries.Finance.Trading.Indicators
{
	public class ReferencedServiceException : System.ApplicationException
	{
		public ReferencedServiceException( string message ) : base( message )
		{
		}
		public ReferencedServiceException( string message, Exception e ) : base( message, e )
		{
		}
	}

	[ClassInterface(ClassInterfaceType.None)]
	public class Stochastics
	{
		private StochasticsImplementation reference = null;
		public Stochastics()
		{			
			reference = new StochasticsImplementation();
		}
		public double KFastStochastic( double[] high, double[] low, double close )
		{
			return reference.kFastStochastic( high, low, close );
		}
		public double DStochastic( double[] stochastic, int method )
		{
			return reference.dStochastic( stochastic, method );
		}
		public int ExtremeValueSignal( double extremeLow, double extremeHigh, double lastStochastic, double previousStochastic )
		{
			return reference.extremeValueSignal( extremeLow, extremeHigh, lastStochastic, previousStochastic );
		}
		public int CrossingSignal( double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, double secondStochasticPrevious )
		{
			return reference.crossingSignal( firstStochasticLast, firstStochasticPrevious, secondStochasticLast, secondStochasticPrevious );
		}

        private class StochasticsImplementation
        {
            #region Proxy Management

            /// <summary>
            /// Wraps any exception thrown while constructing the proxy, and so MovingAverage, in
            /// ReferencedServiceException. ArgumentException thrown by the calculations themselves
            /// is not wrapped.
            /// </summary>
            private MovingAverageProxy createMovingAverageInstance()
            {
                try
                {
                    return new MovingAverageProxy();
                }
                catch (Exception e)
                {
                    throw new ReferencedServiceException("Exception caught while instantiating the MovingAverage class. Nested exception is: ", e);
                }
            }

            /// <summary>
            /// Null until the first dStochastic call assigns it; later calls reuse the same proxy.
            /// </summary>
            private MovingAverageProxy movingaverage = null;

            #endregion

            /// <summary>
            /// Places close within the range from the lowest low to the highest high, as a
            /// fraction: high {10,12}, low {8,9} and close 11 give (11-8)/(12-8) = 0.75. A close
            /// outside the range gives a value below 0 or above 1. A window whose highest high
            /// equals its lowest low divides by zero, giving infinity or NaN.
            /// </summary>
            public virtual double kFastStochastic(double[] high, double[] low, double close)
            {
                if (high == null || high.Length == 0)
                    throw new ArgumentException("The array high is empty.");

                if (low == null || low.Length == 0)
                    throw new ArgumentException("The array low is empty.");

                if (high.Length != low.Length)
                    throw new ArgumentException("The length of the Low and High array's length should be identical.");

                double lowMinimum = low[0];

                for (int i = 1; i < low.Length; ++i)
                {
                    if (low[i] < lowMinimum)
                        lowMinimum = low[i];
                }

                double highMaximum = high[0];

                for (int i = 1; i < high.Length; ++i)
                {
                    if (high[i] > highMaximum)
                        highMaximum = high[i];
                }

                return (close - lowMinimum) / (highMaximum - lowMinimum);
            }

            /// <summary>
            /// Method codes are 1 simple, 2 geometric, 3 linearly weighted, and 4 exponentially
            /// weighted with smoothing factor 0.5. The array is checked before the proxy is
            /// created, so an empty input never triggers construction. Argument errors from the
            /// chosen average come back unwrapped.
            /// </summary>
            public virtual double dStochastic(double[] fast_stochastic, int method)
            {
                if (fast_stochastic == null || fast_stochastic.Length == 0)
                    throw new ArgumentException("The array fast_stochastic is empty.");

                if (movingaverage == null)
                    movingaverage = createMovingAverageInstance();

                if (method == 1)
                    return movingaverage.simpleMovingAverage(fast_stochastic);
                else if (method == 2)
                    return movingaverage.geometricMovingAverage(fast_stochastic);
                else if (method == 3)
                    return movingaverage.linearlyWeightedMovingAverage(fast_stochastic);
                else if (method == 4)
                    return movingaverage.exponentiallyWeightedMovingAverage(fast_stochastic, 0.5);
                else
                    throw new ArgumentException("The `method' parameter must be one of 1,2,3,4");
            }

            /// <summary>
            /// Thresholds are checked against [0,100], while kFastStochastic returns fractions of
            /// 1.
            /// </summary>
            public virtual int extremeValueSignal(double extremeLow, double extremeHigh, double lastStochastic, double previousStochastic)
            {
                if (extremeLow > 100.0 || extremeLow < 0.0)
                    throw new ArgumentException("The extremeLow must lie in the interval [0,100].");

                if (extremeHigh > 100.0 || extremeHigh < 0.0)
                    throw new ArgumentException("The extremeHigh must lie in the interval [0.100].");

                // Returns -1 when the reading falls from at or above extremeHigh to below it, 1
                // when it rises from at or below extremeLow to above it, and 0 otherwise. The high
                // test runs first, so it wins if both hold. Example with thresholds 20 and 80:
                // previous 85 and last 75 give -1; previous 15 and last 25 give 1.
                if (previousStochastic >= extremeHigh & lastStochastic < extremeHigh)
                    return -1;
                else if (previousStochastic <= extremeLow & lastStochastic > extremeLow)
                    return 1;
                else
                    return 0;
            }

            /// <summary>
            /// Returns 1 when the first series moves from at or below the second to above it, -1
            /// for the opposite move, and 0 otherwise. For example, first 0.4 then 0.6 against
            /// second 0.5 then 0.5 gives 1.
            /// </summary>
            public virtual int crossingSignal(double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, double secondStochasticPrevious)
            {
                if (firstStochasticPrevious <= secondStochasticPrevious & firstStochasticLast > secondStochasticLast)
                    return 1;
                else if (firstStochasticPrevious >= secondStochasticPrevious & firstStochasticLast < secondStochasticLast)
                    return -1;
                else
                    return 0;
            }

            #region Proxies and Helpers

            /// <summary>
            /// Adapter that exposes the public MovingAverage methods under lower-case names. Each
            /// method passes its arguments through unchanged and returns the result.
            /// </summary>
            private class MovingAverageProxy
            {
                private MovingAverage reference = null;

                public MovingAverageProxy()
                {
                    reference = new MovingAverage();
                }

                public double simpleMovingAverage(double[] historicalPrice)
                {
                    return reference.SimpleMovingAverage(historicalPrice);
                }

                public double medianMovingAverage(double[] historicalHigh, double[] historicalLow)
                {
                    return reference.MedianMovingAverage(historicalHigh, historicalLow);
                }

                public double geometricMovingAverage(double[] historicalValue)
                {
                    return reference.GeometricMovingAverage(historicalValue);
                }

                public double weightedxDayMovingAverage(double[] historicalPrices, double[] weights)
                {
                    return reference.WeightedxDayMovingAverage(historicalPrices, weights);
                }

                public double linearlyWeightedMovingAverage(double[] priceSeries)
                {
                    return reference.LinearlyWeightedMovingAverage(priceSeries);
                }

                public double exponentiallyWeightedMovingAverage(double[] timeSeries, double smoothingFactor)
                {
                    return reference.ExponentiallyWeightedMovingAverage(timeSeries, smoothingFactor);
                }

                public double kairi(double movingAverage, double price)
                {
                    return reference.Kairi(movingAverage, price);
                }

                public int simpleCrossingSignal(double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA)
                {
                    return reference.SimpleCrossingSignal(lastShortMA, previousShortMA, lastLongMA, previousLongMA);
                }
            }
            #endregion
        }
	}
}

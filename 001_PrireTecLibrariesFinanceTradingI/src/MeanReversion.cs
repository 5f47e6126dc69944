/*
 * Scores how far the most recent bar's typical price sits from the average typical price of the
 * whole series, as a commodity channel index. MeanReversion only forwards to a private
 * implementation that its constructor builds. That implementation validates the three parallel
 * arrays and averages the per-bar typical prices. It then takes the mean absolute deviation from
 * that average, scales it by 0.015, and divides the last bar's distance by the result.
 */
using System;
using System.Runtime.InteropServices;
namespace PrireTec.Libraries.Finance.Trading.Indicators
{
	[ClassInterface(ClassInterfaceType.None)]
	public class MeanReversion
	{
		private MeanReversionImplementation reference = null;

		public MeanReversion()
		{
			reference = new MeanReversionImplementation();
		}
		public double CommodityChannelIndex( double[] high, double[] low, double[] closing )
		{
			return reference.commodityChannelIndex( high, low, closing );
		}

		private class MeanReversionImplementation
		{
			public virtual double commodityChannelIndex( double[] high, double[] low, double[] close )
			{
				// Null arrays fail here on .Length with NullReferenceException. Empty arrays pass
				// every check and are rejected later, when simpleMovingAverage is given an empty
				// array.
				if ( high.Length!=low.Length || low.Length!=close.Length )
					throw new ArgumentException("The three arrays high, low, close do not have the same length." );

				// Zero passes these checks; only negative values are rejected.
				for ( int i=0; i<high.Length; ++i )
					if ( high[i] < 0.0 ) throw new ArgumentException( "The `high' array contains an element which is not positive." );

				for ( int i=0; i<low.Length; ++i )
					if ( low[i] < 0.0 ) throw new ArgumentException( "The `low' array contains an element which is not positive." );

				for ( int i=0; i<close.Length; ++i )
					if ( close[i] < 0.0 ) throw new ArgumentException( "The `close' array contains an element which is not positive." );

				double[] typical_price = new double[high.Length];

				for ( int i=0; i<high.Length; ++i )
					typical_price[i] = typicalPrice( high[i], low[i], close[i] );

				// Example: high {3,6}, low {1,2} and close {2,4} give typical prices {2,4}, so tp
				// is 3. The deviations are {1,1}, dev is 0.015, and the result is (4-3)/0.015 ≈
				// 66.7.
				double tp = simpleMovingAverage( typical_price );

				double[] deviations = new double[high.Length];

				for ( int i=0; i<typical_price.Length; ++i )
					deviations[i] = Math.Abs( typicalPrice( high[i], low[i], close[i] )-tp );

				// If every typical price is equal, dev is 0 and the final division gives NaN.
				double dev = 0.015 * simpleMovingAverage( deviations );

				// The last bar, the most recent one, is scored.
				return (typicalPrice( high[high.Length-1], low[low.Length-1], close[close.Length-1] )-tp)/dev;
			}
			public virtual double simpleMovingAverage( double[] historicalPrice )
			{
				if ( historicalPrice == null || historicalPrice.Length==0 )
					throw new ArgumentException( "The array historicalPrice is empty." );

				double sma = 0.0;
				
				for ( int i=0; i<historicalPrice.Length; ++i )
					sma += historicalPrice[i];
				
				return sma/historicalPrice.Length;
			}
			public virtual double typicalPrice( double high, double low, double close )
			{
				return ( high + low + close ) / 3.0;
			}
		}
	}
}

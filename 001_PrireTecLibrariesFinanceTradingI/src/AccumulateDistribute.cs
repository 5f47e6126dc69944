/*
 * Computes accumulation/distribution values from high, low and volume inputs, for one bar or for a
 * whole period, plus a Chaikin oscillator and Chaikin money flow built on them. The public class
 * holds one private implementation object, created in its constructor. Each public method forwards
 * its arguments to the matching lower-case method and returns that result unchanged. Inside the
 * implementation, the period form folds its arrays into one high, one low and one volume and then
 * calls the single-bar formula. The oscillator runs that formula on each bar before smoothing the
 * results with a private exponentially weighted average. No state changes after construction, so
 * the methods can be called in any order.
 */
using System;

namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// This class implements the Accumulation / Distribution indicator.
	// Typically a spike in the indicator coupled with a strong 'number of shares outstanding' replica corresponding to
	// the period of spiking signals liquidation of the asset. This will typically result in a slow-down or outright
	// sell-off on the traded asset.
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class AccumulateDistribute {
		/// <summary>
		/// Set once by the constructor; every public method dereferences it, so it must not be
		/// reassigned to null.
		/// </summary>
		private AccumulateDistributeImplementation reference = null;
			
		public AccumulateDistribute() {
			reference = new AccumulateDistributeImplementation ();
		}
		
		public double AccumulationDistribution(double high, double low, double volume) {
			return (reference.accumulationDistribution (high,low,volume));
		}
		
		public double AccumulationDistributionPeriod(double[] highs, double[] lows, double[] volume) {
			
			return (reference.accumulationDistributionPeriod (highs,lows,volume));
		}
		
		public double ChaikinOscillator(double[] high, double[] low, double[] volume, double smoothingFactor) {
			
			return (reference.chaikinOscillator(high,low,volume, smoothingFactor));
		}
		
		public double ChaikinMoneyFlow(double[] high, double[] low, double[] closing, double[] volume) {
			
			return (reference.chaikinMoneyFlow (high,low,closing,volume));
		}
		
		private class AccumulateDistributeImplementation {
			/// <summary>
			/// Returns (high - low) * volume / high, which is the bar's range as a fraction of its
			/// high, scaled by volume. For high 10, low 8 and volume 1000 the result is 2 * 1000 /
			/// 10 = 200. The check rejects only negative inputs, so zeros get through.
			/// </summary>
			public virtual double accumulationDistribution(double high, double low, double volume) {
				if ((high < 0) || (low < 0) || (volume < 0))
					throw new ArgumentException("Each of the three parameters high, low, volume must be strictly positive.");
					
				return (high - low) * volume / high;					
			}
			
			/// <summary>
			/// Collapses the period into its highest high, lowest low and summed volume, then feeds
			/// those to the single-bar formula. For highs {10, 12}, lows {8, 9} and volumes {100,
			/// 200} that gives (12 - 8) * 300 / 12 = 100. Empty arrays pass every check and arrive
			/// as 0, double.MaxValue and 0, which gives NaN.
			/// </summary>
			public virtual double accumulationDistributionPeriod(double[] highs, double[] lows, double[] volume) {				
				if ((highs.Length != lows.Length) || (lows.Length != volume.Length))
					throw new ArgumentException("The three arrays highs, lows, volume must have the same length.");
					
				for (int j = 0; j < highs.Length; j++) {
					if (highs[j] < 0)
						throw new ArgumentException ("An element of the highs array is a strictly negative number.");
				}
				for (int j = 0; j < lows.Length; j++) {
					if (lows[j] < 0)
						throw new ArgumentException ("An element of the lows array is a strictly negative number.");
				}
				for (int j = 0; j < volume.Length; j++) {
					if (volume[j] < 0)
						throw new ArgumentException ("An element of the volume array is a strictly negative number.");
				}
				// Starting the maximum at 0 is enough because negative highs were rejected above;
				// likewise the first low always replaces double.MaxValue.
				double highMaxPeriod = 0.0;
				double lowMinPeriod = double.MaxValue;
				double volumeTotal = 0.0;
					
				for (int i = 0; i < highs.Length; i++) {
					highMaxPeriod = Math.Max (highMaxPeriod, highs[i]);
				}
				for (int i = 0; i < lows.Length; i++) {
					lowMinPeriod = Math.Min (lowMinPeriod, lows[i]);
				}
				for (int i = 0; i < volume.Length; i++) {
					volumeTotal += volume[i];	
				}
				
				return accumulationDistribution(highMaxPeriod, lowMinPeriod, volumeTotal);
			}
									
			/// <summary>
			/// Day-over-day difference: positive when today's value is higher, negative when it is
			/// lower, and zero when it is unchanged.
			/// </summary>
			public virtual double accumulationDistributionChange(double yesterdaysValue, double todaysValue) {
				return todaysValue - yesterdaysValue;	
			}
			
			public virtual double accumulationDistributionPeriodChange(double previousPeriodsValue, double latestPeriodsValue) {
				return latestPeriodsValue - previousPeriodsValue;	
			}
									
			/// <summary>
			/// Only the last 3 and the last 10 elements, the most recent ones, are read, so every
			/// array needs at least 10 elements or the copy loops throw IndexOutOfRangeException.
			/// Older elements are ignored.
			/// </summary>
			public virtual double chaikinOscillator(double[] high, double[] low, double[] volume, double smoothingFactor) {
				if ((high.Length != low.Length) || (low.Length != volume.Length)) 
					throw new ArgumentException("The three arrays high, low, volume must has the same length");	
							
				if ((smoothingFactor < 0) || (smoothingFactor > 1))
					throw new ArgumentException("The value given for the smoothing factor must lie within the closed interval [0,1].");
					
				double[] high3 = new double[3];
				double[] low3 = new double[3];
				double[] volume3 = new double[3];
				for (int i=0;i<3;i++) {
					high3[i]=high[high.Length-3+i];
					low3[i]=low[low.Length-3+i];
					volume3[i]=volume[volume.Length-3+i];
				}
				
				double[] high10 = new double[10];
				double[] low10 = new double[10];
				double[] volume10 = new double[10];
				
				for (int i=0;i<10;i++) {
					high10[i]=high[high.Length-10+i];
					low10[i]=low[low.Length-10+i];
					volume10[i]=volume[volume.Length-10+i];
				}
				
				double[] ad10 = new double[10];
				double[] ad3 = new double[3];
							
				for (int i=0;i<3;i++) 
					ad3[i]=accumulationDistribution(high3[i],low3[i],volume3[i]);
				for (int i=0;i<10;i++) 
					ad10[i]=accumulationDistribution(high10[i],low10[i],volume10[i]);
				
				// Both averages use the same smoothing factor. The result is the smoothed 3-bar
				// value minus the smoothed 10-bar value, which is positive when the recent bars
				// carry larger values.
				return exponentiallyWeightedMovingAverage(ad3, smoothingFactor)-exponentiallyWeightedMovingAverage(ad10, smoothingFactor);	
			}
			
			/// <summary>
			/// Each bar's multiplier ((close - low) - (high - close)) / (high - low) runs from -1
			/// at a close on the low to +1 at a close on the high. It is weighted by volume,
			/// summed, and divided by total volume. For bars (12, 8, close 11, volume 100) and (10,
			/// 8, close 8, volume 100) the terms are 50 and -100, so the result is -50 / 200 =
			/// -0.25.
			/// </summary>
			public virtual double chaikinMoneyFlow(double[] high, double[] low, double[] close, double[] volume) {
				if ((high.Length != low.Length) || (low.Length != close.Length) || (close.Length != volume.Length))
					throw new ArgumentException("The three arrays high, low, close, volume do not have the same length");
					
				for (int i = 0; i < high.Length; i++) {
					if (high[i] < 0)
						throw new ArgumentException ("An element of the highs array is a strictly negative number.");
				}
				for (int i = 0; i < low.Length; i++) {
					if (low[i] < 0)
						throw new ArgumentException ("An element of the lows array is a strictly negative number.");
				}
				for (int i = 0; i < close.Length; i++) {
					if (close[i] < 0)
						throw new ArgumentException ("An element of the close array is a strictly negative number.");
				}
				for (int i = 0; i < volume.Length; i++) {
					if (volume[i] < 0)
						throw new ArgumentException ("An element of the volume array is a strictly negative number.");
				}
				
				double[] moneyFlowVolume = new double[high.Length];
				for (int i = 0; i < high.Length; i++) 
					moneyFlowVolume[i] = (((close[i] - low[i]) - (high[i] - close[i])) / (high[i] - low[i])) * volume[i];
				
				double totalMoneyFlowVolume = 0.0;
				double totalVolume = 0.0;
				
				for (int i = 0; i < high.Length; i++) {
					totalMoneyFlowVolume += moneyFlowVolume[i];
					totalVolume += volume[i];
				}
				
				return totalMoneyFlowVolume / totalVolume;
			}
			
			/// <summary>
			/// Weights the newest element by the smoothing factor and each older element by a
			/// further factor of (1 - smoothingFactor), then sums without dividing by the total
			/// weight. For {1, 2, 3} with 0.5 this is 0.5*3 + 0.25*2 + 0.125*1 = 2.125. A factor of
			/// 1 returns only the newest element, and a factor of 0 returns 0.
			/// </summary>
			private double exponentiallyWeightedMovingAverage(double[] timeSeries, double smoothingFactor) {
				if ((timeSeries.Length == 0) || (timeSeries == null))
					throw new ArgumentException("The timeSeries array is empty.");
					
				if ((smoothingFactor < 0) || (smoothingFactor > 1))
					throw new ArgumentException("The smoothing factor does not lie in the closed range [0.1].");
				
				double sum = 0.0;
				for (int i = 0; i < timeSeries.Length; i++) {					
					sum = sum + (smoothingFactor * Math.Pow(1 - smoothingFactor, i) * timeSeries[(timeSeries.Length - 1) - i]);
				}		
				return sum;
			}
		}
	}
}

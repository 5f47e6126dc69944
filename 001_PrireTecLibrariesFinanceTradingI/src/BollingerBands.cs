/*
 * Computes lower and upper Bollinger band levels as the mean of a price array, shifted down or up
 * by a chosen number of standard deviations. The public class forwards each call to a private
 * implementation created in its constructor. Both band methods validate the multiplier, then
 * combine the simple moving average with the square root of the variance helper. Nothing is stored
 * between calls.
 */
using System;

namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// This class computes the Bollinger Bands indicator.	
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class BollingerBands {
		private BollingerBandsImplementation reference = null;
			
		public BollingerBands() {
			reference = new BollingerBandsImplementation ();
		}
		
		public double BollingerBandsLower(double[] historicalPrices, double standardDeviationLevel) {
			return (reference.bollingerBandsLower (historicalPrices, standardDeviationLevel));
		}
			
		public double BollingerBandsHigher(double[] historicalPrices, double standardDeviationLevel) {
			return (reference.bollingerBandsHigher (historicalPrices, standardDeviationLevel));
		}
				
		private class BollingerBandsImplementation {			
			/// <summary>
			/// For prices {2, 4, 6} and a multiplier of 2, the mean is 4, the variance 8/3 and the
			/// deviation about 1.633. The lower band is then about 0.734 and the upper band about
			/// 7.266. A multiplier of 0 returns the mean itself.
			/// </summary>
			public virtual double bollingerBandsLower(double[] historicalPrices, double standardDeviationLevel) {
				if ((historicalPrices.Length == 0) || (historicalPrices == null))
					throw new ArgumentException ("The array historicalPrices is empty.");
				
				if (standardDeviationLevel < 0)
					throw new ArgumentException ("The number of standard deviations considered must be a positive number.");
					
				double smaLevel = simpleMovingAverage(historicalPrices);
				double sstdDev = sampleStdDeviation(historicalPrices);
				
				return (smaLevel - standardDeviationLevel * sstdDev);
			}
			
			public virtual double bollingerBandsHigher(double[] historicalPrices, double standardDeviationLevel) {
				if ((historicalPrices.Length == 0) || (historicalPrices == null))
					throw new ArgumentException ("The array historicalPrices is empty.");
				if (standardDeviationLevel < 0)
					throw new ArgumentException ("The number of standard deviation shifts must be positive.");
					
				double smaLevel = simpleMovingAverage(historicalPrices);
				double sstdDev = sampleStdDeviation(historicalPrices);
				
				return (smaLevel + standardDeviationLevel * sstdDev);
			}
			
			/// <summary>
			/// Divides the sum of squared deviations from the mean by the element count n, not by n
			/// - 1, so {2, 4, 6} gives 8 / 3. An empty array gives NaN.
			/// </summary>
			public virtual double sampleVariance(double[] aSet) {
				if (aSet == null)
					throw new ArgumentException("The present data set is empty.");
					
				int i, j;
				double u, sampleVariance;
				double partialSum;
				partialSum = 0.0;
				sampleVariance = 0.0;
				
				for (i=0;i<aSet.Length;i++) 
					partialSum += aSet[i];
								
				u = partialSum / aSet.Length;
				
				for (j=0;j<aSet.Length;j++)
					sampleVariance += Math.Pow(aSet[j] - u, 2);
				
				sampleVariance = sampleVariance / aSet.Length;
						
				return (sampleVariance);			
			}
			
			/// <summary>
			/// Square root of the n-divided variance above, so {2, 4, 6} gives about 1.633.
			/// </summary>
			public virtual double sampleStdDeviation(double[] aSet) {
				if (aSet == null)
					throw new ArgumentException ("The present data data in empty.");
					
				return (Math.Sqrt(sampleVariance(aSet)));			
			}
			
			public virtual double arithmeticMean(double[] aSet) {
				if (aSet == null)
					throw new ArgumentException ("The present data set is empty.");
					
				int i;
				double sum;
				sum = 0.0;
				for (i=0;i<aSet.Length;i++) 
					sum += aSet[i];
				return (sum/aSet.Length);	
			}
			
			/// <summary>
			/// Plain arithmetic average of the whole array; the moving window is whatever slice the
			/// caller passes in.
			/// </summary>
			public virtual double simpleMovingAverage(double[] historicalPrice) {
				if ((historicalPrice == null) || (historicalPrice.Length == 0))
					throw new ArgumentException ("The array historicalPrice is empty.");
					
				double totalPrices;
				totalPrices = 0.0;

				for (int i = 0; i < historicalPrice.Length; i++)
					totalPrices += historicalPrice[i];
				
				return (totalPrices / historicalPrice.Length);				
			}
		}
	}
}

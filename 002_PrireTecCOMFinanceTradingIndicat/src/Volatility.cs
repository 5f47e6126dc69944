using System;
using System.Runtime.InteropServices;

namespace PrireTec.COM.Finance.Trading.Indicators
	{
    /// <summary>
    /// COM clients see only the COM_Volatility members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
	public class Volatility: COM_Volatility
		{
		private VolatilityImplementation reference = null;

		public Volatility() {
			reference = new VolatilityImplementation(); 
			}
			
		/// <summary>
		/// The Chaikin Oscillator is the measure of the volatility of an underlying asset and is based on the high-low
		/// differential of asset's price. The function takes into account a number of periods needed to calculate
		/// the index (starting date is specified).
		/// </summary>
		public double[] ChaikinVolatility(double[] highs, double[] lows, int lengthOfMA, int noOfPeriods) {
			return reference.chaikinVolatility(highs, lows, lengthOfMA, noOfPeriods);
			}
			
		/// <summary>
		/// The historical asset price volatility is a sample standard deviation of the natural logarithms of the
		/// daily returns of an asset's price.
		/// </summary>
		public double HistoricalEstimate(double[] assetPrices) {
			return reference.historicalEstimate(assetPrices);
			}
			
		/// <summary>
		/// The function of this function is to estimate the error of the historical estimate of the volatility of 
		/// a certain instrument. The higher the error, the more unstable is the estimate. The argument numberOfPeriods
		/// is the number of observations used to calculate the estimate. The argument volatilityEstimate is the output value
		/// of the function by the name HistoricalEstimate implemeted above.
		/// </summary>
		public double HistoricalEstimateStandardError(double numberOfPeriods, double volatilityEstimate) {
			return reference.historicalEstimateStandardError(numberOfPeriods, volatilityEstimate);
			}
		
		/// <summary>
		/// This function returns a historic estimate of asset price volatility adjusted for dividends paid.
		/// </summary>
		public double HistoricalEstimateWithDividends(double[] assetPrices, double[] dividendsPaid) {
			return reference.historicalEstimateWithDividends(assetPrices, dividendsPaid);
			}
		
		/// <summary>
		/// The functions returns the log of the returns of an instrument during a particular period. The function
		/// takes two arguments: the price of an asset at the end of a period and the price of the asset at the beginning
		/// of the period (returns are calculated on time-continuous basis)
		/// </summary>
		public double ReturnDuringithPeriod(double ithPeriodAssetPrice, double i_1thPeriodAssetPrice) {
			return reference.returnDuringithPeriod(ithPeriodAssetPrice, i_1thPeriodAssetPrice);
			}
		
		private class VolatilityImplementation {
			
			/// <summary>
			/// The Chaikin Oscillator is the measure of the volatility of an underlying asset and is based on the high-low
			/// differential of asset's price. The function takes into account a number of periods needed to calculate
			/// the index (starting date is specified).
			/// </summary>
			public virtual double[] chaikinVolatility(double[] highs, double[] lows, int lengthOfMA, int noOfPeriods) {
				
				// These checks keep noOfPeriods no larger than the number of moving averages, so
				// chaikinIndices never gets a negative length.
				validateVolatilityStandardParameters(highs,lows,lengthOfMA,noOfPeriods);
				double[] intraDayDifferences = new double[highs.Length];
				// This array is replaced at the next assignment from exponentiallyMovingAverage.
				// Only its length is used, to size chaikinIndices.
				double[] movingAverages = new double[intraDayDifferences.Length-lengthOfMA+1];
				double[] chaikinIndices = new double[movingAverages.Length-noOfPeriods];
				
				for(int i = 0; i<highs.Length; ++i) intraDayDifferences[i] = highs[i]-lows[i];
				movingAverages = exponentiallyMovingAverage(intraDayDifferences,lengthOfMA);
				// i and j walk back together, so chaikinIndices[j] is the percent change from MA[i
				// - noOfPeriods] to MA[i]. For example, 10 to 12 gives 20. A zero earlier average
				// yields infinity or NaN.
				for(int i = movingAverages.Length-1, j = chaikinIndices.Length-1; i>=noOfPeriods; --i, --j)
					chaikinIndices[j] = (movingAverages[i]-movingAverages[i-noOfPeriods])/movingAverages[i-noOfPeriods]*100;
				return chaikinIndices;
				}
		
		/// <summary>
		/// The historical asset price volatility is a sample standard deviation of the natural logarithms of the
		/// daily returns of an asset's price.
		/// </summary>
		public virtual double historicalEstimate(double[] assetPrices) {
			
			// No input validation is done here.
			double totalLogOfReturns = 0;
			double estimatedMeanReturn;
			double[] logarithmicReturns = new double[assetPrices.Length-1];
			 // Each return is ln(prices[i] / prices[i+1]), with the later element used as the
			 // divisor.
			 for(int i=0;i<assetPrices.Length-1;i++) logarithmicReturns[i]=Math.Log(assetPrices[i]/assetPrices[i+1]);
			 for(int i=0;i<logarithmicReturns.Length;i++) totalLogOfReturns = totalLogOfReturns + logarithmicReturns[i];
			estimatedMeanReturn = totalLogOfReturns/logarithmicReturns.Length;
			
			double totalReturnCalculatedSquares = 0;
			for(int i=0; i<logarithmicReturns.Length;i++) totalReturnCalculatedSquares=totalReturnCalculatedSquares+Math.Pow(logarithmicReturns[i]-estimatedMeanReturn,2);
			
			// This divides by n - 1 to give a sample deviation. With a single return the divisor
			// is zero, so the result is not a finite number.
			return Math.Sqrt(1/(logarithmicReturns.Length-1.0)*totalReturnCalculatedSquares);
			}
			

			/// <summary>
			/// The function of this function is to estimate the error of the historical estimate of the volatility of 
			/// a certain instrument. The higher the error, the more unstable is the estimate. The argument numberOfPeriods
			/// is the number of observations used to calculate the estimate. The argument volatilityEstimate is the output value
			/// of the function by the name HistoricalEstimate implemeted above.
			/// </summary>
			public virtual double historicalEstimateStandardError(double numberOfDays, double volatilityEstimate) {
				// The result is sigma / sqrt(2n). For example, 0.2 with 50 days gives 0.2 / 10 =
				// 0.02.
				return volatilityEstimate/Math.Pow(2.0*numberOfDays, 0.5);
				}
		
		public virtual double historicalEstimateWithDividends(double[] assetPrices, double[] dividendsPaid) {
			// Only the lengths are compared here. Each dividend is added to the price at the
			// same index in the numerator of that period's return only: the adjusted series is
			// chained back from the last price so that each ratio is (price + dividend) / the
			// price one step later.
			if(assetPrices.Length!=dividendsPaid.Length) throw new IndicatorsException("The number of asset prices must be equal to the number of dividends paid.");
			double[] adjustedAssetPrices = new double[assetPrices.Length];
			for(int i = assetPrices.Length-1; i>=0; --i) adjustedAssetPrices[i] = (i==assetPrices.Length-1) ? assetPrices[i] : adjustedAssetPrices[i+1]*(assetPrices[i] + dividendsPaid[i])/assetPrices[i+1];
			return historicalEstimate(adjustedAssetPrices);
			}
			
			
		/// <summary>
		/// The functions returns the log of the returns of an instrument during a particular period. The function
		/// takes two arguments: the price of an asset at the end of a period and the price of the asset at the beginning
		/// of the period (returns are calculated on time-continuous basis)
		/// </summary>
		public virtual double returnDuringithPeriod(double ithDayAssetPrice, double i_1thDayAssetPrice) {
			// Prices of 110 and 100 give ln(1.1), about 0.0953.
			return Math.Log(ithDayAssetPrice/i_1thDayAssetPrice);
			}


		
		/// <summary>
		/// This function smoothes the historic data using the traditional exponentially weighted moving average formula.
		/// The function takes as an argument 
		/// 1) an array of historical values and 
		/// 2) length of MA 
		/// The function also assumes the initial value of the smoothing factor alfa to be equal to 2/(1+interval),
		/// where interval corresponds to the length of MA
		/// </summary>
		private double[] exponentiallyMovingAverage(double[] historicalValues, int lengthOfMA) {
			validateStandardMAParameters(historicalValues, lengthOfMA);
			// A length of 3 gives alpha 0.5, and a length of 1 gives 1.
			double smoothingFactor = 2.0/(lengthOfMA+1);
			// One weighted value is produced for each window of lengthOfMA values.
			double[] smoothedArray = new double[historicalValues.Length-lengthOfMA+1];
			int timeCounter = smoothedArray.Length;
			while (--timeCounter>=0) smoothedArray[timeCounter]=oneExponentiallyWeightedMovingAverage(historicalValues, smoothingFactor, timeCounter, lengthOfMA);
			return smoothedArray;
			}
			
		/// <summary>
		/// This function returns a value for one single moving average. It is designed as a helper function for 
		/// the function defined above.
		/// </summary>
		private double oneExponentiallyWeightedMovingAverage(double[] historicalValues, double smoothingFactor, int startIndex, int lengthOfMA) {
			double result = 0.0;
			double oneMinusSF = 1-smoothingFactor;

			// The highest index in a window gets weight 1, and each earlier index is multiplied by
			// a further (1 - alpha). With length 3 and alpha 0.5, a window x0, x1, x2 gives 0.5 *
			// (x2 + 0.5x1 + 0.25x0). Those weights sum to 0.875, not to 1.
			for (int historicalValuesIndex = startIndex+lengthOfMA, valuesIndex = 0; --historicalValuesIndex>=startIndex; ++valuesIndex) {
				result+=(historicalValues[historicalValuesIndex]*Math.Pow(oneMinusSF, valuesIndex));
				}
			return smoothingFactor*result;
			}
			
		/// <summary>
		/// The function validates the arguments of the functions.
		/// </summary>
		private void validateStandardMAParameters(double[] historicalValues, int lengthOfMA) {
			if(historicalValues==null||historicalValues.Length==0) throw new ArgumentException("The array of historical values must contain at least one element");
			if(lengthOfMA<1) throw new ArgumentException("The length of the moving average must be greater than one (" + lengthOfMA + " < 1)");
			if(lengthOfMA>historicalValues.Length) throw new ArgumentException("The length of the moving average must not exceed the length of the historical prices period ("+lengthOfMA+" > "+historicalValues.Length+")");
			}
			
			/// <summary>
			/// The function validates the arguments of the functions.
			/// </summary>
		private void validateVolatilityStandardParameters(double[] highs, double[] lows, int lengthOfMA, int noOfPeriods) {
			if(highs==null||highs.Length==0) throw new ArgumentException("The array of high prices must contain at least one element");
			for(int i=0; i<highs.Length; ++i) if(highs[i]<0) throw new ArgumentException("An element of the highs array is a strictly negative number.");
			if(lows==null||lows.Length==0) throw new ArgumentException("The array of low prices must contain at least one element");
			for(int i=0; i<lows.Length; ++i) if(lows[i]<0) throw new ArgumentException("An element of the lows array is a strictly negative number.");
			if(highs.Length!=lows.Length) throw new ArgumentException("The highs and lows arrays must have the same length");
			if(lengthOfMA<1) throw new ArgumentException("The length of the moving average must be greater than one (" + lengthOfMA + " < 1)");
			if(lengthOfMA>lows.Length) throw new ArgumentException("The length of the moving average must not exceed the length of the lows or highs array");
			if(noOfPeriods<0) throw new ArgumentException("The noOfPeriods parameter must me a strictly positive number (" + noOfPeriods + "< 0)");
			if(noOfPeriods>lows.Length) throw new ArgumentException("The noOfPeriods value must not exceed the length of the highs or lows array");
			// This keeps noOfPeriods no greater than the moving-average count that
			// chaikinVolatility computes.
			if(noOfPeriods>lows.Length-lengthOfMA+1) throw new ArgumentException("The noOfPeriods value must not exceed the length of the calculated exponentially moving average array");
			}

		}
	}
}

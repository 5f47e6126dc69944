using System;
using System.Runtime.InteropServices;

namespace PrireTec.COM.Finance.Trading.Indicators
	{
    /// <summary>
    /// With no class interface generated, COM clients reach this class only through COM_Momentum,
    /// so that interface's member order and signatures form the COM contract.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
	public class Momentum: COM_Momentum
		{
		
		/// <summary>
		/// Every call is passed to this private instance, so the public methods add no checks of
		/// their own.
		/// </summary>
		private MomentumImplementation reference = null;

		public Momentum() {
			reference = new MomentumImplementation(); 
			}
			
		/// <summary>
		/// The function calculates the momentum indicator. If the closePrice and the n days ago price are the same,
		/// the indicator will be zero, if the closePrice is higher(lower) than the n days ago price, the indicator
		/// will be positive(negative)
		/// </summary>
		public double MomentumIndicator(double close,double nperiodPrice) {
			// Returns close minus nperiodPrice, for example 105 and 100 give 5. Negative inputs
			// throw ArgumentException, and zero is accepted.
			return reference.momentumIndicator(close,nperiodPrice);
			}
			
		/// <summary>
		/// THe function returns an array containing the momentum indicators for the n-th period. 
		/// All the calculations are similar to the momentum indicator, but instead of calculating
		/// for a single observation 
		/// </summary>
		public double[] MomentumPeriod(double[] close,int noOfPeriods) {
			// The result has close.Length - noOfPeriods entries. Element i compares close[i] with
			// close[i + noOfPeriods].
			return reference.momentumPeriod(close, noOfPeriods);
			}
			
			/// <summary>
		/// The function calculates the momentum indicator with percentage as relative measure of strengths of two
		/// Example, if the closePrice and the n days ago price are the same,
		/// the indicator will be 100, if the closePrice is higher(lower) than the n days ago price, the indicator
		/// will be above(below) 100
		/// </summary>
		public double MomentumPct(double close,double nperiodPrice) {
			// A price of 110 against 100 gives 110.
			return reference.momentumPct(close,nperiodPrice);
			}
			
		/// <summary>
		/// THe function returns an array containing the momentum indicators for the n-th period with relative strength measure in percent. 
		/// All the calculations are similar to the momentum indicator, but instead of calculating
		/// for a single observation 
		/// </summary>
		public double[] MomentumPctPeriod(double[] prices,int noOfPeriods) {
			return reference.momentumPctPeriod(prices, noOfPeriods);
			}
			
			/// <summary>
		/// The function calculates the highest price over n days.
		/// </summary>
		public double Highest(double[] prices,int noOfPeriods) {
			return reference.highest(prices,noOfPeriods);
			}
			
		/// <summary>
		/// The function calculates the highest price over n days for n-th period
		/// </summary>
		public double[] HighestPeriod(double[] prices,int noPeriods) {
			return reference.highestPeriod(prices,noPeriods);
			}
			
		/// <summary>
		/// The function calculates the lowest price over n days.
		/// </summary>
		public double Lowest(double[] prices,int noOfPeriods) {
			return reference.lowest(prices,noOfPeriods);
			}
		
		
		/// <summary>
		/// The function calculates the lowest price over n days for the n-th period
		/// </summary>
		public double[] LowestPeriod(double[] prices, int noOfPeriods)
			{
			return reference.lowestPeriod(prices, noOfPeriods);
			}
			
			
		/// <summary>
		/// The function finds the position of the highest observation over n days.
		/// </summary>
		public int HighestPosition(double[] prices,int noOfPeriods) {
			return reference.highestPosition(prices,noOfPeriods);
			}
			
		/// <summary>
		///	The function finds the position of the lowest observation over n days.
		/// </summary>
		public int LowestPosition(double[] prices,int noOfPeriods) {
			return reference.lowestPosition(prices,noOfPeriods);
			}
			
		/// <summary>
		/// The function calculates Trend Intensity Index. 
		/// </summary>
		public double TrendIntensityIndex(double[] prices, int lengthOfMA) {
			return reference.trendIntensityIndex(prices, lengthOfMA);
			}		
			
		/// <summary>
		/// All arrays are read in index order, and an index i + nDay is treated as the n-day
		/// counterpart of index i.
		/// </summary>
		private class MomentumImplementation
			{
			
			/// <summary>
			/// The function calculates the momentum of the price of an asset (the previous closing price minus the current
			/// closing price). At the function, there are two arguments that represent the closing prices (close and ndayPrice).
			/// </summary>
			public virtual double momentumIndicator(double closingPrice,double ndayPrice)
				{
				// Zero passes this check, and only values below zero are rejected.
				if(closingPrice<0)
					throw new ArgumentException("The closing price of an asset must have been positive." );
				if(ndayPrice<0)
	 				throw new ArgumentException("The price n days ago of an asset must have been positive.");
				return closingPrice-ndayPrice;
				}
			
			/// <summary>
			/// This function calculates the momentum for the specified period. The function takes two arguments, closingPrices
			/// that is an array containing the closing prices and nDay indicating the length of the period.
			/// </summary>
			public virtual double[] momentumPeriod(double[] closingPrices, int nDay)
				{
				
				// Only nDay is range checked here. The other momentum methods run the full
				// validateMomentumStandardParameters check instead.
				if(nDay<0||nDay>closingPrices.Length)
					throw new ArgumentException("The n-day ago price can not be found in the closingPrices array. The argument nDay must be less than the length of the closingPrices array");
				// For 10 prices and nDay 3 this holds 7 values. If nDay equals the array length,
				// the result is an empty array.
				double[] momentumOfPeriod = new double[closingPrices.Length-nDay];
				
				for(int i=0; i<closingPrices.Length-nDay;i++)
					{
					// The earlier index is passed as the closing price and the later index as the
					// n-day price. Each element is checked again for negativity inside
					// momentumIndicator.
					momentumOfPeriod[i]=momentumIndicator(closingPrices[i],closingPrices[i+nDay]);		
					}			
	
				return momentumOfPeriod;
				}
			
			
			/// <summary>
		/// The function calculates relative strength of the momentum(with percentage as a rel. variable) of the price of an asset (the previous closing price to the current
		/// closing price). At the function, there are two arguments that represent the closing prices (close and ndayPrice).
		/// Basically, this function serves to interpret the strength of prices till n-th period; if the momentum is higher than 100 then it signifies the fact that the current closing price is higher than the previous value,
		/// similarly, the lower value is the indication of undervalued prices as compared to the previous value.
		/// </summary>
		public virtual double momentumPct(double closingPrice,double ndayPrice)
			{
			if(closingPrice<0)
				throw new ArgumentException("The closing price of an asset must have been positive." );
			if(ndayPrice<0)
 				throw new ArgumentException("The price n days ago of an asset must have been positive.");
			// The result is a ratio scaled by 100, for example 110 / 100 gives 110. In double
			// arithmetic a zero ndayPrice gives infinity, or NaN when both prices are zero, and no
			// exception is thrown.
			return 100*(closingPrice/ndayPrice);
			}
			
			/// <summary>
			/// This function calculates the momentum for the specified period. The function takes two arguments, closingPrices
			/// that is an array containing the closing prices and nDay indicating the length of the period. The momentum calculated here is basically percentage representation of momentum
		/// which serves to interpret the strength of prices till n-th period; if the momentum is higher than 100 then it signifies the fact that the current closing price is higher than the previous value,
		/// similarly, the lower value is the indication of undervalued prices as compared to the previous value.
			/// </summary>
			public virtual double[] momentumPctPeriod(double[] closingPrices, int nDay)
				{
				validateMomentumStandardParameters(closingPrices, nDay);
				// The result has prices.Length - nDay entries, laid out the same way as in
				// momentumPeriod.
				double[] momentumOfPeriod = new double[closingPrices.Length-nDay];
				
				for(int i=0; i<closingPrices.Length-nDay;i++)
					{
					momentumOfPeriod[i]=momentumPct(closingPrices[i],closingPrices[i+nDay]);		
					}			
	
				return momentumOfPeriod;
				}
			
			/// <summary>
			/// This is a function of the class, which finds the highest observation among the prices.
			/// </summary>
			public virtual double highest(double[] prices, int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				// Starting from 0 works because validation rejects negative prices. A window of
				// all zeros returns 0.
				double highestObservation = 0;
				// Only the first nDay elements are scanned, whatever the array length.
				for(int index = 0; index<nDay; index++)
					{
					if(prices[index]>highestObservation)highestObservation=prices[index];
					}
				return highestObservation;
				}
			
			/// <summary>
			/// This function functions in the similar way the previous one functions,
			/// But it finds the highest observation in all consequent time periods - 
			/// that in all periods : time = startTime, startTime+1, ..., endTime-1
			/// </summary>
			public virtual double[] highestPeriod(double[] prices,int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				// This one buffer is reused for every window. Each pass overwrites all nDay slots,
				// so no values carry over from the previous window.
				double[] arrayOfPeriod = new double[nDay];
				// For 5 prices and nDay 2 this gives 4 windows, starting at 0, 1, 2 and 3, the last
				// one ending at the last price.
				double[] highestObservation = new double[prices.Length-nDay+1];
				for(int i = 0; i<=prices.Length-nDay; i++)
					{
					for(int index = i; index<i+nDay; index++)
						{
						arrayOfPeriod[index-i]=prices[index];
						}
					// The buffer is validated again inside highest, once for each window.
					highestObservation[i]=highest(arrayOfPeriod,nDay);
					}
				return highestObservation;
				}	
				
			/// <summary>
			/// This function functions in the similar way the "highest" function functions.
			/// but it finds the lowest observation among the n given days.
			/// </summary>
			public virtual double lowest(double[] prices, int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				// The scan is seeded from the first element, so a window of all zeros still
				// returns 0.
				double lowestObservation = prices[0];
				// When nDay is 0 or 1 the loop body never runs and prices[0] is returned.
				for(int index = 1; index<nDay; index++)
					{
					if(prices[index]<lowestObservation)lowestObservation=prices[index];
					}
				return lowestObservation;
				}
			
			
			/// <summary>
			/// This function functions in the similar way the "highestPeriod" function functions,
			/// But it finds the lowest observation in all consequent time periods 
			/// </summary>
			public virtual double[] lowestPeriod(double[] prices,int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				// This is reused for every window, in the same way as in highestPeriod.
				double[] arrayOfPeriod = new double[nDay];
				double[] lowestObservation = new double[prices.Length-nDay+1];
				for(int i = 0; i<=prices.Length-nDay; i++)
					{
					for(int index = i; index<i+nDay; index++)
						{
						arrayOfPeriod[index-i]=prices[index];
						}
					// Each window starts at index i and covers nDay prices.
					lowestObservation[i]=lowest(arrayOfPeriod,nDay);
	
					}
				return lowestObservation;
				}
				
			/// <summary>
			/// This function finds the position of the highest observation from a n-day period
			/// Please note that the array of closing prices is sorted by date, with last element
			/// being the most recent observation.
			/// </summary>
			public virtual int highestPosition(double[] prices,int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				// Positions are indexes from the start of the array. Ties keep the earliest index
				// because the comparison is strict.
				double highestObservation = 0;
				int position = 0;
				
				for(int index = 0; index<nDay; index++)
					{
					// If every price in the window is 0, the result stays at position 0.
					if(prices[index]>highestObservation)
						{
						highestObservation=prices[index];
						position = index;
						}
					}
				return position;
				}
				
				/// <summary>
				/// This function finds the position of the lowest observation from n-day period
				/// </summary>
			public virtual int lowestPosition(double[] prices, int nDay)
				{
				validateMomentumStandardParameters(prices, nDay);
				double lowestObservation = prices[0];
				int position = 0;
				
				// Ties keep the earliest index because the comparison is strict.
				for(int index = 1; index<nDay; index++)
					{
					if(prices[index]<lowestObservation)
						{
						lowestObservation=prices[index];
						position = index;
						}
					}
				return position;
				}
				
				/// <summary>
				/// This function calculates the TTI (Trend Intensity Index) which is alternative to ADX, which tends to
				/// indicate the strength of a current trend in a specified period of time. It is sometimes thought to
				/// help predict the breakdown of trends. This implementation allows the user to specify a length of the 
				/// moving average.
				/// </summary>
			public virtual double trendIntensityIndex(double[] prices, int lengthOfMA)
				{
				validateTTIParameters(prices, lengthOfMA);
				// MA[i] is the average of prices[i..i+lengthOfMA-1], so only the first
				// prices.Length - lengthOfMA + 1 prices are compared with an average.
				double[] movingAverage = simpleMovingAverage(prices, lengthOfMA);
				double plusDeviations = 0;
				double minusDeviations = 0;
				for(int i=0;i<movingAverage.Length;i++)
					{
					// A price equal to its average adds to neither sum.
					if(prices[i]-movingAverage[i]>0) plusDeviations = plusDeviations + (prices[i]-movingAverage[i]);
					else minusDeviations = minusDeviations+ (movingAverage[i]-prices[i]); 
					}
				// For prices 1, 2, 3 and lengthOfMA 2, the averages are 1.5 and 2.5, and the
				// deviations are minus 0.5 and minus 0.5, so the result is 0. If every deviation
				// is zero, 0/0 gives NaN.
				return plusDeviations/(plusDeviations+minusDeviations)*100;
				}
			
			
			/// <summary>
			/// This is a helper function, the function of which is to generate the simple moving average on a given 
			/// set of historical quotes.
			/// </summary>
			private double[] simpleMovingAverage(double[] historicalValues, int lengthOfMA) 
				{
			  	validateMomentumStandardParameters(historicalValues, lengthOfMA);
			  	// For 5 values and a length of 3 this holds 3 averages.
			  	double[] smoothedArray = new double[historicalValues.Length-lengthOfMA+1];
				// The array is filled from the last slot back to the first. Each slot is computed
				// independently, so the fill order does not change the result.
				int timeCounter = smoothedArray.Length;
			  	while (--timeCounter>=0) smoothedArray[timeCounter]=oneSimpleMovingAverage(historicalValues, timeCounter, lengthOfMA);
			  	return smoothedArray; 
				}
			
			/// <summary>
			/// This is a helper function, the function of which is to generate the simple moving average for one single
			/// observation from the given array of values.
			/// </summary>
			private double oneSimpleMovingAverage(double[] historicalValues, int startIndex, int lengthOfMA) 
				{
			  	double result = 0.0;
				// Sums indexes startIndex through startIndex + lengthOfMA - 1.
				int historicalValuesIndex = startIndex+lengthOfMA;
			  	while (--historicalValuesIndex>=startIndex) result+=historicalValues[historicalValuesIndex];
				return result/lengthOfMA;
				}
				
			/// <summary>
			/// This function checks whether the function's arguments are admissible.
			/// </summary>
			private void validateTTIParameters(double[] prices, int lengthOfMA)
				{
				if(prices==null||prices.Length==0)
					throw new ArgumentException("The array of prices must contain at least one element");
				for(int i=0; i<prices.Length;i++)
					{
					if(prices[i]<0)
						throw new ArgumentException("An element of the highs array is a strictly negative number.");
					}
				// This rejects 0, so a length of 1 is allowed.
				if(lengthOfMA<1)
					throw new ArgumentException("The length of the moving average must be greater than one");
				if(lengthOfMA>prices.Length)
					throw new ArgumentException("The length of the moving average must not exceed the length of the prices period");
				}
			
			/// <summary>
			/// The function checks validity of the arguments of the functions.
			/// </summary>
			private void validateMomentumStandardParameters(double[] prices,int nDay)
				{
				if(prices==null||prices.Length==0)
					throw new ArgumentException("The array of prices must contain at least one element");
				for(int i=0; i<prices.Length;i++)
					{
					if(prices[i]<0)
						throw new ArgumentException("An element of the highs array is a strictly negative number.");
					}
				// An nDay of 0 passes this check.
				if(nDay<0)
					throw new ArgumentException("The nDay parameter must me a strictly positive number");		
				// nDay equal to the array length is allowed: the momentum period methods then
				// return empty arrays, and the highest and lowest period methods one window.
				if(nDay>prices.Length)
                    throw new ArgumentException("The nDay value must not exceed the length of the prices period");
				
				}
			}
		}
    }

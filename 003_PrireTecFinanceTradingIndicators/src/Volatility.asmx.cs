using System;
using System.Web;
using System.Web.Services;

namespace PrireTec.Finance.Trading.Indicators
{
	#region Exceptions
	/// <summary>
	/// Summary description for IndicatorsException.
	/// </summary>
	public class IndicatorsException: Exception
	{
		/// <summary>
		/// The Exception constructor keeps only the message and drops the original exception and
		/// its stack trace.
		/// </summary>
		public IndicatorsException() : base() {}
		public IndicatorsException (string msg) : base (msg) {}
		public IndicatorsException (Exception e) : base (e.Message) {}
	}
	#endregion

	/// <summary>
	/// Summary description for Volatility.
	/// </summary>
	[WebService(Namespace="http://webcabcomponents.com/webservices")]
	public class Volatility : WebService
	{
		private VolatilityImplementation reference = null;
		
		public Volatility()
		{
			// The service can only be created inside an ASP.NET request; otherwise the constructor
			// throws before any calculation runs.
			if ((HttpContext.Current == null) || 
				(Context == null) ||
				(Application == null))
			{
				throw new Exception("You may only instantiate this class to be used as an " + 
									"XML Web service. Please refer to the enclosed product " + 
									"documentation on how to use XML Web services.");
			}	
			
			reference = new VolatilityImplementation ();
		}
		
		#region Volatility indicators
		
		[WebMethod (EnableSession=false)]
		public double [] ChaikinVolatility(double [] highs, double [] lows, int lengthOfMA, int noOfPeriods)
		{
			return reference.chaikinVolatility (highs, lows, lengthOfMA, noOfPeriods);
		}
		
		[WebMethod (EnableSession=false)]
		public double HistoricalEstimate(double[] assetPrices)
		{
			return reference.historicalEstimate (assetPrices);
		}
		
		[WebMethod (EnableSession=false)]
		public double HistoricalEstimateStandardError(double numberOfPeriods, double volatilityEstimate)
		{		
			return reference.historicalEstimateStandardError (numberOfPeriods, volatilityEstimate);
		}
		
		[WebMethod (EnableSession=false)]
		public double HistoricalEstimateWithDividends(double [] assetPrices, double [] dividendsPaid)
		{
			return reference.historicalEstimateWithDividends (assetPrices, dividendsPaid);
		}
		
		[WebMethod (EnableSession=false)]
		public double ReturnDuringithPeriod(double ithPeriodAssetPrice, double i_1thPeriodAssetPrice)
		{
			return reference.returnDuringithPeriod (ithPeriodAssetPrice, i_1thPeriodAssetPrice);
		}
		#endregion	
	
		class VolatilityImplementation
        {			
		        /// <summary>
		        /// Percentage change in the exponentially smoothed differential between high and low price over a specific 
				/// period of time.
		        /// </summary>
		        /// <param name="highs">Array containing all the highs in the asset prices history</param>
		        /// <param name="lows">Array containing all the lows in the asset prices history</param>
		        /// <param name="lengthOfMA">Exponentially Weighted Moving Average Period</param>
		        /// <param name="noOfPeriods">Length of the Historical Period</param>
		        /// <returns>Returns the Percentage Change In The Exponentially Smoothed Differential
		        ///  Between High And Low Price Over A Specific Period Of Time</returns>		
		        public virtual double [] chaikinVolatility(double [] highs, double [] lows, int lengthOfMA, int noOfPeriods)
		        {
			        validateVolatilityStandardParameters (highs, lows, lengthOfMA, noOfPeriods);

			        /* 
			        * We transform the array of highs using diffrentials of high-low prices, because Chaikin Volatility is 
			        * percentage change in the exponentially smoothed differential between high and low price over a 
			        * specific period of time.
			        */ 
			        double [] intraDayDifferences = new double [highs.Length];
			        // These sizes assume that validation has already passed: movingAverages holds one value
			        // per full moving-average window, and chaikinIndices holds one value per window that
			        // has another window noOfPeriods later. movingAverages is replaced by the array built
			        // on the next lines, so its allocation here only serves to derive the length
			        // of chaikinIndices.
			        double [] movingAverages = new double [intraDayDifferences.Length - lengthOfMA + 1];
			        double [] chaikinIndices = new double [movingAverages.Length - noOfPeriods];
		    
			        // The range high minus low is not checked for sign, so a low above its high
			        // gives a negative range.
			        for(int i = 0; i < highs.Length; i++)
				        intraDayDifferences[i] = highs[i] - lows[i];

			        movingAverages = exponentiallyMovingAverage (intraDayDifferences, lengthOfMA);
		    
			        // The loop fills chaikinIndices from its end. Each value compares average i1 against
			        // average i1 - noOfPeriods, e.g. averages 12 and 10 give 20 percent. A zero
			        // earlier average produces Infinity or NaN.
			        for(int i1 = movingAverages.Length - 1, i2 = chaikinIndices.Length - 1; i1 >= noOfPeriods; i1-- , i2--)
				        chaikinIndices[i2] = ((movingAverages[i1] - movingAverages[i1 - noOfPeriods])/movingAverages[i1 - noOfPeriods]) * 100;	    

			        return chaikinIndices;
		        }
		
		        /// <summary>
		        /// Estimates the volatility that occurred over the time period corresponding to the given historical prices (Annual rate of return)
		        /// </summary>
		        /// <param name="assetPrices">array of historical close prices of an asset</param>
		        /// <returns>volatility according to the Black and Scholes's algorithm</returns>
		        public virtual double historicalEstimate(double [] assetPrices)
		        {
			        double sum = 0;
			        double av;

			        double [] returnDuringithPeriod = new double[assetPrices.Length - 1];
			        int i;			
           
			        // Each return is the logarithm of a price divided by the price one step later in
			        // the array. A zero later price gives Infinity.
			        for (i = 0; i < assetPrices.Length - 1; i++)
				        returnDuringithPeriod[i] = Math.Log(assetPrices[i]/assetPrices[i + 1]);

			        for (i = 0; i < returnDuringithPeriod.Length; i++)
				        sum += returnDuringithPeriod[i];

			        av = sum/returnDuringithPeriod.Length;
			        double sumOfSquares = 0;
			        for(int j = 0; j < returnDuringithPeriod.Length; j++)
				        sumOfSquares +=  Math.Pow(returnDuringithPeriod[j] - av, 2);

			        // Uses the sample standard deviation with an n - 1 divisor, e.g. returns {0.1,
			        // -0.1} have a mean of 0 and give sqrt(0.02 / 1) ≈ 0.141. The result is not
			        // annualised.
			        return Math.Sqrt(1/((double)returnDuringithPeriod.Length - 1)*sumOfSquares); 
		        }

		        public virtual double historicalEstimateStandardError(double numberOfDays, double volatilityEstimate)
		        {
			        // Example: a volatility of 0.2 over 50 periods gives 0.2 / sqrt(100) = 0.02.
			        // Zero periods divide by zero.
			        return volatilityEstimate/Math.Pow(2d*numberOfDays, 0.5);
		        }				
		
		        /// <summary>
		        /// Used for calculations if, over a certain period, dividends were distributed to the shareholders .
		        /// </summary>
		        /// <param name="assetPrices">array of historical close prices of an asset</param>
		        /// <param name="dividendsPaid">array of dividends paid to the shareholders</param>
		        /// <returns>volatility according to the Black and Scholes's algorithm</returns>
		        public virtual double historicalEstimateWithDividends(double[] assetPrices, double[] dividendsPaid)
		        {
			        // A null array in either argument throws NullReferenceException before this
			        // check can raise IndicatorsException.
			        if (assetPrices.Length != dividendsPaid.Length)
				        throw new IndicatorsException ("The number of asset prices must be equal to the number of dividends paid.");

			        double [] modifiedPrices = new double[assetPrices.Length];

			        // Dividend i is added to price i in the ratio in which that price is the
			        // numerator only: the series is chained back from the last price so that each
			        // ratio is (price + dividend) / the price one step later.
			        for(int i = assetPrices.Length; i-- > 0; )
				        modifiedPrices[i] = (i == assetPrices.Length - 1) ? assetPrices[i] : modifiedPrices[i + 1] * (assetPrices[i] + dividendsPaid[i]) / assetPrices[i + 1];

			        return historicalEstimate(modifiedPrices);
		        }

		        public virtual double returnDuringithPeriod(double ithDayAssetPrice,
			        double i_1thDayAssetPrice)
		        {
			        // Unlike historicalEstimate, this returns a log return. Equal prices give 0,
			        // and a zero denominator gives positive infinity.
			        return Math.Log(ithDayAssetPrice/i_1thDayAssetPrice);
		        }
		
		        #region utility methods
		        /// <summary>
		        /// Performs exponentially smoothed moving average
		        /// </summary>
		        /// <param name="historicalValues">Values of variable performing the moving average meathod</param>
		        /// <param name="lengthOfMA">Length of the exponentially weighted moving average</param>
		        /// <returns>Array containing all the exponentially moving average points</returns>
		        private double [] exponentiallyMovingAverage(double [] historicalValues, int lengthOfMA)
		        {
			        validateStandardMAParameters (historicalValues, lengthOfMA);			
			        // Example: a length of 9 gives a smoothing factor of 2 / 10 = 0.2.
			        double smoothingFactor = ((double)2/(lengthOfMA + 1));
			        double [] retVal = new double[historicalValues.Length - lengthOfMA + 1];
			
			        for(int i = retVal.Length; i-- > 0;)
				        retVal[i] = oneExponentiallyWeightedMovingAverage (historicalValues, smoothingFactor, i, lengthOfMA);
			
			        return retVal;
		        }
		
		        /// <summary>
		        /// Performs exponentially smoothed moving average on a single variable
		        /// </summary>
		        /// <param name="historicalValues">Values of variable performing the moving average meathod</param>
		        /// <param name="lengthOfMA">Length of the exponentially weighted moving average</param>
		        /// <param name="startIndex">Start position in the variables history array</param>
		        private double oneExponentiallyWeightedMovingAverage(double [] historicalValues, double smoothingFactor, int startIndex, int lengthOfMA)
		        {
			        double retVal = 0;
			        double factor = 1 - smoothingFactor;
			
			        // The newest element of the window, at the highest index, gets weight
			        // factor^0, and the weights shrink toward startIndex.
			        for(int j = startIndex + lengthOfMA, k = 0 ; j-- > startIndex ; k++)
				        retVal += historicalValues[j] * Math.Pow(factor, k);
			
			        // The weights are not normalised to sum to 1, so a constant series x with
			        // length n gives x(1 - (1 - a)^n) rather than x. For example, x = 10, n = 1, a
			        // = 1 gives 10, but n = 3, a = 0.5 gives 8.75.
			        return retVal * smoothingFactor;
		        }

		        #region Standard parameters validation methods

		        private void validateStandardMAParameters(double [] historicalValues, int lengthOfMA)
		        {
			        if((historicalValues == null) || (historicalValues.Length == 0))
				        throw new ArgumentException("The array of historical values must contain at least one element");

			        if (lengthOfMA < 1)
				        throw new ArgumentException("The length of the moving average must be greater than one (" + lengthOfMA + " < 1)");
			
			        if (lengthOfMA > historicalValues.Length)
				        throw new ArgumentException("The length of the moving average must not exceed the length " + 
					        "of the historical prices period (" + lengthOfMA + " > " + historicalValues.Length + ")");
		        }				
		
		        /// <summary>
		        /// Validates the standard volatility parameters
		        /// </summary>
		        /// <param name="highs">The array of daily high prices of an asset</param>
		        /// <param name="lows">The array of daily low prices of an asset</param>
		        /// <param name="lengthOfMA">This is the length of the exponentially weighted moving average.
		        /// It must be greater than one and it's value must not exceed the length of the highs or lows array.</param>
		        /// <param name="noOfPeriods">This is the number of earlier days for comparison. It must be greater than one and 
		        /// it's value must not meceed the length of the highs and lows array</param>
		        private void validateVolatilityStandardParameters(double [] highs, double [] lows, int lengthOfMA, int noOfPeriods)
		        {
			        if((highs == null) || (highs.Length == 0))
				        throw new ArgumentException("The array of high prices must contain at least one element");
			
			        for(int i = 0; i < highs.Length; i++)
				        if(highs[i] < 0)
					        throw new ArgumentException("An element of the highs array is a strictly negative number.");

			        if((lows == null) || (lows.Length == 0))
				        throw new ArgumentException("The array of low prices must contain at least one element");
			
			        for(int i = 0; i < lows.Length; i++)
				        if(lows[i] < 0)
					        throw new ArgumentException("An element of the lows array is a strictly negative number.");

			        if(highs.Length != lows.Length)
				        throw new ArgumentException("The highs and lows arrays must have the same length");

			        if (lengthOfMA < 1)
				        throw new ArgumentException("The length of the moving average must be greater than one (" 
					        + lengthOfMA + " < 1)");
			
			        if (lengthOfMA > lows.Length)
				        throw new ArgumentException("The length of the moving average must not exceed the length of the " +
					        "lows or highs array");
	
			        if (noOfPeriods < 1)
				        throw new ArgumentException("The noOfPeriods parameter must me a strictly positive number (" 
					        + noOfPeriods + "< 1)");

			        if (noOfPeriods > lows.Length)
				        throw new ArgumentException("The noOfPeriods value must not exceed the length of the highs or lows array");

			        // This check guarantees that chaikinIndices in chaikinVolatility has a non-negative
			        // length. noOfPeriods equal to the number of averages is allowed and yields an
			        // empty result.
			        if(noOfPeriods > lows.Length - lengthOfMA + 1)
				        throw new ArgumentException("The noOfPeriods value must not exceed the length of " + 
					        "the calculated exponentially moving average array");
		        }
		
		        #endregion
		        #endregion
        }
    }
}

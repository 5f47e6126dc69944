/*
 * Exposes momentum-style price indicators as an ASP.NET XML web service. Each web method passes
 * its arguments unchanged to one nested implementation object, created per instance by the
 * constructor. That object computes price differences and percentage ratios against the element
 * nDay positions later in the array, window highs and lows with their positions, and a trend
 * intensity index built on a simple moving average. Most calculations first run one shared
 * validation that rejects null, empty or negative price arrays.
 */
using System;
using System.Web;
using System.Web.Services;

namespace PrireTec.Finance.Trading.Indicators
{
	/// <summary>
	/// Summary description for Momentum.
	/// </summary>
	[WebService(Namespace="http://webcabcomponents.com/webservices")]
	public class Momentum : WebService
	{		
		/// <summary>
		/// Set only in the constructor, so every web method can rely on it being non-null once
		/// construction succeeds.
		/// </summary>
		private MomentumImplementation reference = null;
		
		public Momentum()
		{
			// Construction fails unless a current HTTP request exists, so the service cannot be
			// created directly in ordinary code.
			if ((HttpContext.Current == null) || 
				(Context == null) ||
				(Application == null))
			{
				throw new Exception("You may only instantiate this class to be used as an " + 
									"XML Web service. Please refer to the enclosed product " + 
									"documentation on how to use XML Web services.");
			}		
			reference = new MomentumImplementation ();
		}
	
		#region Momentum indicators
	
		[WebMethod (EnableSession=false)]
		public double MomentumIndicator(double close, double nperiodPrice) 
		{   
			return reference.momentumIndicator (close, nperiodPrice);
		} 
		
		[WebMethod (EnableSession=false)]
		public double [] MomentumPeriod(double [] close, int noOfPeriods) 
		{  
			// The result has one entry per index that has a partner noOfPeriods positions later,
			// so its length is close.Length minus noOfPeriods.
			return reference.momentumPeriod (close, noOfPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public double MomentumPct(double close, double nperiodPrice) 
		{   
			return reference.momentumPct (close, nperiodPrice);
		} 
		
		[WebMethod (EnableSession=false)]
		public double [] MomentumPctPeriod(double [] prices, int noOfPeriods) 
		{  		
			return reference.momentumPctPeriod (prices, noOfPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public double Highest(double [] prices, int noOfPeriods) 
		{  
			return reference.highest (prices, noOfPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public double [] HighestPeriod(double [] prices, int noPeriods) 
		{ 		
			return reference.highestPeriod (prices, noPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public double Lowest(double [] prices, int noOfPeriods) 
		{  
			return reference.lowest (prices, noOfPeriods); 
		}
		
		[WebMethod (EnableSession=false)]
		public double [] LowestPeriod(double [] prices, int noOfPeriods) 
		{  
			return reference.lowestPeriod (prices, noOfPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public int HighestPosition(double [] prices, int noOfPeriods) 
		{  
			return reference.highestPosition (prices, noOfPeriods);
		} 
		
		[WebMethod (EnableSession=false)]
		public int LowestPosition(double [] prices, int noOfPeriods) 
		{ 
			return reference.lowestPosition (prices, noOfPeriods);	
		} 
		
		[WebMethod (EnableSession=false)]
		public  double TrendIntensityIndex(double [] prices, int lengthOfMA) 
		{ 
			return reference.trendIntensityIndex (prices, lengthOfMA);
		} 
		#endregion	
		
		class MomentumImplementation
        {		
		
			public virtual double momentumIndicator(double closingPrice, double ndayPrice) 
			{ 
				// Only negative prices are rejected; zero is accepted.
				if(closingPrice < 0)
					throw new ArgumentException("The closing price of an asset must have been positive.");
				if(ndayPrice< 0)
					throw new ArgumentException("The price n days ago of an asset must have been positive.");
		
				return closingPrice - ndayPrice;	
			} 
		
		
			/// <summary>
			/// Unlike the other array methods, this checks only the length of the period, so
			/// negative prices pass through to momentumIndicator, which rejects them one pair at a
			/// time.
			/// </summary>
			public virtual double [] momentumPeriod(double [] closingPrices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				if (nDay > closingPrices.Length)
					throw new ArgumentException("The n-day ago price can not be found in the closingPrices array. The argument nDay must be less than the length of the closingPrices array");

				// Example: prices {10, 12, 15, 11} with nDay 2 give {10 - 15, 12 - 11} = {-5, 1};
				// nDay equal to the length gives an empty array.
				double [] retVal = new double [closingPrices.Length - nDay];			
			
				for(int i = 0; i < closingPrices.Length - nDay; i++)
					retVal[i] = momentumIndicator(closingPrices[i], closingPrices[i + nDay]);			
			
				return retVal;
			} 
		
			public virtual double momentumPct(double closingPrice, double ndayPrice) 
			{ 
				if(closingPrice < 0)
					throw new ArgumentException("The closing price of an asset must have been positive.");
				if(ndayPrice< 0)
					throw new ArgumentException("The price n days ago of an asset must have been positive.");
		
				// Example: 110 against 100 gives 110. An ndayPrice of zero gives Infinity, or NaN
				// when both prices are zero.
				return 100*(closingPrice/ndayPrice);	
			} 
		
			public virtual double [] momentumPctPeriod(double [] closingPrices, int nDay) 
			{ 
				validateMomentumStandardParameters (closingPrices, nDay);			

				double [] retVal = new double [closingPrices.Length - nDay];			
			
				for(int i = 0; i < closingPrices.Length - nDay; i++)
					retVal[i] = momentumPct (closingPrices[i], closingPrices[i + nDay]);	
			
				return retVal;
			} 		
		
			public virtual double highest(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);
			
				// Starting from 0 works as a floor because validation has already rejected
				// negative prices; an all-zero window, or nDay of 0, returns 0.
				double highest = 0;
			
				// Only the first nDay elements are examined; any later elements are ignored.
				for(int i = 0; i < nDay; i++)
					if(prices[i] > highest)
						highest = prices[i]; 

				return highest;
			} 
		

			/// <summary>
			/// Window j covers prices j to j + nDay - 1, and there are Length - nDay + 1 windows,
			/// the last one ending at the last element.
			/// </summary>
			public virtual double [] highestPeriod(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);

				// With nDay 0 this window is empty, so the call to highest fails validation with
				// an empty-array error.
				double [] arrayOfPeriod = new double [nDay];
				double [] retVal = new double [prices.Length - nDay + 1];			
			
				for(int j = 0; j <= prices.Length - nDay; j++)
				{
					// arrayOfPeriod is reused for every window, so it must be completely refilled before
					// highest reads it.
					for(int i = j ; i < j + nDay; i++ )
						arrayOfPeriod[i - j] = prices[i];
				
					// highest validates each window again. Example: prices {3, 5, 4, 6} with nDay
					// 2 give {5, 5, 6}.
					retVal[j] = highest (arrayOfPeriod, nDay);
				}
			
				return retVal;
			} 
		
			public virtual double lowest(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);
			
				// Seeding with the first element means that nDay 0 returns prices[0], because
				// validation allows zero and the loop then does not run.
				double lowest = prices[0];
			
				for(int i = 1; i < nDay; i++)
					if(prices[i] < lowest)
						lowest = prices[i]; 

				return lowest;
			} 
		

			public virtual double [] lowestPeriod(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);

				double [] arrayOfPeriod = new double [nDay];
				double [] retVal = new double [prices.Length - nDay + 1];			
			
				for(int j = 0; j <= prices.Length - nDay; j++)
				{
					for(int i = j; i < j + nDay; i++ )
						arrayOfPeriod[i - j] = prices[i];
				
					// Same windowing as highestPeriod, so nDay 0 again fails validation on the
					// empty window.
					retVal[j] = lowest (arrayOfPeriod, nDay);
				}
				return retVal;
			} 
		
			public virtual int highestPosition(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);
			
				// The comparison is strict, so ties keep the earliest index, and an all-zero
				// window returns position 0.
				double highest = 0;
				int position = 0;
			
				for(int i = 0; i < nDay; i++)
					if(prices[i] > highest)
					{
						highest = prices[i]; 
						position = i;
					}

				return position;
			} 

			public virtual int lowestPosition(double [] prices, int nDay) 
			{ 
				//---Make sure that the parameters are valid
				validateMomentumStandardParameters (prices, nDay);
			
				// Ties keep the earliest index, since only a strictly lower price moves the
				// position.
				double lowest = prices[0];
				int position = 0;
			
				for(int i = 1; i < nDay; i++)
					if(prices[i] < lowest)
					{
						lowest = prices[i];
						position = i;
					}

				return position;
			} 
		
			public virtual double trendIntensityIndex(double [] prices, int lengthOfMA)
			{
				// This validation requires lengthOfMA of at least 1, so the moving average array
				// below has at least one entry.
				validateTTIParameters (prices, lengthOfMA);
			
				double [] sma = simpleMovingAverage(prices, lengthOfMA);
			
				double plusDeviations = 0;
				double minusDeviations = 0;
				// Each price is compared with the average of the window that starts at that same
				// index. A deviation of exactly zero adds nothing to either sum.
				for(int i = 0; i < sma.Length; i++)
					if((prices[i] - sma[i]) > 0)
						plusDeviations += prices[i] - sma[i];
					else			
						minusDeviations += sma[i] - prices[i];
			
				// Example: prices {4, 2, 3} with lengthOfMA 2 give averages {3, 2.5}, a plus sum
				// of 1 and a minus sum of 0.5, so the result is about 66.7. If every price equals
				// its average, as with lengthOfMA 1, the result is 0/0, which is NaN.
				return (plusDeviations/(plusDeviations + minusDeviations)) * 100;
			}
		
			private double [] simpleMovingAverage(double[] historicalValues, int lengthOfMA)
			{
				validateMomentumStandardParameters (historicalValues, lengthOfMA);
			
				// One entry per full window, so Length - lengthOfMA + 1 entries.
				double [] retVal = new double[historicalValues.Length - lengthOfMA + 1];
			
				// The entries are independent of each other, so filling from the end gives the
				// same result as filling from the start.
				for(int i = retVal.Length - 1 ; i >= 0 ; i--)
					retVal[i] = oneSimpleMovingAverage(historicalValues, i, lengthOfMA);
			
				return retVal;
			}
		
			private double oneSimpleMovingAverage(double[] historicalValues, int startIndex, int lengthOfMA) 
			{
				double retVal = 0;
			
				// Sums elements startIndex through startIndex + lengthOfMA - 1, counting downward.
				for(int j = startIndex + lengthOfMA ; j-- > startIndex ; )
					retVal += historicalValues[j];
			
				return retVal/lengthOfMA;
			}		
		
			#region Standard parameters validation methods
		
			private void validateTTIParameters(double [] prices, int lengthOfMA)
			{
				if((prices == null) || (prices.Length == 0))
					throw new ArgumentException("The array of prices must contain at least one element");
			
				for(int i = 0; i < prices.Length; i++)
					if(prices[i] < 0)
						throw new ArgumentException("An element of the highs array is a strictly negative number.");

				// A length of 1 passes this check.
				if (lengthOfMA < 1)
					throw new ArgumentException("The length of the moving average must be greater than one");
			
				if (lengthOfMA > prices.Length)
					throw new ArgumentException("The length of the moving average must not exceed the length of the prices period");
			}
		
			private void validateMomentumStandardParameters(double [] prices, int nDay)
			{
				if((prices == null) || (prices.Length == 0))
					throw new ArgumentException("The array of prices must contain at least one element");
			
				for(int i = 0; i < prices.Length; i++)
					if(prices[i] < 0)
						throw new ArgumentException("An element of the highs array is a strictly negative number.");
					
				// A value of zero passes here; callers such as highestPeriod and lowestPeriod then
				// fail on the empty window instead.
				if (nDay < 0)
					throw new ArgumentException("The nDay parameter must me a strictly positive number");

				// nDay equal to the array length is allowed and leaves exactly one window.
				if (nDay > prices.Length)
					throw new ArgumentException("The nDay value must not exceed the length of the prices period");
			}
			#endregion 
		}
    }	
}

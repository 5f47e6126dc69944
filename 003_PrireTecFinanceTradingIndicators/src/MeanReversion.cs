namespace PrireTec.Finance.Trading.Indicators {
	/// <summary>
	/// Web service that provides methods for calculating mean reversion signals.
	/// </summary>
	[System.Web.Services.WebService(Namespace="http://components.example/webservices")]
	public class MeanReversion : System.Web.Services.WebService
	{
		private MeanReversionImplementation reference = null;
		public MeanReversion()
		{
			if((System.Web.HttpContext.Current == null) || 
				(this.Context == null) || 
				(this.Application == null)) 
			{
				throw new System.Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
			}

			reference = new MeanReversionImplementation();
		}


		#region Web Service Methods
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double CommodityChannelIndex(double[] high, double[] low, double[] closing) {
			return reference.commodityChannelIndex(high, low, closing);
		}
		#endregion

		private class MeanReversionImplementation
		{
			/// <summary>
			/// The arrays are parallel, one element per period, and must share one length; negative
			/// values are rejected but zeros pass.
			/// </summary>
			public virtual double commodityChannelIndex (double[] high, double[] low, double[] close) {
				if (high.Length!=low.Length || low.Length!=close.Length)
					throw new System.ArgumentException("The three arrays high, low, close do not have the same length.");

				for (int i=0;i<high.Length;i++)
					if (high[i]<0)	throw new System.ArgumentException("The `high' array contains an element which is not positive.");
				for (int i=0;i<low.Length;i++)
					if (low[i]<0)	throw new System.ArgumentException("The `low' array contains an element which is not positive.");
				for (int i=0;i<close.Length;i++)
					if (close[i]<0)	throw new System.ArgumentException("The `close' array contains an element which is not positive.");

				double[] typicalPriceArray = new double[high.Length];
				for (int i=0;i<high.Length;i++) {
					typicalPriceArray[i] = typicalPrice(high[i], low[i], close[i]);
				}
				// This average spans the whole input, so the period of the index is the length of
				// the arrays.
				double simpleMovingAverage = this.simpleMovingAverage(typicalPriceArray);


				double[] priceMinusMovingAverage = new double[high.Length];
				for (int i=0;i<typicalPriceArray.Length;i++) {
					// Each typical price is computed again here from the inputs rather than read
					// from typicalPriceArray; both give the same values.
					priceMinusMovingAverage[i] = System.Math.Abs(typicalPrice(high[i], low[i], close[i]) - simpleMovingAverage);
				}

				// The 0.015 factor is folded into the divisor, so for typical prices 9, 10, 11 the
				// mean is 10, the mean absolute deviation is 2/3 and the divisor is 0.01.
				double meanDeviation = 0.015 * this.simpleMovingAverage(priceMinusMovingAverage);

				// The last element, the most recent period, is scored against the average; with
				// prices 9, 10, 11 it is (11 - 10) / 0.01 = 100.
				return (typicalPrice(high[high.Length-1], low[low.Length-1], close[close.Length-1]) - simpleMovingAverage) / meanDeviation;
			}


			/// <summary>
			/// The method for the calculation of simple moving averages.
			/// </summary>
			/// <param name="historicalPrice">An array of historical prices. The most recent price must be 
			/// at the end of the array.</param>
			/// <returns>The return is the simple moving average of the elements of the historicalPrice array.</returns>
			public virtual double simpleMovingAverage (double[] historicalPrice) {
				if (historicalPrice==null || historicalPrice.Length==0)
					throw new System.ArgumentException("The array historicalPrice is empty.");
		
				double movingAverage=0;
				for (int i=0;i<historicalPrice.Length;i++) {
					movingAverage += historicalPrice[i];
				}
				return (movingAverage/historicalPrice.Length);
			}


			/// <summary>
			/// Typical price is the plain mean of high, low and close, for example (12 + 9 + 9) / 3
			/// = 10.
			/// </summary>
			public virtual double typicalPrice (double high, double low, double close) {
				return (high + low + close) / 3;
			}

		}

	}
}

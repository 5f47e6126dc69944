/*
 * Serves three price oscillators as SOAP web methods: a money-flow ratio over parallel high, low,
 * close and volume arrays, and momentum and rate of change from a closing price and an earlier
 * price. The constructor throws unless an ASP.NET request context exists, then creates one private
 * implementation per service instance. Each web method only delegates to it, and no state is kept
 * between calls.
 */
using System;

namespace PrireTec.Finance.Trading.Indicators {
	/// <summary>
	/// Methods for calculating oscillator signals.
	/// </summary>
	[System.Web.Services.WebService(Namespace="http://components.example/webservices")]
	public class Oscillators : System.Web.Services.WebService
	{
		private OscillatorsImplementation reference = null;

		public Oscillators() {
			if((System.Web.HttpContext.Current == null) || 
				(this.Context == null) || 
				(this.Application == null)) 
			{
				throw new System.Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
			}

			reference = new OscillatorsImplementation();
		}


		#region Web Service Methods
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double MoneyFlowIndex(double[] high, double[] low, double[] closing, double[] volume) {
			return reference.moneyFlowIndex (high, low, closing, volume);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public double Momentum(double closing, double ndayPrice) {
			return reference.momentum (closing, ndayPrice);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public double RateOfChange(double closing, double ndayPrice) {
			return reference.rateOfChange (closing, ndayPrice);
		}
		#endregion


		private class OscillatorsImplementation
		{
			public virtual double moneyFlowIndex(double[] high, double[] low, double[] close, double[] volume) {
				if (high==null || high.Length==0)
					throw new System.ArgumentException("The high array is empty.");
				if (low==null || low.Length==0)
					throw new System.ArgumentException("The low array is empty.");
				if (close==null || close.Length==0)
					throw new System.ArgumentException("The close array is empty.");
				if (volume==null || volume.Length==0)
					throw new System.ArgumentException("The volume array is empty.");

				// All four arrays must match in length, so index i refers to the same bar in each
				// of them.
				if (high.Length!=low.Length || low.Length!=close.Length || close.Length!=volume.Length)
					throw new System.ArgumentException("The three arrays do not have the same lengths.");
				
				// Only negative values are rejected; zero passes.
				for (int i=0;i<high.Length;i++) {
					if (high[i]<0)
						throw new System.ArgumentException("The high array contains elements which are not positive.");
					if (low[i]<0)
						throw new System.ArgumentException("The low array contains elements which are not positive.");
					if (close[i]<0)
						throw new System.ArgumentException("The close array contains elements which are not positive.");
					if (volume[i]<0)
						throw new System.ArgumentException("The volume array contains elements which are not positive.");
				}

				double[] moneyFlow = new double[high.Length];
				double[] typicalPrice = new double[high.Length];
			
				for (int i=0;i<high.Length;i++)
					typicalPrice[i] = this.typicalPrice (high[i], low[i], close[i]);
				// Money flow of a bar is its typical price times its volume.
				for (int i=0;i<high.Length;i++)
					moneyFlow[i] = typicalPrice[i] * volume[i];
				
				// Each adjacent pair adds the earlier bar's flow to the positive total when its
				// typical price is above the next one, or to the negative total when it is below.
				// Equal pairs add nothing, and the last bar's flow is never counted. With typical
				// prices 12, 10, 11 and volumes 1, 1, 1, the positive total is 12 and the negative
				// total is 10.
				double positiveMoneyFlow=0, negativeMoneyFlow=0;
				for (int i=0;i<typicalPrice.Length-1;i++) {
					if (typicalPrice[i] > typicalPrice[i+1])
						positiveMoneyFlow += moneyFlow[i];
					else if (typicalPrice[i] < typicalPrice[i+1])
						negativeMoneyFlow += moneyFlow[i];
				}

				// A single bar, or a series with no pair where the earlier price is lower, leaves
				// this at zero and throws.
				if (negativeMoneyFlow==0)
					throw new System.ArgumentException("The total negative money flow is zero.");

				// The ratio itself is returned with no further scaling, so the example above gives
				// 12 / 10 = 1.2.
				return positiveMoneyFlow / negativeMoneyFlow;
			}

			public virtual double momentum (double closingPrice, double ndayPrice) {
				if (closingPrice<0)
					throw new System.ArgumentException("The closing price of an asset must have been positive.");
				if (ndayPrice<0)
					throw new System.ArgumentException("The price n days ago of an asset must have been positive.");

				// Closing 105 against 100 gives 5.
				return closingPrice - ndayPrice;
			}

			public virtual double rateOfChange (double closingPrice, double ndayPrice) {
				if (closingPrice<0)
					throw new System.ArgumentException("The closing price of an asset must have been positive.");
				if (ndayPrice<0)
					throw new System.ArgumentException("The price n days ago of an asset must have been positive.");

				// Closing 105 against 100 gives 1.05; an ndayPrice of zero passes the checks, and
				// the division then yields infinity, or NaN when both are zero.
				return closingPrice / ndayPrice;
			}

			public virtual double typicalPrice (double high, double low, double close) {
				return (high + low + close) / 3;
			}

		}

	}
}

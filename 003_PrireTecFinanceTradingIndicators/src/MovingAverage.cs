using System;

namespace PrireTec.Finance.Trading.Indicators {
	[System.Web.Services.WebService(Namespace="http://components.example/webservices")]
	public class MovingAverage : System.Web.Services.WebService
	{
		private MovingAverageImplementation reference = null;
		public MovingAverage()
		{
			// Construction is allowed only inside an ASP.NET request, so a direct new outside a
			// web context throws.
			if((System.Web.HttpContext.Current == null) || 
				(this.Context == null) || 
				(this.Application == null)) 
			{
				throw new System.Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
			}

			reference = new MovingAverageImplementation();
		}


		#region Web Service Methods
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double SimpleMovingAverage(double[] historicalPrice) {
			return this.reference.simpleMovingAverage (historicalPrice);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public double MedianMovingAverage(double[] historicalHigh,double[] historicalLow) {
			return this.reference.medianMovingAverage (historicalHigh, historicalLow);
		}
    
		/// <summary>
		/// geometricMovingAverage function calculates the geometric moving average of the given price or return data over
		/// a preceding elapsed period equal to the number of elements in the array historicalValue.
		/// </summary>
		/// <param name="historicalValue">An array whose elements correspond to price and return data.</param>
		/// <returns>Function returns a double value representing the geometric moving average of the data series.</returns>
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double GeometricMovingAverage (double[] historicalValue) {
			return reference.geometricMovingAverage (historicalValue);
		}


		/// <summary>
		/// Method to calculate the weighted x-day moving average, where the weights are specified in an array of equal length
		/// to the data array.
		/// </summary>
		/// <param name="historicalPrices">An array of prices or returns for which the moving average is to be calculated.</param>
		/// <param name="weights">An array of doubles of equal length to the historicalPrices array, specifying the weighting to be given
		/// to each element of the historicalPrices array.</param>
		/// <returns>The return is the weighted moving average, calculated as the sum of the element-by-element product of the two arrays
		/// divided by the sum of the weights.</returns>
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double WeightedxDayMovingAverage (double[]historicalPrices, double[]weights) {
			return reference.weightedxDayMovingAverage (historicalPrices, weights);
		}


		/// <summary>
		/// Calculation of the linearly weighted moving average (LWMA). The linearly weighted moving average is a form of a 
		/// weighted moving average, where the weighting of each sample decreases in an arithmetic progression. The most
		/// recent element therefore receives the highest weight.
		/// </summary>
		/// <param name="priceSeries">An array holding a price series, in which the most recent element lies at the end
		/// of the series.</param>
		/// <returns>The function returns the linearly weighted moving average.</returns>
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double LinearlyWeightedMovingAverage (double[] priceSeries) {
			return reference.linearlyWeightedMovingAverage (priceSeries);
		}


		/// <summary>
		/// Method to calculate the exponentially weighted moving average. 
		/// </summary>
		/// <param name="timeSeries">An array containing the time series for which the exponentially
		/// weighted moving average is to be calculated. The most recent time series data is the last 
		/// element of the array.</param>
		/// <param name="smoothingFactor">A number between 0 and 1 which specifies the degree of weighting decrease. An older sample will 
		/// have a lower weight.</param>
		/// <returns>Returns the exponentially weighted moving average.</returns>
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double ExponentiallyWeightedMovingAverage (double[] timeSeries, double smoothingFactor) {
			return reference.exponentiallyWeightedMovingAverage (timeSeries, smoothingFactor);
		}


		[System.Web.Services.WebMethod(EnableSession=false)]
		public double Kairi(double movingAverage, double price) {
			return reference.kairi(movingAverage, price);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public int SimpleCrossingSignal (double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA) {
			return reference.simpleCrossingSignal (lastShortMA, previousShortMA, lastLongMA, previousLongMA);
		}
		#endregion

		private class MovingAverageImplementation
		{
			/// <summary>
			/// The average weighs every element equally, so the order of the prices does not affect
			/// the result.
			/// </summary>
			public virtual double simpleMovingAverage(double[] historicalPrice) {
				if (historicalPrice==null || historicalPrice.Length==0)
					throw new System.ArgumentException("The array historicalPrice is empty.");
		
				double movingAverage=0;
				for (int i=0;i<historicalPrice.Length;i++) {
					movingAverage += historicalPrice[i];
				}
				return (movingAverage/historicalPrice.Length);
			}


			/// <summary>
			/// The result is the mean of the per-period midpoints; highs 12, 14 and lows 8, 10 give
			/// midpoints 10, 12 and a result of 11.
			/// </summary>
			public virtual double medianMovingAverage (double[] historicalHigh, double[] historicalLow) {
				if (historicalHigh==null || historicalHigh.Length==0)
					throw new System.ArgumentException("The array historicalHigh is empty.");
				if (historicalLow==null || historicalLow.Length==0)
					throw new System.ArgumentException("The array historicalLow is empty.");
				if (historicalHigh.Length!=historicalLow.Length)
					throw new System.ArgumentException("The two arrays historicalHigh and HistoricalLow must have the same length");


				double[] median = new double[historicalHigh.Length];
				for (int i=0;i<historicalHigh.Length;i++) {
					median[i] = (historicalHigh[i] + historicalLow[i]) / 2.0;
				}
				double sum = 0;
				for (int i=0;i<median.Length;i++) {
					sum += median[i];
				}
				return sum / median.Length;
			}


			/// <summary>
			/// The n-th root of the product, taken as the exponential of the mean logarithm so that
			/// long series do not overflow: 2, 8 gives sqrt(16) = 4; a zero element makes the result
			/// zero.
			/// </summary>
			public virtual double geometricMovingAverage (double[] historicalValue) {
				if (historicalValue==null || historicalValue.Length==0)
					throw new ArgumentException("The array historicalValue is empty.");
				double sum=0;
				for (int i=0;i<historicalValue.Length;i++) {
					sum += Math.Log(historicalValue[i]);
				}
				// A negative element has no logarithm, so the result is NaN.
				return Math.Exp(sum/historicalValue.Length);
			}


			/// <summary>
			/// The weighted sum is divided by the sum of the weights, so prices 10, 20 with weights
			/// 1, 3 give 70 / 4 = 17.5.
			/// </summary>
			public virtual double weightedxDayMovingAverage (double[]historicalPrices, double[]weights) {
				if (historicalPrices==null || historicalPrices.Length==0)
					throw new System.ArgumentException("The historicalPrices array is empty.");
				if (weights==null || weights.Length==0)
					throw new System.ArgumentException("The weights array is empty.");
				if (historicalPrices.Length!=weights.Length)
					throw new System.ArgumentException("The historicalPrices and weights arrays must have identical lengths");

				double weightedMovingAverage=0;
				double weightTotal=0;
				for (int i=0;i<historicalPrices.Length;i++) {
					weightedMovingAverage += weights[i] * historicalPrices[i];
					weightTotal += weights[i];
				}
				return weightedMovingAverage / weightTotal;
			}


			/// <summary>
			/// The weight is the one-based position, so the last element weighs most; prices 10,
			/// 20, 30 give (10 + 40 + 90) / 6 = 23.33.
			/// </summary>
			public virtual double linearlyWeightedMovingAverage (double[] priceSeries) {
				if (priceSeries==null || priceSeries.Length==0)
					throw new ArgumentException("The priceSeries array is empty.");

				double[] weightedPriceSeries = new double[priceSeries.Length];
				for (int i=0;i<priceSeries.Length;i++)
					weightedPriceSeries[i] = priceSeries[i] * (i+1);


				double linearWeightedSum=0;
				for (int i=0;i<priceSeries.Length;i++)
					linearWeightedSum += weightedPriceSeries[i];
	
				int n=priceSeries.Length;
				// The divisor is the sum of the weights 1..n, computed in double so that long
				// series do not overflow.
				double weightSum = (n * (n+1.0)) / 2;
	
				return linearWeightedSum/weightSum;
				}


				/// <summary>
				/// The last element takes weight a, the one before it a(1-a), and so on, with no
				/// renormalisation; the weights sum to 1-(1-a)^n, so a short series is pulled
				/// toward zero.
				/// </summary>
				public virtual double exponentiallyWeightedMovingAverage (
					double[] timeSeries, double smoothingFactor) {
					if (timeSeries==null || timeSeries.Length==0)
						throw new System.ArgumentException("The timeSeries array is empty.");
					// The factor must lie in [0,1]; 0 always returns 0, and 1 returns only the
					// last element.
					if (smoothingFactor<0 || smoothingFactor>1)
						throw new System.ArgumentException("The smoothing factor does not lie in the closed range [0.1].");
		
					double summation=0;
					for (int i=0;i<timeSeries.Length;i++)
						summation += smoothingFactor * Math.Pow(1-smoothingFactor,i) * 
							timeSeries[timeSeries.Length-i-1];
					return summation;
				}

				/// <summary>
				/// Kairi measures the average's distance from the price relative to the price;
				/// average 11 and price 10 give 0.1.
				/// </summary>
				public virtual double kairi(double movingAverage, double price) {
					return (movingAverage - price) / price;
				}

				/// <summary>
				/// 1 means the short average crossed above the long one on the last step, -1 means
				/// it crossed below, and 0 means no crossing. The &amp; on two bools evaluates both
				/// sides, which gives the same result here.
				/// </summary>
				public virtual int simpleCrossingSignal (double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA) {
					if (lastShortMA>lastLongMA & previousShortMA<=previousLongMA)
						return 1;
					else if (lastShortMA < lastLongMA & previousShortMA >= previousLongMA)
						return -1;
					else
						return 0;
				}
			}
		}


	/// <summary>
	/// A WSDL based client side proxy to speak to the above MovingAverage XML Web service. It is meant to be used within other
	/// classes and methods if it is desired to have access to the methods defined in the MovingAverage class running on the 
	/// web server.
	/// </summary>
	[System.Web.Services.WebServiceBindingAttribute(Name="MovingAverageSoap", Namespace="http://components.example/webservices")]
	public class MovingAverageClientProxy : System.Web.Services.Protocols.SoapHttpClientProtocol {
		/// <summary>
		/// The caller supplies the endpoint URL; nothing here checks that it points at a
		/// MovingAverage service.
		/// </summary>
		public MovingAverageClientProxy (string url) {
			this.Url = url;
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/SimpleMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double SimpleMovingAverage (double[] historicalPrice) {
			object[] results = this.Invoke("SimpleMovingAverage", new object[] {
				historicalPrice});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/MedianMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double MedianMovingAverage (double[] historicalHigh, double[] historicalLow) {
			object[] results = this.Invoke("MedianMovingAverage", new object[] {
				historicalHigh, historicalLow});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/GeometricMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double GeometricMovingAverage (double[] historicalValue) {
			object[] results = this.Invoke("GeometricMovingAverage", new object[] {
				historicalValue});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/WeightedxDayMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double WeightedxDayMovingAverage (double[] historicalPrices, double[] weights) {
			object[] results = this.Invoke("WeightedxDayMovingAverage", new object[] {
				historicalPrices, weights});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/LinearlyWeightedMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double LinearlyWeightedMovingAverage (double[] priceSeries) {
			object[] results = this.Invoke("LinearlyWeightedMovingAverage", new object[] {
				priceSeries});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/ExponentiallyWeightedMovingAverage", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double ExponentiallyWeightedMovingAverage (double[] timeSeries, double smoothingFactor) {
			object[] results = this.Invoke("ExponentiallyWeightedMovingAverage", new object[] {
				timeSeries, smoothingFactor});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/Kairi", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public double Kairi (double movingAverage, double price) {
			object[] results = this.Invoke("Kairi", new object[] {
				movingAverage, price});
			return ((double)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://components.example/webservices/SimpleCrossingSignal", RequestNamespace="http://components.example/webservices", ResponseNamespace="http://components.example/webservices", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public int SimpleCrossingSignal (double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA) {
			object[] results = this.Invoke("SimpleCrossingSignal", new object[] {
				lastShortMA, previousShortMA, lastLongMA, previousLongMA});
			// The response arrives as object[]; the cast must match the server return type, int
			// here and double elsewhere.
			return ((int)(results[0]));
		}
	}
}

/*
 * Serves stochastic indicators as SOAP web methods: the position of a close within a high-low
 * range, a smoothed series computed by the MovingAverage service over HTTP, and two buy or sell
 * signals from successive values. The constructor requires an ASP.NET request and hands its
 * HttpContext to a private implementation, which later builds the MovingAverage address from the
 * current request URL. That client proxy is created lazily on the first dStochastic call and
 * reused for later calls on the same implementation instance.
 */
using System;
using System.Text;
using System.Web;

namespace PrireTec.Finance.Trading.Indicators {
	[System.Web.Services.WebService(Namespace="http://components.example/webservices")]
	public class Stochastics : System.Web.Services.WebService
	{
		private StochasticsImplementation reference = null;

		public Stochastics() {
			if((System.Web.HttpContext.Current == null) || 
				(this.Context == null) || 
				(this.Application == null)) 
			{
				throw new System.Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
			}

			// The context is kept because the MovingAverage address is derived from this request's
			// URL.
			reference = new StochasticsImplementation(this.Context);
		}


		#region Web Service Methods
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double KFastStochastic(double[] high, double[] low, double close) {
			return reference.kFastStochastic (high, low, close);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public double DStochastic(double[] stochastic, int method) {
			return reference.dStochastic (stochastic, method);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public int ExtremeValueSignal(double extremeLow, double extremeHigh, double lastStochastic, double previousStochastic) {
			return reference.extremeValueSignal (extremeLow, extremeHigh, lastStochastic, previousStochastic);
		}

		[System.Web.Services.WebMethod(EnableSession=false)]
		public int CrossingSignal(double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, double secondStochasticPrevious) {
			return reference.crossingSignal (firstStochasticLast, firstStochasticPrevious, secondStochasticLast, secondStochasticPrevious);
		}
		#endregion


		private class StochasticsImplementation
		{
			/// <summary>
			/// Stays null until dStochastic first needs it.
			/// </summary>
			MovingAverageClientProxy movingaverage = null;
			public HttpContext webServiceContext = null;

			public StochasticsImplementation(HttpContext webServiceContext) {
				this.webServiceContext = webServiceContext;
			}


			/// <summary>
			/// Swaps the trailing "Stochastics.asmx" of the request URL for "MovingAverage.asmx",
			/// so a path ending in /svc/Stochastics.asmx becomes /svc/MovingAverage.asmx. This
			/// assumes both services sit in the same directory and that the URL ends with exactly
			/// that name. A URL shorter than the name makes Remove throw.
			/// </summary>
			private MovingAverageClientProxy createMovingAverageInstance () {
				try {
					StringBuilder url = new StringBuilder();
					url.Append (webServiceContext.Request.Url);
					url.Remove (url.Length-"Stochastics.asmx".Length, "Stochastics.asmx".Length);
					url.Append ("MovingAverage.asmx");

					MovingAverageClientProxy ma = new MovingAverageClientProxy (url.ToString());
					// Gives the proxy its own cookie store, which it keeps across its calls.
					ma.CookieContainer = new System.Net.CookieContainer();
					return ma;
				} catch (Exception e) {
					throw new ReferencedServiceException ("Exception caught while referencing the MovingAverage XML Web service. Nested exception is: ", e);
				}
			}


			/// <summary>
			/// Places close within the lowest low and highest high of the arrays: highs 12, 15,
			/// lows 8, 10 and close 11 give (11 - 8) / (15 - 8) ≈ 0.43. The result is a fraction,
			/// not a percentage.
			/// </summary>
			public virtual double kFastStochastic(double[] high, double[] low, double close) {
				if (high==null || high.Length==0)
					throw new System.ArgumentException("The array high is empty.");
				if (low==null || low.Length==0)
					throw new System.ArgumentException("The array low is empty.");
				if (high.Length!=low.Length)
					throw new System.ArgumentException("The length of the Low and High array's length should be identical.");

				double lowestLow = low[0];
				for (int i=1;i<low.Length;i++)
					if (low[i]<lowestLow)	lowestLow = low[i];

				double highestHigh = high[0];
				for (int i=1;i<high.Length;i++)
					if (high[i]>highestHigh)	highestHigh = high[i];

				// When the highest high equals the lowest low, the division gives infinity or NaN.
				return (close - lowestLow) / (highestHigh - lowestLow);
			}



			/// <summary>
			/// Function to calculate the D stochastic (fast stochastic oscillator). The D stochastic is the moving
			/// average of the K fast stochastic.
			/// </summary>
			/// <param name="fast_stochastic">Fast stochastic array containing the K fast stochasatic prices (the most
			/// recent price lies at the end of the array).</param>
			/// <param name="method">Specifying which method should be used to calculate the moving average: method=1 
			/// is simple moving, method=2 is geometric moving, method=3 is linearly weighted moving, method=4 is
			/// exponentially weighted moving</param>
			/// <returns>The return is the moving average of the K fast stochastics, calculated by the selected method.</returns>
			public virtual double dStochastic(double[] fast_stochastic, int method) {
				if (fast_stochastic==null || fast_stochastic.Length==0)
					throw new System.ArgumentException("The array fast_stochastic is empty.");
				
				// Instantiate the Web Service using the Proxy
				if (movingaverage==null)
					movingaverage = createMovingAverageInstance();

				// Each branch is a remote call. Method 4 always uses a smoothing factor of 0.5,
				// and any other method number throws before anything is sent.
				if (method==1)
					return movingaverage.SimpleMovingAverage (fast_stochastic);
				else if (method==2)
					return movingaverage.GeometricMovingAverage (fast_stochastic);
				else if (method==3)
					return movingaverage.LinearlyWeightedMovingAverage (fast_stochastic);
				else if (method==4)
					return movingaverage.ExponentiallyWeightedMovingAverage (fast_stochastic,.5);
				else
					throw new System.ArgumentException("The `method' parameter must be one of 1,2,3,4");
			}


			/// <summary>
			/// The thresholds are range-checked but not against each other, and the high crossing
			/// is tested first. With extremeLow 20 and extremeHigh 80, a move from 85 to 75 gives
			/// -1 and a move from 15 to 25 gives 1.
			/// </summary>
			public virtual int extremeValueSignal (double extremeLow, double extremeHigh, double lastStochastic, double previousStochastic) {
				if (extremeLow>100 || extremeLow<0)
					throw new System.ArgumentException ("The extremeLow must lie in the interval [0,100].");
				if (extremeHigh>100 || extremeHigh<0)
					throw new System.ArgumentException ("The extremeHigh must lie in the interval [0.100].");

				if (previousStochastic>=extremeHigh & lastStochastic<extremeHigh)
					return -1;
				else if (previousStochastic<=extremeLow & lastStochastic>extremeLow)
					return 1;
				else
					return 0;
			}


			/// <summary>
			/// Returns 1 when the first series moves from at or below the second to above it, and
			/// -1 for the opposite move. For example, previous 40 against 50 and last 55 against 50
			/// give 1, while equal values on both bars give 0.
			/// </summary>
			public virtual int crossingSignal (double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, 
				double secondStochasticPrevious) {
				if (firstStochasticPrevious<=secondStochasticPrevious & firstStochasticLast > secondStochasticLast)
					return 1;
				else if (firstStochasticPrevious>=secondStochasticPrevious & firstStochasticLast < secondStochasticLast)
					return -1;
				else
					return 0;
			}

		}

	}
}

/*
 * Exposes one SOAP web method that returns (close - open) / (high - low) for a single bar. The
 * constructor throws unless an ASP.NET request context exists, and each call is forwarded to a
 * private implementation object created per service instance.
 */
namespace PrireTec.Finance.Trading.Indicators {
	[System.Web.Services.WebService(Namespace="http://components.example/webservices")]
	public class MarketStrength : System.Web.Services.WebService
	{
		private MarketStrengthImplementation reference = null;
		public MarketStrength()
		{
			if((System.Web.HttpContext.Current == null) || 
				(this.Context == null) || 
				(this.Application == null)) 
			{
				throw new System.Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
			}

			reference = new MarketStrengthImplementation();
		}


		#region Web Service Methods
		[System.Web.Services.WebMethod(EnableSession=false)]
		public double BalanceOfPower (double opening, double closing,
			double high, double low)
		{
			return reference.balanceOfPower (opening, closing, high, low);
		}
		#endregion

		private class MarketStrengthImplementation
		{
			public virtual double balanceOfPower (double open, double close, double high, double low) {
				// With open 10, close 12, high 14 and low 9 the result is 2 / 5 = 0.4; when high
				// equals low the double division gives infinity or NaN instead of throwing.
				return (close-open)/(high-low);
			}
		}
	}
}

namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// Market Strength indicators are CONTRARIAN  INDICATORS. They should not be conctrued as standing alone, instead they
	// should be used together with technical indicators that are trend-based.
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class MarketStrength {
		private MarketStrengthImplementation reference = null;
			
		public MarketStrength() {
			reference = new MarketStrengthImplementation ();
		}
				
		public double BalanceOfPower(double opening, double closing, double high, double low) {
			return (reference.balanceOfPower (opening, closing, high, low));
		}
				
		private class MarketStrengthImplementation {
			/// <summary>
			/// Result lies in [-1, 1] when open and close are within the high to low range. For
			/// example open 10, close 11, high 12 and low 10 give 0.5. A bar with high equal to low
			/// divides by zero.
			/// </summary>
			public virtual double balanceOfPower(double open, double close, double high, double low) {
				return ((close - open) / (high - low));
			}
		}
	}
}

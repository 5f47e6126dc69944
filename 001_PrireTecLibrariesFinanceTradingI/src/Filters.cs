namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// Many trading systems use some kind of smoothing, some kind of averaging, or anything that will take 
	// the jagged-edge action and make it look nice and z-shaped (ZigZagger). The best systems smooth out the price
	// movement so that you do not mistake a brief whipsaw as a trend reversal, while still remaining responsive to 
	// the change in trend. 
	// An element of information filtering must be used to apply flitered criteria in systems design.
	// The essential question is: Which should we use among these filters to bringd the message from the highly 
	// erratic series ? The answer mostly depends on intended use.
	
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Filters {
		private FiltersImplementation reference = null;
			
		public Filters() {
			reference = new FiltersImplementation ();
		}
				
		/// <summary>
		/// For example high 12, low 10 and close 11 give (12 + 10 + 11) / 3 = 11.
		/// </summary>
		public double TypicalPrice(double high, double low, double closing) {
			return (reference.typicalPrice (high, low, closing));
		}
		
		/// <summary>
		/// For example high 12 and low 10 give 11. No order between high and low is enforced.
		/// </summary>
		public double MedianPrice(double high, double low) {
			return (reference.medianPrice (high,low));
		}	
		
		private class FiltersImplementation {
			public virtual double typicalPrice(double high, double low, double close) {
				return (high + low + close) / 3.0;
			}
			
			public virtual double medianPrice(double high, double low) {
				return (high + low) / 2.0;
			}
		}
	}
}

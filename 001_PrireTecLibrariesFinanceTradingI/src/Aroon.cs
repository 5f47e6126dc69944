using System;

namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// This class performs the calculations for different aspects of the Aroon indicator.
	// Original original design conceived by Tushar Chande, 1995
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class Aroon {
		private AroonImplementation reference = null;
			
		public Aroon() {
			reference = new AroonImplementation ();
		}
						
		public double AroonUp(double[] highs) {
			return (reference.aroonUp (highs));
		}
		
		public double AroonDown(double[] lows) {
			return (reference.aroonDown (lows));
		}
	
		public double AroonOscillator(double aroonUpIndicator, double aroonDownIndicator) {
			return (reference.aroonOscillator (aroonUpIndicator, aroonDownIndicator));
		}		
		
		private class AroonImplementation {			
			/// <summary>
			/// Result is 100 * (n - p) / n, where p is the index of the first maximum. For example
			/// highs {1, 5, 3} give p = 1 and 100 * 2 / 3 = 66.67. A maximum at index 0 gives 100,
			/// so the value always lies in (0, 100].
			/// </summary>
			public virtual double aroonUp(double[] highs) {				
				if (highs == null)
					throw new ArgumentException ("The high array is null.");
				if (highs.Length == 0)
					throw new ArgumentException ("The high array cannot be empty.");
				
				double n = highs.Length;
				
				// Note that in the case there may be ties between elements of the array, the factor in the returned function
				// is not quite right.
				// It has been decided to keep it this way since this calculus is done often and allowing for ties to be taken
				// into consideration when calculating the maximum at a given date does not provide any extra accuracy.
				
				int numDays = maxArrayPosition (highs);
				double numPeriods = n - numDays;
				
				return ((numPeriods / n) * 100.0);
			}
			
			/// <summary>
			/// Same formula as aroonUp but uses the first minimum, for example lows {4, 2, 2} give
			/// p = 1 and 66.67.
			/// </summary>
			public virtual double aroonDown(double[] lows) {
				if (lows == null)
					throw new ArgumentException ("The low array is null.");
				if (lows.Length == 0)
					throw new ArgumentException ("The low array is empty.");
									
				double n = lows.Length;
				
				// Note that in the case there may be ties between elements of the array, the factor in the returned function
				// is not quite right.
				// It has been decided to keep it this way since this calculus is done often and allowing for ties to be taken
				// into consideration when calculating the maximum at a given date does not provide any extra accuracy.
				
				int numDays = minArrayPosition (lows);
				double numPeriods = n - numDays;
				
				return ((numPeriods / n) * 100.0);
			}
			
			public virtual double aroonOscillator(double aroonUpIndicator, double aroonDownIndicator) {
				return aroonUpIndicator - aroonDownIndicator;	
			}
			
			/// <summary>
			/// Ties resolve to the earliest index, because the second pass stops at the first
			/// element equal to the maximum. The same rule holds for minArrayPosition.
			/// </summary>
			public virtual int maxArrayPosition(double[] t) {
				double max;
				int i;
				
				if ((t.Length == 0) || (t == null))
					throw new ArgumentException("The Array cannot be empty");
					
				max=t[0];
				for (i=1;i<t.Length;i++)
					if (t[i]>max)
						max=t[i];
				
				i=0;
				while (i<t.Length)   // Note that this returns the position of the first occurrence of the maximum.
					if (max==t[i])
						break;
					else i=i+1;
				
				return(i);
				
			}
		
			public virtual int minArrayPosition(double[] t) {
				double min;
				int i;
				
				if ((t.Length == 0) || (t == null))
					throw new ArgumentException("The Array cannot be empty");
					
				min=t[0];
				for (i=1;i<t.Length;i++)
					if (t[i]<min)
						min=t[i];
				
				i=0;
				while (i<t.Length)   // Note that this returns the position of the first occurrence of the minimum.
					if (min==t[i])
						break;
					else i=i+1;
				
				return(i);
				
			}
		}
	}
}

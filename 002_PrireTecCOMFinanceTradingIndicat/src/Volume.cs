using System;
using System.Runtime.InteropServices;

namespace PrireTec.COM.Finance.Trading.Indicators
	{
    /// <summary>
    /// COM clients see only the COM_Volume members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
	public class Volume: COM_Volume
		{
		private VolumeImplementation reference = null;

		public Volume() {
			reference = new VolumeImplementation(); 
			}
		
		/// <summary>
		/// The function calculates negative volume index. The function takes into account the number of shares
		/// traded for a given calculation period.
		/// </summary>
		public double[] NegativeVolumeIndex(double[] closes, double[] volumes) {
			return reference.negativeVolumeIndex(closes, volumes);
			}

		/// <summary>
		/// The function calculates positive volume index. The function takes into account the number of shares
		/// traded for a given calculation period.
		/// </summary>
		public double[] PositiveVolumeIndex(double[] closes, double[] volumes) {
			return reference.positiveVolumeIndex(closes, volumes);
			}
			
		/// <summary>
		/// On-balance volume provides a numerical assessment of a security's buying and selling pressure as a cumulative
		/// total that adds the day's volume on up days and subtracts it on down days.
		/// </summary>
		public double[] OnBalanceVolume(double[] volumes) {
			return reference.onBalanceVolume(volumes);
			}
		
		private class VolumeImplementation {
			
			/// <summary>
			/// The Negative volume index(NVI) is a cumulative indicator that uses the change in volume to decide when the 
			/// smart money is active - the assumption is that the smart money is active on days when volume decreases; 
			/// days with increasing volume are ignored altogether.
			/// </summary>
			public virtual double[] negativeVolumeIndex(double[] closes, double[] volumes) {
				validateVolumeStandardParameters(closes,volumes);
				// The result has one entry fewer than the input. Entry t compares day t with day
				// t+1.
				double[] negativeVolumeIndex = new double[volumes.Length-1];
				// The running index is seeded with the last volume, not with a fixed base, and the
				// loop walks backwards from there.
				double backTimeNvi = volumes[volumes.Length-1];
				int time = volumes.Length-1;
				while(--time>=0) {
					// When the volume is equal or higher, the previous value is carried forward
					// unchanged.
					if(volumes[time]>=volumes[time+1])
						{
						negativeVolumeIndex[time]= backTimeNvi;
						}
					else {
						// The value is scaled by the relative close change. A close of 110 against
						// 100 multiplies it by 1.1. A zero close at time + 1 gives infinity or
						// NaN.
						negativeVolumeIndex[time] = backTimeNvi+(closes[time]-closes[time+1])/closes[time+1]*backTimeNvi;
						backTimeNvi = negativeVolumeIndex[time];
						}
					}
				return negativeVolumeIndex;
				}


			/// <summary>
			/// The Positive volume index(PVI) is a cumulative indicator that uses the change in volume to decide when the 
			/// InstutionalInvestor money is active - the assumption is that the smart money is active on days when volume increases; 
			/// days with decreasing volume are ignored altogether.
			/// </summary>
			public virtual double[] positiveVolumeIndex(double[] closes, double[] volumes) {
				validateVolumeStandardParameters(closes,volumes);
				double[] positiveVolumeIndex = new double[volumes.Length-1];
				double backTimePvi = volumes[volumes.Length-1];
				int time = volumes.Length-1;
				while(--time>=0) {
					// When the volume is equal or lower, the previous value is carried forward
					// unchanged.
					if(volumes[time]<=volumes[time+1])
						{
						positiveVolumeIndex[time]=backTimePvi;
						}
					else {
						// This applies the same scaling as the negative index, but only on days
						// when the volume rose.
						positiveVolumeIndex[time] = backTimePvi+(closes[time]-closes[time+1])/closes[time+1]*backTimePvi;
						backTimePvi = positiveVolumeIndex[time];
						}
					}
				return positiveVolumeIndex;
				}	
			
			/// <summary>
			/// This function calculates the On-Balance-volume. The basic hypothesis for the function is that OBV
			/// measures buying and selling pressure as a cumulative indicator that adds volume on up days and 
			/// substracts volume on down days. So, the OBV gives an "aggregated" amount of people willing to buy or sell
			/// an amount of a certain commodity/asset.
			/// </summary>
			public virtual double[] onBalanceVolume(double[] volumes) {
				if(volumes==null||volumes.Length==0)
					throw new ArgumentException("The array of volumes must contain at least one element");
				int time = 0;
				for(time = 0; time<volumes.Length; time++)
					if(volumes[time]<0)
						throw new ArgumentException("An element of the volumes array is a strictly negative number.");
				double[] obv = new double[volumes.Length];
				// The volume in the last slot seeds the running total and is that slot's value.
				double backTimeObv = volumes[volumes.Length-1];
				obv[volumes.Length-1] = backTimeObv;
				time = volumes.Length-1;
				while (--time>=0) {
					// Up and down days are decided by comparing the volumes at time and time + 1.
					// No prices are used.
					if (volumes[time]>volumes[time+1]) {
						obv[time] = backTimeObv+volumes[time];
						backTimeObv = obv[time];
						} else if (volumes[time]<volumes[time+1]) {
							obv[time] = backTimeObv-volumes[time];
							backTimeObv = obv[time];
						} else obv[time]=backTimeObv;
					}
				return obv;
				}
			
			/// <summary>
			/// Validates the parameters
			/// </summary>
			private void validateVolumeStandardParameters(double[] closes, double[] volumes) {
				if(closes==null||closes.Length==0) throw new ArgumentException("The array of close prices must contain at least one element");
				for(int i=0; i<closes.Length; i++) if(closes[i]<0) throw new ArgumentException("An element of the closes array is a strictly negative number.");
				if(volumes==null||volumes.Length==0) throw new ArgumentException("The array of volumes must contain at least one element");
				for(int i=0; i<volumes.Length; i++) if(volumes[i]<0) throw new ArgumentException("An element of the volumes array is a strictly negative number.");
				// The lengths are compared only after every element has been checked, so a
				// negative value is reported before a length mismatch.
				if(closes.Length!=volumes.Length) throw new ArgumentException("The arrays closes and volumes must have the same length");
				}
			}
		}
	}

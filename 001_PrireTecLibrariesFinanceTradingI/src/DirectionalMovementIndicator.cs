/*
 * Computes directional movement figures from daily high, low and close values. These are a day
 * classification, positive and negative directional movement, true range and their ratios, a
 * directional index, an average of two index values, and a crossover signal from two indicator
 * series. The public class forwards every call to one private implementation created in its
 * constructor, and its overloads differ only in argument count. In the implementation, the
 * five-price methods chain together: true range and raw movement give the plus and minus ratios,
 * and those give the directional index, which the averaging method computes twice. Only the signal
 * method keeps state, a moving-average helper that it creates on first use and keeps for later
 * calls.
 */
using System;
using PrireTec.Libraries.Finance.Trading.Indicators;

namespace PrireTec.Libraries.Finance.Trading.Indicators {
	// This class contains functions computing the Directional Movement Indicator developed by Wilder.
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public class DirectionalMovementIndicator {
		private DirectionalMovementIndicatorImplementation reference = null;
			
		public DirectionalMovementIndicator() {
			reference = new DirectionalMovementIndicatorImplementation ();
		}
		
		/// <summary>
		/// Returns a code from 1 to 6; the implementation tests overlapping conditions in a fixed
		/// order.
		/// </summary>
		public int ClassifyMovements(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
			return (reference.classifyMovements (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow));
		}
		
		public double PositiveDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
			return (reference.positiveDirectionalMovement (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow));
		}
		
		/// <summary>
		/// With four prices this resolves to the raw downward movement. The two-argument overload
		/// below divides a movement by a true range, and the five-argument overload computes that
		/// ratio from prices.
		/// </summary>
		public double MinusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
			return (reference.minusDirectionalMovement (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow));
		}
		
		public double TrueRange(double todaysHigh, double todaysLow, double yesterdaysClose) {
			return (reference.trueRange (todaysHigh, todaysLow, yesterdaysClose));
		}
		
		/// <summary>
		/// Averages a caller-built array of true ranges, where each element can come from
		/// TrueRange.
		/// </summary>
		public double AverageDailyTrueRange(double[] trueRange) {
			return (reference.averageDailyTrueRange (trueRange));
		}
		
		/// <summary>
		/// Expects a true range and a raw positive movement that are already computed, for example
		/// by TrueRange and PositiveDirectionalMovement.
		/// </summary>
		public double PlusDirectionalMovement(double trueRange, double positiveDirectionalMovement) {
			return (reference.plusDirectionalMovement (trueRange, positiveDirectionalMovement));
		}
		
		public double MinusDirectionalMovement(double trueRange, double minusDirectionalMovement) {
			return (reference.minusDirectionalMovement (trueRange, minusDirectionalMovement));
		}
		
		public double PlusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
			return (reference.plusDirectionalMovement (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose));
		}
		
		public double MinusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
			return (reference.minusDirectionalMovement (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose));
		}
		
		public double DirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
			return (reference.directionalMotion (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose));
		}
		
		public double DirectionalMotion(double plusDirectionalMovement, double minusDirectionalMovement) {
			return (reference.directionalMotion (plusDirectionalMovement, minusDirectionalMovement));
		}
		
		/// <summary>
		/// method selects the averaging: 1 simple, 2 geometric, 3 linearly weighted, or 4
		/// exponentially weighted with factor 0.5; any other value throws. Returns 1, -1 or 0.
		/// </summary>
		public int DmiSignal(double[] pdi, double[] mdi, int method) {
			return (reference.dmiSignal (pdi, mdi, method));
		}
		
		/// <summary>
		/// The first five prices compare today with yesterday, and the last five compare the same
		/// pair of days N periods back.
		/// </summary>
		public double WilderAverageDirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose, 
				double nDaysHigh, double nDaysLow, double yesterdaysNDaysHigh, double yesterdaysNDaysLow, double yesterdaysNDaysClose) {
			return (reference.wilderAverageDirectionalMotion (todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose, nDaysHigh, nDaysLow, 
				yesterdaysNDaysHigh, yesterdaysNDaysLow, yesterdaysNDaysClose));
		}		
			
		private class DirectionalMovementIndicatorImplementation {
			public DirectionalMovementIndicatorImplementation() {}
				
			/// <summary>
			/// Thin adapter that forwards to a MovingAverage instance under lower-case names;
			/// dmiSignal reaches the averages only through it.
			/// </summary>
			private class MovingAverageProxy {
				private MovingAverage reference = null;
										
				public MovingAverageProxy() {
					reference = new MovingAverage ();
				}
				
				public double simpleMovingAverage(double[] historicalPrice) {
					return (reference.SimpleMovingAverage (historicalPrice));
				}
				
				public double medianMovingAverage(double[] historicalHigh, double[] historicalLow) {
					return (reference.MedianMovingAverage (historicalHigh, historicalLow));
				}
				
				public double geometricMovingAverage(double[] historicalValue) {
					return (reference.GeometricMovingAverage (historicalValue));
				}
				
				public double weightedxDayMovingAverage(double[] historicalPrices, double[] weights) {
					return (reference.WeightedxDayMovingAverage (historicalPrices, weights));
				}
				
				public double linearlyWeightedMovingAverage(double[] priceSeries) {
					return (reference.LinearlyWeightedMovingAverage (priceSeries));
				}
				
				public double exponentiallyWeightedMovingAverage(double[] timeSeries, double smoothingFactor) {
					return (reference.ExponentiallyWeightedMovingAverage (timeSeries, smoothingFactor));
				}
				
				public double kairi(double movingAverage, double price) {
					return (reference.Kairi (movingAverage, price));
				}
				
				public int simpleCrossingSignal(double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA) {
					return (reference.SimpleCrossingSignal (lastShortMA, previousShortMA, lastLongMA, previousLongMA));
				}				
			}
			
			/// <summary>
			/// Stays null until dmiSignal first needs it, then is kept for the life of this
			/// implementation object.
			/// </summary>
			private MovingAverageProxy movingAverage = null;
			
			/// <summary>
			/// Any exception thrown while building the proxy, including one from the MovingAverage
			/// constructor, is rethrown as ReferencedServiceException with the original as its
			/// inner exception.
			/// </summary>
			private MovingAverageProxy createMovingAverageInstance() {
				try {
					return new MovingAverageProxy ();
				}
				catch (Exception innerException) {
					throw new ReferencedServiceException("Exception caught while instantiating the MovingAverage class. " + 
							"Nested exception is: ", innerException);
				}				
			}
			
			/// <summary>
			/// The branches are tested in order and the first match wins, so a day that meets
			/// several conditions gets the lowest code. Today 12/10 against yesterday 11/9 gives 1.
			/// Today 12/8 against 11/9 fails the first four tests and gives 5, and so does a day
			/// equal to yesterday. An equal high with a higher low, such as 11/10 against 11/9,
			/// gives 6.
			/// </summary>
			public virtual int classifyMovements(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
										
				if (todaysHigh > yesterdaysHigh && todaysLow > yesterdaysLow)   // inside day
					return 1;
				else if (todaysHigh < yesterdaysHigh && todaysLow < yesterdaysLow)   // outside day
					return 2;
				else if (todaysHigh > yesterdaysHigh && todaysLow > yesterdaysHigh)   // bullish day
					return 3;
				else if (todaysHigh < yesterdaysLow && todaysLow < yesterdaysLow)   // bearish day
					return 4;
				else if (todaysHigh >= yesterdaysHigh && todaysLow <= yesterdaysLow)   // key reversal day
					return 5;
				else 
					return 6;   // unclassified day (default day)
			}
			
			/// <summary>
			/// Returns the rise in the high, or 0. Today 12/10 against 11/9 returns 1. Today 13/8
			/// against 11/9 is the range-widening case: the high rose by 2 while the low fell by 1,
			/// so it returns 2. If the low fell further than the high rose, as with 12/7 against
			/// 11/9, the result is 0 and minusDirectionalMovement counts the move instead.
			/// </summary>
			public virtual double positiveDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
										
				if (todaysHigh > yesterdaysHigh && todaysLow > yesterdaysLow)   // inside day
					return todaysHigh - yesterdaysHigh;
				else if (todaysHigh > yesterdaysHigh && todaysLow > yesterdaysHigh)   // bullish day
					return todaysHigh - yesterdaysHigh;
				else if (todaysHigh >= yesterdaysHigh && todaysLow <= yesterdaysLow && todaysHigh - yesterdaysHigh > yesterdaysLow - todaysLow)   // key reversal day
					return todaysHigh - yesterdaysHigh;
				else 
					return 0.0;   // unclassified day (default day)
			}
						
			/// <summary>
			/// Mirror of the positive case: returns the fall in the low, or 0. Today 10/7 against
			/// 11/9 returns 2. Today 12/7 against 11/9 also returns 2, because the low fell further
			/// than the high rose. When the two moves are equal, as with 12/8 against 11/9, both
			/// this method and the positive one return 0.
			/// </summary>
			public virtual double minusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
					
				if (todaysHigh < yesterdaysHigh && todaysLow < yesterdaysLow)   // inside day
					return yesterdaysLow - todaysLow;
				else if (todaysHigh < yesterdaysLow && todaysLow < yesterdaysLow) // bearish day
					return yesterdaysLow - todaysLow;
				else if (todaysHigh >= yesterdaysHigh && todaysLow <= yesterdaysLow && yesterdaysLow - todaysLow > todaysHigh - yesterdaysHigh)
					return yesterdaysLow - todaysLow;
				else 
					return 0.0;   // unclassified day (default day)
			}
									
			/// <summary>
			/// True range is the largest of the three distances. For example high 12, low 10 and
			/// previous close 9 give max(2, 3, 1) = 3, and previous close 13 gives max(2, 1, 3) = 3.
			/// </summary>
			public virtual double trueRange(double todaysHigh, double todaysLow, double yesterdaysClose) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysClose < 0)
					throw new ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
					
				// The two distances that involve yesterday's close use Math.Abs, because that
				// close may lie above or below today's range.
				double range = Math.Max(todaysHigh - todaysLow, Math.Abs(todaysHigh - yesterdaysClose));
					
				return Math.Max(range,Math.Abs(todaysLow - yesterdaysClose));
			}
			
			/// <summary>
			/// Plain mean of the supplied true ranges after negatives are rejected. An empty array
			/// gives 0.0 / 0, which is NaN.
			/// </summary>
			public virtual double averageDailyTrueRange(double[] trueRange) {
				for (int i = 0; i < trueRange.Length; i++) {
					if (trueRange[i] < 0) 
						throw new ArgumentException("An element of the trueRange array is strictly negative.");
				}
				
				double sumtr = 0.0;
				
				for (int i = 0; i < trueRange.Length; i++) {
					sumtr += trueRange[i];
				}
				
				return sumtr / trueRange.Length;
			}
			
			/// <summary>
			/// Divides a raw movement by a true range. The check lets 0 through, and double
			/// division then returns infinity, or NaN when the movement is also 0. The movement
			/// itself is not checked.
			/// </summary>
			public virtual double plusDirectionalMovement(double trueRange, double positiveDirectionalMovement) {
				if (trueRange < 0)
					throw new ArgumentException("The true range must be positive.");
				
				return positiveDirectionalMovement / trueRange;
			}
			
			public virtual double minusDirectionalMovement(double trueRange, double minusDirectionalMovement) {
				if (trueRange < 0)
					throw new ArgumentException("The true range must be positive.");
				
				return minusDirectionalMovement / trueRange;
			}
			
			
			/// <summary>
			/// Computes the true range and the raw upward movement from the same prices and returns
			/// their ratio. For today 13/8 against yesterday 11/9 with a close of 10, the true
			/// range is max(5, 3, 2) = 5 and the movement is 2, giving 0.4.
			/// </summary>
			public virtual double plusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
				if (yesterdaysClose < 0)
					throw new ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
					
				double d = trueRange(todaysHigh, todaysLow, yesterdaysClose);
				double plus = positiveDirectionalMovement(todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow);
				
				return plus / d;
			}
			
			/// <summary>
			/// Same pattern using the raw downward movement; for the prices in the example above
			/// that movement is 0, so the ratio is 0.
			/// </summary>
			public virtual double minusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
				if (yesterdaysClose < 0)
					throw new ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
					
				double d = trueRange(todaysHigh, todaysLow, yesterdaysClose);
				double minus = minusDirectionalMovement(todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow);
				
				return minus / d;
			}
			
			/// <summary>
			/// Takes the difference of the two ratios over their sum, times 100, so the result lies
			/// between -100 and 100 whenever the sum is positive. Continuing the example, (0.4 - 0)
			/// / (0.4 + 0) * 100 = 100. A day with no movement either way makes both ratios 0, and
			/// the result is NaN.
			/// </summary>
			public virtual double directionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
				if (yesterdaysClose < 0)
					throw new ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
					
				double plus = plusDirectionalMovement(todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose);
				double minus = minusDirectionalMovement(todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose);
				
				return ((plus - minus) / (plus + minus)) * 100.0;				
			}
			
			/// <summary>
			/// Same formula applied to ratios the caller has already computed, with no validation.
			/// </summary>
			public virtual double directionalMotion(double plusDirectionalMovement, double minusDirectionalMovement) {
				return ((plusDirectionalMovement - minusDirectionalMovement) / (plusDirectionalMovement + minusDirectionalMovement)) * 100.0;
			}
			
			/// <summary>
			/// mdi must be at least as long as pdi, because both are indexed by pdi's length. pdi2
			/// and mdi2 hold the series one period earlier: each element moves up one index and
			/// index 0 is left at zero.
			/// </summary>
			public virtual int dmiSignal(double[] pdi, double[] mdi, int method) {
				// Plain copies of the current series; only as many elements as pdi holds are
				// copied.
				double[] pdi1 = new double[pdi.Length];
				double[] mdi1 = new double[mdi.Length];
				for (int i = 0; i <= (pdi.Length - 1); i++) {
					pdi1[i] = pdi[i]; 
					mdi1[i] = mdi[i]; 
				}	
				
				double[] pdi2 = new double[pdi.Length];	
				double[] mdi2 = new double[mdi.Length];
				for (int i = 1; i <= (pdi.Length - 1); i++) {
					pdi2[i] = pdi[i - 1]; 
					mdi2[i] = mdi[i - 1]; 
				}				
				
				// Created once on first use and reused, so later calls skip construction;
				// construction failures surface as ReferencedServiceException.
				if (movingAverage == null)
					movingAverage = createMovingAverageInstance();
							
				double mediumMaPDI1, mediumMaMDI1, mediumMaPDI2, mediumMaMDI2;
				
				if (method == 1) {   // arithmetic
					mediumMaPDI1 = movingAverage.simpleMovingAverage(pdi1);
					mediumMaMDI1 = movingAverage.simpleMovingAverage(mdi1);
					mediumMaPDI2 = movingAverage.simpleMovingAverage(pdi2);
					mediumMaMDI2 = movingAverage.simpleMovingAverage(mdi2);
				}
				else if (method == 2) {   // geometric
					mediumMaPDI1 = movingAverage.geometricMovingAverage(pdi1);
					mediumMaMDI1 = movingAverage.geometricMovingAverage(mdi1);
					mediumMaPDI2 = movingAverage.geometricMovingAverage(pdi2);
					mediumMaMDI2 = movingAverage.geometricMovingAverage(mdi2);
				}
				else if (method == 3) {   // linearly weighted
					mediumMaPDI1 = movingAverage.linearlyWeightedMovingAverage(pdi1);
					mediumMaMDI1 = movingAverage.linearlyWeightedMovingAverage(mdi1);
					mediumMaPDI2 = movingAverage.linearlyWeightedMovingAverage(pdi2);
					mediumMaMDI2 = movingAverage.linearlyWeightedMovingAverage(mdi2);
				}
				else if (method == 4) {   // exponentially weighted
					mediumMaPDI1 = movingAverage.exponentiallyWeightedMovingAverage(pdi1, 0.5);
					mediumMaMDI1 = movingAverage.exponentiallyWeightedMovingAverage(mdi1, 0.5);
					mediumMaPDI2 = movingAverage.exponentiallyWeightedMovingAverage(pdi2, 0.5);
					mediumMaMDI2 = movingAverage.exponentiallyWeightedMovingAverage(mdi2, 0.5);
				}
				else
					throw new ArgumentException("The method parameter must take one of the parameters 1, 2, 3, 4.");
				
				// Crossover test: returns 1 when the plus average is above the minus average now
				// but was not above it one period earlier, and -1 for the reverse. It returns 0
				// otherwise, including when both periods agree.
				if (mediumMaPDI1 > mediumMaMDI1 && mediumMaPDI2 <= mediumMaMDI2)
					return 1;   // buying signal
				else if (mediumMaPDI1 < mediumMaMDI1 && mediumMaPDI2 >= mediumMaMDI2)
					return -1;   // selling signal
				else
					return 0;   // no signal
				
			} 
			
			/// <summary>
			/// Averages today's directional index with the index from N periods back. For indexes
			/// 100 and -50 the result is (100 + (-50)) / 2 = 25, and if either index is NaN, so is
			/// the result.
			/// </summary>
			public virtual double wilderAverageDirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose, 
					double nDaysHigh, double nDaysLow, double yesterdaysNDaysHigh, double yesterdaysNDaysLow, double yesterdaysNDaysClose) {
				if (todaysHigh < 0)
					throw new ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
				if (todaysLow < 0)
					throw new ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
				if (yesterdaysLow < 0)
					throw new ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
				if (yesterdaysHigh < 0)
					throw new ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
				if (yesterdaysClose < 0)
					throw new ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
				if (nDaysHigh < 0)
					throw new ArgumentException("N days ago high (i.e. nDaysHigh) must be a positive number.");
				if (nDaysLow < 0)
					throw new ArgumentException("N days ago low (i.e. nDaysLow) must be a positive number.");
				if (yesterdaysNDaysHigh< 0)
					throw new ArgumentException("N+1 days ago high (i.e. yesterdaysNDaysHigh) must be a positive number.");
				if (yesterdaysNDaysLow < 0)
					throw new ArgumentException("N+1 days ago low (i.e. yesterdaysNDaysLow) must be a positive number.");
				if (yesterdaysNDaysClose < 0)
					throw new ArgumentException("N+1 days ago close (i.e. yesterdaysNDaysClose) must be a positive number.");
					
				double a = directionalMotion(todaysHigh, todaysLow, yesterdaysHigh, yesterdaysLow, yesterdaysClose);
				double nA = directionalMotion(nDaysHigh, nDaysLow, yesterdaysNDaysHigh, yesterdaysNDaysLow, yesterdaysNDaysClose);
				
				return (a + nA) / 2;
			}
		}
	}
}

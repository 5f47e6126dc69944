/*
 * Computes three single-value oscillators: a money flow ratio over parallel high, low, close and
 * volume arrays, and price momentum and rate of change from two prices. Oscillators forwards each
 * call to a private implementation built in its constructor. The money flow path validates the
 * four arrays and builds per-bar typical prices and raw flows. It then splits those flows into two
 * totals by comparing each bar with the next.
 */
using System;
using System.Runtime.InteropServices;

namespace PrireTec.Libraries.Finance.Trading.Indicators
{
	[ClassInterface(ClassInterfaceType.None)]
	public class Oscillators
	{
		private OscillatorsImplementation reference = null;
		
		public Oscillators()
		{
			reference = new OscillatorsImplementation();
		}
		public double MoneyFlowIndex( double[] high, double[] low, double[] closing, double[] volume )
		{
			return reference.moneyFlowIndex( high, low, closing, volume );	
		}

		public double Momentum( double closing, double ndayPrice )
		{
			return reference.momentum( closing, ndayPrice );
		}

		public double RateOfChange( double closing, double ndayPrice )
		{
			return reference.rateOfChange( closing, ndayPrice );
		}

        private class OscillatorsImplementation
        {
            public virtual double moneyFlowIndex(double[] high, double[] low, double[] close, double[] volume)
            {
                if (high == null || high.Length == 0)
                    throw new ArgumentException("The high array is empty.");

                if (low == null || low.Length == 0)
                    throw new ArgumentException("The low array is empty.");

                if (close == null || close.Length == 0)
                    throw new ArgumentException("The close array is empty.");

                if (volume == null || volume.Length == 0)
                    throw new ArgumentException("The volume array is empty.");

                if (high.Length != low.Length || low.Length != close.Length || close.Length != volume.Length)
                    throw new ArgumentException("The three arrays do not have the same lengths.");

                // Zero passes these checks; only negative values are rejected.
                for (int i = 0; i < high.Length; ++i)
                {
                    if (high[i] < 0.0)
                        throw new ArgumentException("The high array contains elements which are not positive.");

                    if (low[i] < 0.0)
                        throw new ArgumentException("The low array contains elements which are not positive.");

                    if (close[i] < 0.0)
                        throw new ArgumentException("The close array contains elements which are not positive.");

                    if (volume[i] < 0.0)
                        throw new ArgumentException("The volume array contains elements which are not positive.");
                }

                double[] rawMoneyFlow = new double[high.Length];
                double[] typicalPriceArray = new double[high.Length];

                for (int i = 0; i < high.Length; ++i)
                    typicalPriceArray[i] = typicalPrice(high[i], low[i], close[i]);

                for (int i = 0; i < high.Length; ++i)
                    rawMoneyFlow[i] = typicalPriceArray[i] * volume[i];

                double positiveMoneyFlow = 0.0;
                double negativeMoneyFlow = 0.0;

                // Bar i is compared with bar i+1. Its flow joins positiveMoneyFlow when its
                // typical price is higher than the next bar's, joins negativeMoneyFlow when it is
                // lower, and joins neither on a tie. The last bar's flow is never counted.
                // Example: typical prices {12,10,11} with unit volumes add 12 to positive and 10
                // to negative.
                for (int i = 0; i < typicalPriceArray.Length - 1; ++i)
                {
                    if (typicalPriceArray[i] > typicalPriceArray[i + 1])
                        positiveMoneyFlow += rawMoneyFlow[i];
                    else if (typicalPriceArray[i] < typicalPriceArray[i + 1])
                        negativeMoneyFlow += rawMoneyFlow[i];
                }

                // This also throws for single-element arrays, where the loop does not run, and
                // whenever no bar is lower than its successor.
                if (negativeMoneyFlow == 0.0)
                    throw new ArgumentException("The total negative money flow is zero.");

                // Returns the ratio of the two totals, which is 1.2 in the example above; it
                // ranges from 0 upward.
                return positiveMoneyFlow / negativeMoneyFlow;
            }

            /// <summary>
            /// Returns the difference of the two prices, e.g. 105 and 100 give 5; a price below its
            /// earlier value gives a negative result.
            /// </summary>
            public virtual double momentum(double closingPrice, double ndayPrice)
            {
            	if ( closingPrice<0.0 )
            		throw new ArgumentException( "The closing price of an asset must have been positive." );
           		
           		if ( ndayPrice<0.0 )
           			throw new ArgumentException( "The price n days ago of an asset must have been positive." );

                return closingPrice - ndayPrice;
            }

            /// <summary>
            /// Returns a ratio rather than a percentage change: 105 and 100 give 1.05, and an
            /// unchanged price gives 1.
            /// </summary>
            public virtual double rateOfChange(double closingPrice, double ndayPrice)
            {
             	if ( closingPrice<0.0 )
             		throw new ArgumentException( "The closing price of an asset must have been positive." );
           		
             	if ( ndayPrice<0.0 )
             		throw new ArgumentException( "The price n days ago of an asset must have been positive." );

                return closingPrice / ndayPrice;
            }

            public virtual double typicalPrice(double high, double low, double close)
            {
                return (high + low + close) / 3.0;
            }
        }
	}
}

namespace PrireTec.COM.Finance.Trading.Indicators{
	
	/// <summary>
	/// Members of a COM-visible interface keep their declared order in the vtable. Reordering them
	/// or changing their signatures breaks compiled COM clients.
	/// </summary>
	public interface COM_AccumulateDistribute
		{
		
		/// <summary>
		/// The accumulation distribution line is a cumulative indicator that uses volume and 
		/// price to assess whether a stock is being accumulated or distributed. The accumulation 
		/// distribution line, if positive, confirms the trend in price by supporting the fact that 
		/// the instrument is being accumulated, or decreasing in value, if the instrument is recorded 
		/// being distributed. Traders can look for divergences between the accumulation distribution 
		/// line and price to predict price movements. This function returns the 
		/// Accumulation Distribution indicator value for a given instrument, high,low prices and volume.
		/// </summary>
		double AccumulationDistribution(double high, double low, double volume);
			
		/// <summary>
		/// This function returns the Accumulation Distribution indicator value for an array of high, 
		/// low prices and volume for respecitvely. Returns an array, with each elemtn of the array 
		/// holding the A/D value for each period.
		/// </summary>
		double AccumulationDistributionPeriod(double[] highs, double[] lows, double[] volume);
			
		/// <summary>
		/// This function calculates the accumulateDistribution over n Periods for an array of high,
		/// low prices and volume. Returning an array of A/D over n Periods. 
		/// </summary>
		double[] AccumulateDistributionOverPeriod(double[] high, double[] low, double[] volume, int lengthOfPeriod);
			
		/// <summary>
		/// This function calculates Chaikin Oscillator. The Chiakin Oscillator is the difference 
		/// between the 3-day exponential moving average of the Accumulation Distribution Line and 
		/// the 10-day exponential moving average of the Accumulation Distribution Line. 
		/// </summary>
		double ChaikinOscillator(double[] high, double[] low, double[] volume, double smoothingFactor);
			
		/// <summary>
		/// This function calculates the Chaikin Oscillator for a n period.
		/// </summary>
		double[] ChaikinOscillatorOverPeriod(double[] high, double[] low, double[] volume, double smoothingFactor);
			
		/// <summary>
		/// The Chaikin Money Flow(CMF) is an indicator resembling the Accumulation Distribution line. 
		/// It compares the total of an n-period Accumulation/Distribution to the total volume over the 
		/// same period. The idea behind the the Chaikin Money Flow is to identify in an n-period period 
		/// with minimum deviation, whether a stock is being accumulated or distributed-an example would
		/// a few consequtive days with low  paired with high volume, where decisions are based on
		/// if closing price is in the lower or upper half of the day's price range.
		/// </summary>
		double ChaikinMoneyFlow(double[] high, double[] low, double[] closing, double[] volume);
			
		/// <summary>
		/// This function returns the n period Chaikin Money Flow for each of the prices.
		/// </summary>
		double[] ChaikinMoneyFlowOverPeriod(double[] high, double[] low, double[] close, double[] volume, int lengthOfPeriod);
	
		}
	
	
	/// <summary>
	/// Overloaded members such as AroonOscillator are exported to COM under decorated names, so
	/// adding or reordering overloads changes the names clients see.
	/// </summary>
	public interface COM_Aroon
		{
		/// <summary>
		/// Aroon up represents the number of bars since the highest high in n bars, divided by the 
		/// total number of bars in n bars, multiplied by 100.  
		/// </summary>
		double AroonUp(double[] highs);
			
		/// <summary>
		/// This function calculates the aroonUp over n period for an array of highs.
		/// </summary>
		double[] AroonUpOverPeriod(double[] highs, int period);
			
		/// <summary>
		/// This function calculates Aroon Down, which is defined as the number of bars since the lowest 
		/// low in n periods divided by the total number of bars in N, multiplied by 100. 
		/// </summary>
		double AroonDown(double[] lows);
			
		/// <summary>
		/// This function returns the aroonDown ove rtime (n) for the array.
		/// </summary>
		double[] AroonDownOverPeriod(double[] lows, int periods);
			
		/// <summary>
		/// This function calculates the Aroon Oscillator which is aroonUpIndicator-aroonDownIndicator.
		/// </summary>
		double AroonOscillator(double aroonUpIndicator, double aroonDownIndicator);
			
		/// <summary>
		/// This function calculates the aroon oscillator over n period, takes two arrays, filled with
		/// aroonUp and aroonDown indicator's valuse respectively.
		/// </summary>
		double[] AroonOscillatorOverPeriod(double[] aroonUp, double[] aroonDown);
			
		/// <summary>
		/// This function calculates the Aroon Oscillator which is aroonUpIndicator-aroonDownIndicator. 
		/// </summary>
		double AroonOscillator(double[] lows, double[] highs);
		
		/// <summary>
		/// This function calculates the aroonOscillator over n period taking in an array of lows and highs.
		/// </summary>
		double[] AroonOscillatorOverPeriod(double[] highs, double[] lows, int length);
		}
    
	/// <summary>
	/// Each member here returns values in the same units as the prices it is given.
	/// </summary>
	public interface COM_BollingerBands {
		/// <summary>
		/// This component calculates Bollinger Band a volatility indicator, based on standard deviation. 
		/// Bollinger Band will receed or emerge on a chart with respect to the prices, indicating when 
		/// to buy or sell. To use the Bollinger Bands, prices are viewed within the context of the bands 
		/// rather than as absolutes. Estimates the lower bollinger band, consisting of a MA the 
		/// standardDeviationLevel multiplied by the standard deviation of the historical values;
		/// </summary>
		double LowerBollingerBand(double[] prices, double standardDeviationLevel);
			
		/// <summary>
		/// This function will calculate the lowerBollingarBand over n period by taking an arrray of 
		/// prices, standardDeviationLevel and lengthOfMA.
		/// </summary>
		double[] LowerBollingerBands(double[] prices, double standardDeviationLevel, int lengthOfMA);
			
		/// <summary>
		/// This function returns the upperBollingerBand(an estimate where the prices are within the 
		/// two Bands) for the prices and the standardDeviationLevel needed. 
		/// </summary>
		double UpperBollingerBand(double[] prices, double standardDeviationLevel);
			
		/// <summary>
		/// This function will calculate the upperBollingarBand over n period by taking an arrray of 
		/// prices, standardDeviationLevel and lengthOfMA. 
		/// </summary>
		double[] UpperBollingerBands(double[] prices, double standardDeviationLevel, int lengthOfMA);
		}
	
	/// <summary>
	/// ClassifyMovements uses the codes 1, 0, -1 and 2, and DmiSignal uses 0, 1 and 2. Callers
	/// depend on these numbers, so they cannot be changed without updating every client.
	/// </summary>
	public interface COM_DirectionalMovementIndicator {
		/// <summary>
		/// This function classifies the daily movements as either positive, negative, both or nothing as 
		/// to support the use of the DMI Indicator, it allows the user to classify the system by returning 
		/// the change, represented as 1 for a positive, 0 for both, -1 for negative, and 2 for nothing.
		/// </summary>
		int ClassifyMovements(double todaysHigh,double todaysLow,double yesterdaysHigh, double yesterdaysLow);
			
		/// <summary>
		/// This function will calculate the positive daily movement at a time interval and return the 
		/// amount of movement by checking whether today's high is greater than yesterday's high. 
		/// All prices are inquired to be equal and greater than 0
		/// </summary>
		double PositiveDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow);
			
		/// <summary>
		/// This function calculates the minus directional movement at a time interval.
		/// </summary>
		double MinusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow);
			
		/// <summary>
		/// The True Range determines the actual movement in a markets price and also incorporates that "the 
		/// price of the latest trade can become the basis of the next day's trading range."
		/// </summary>
		double TrueRange(double high, double low, double previousClose);
			
		/// <summary>
		/// The True Range for an array of highs, lows and closes.
		/// </summary>
		double[] TrueRangePeriod(double[] highs, double[] lows, double[] closing);
			
		/// <summary>
		/// This function calculates the average of the true ranges, using the traditional average 
		/// -adding the true ranges into a total and dividing it by the period.
		/// </summary>
		double AverageDailyTrueRange(double[] trueRange);
			
		/// <summary>
		/// This function returns the +DI, positive Directional Indicator, by the formula 
		/// PositiveDirectionalMovement/Average True Range.
		/// </summary>
		double PlusDirectionalMovementHighLevelVariables(double trueRange, double positiveDirectionalMovement);
			
		/// <summary>
		/// This function returns the -DI, negative Directional Indicator, by the formula 
		/// MinusDirectionalMovement/Average True Range.
		/// </summary>
		double MinusDirectionalMovementTR(double trueRange, double minusDirectionalMovement);
			
		/// <summary>
		/// This function calculates The Plus Directional movement+DM and returns the indicator value.
		/// The High/Low must be greater than 0 and the function returns a double type.
		/// </summary>
		double PlusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose);
			
		/// <summary>
		/// The function calculates the minus directional movement -DM with the criteria that the high/low>0.
		/// </summary>
		double MinusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose);
		
		/// <summary>
		/// Direction movement = the absolute value of (+DI - -DI) divided by the sum of (+ DI + -DI), allows us to 
		/// interpret the Directional movement as a constitute part of a trend building process.
		/// </summary>
		double DirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose);
			
		/// <summary>
		/// This function calculates the directional movement on a higher level for (+DM-DM)/(+DM+DM)
		/// </summary>
		double DirectionalMotionHighLevelVariables(double plusDirectionalMovement, double minusDirectionalMovement);
		
		/// <summary>
		/// This function give signal about directional movement index
		/// 0 - no clear trend signal
		/// 1 - buy signal up (pdi), sell signal down (mdi)
		/// 2 - bsell signal up (pdi), buy signal down (mdi)
		/// </summary>
		/// <param name="method">
		/// 0 - no confirmation technique suggested, a trader can buy the asset 
		///  as soon as the long PDI with +DM+DM value is exceeded by the PDI with -DM-DM value. 
		/// Likewise, a trader can sell short the asset as soon as the PDI with -DM-DM value
		///  is exceeded by the PDI with +DM+DM value
		/// 1 - it is highly recommended that a trader use the ADX extreme point rule (EPR) to
		///  confirm a trend
		/// </param>
		int DmiSignal(double[] pdi, double[] mdi, int method);
			
		
		/// <summary>
		/// This function calculated the Wilder's average Directional Motion for High-Low values and
		/// closing prices.
		/// </summary>
		double WilderAverageDirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose, double nDaysHigh, double nDaysLow, double yesterdaysNDaysHigh, double yesterdaysNDaysLow, double yesterdaysNDaysClose);
			
		/// <summary>
		/// This function returns an array of two doubles, based on two given values for
		/// +DI anmd -DI.
		/// </summary>
		double[] TwoDoubles2Array(double first, double second);
	}
	

	
	
	/// <summary>
	/// PriceAction is declared to return a double even though its summary describes an integer
	/// classification. COM clients are bound to the double signature.
	/// </summary>
	public interface COM_Filters {
		/// <summary>
		/// Calculates the typical price as an average of the high, low and closing prices 
		/// for an instrument.
		/// </summary>
		double TypicalPrice(double high, double low, double closing);
			
		/// <summary>
		/// Returns the typical price as an average of the high, low and closing prices for an 
		/// instrument over time (in periods).
		/// </summary>
		double[] TypicalPriceOverPeriod(double[] highs, double[] lows, double[] closing);
			
		/// <summary>
		/// This function creates a simple multidimensional MedianMovingAverage of the high/low prices.
		/// </summary>
		double MedianPrice(double high, double low);
			
		/// <summary>
		/// Returns the MedianPrice of the high and low prices of an instrument.
		/// </summary>
		double[] MedianPriceOverPeriod(double[] highs, double[] lows);
			
		/// <summary>
		/// This function takes several average of an asset's price (usually, high, low, open,close)
		/// </summary>
		double AveragePrice(double high, double low, double open, double close);
			
		/// <summary>
		/// Overwrites the function above but calculates the average over a period.
		/// </summary>
		double[] AveragePriceOverPeriod(double[] high, double[] low, double[] open, double[] close);
			
		/// <summary>
		/// This function segregates the different successions in an asset's price.
		/// It returns an integer, which shows what succession an asset's price belongs to.
		/// </summary>
		double PriceAction(double high, double low, double open, double close);
			
		/// <summary>
		/// This function calculates the price definition over a period of time
		/// </summary>
		double[] PriceActionOverPeriod(double[] high, double[] low, double[] open, double[] close);
			
		/// <summary>
		/// The underlying hypothesis of the FIR (Finite Impulse Response filter) is that an asset's price 
		/// can be represented by a k-th degree polynomial with finite number of terms. The function has 
		/// two arguments: an array of observations (either for close, high, low or open prices) and an 
		/// array of weights. The number of elements in the weights array must be smaller(or equal) 
		/// than the historicalValues. Returns the Weighted sum of historical values.
		/// </summary>
		double[] FiniteImpulseResponse(double[] historicalValues, double[] weights);
		}
	
	/// <summary>
	/// The single-value members divide by a range or a volume, so a zero divisor needs a defined
	/// result in any implementation.
	/// </summary>
	public interface COM_MarketStrength {
		/// <summary>
		/// Balance of Power technique reveals the underlying strength of numerous fiscal trends – 
		/// determines the strength of the bulls vs. bears. Does this by dividing the difference of 
		/// the close and open by the difference of the high and low--(Close-Open)/(High-Low).
		/// Negative readings indicate bear control, while positive readings indicate bulls control. 
		/// </summary>
		double BalanceOfPower(double open, double close, double high, double low);
			
		/// <summary>
		/// This function calculates the balance of power over a period of time
		/// </summary>
		double[] BalanceOfPowerOverPeriod(double[] open, double[] close, double[] high, double[] low);
			
		/// <summary>
		/// This function uses the change in range to volume to determine the efficiency of directional 
		/// price movements using the formula (high-low)/volume to signify whether '-' if price 
		/// volatility is low and '+ '-price volatility is high. A buy signal is signified when both a 
		/// current bar's close and the market facilitation index values are higher than the previous 
		/// bar. \n
		/// \n
		/// A sell is signified when the current bar's close is lower while the marketFacilitationIndex 
		/// values are higher.
		/// </summary>
		double MarketFacilitationIndex(double high, double low, double volume);
			
		/// <summary>
		/// This fucntion calculates the market facilitation index over a given period.
		/// </summary>
		double[] MarketFacilitationIndexOverPeriod(double[] high, double[] low, double[] volume);
		}
	
	
	/// <summary>
	/// The single-value member takes whole arrays, while the period member also takes an explicit
	/// window length.
	/// </summary>
	public interface COM_MeanReversion
		{
		/// <summary>
		/// This function will calculate the Commodity Chanel Index over n period by using 
		/// the necessary prices High/Low/Close.
		/// </summary>
		double CommodityChannelIndex(double[] high, double[] low, double[] closing);

		/// <summary>
		/// This function will calculate the Commodity Chanel Index over n period by using 
		/// the necessary prices High/Low/Close.
		/// </summary>
		double[] CommodityChannelIndexOverPeriod(double[] high, double[] low, double[] closing, int length);
		}
	
	/// <summary>
	/// Momentum implements this interface. Its members validate through MomentumImplementation,
	/// which rejects null, empty or negative price arrays and throws ArgumentException.
	/// </summary>
	public interface COM_Momentum
	{
		/// <summary>
		/// The momentum of the price of an asset (the previous closing price minus the current 
		/// closing price)
		/// </summary>
		double MomentumIndicator(double close,double nperiodPrice);
			
		/// <summary>
		/// Calculates the momentum of the price the check how sharp is the momentum of an asset.
		/// </summary>
		double[] MomentumPeriod(double[] close, int noOfPeriods);
		
		/// <summary>
		/// The momentum of the instrument's price with percentage tracing.
		/// </summary>
		double MomentumPct(double close,double nperiodPrice);
			
		/// <summary>
		/// Calculates the momentum of the price the check how sharp is the momentum of an asset (in percentage).
		/// </summary>
		double[] MomentumPctPeriod(double[] prices, int noOfPeriods);
			
		/// <summary>
		/// This is a function of the class, which finds the highest observation among the prices.
		/// </summary>
		double Highest(double[] prices,int noOfPeriods);
			
		/// <summary>
		/// This function functions in the similar way the previous one functions,
		/// But it finds the highest observation in all consequent time periods - 
		/// that in all periods : time = startTime, startTime+1, ..., endTime-1
		/// </summary>
		double[] HighestPeriod(double[] prices,int noPeriods);
			
		/// <summary>
		/// This function functions in the similar way the "highest" function functions.
		/// but it finds the lowest observation among the n given days.
		/// </summary>
		double Lowest(double[] prices,int noOfPeriods);
			
		/// <summary>
		/// This function functions in the similar way the "highestPeriod" function functions,
		/// But it finds the lowest observation in all consequent time periods 
		/// </summary>
		double[] LowestPeriod(double[] prices, int noOfPeriods);
			
		/// <summary>
		/// This function finds the position of the highest observation from a n-day period
		/// Please note that the array of closing prices is sorted by date, with last element
		/// being the most recent observation.
		/// </summary>
		int HighestPosition(double[] prices, int noOfPeriods);
			
		/// <summary>
		/// This function finds the position of the lowest observation from n-day period
		/// </summary>
		int LowestPosition(double[] prices,int noOfPeriods);
			
		/// <summary>
		/// The function finds a trend in the asset's price data by calculating the percent of prices on 
		/// a specified n - Day period usually of twenty or thirty days over the moving average of 
		/// closing price over the same n-day period.
		/// </summary>
		double TrendIntensityIndex(double[] prices, int lengthOfMA);
		
	}
	
	/// <summary>
	/// SimpleCrossingSignal and the other signal members return 0 for no signal, 1 for buy and 2
	/// for sell. These codes are part of the COM contract.
	/// </summary>
	public interface COM_MovingAverage
		{
		/// <summary>
		/// The simpliest type of a moving average - that of the simply moving moving one.
		/// The idea behind this method is to smooth out asset's price fluctuations by averages
		/// </summary>
		double[] SimpleMovingAverage(double[] historicalValues, int lengthOfMovingAverage);
		
		/// <summary>
		/// A geometric moving average, also called a "compounded average", measures the average return of an
		/// asset over a certain investment horizon,in a fashion measures the compounded return of that 
		/// asset. A geometric moving average return is given by 
		/// ((priceN_0/price(P-n+0))^1/n-1)*100, where P signifies the current price of the asset and n 
		/// signifies the specified horizon. The historicalValues representing an array of historical values 
		/// and the lengthOfMovingAverage.
		/// </summary>
		double[] GeometricMovingAverage(double[] historicalValues, int lengthOfMovingAverage);
			
		/// <summary>
		/// Weighted XDayMA is function which offers flexibility by implementing the weights assigned to the 
		/// consequtive values of prices. Note: The sum of weights is supposed to be one. If the sum of 
		/// weights exceeds 10 percents from 1, the exception will be raised. If it deviated less than 
		/// 10 percents from 1, the weights will be scaled to satisfy the 1 condition. If there is no weights
		/// specified, however, then, the weights will get the standard form of 1/n, where n the the length 
		/// of MA (the same as simpleMovingAverage function).
		/// </summary>
		double[] WeightedXDayMovingAverage(double[] historicalPrices, double[] weights);
			
		/// <summary>
		/// The function returns a weighted moving average over the last n-day period, where we add weights
		/// to adjust for the importance of the most recent observation (increasing the informational
		/// density of the mmoving average). 
		/// The last element of the array of weights corresponds to the weight of the most recent observation.
		/// </summary>
		double[] WeightedXDayMovingAverage(double[] historicalPrices, double[] weights, int lengthOfMA);
			
		/// <summary>
		/// This function serves as another type of a weighted moving function where we add weights according
		/// to the number of the day. The function assigns differing weights to each price in a data series. 
		/// Most recent price is assigned the greatest weight. For instance, the linearly weighted moving 
		/// average over the three-day period is given as (3*last+2*secondToLast+1*thirdToLast)/6
		/// </summary>
		double[] LinearlyWeightedMovingAverage(double[] priceSeries, int lengthOfMA);
			
		/// <summary>
		/// The exponentially weighted moving average gives a geometrically declining weight to older data, 
		/// while assigning relatively higher weights to the most recent observations in a time series. 
		/// The function takes into account the smoothingFactor, denoted usually as alpha, used to give 
		/// exponentially decreasing weights to past observations. Basic EWMA formula: 
		/// EWMA(t) = alpha*(Pt)+(1-alpha)EWMA(t-1), 
		/// with smoothing factor alpha : 0&lt;alpha&lt;1
		/// </summary>
		double[] ExponentiallyWeightedMovingAverage(double[] timeSeries, double smoothingFactor, int lengthOfMA);
			
		/// <summary>
		/// This function returns an array of simple moving averages of 
		/// moving averages - i.a. whose values bring the weight from the 
		/// in-the-middle of all values - the highest in-the-middle values see the highest weight, 
		/// and the lowest values see the lowest weight.
		/// </summary>
		double[] TriangularMovingAverage(double[] timeSeries, int lengthOfMA);
			
		/// <summary>
		/// This function calculates the median moving average
		/// </summary>
		double[] MedianMovingAverage(double[] high, double[] low, int lengthOfMA);
			
		/// <summary>
		/// The function calculates a signed %-deviation of a price of an asset from the moving average of order n.
		/// </summary>
		double[] Kairi(double[] movingAverage, double[] prices);
			
		/// <summary>
		/// This fucntion calculates a simple crossing odds between long and short moving averages,
		/// where the short and long moving averages are defined as the ones whose argument "lengthOfMA"
		/// is smaller is greater accordingly.
		/// 0 - no signal
		/// 1 - buy signal (the shortMA is greater than longMA)
		/// 2 - sell signal (the shortMA is less than longMA)
		/// </summary>
		int SimpleCrossingSignal(double lastShortMA, double previousShortMA, double lastLongMA, double previousLongMA);
			
		/// <summary>
		/// This function selects an element of an array
		/// </summary>
		double SelectElementOfArray(double[] array, int index);
		}
	
	///<summary>
	/// This COM Interface defines the status of the Oscillator component, presenting
	/// a variety of indicators that provide descriptions or prdictions relative to the 
	/// characteristics of asset's prices behavior over a time of period, usually displayed 
	/// in values between 0 and 100(in % terms) and represented in a graphical format as a line
	/// </summary>
	public interface COM_Oscillators
		{
		/// <summary>
		/// The Money Flow Index(MFI) is a 14-day (or 14 period) unbounded indicator,
		/// ranging from 0 to 100, which uses both price and volume to measure buying and 
		/// selling pressure. The Money Flow Index(MFI) is a tool used to measure the trading
		/// pressure(the inflows/outflows of capital)on stock indexes.The Money Flow Index is 
		/// also referred to as the volume-weighted RSI.
		/// </summary>
		double MoneyFlowIndex(double[] high, double[] low, double[] closing, double[] volume);

		/// <summary>
		/// This function calculates the MoneyFlowIndex over n Period.
		/// </summary>
		double[] MoneyFlowIndexOverPeriod(double[] high, double[] low, double[] closing, double[] volume, int lengthOfPeriod);

		/// <summary>
		/// The Rate of Change (ROC) compares current price with the prior recorded price
		/// of an n-day (as specified) period. Result as value between 0 and 100(in %).
		/// </summary>
		double RateOfChange(double close, double nPrice);

		/// <summary>
		/// This function calulates the rateOfChange for an arrays, for an n period.
		/// </summary>
		double[] RateOfChangePeriod(double[] closes, int noPeriods);

		/// <summary>
		/// The Relative Strength Index (RSI) compares the number of periods that an asset's
		/// price has closed above its previous close to the number of period's that it has
		/// closed below. Result as value between 0 and 100(in %).The standard number of periods used
		/// is 14.
		/// </summary>
		double[] RelativeStrengthIndex(double[] close, int noOfPeriods);
		}
	
	
	/// <summary>
	/// DStochastic and CrossingSignal have overloads, which are exported to COM under decorated
	/// names. Their order therefore fixes which name each overload receives.
	/// </summary>
	public interface COM_Stochastics
		{

		/// <summary>
		/// This function is a helper function which calculates the K%Fast Stochastic
		/// indicator, which is used to obtain the D% and D%Fast Stochastic indicator value.
		/// The argument "close" is same as the close variable used in the function DataIndicatorsImplementation.fastStochastics(params). The function takes
		/// the most recent data available as a parameter. The function calculats the 
		/// K%FastStochasticValue according to the standard formula the meaning of each
		/// parameter can be found from DataIndicatorsImplementation.fastStochastics(params) (sorry, for this recursion).
		/// 
		/// Note: A buy signal is generated or sells signal cancelled if the 
		/// K% (faststochastic) line exceeds a normT threshold,for example 20 (oversold)
		/// ; a sell or buy signal cancelled if the K% (faststochastic) line exceeds a 
		/// normT upper level, say normT of 80 (overbought).
		/// </summary>
		double KFastStochastic(double[] high, double[] low, double close);

		/// <summary>
		/// This function calculates the K%Fast Stochastic indicator value for an n period.
		/// </summary>
		double[] KFastStochasticPeriod(double[] highs, double[] lows, double[] close, int noOfPeriods);

		/// <summary>
		/// This function calculates calculates the D% and DFast% Stochastic indicator values:
		/// 
		/// D% : "The moving average of FastStochastic (%K) calculated over 
		/// som interval n:
		/// D%=t-1(%K_t))...+t-n(%K_n)";
		///
		/// This function takes its first argument:
		/// array of faststochastic variables. second argument is normT parameter - 
		/// uses a simple moving average. third-lengthofMA
		/// -signifying the length of the moving average to use for calculating D% and D% Fast stochastics
		/// indicator. TakLENGTH_OF_MA
		/// standard length 0f three-period. Returns an array of doubles.
		/// </summary>
		double DStochastic(double[] stochastic, int method);

		/// <summary>
		/// This function calculates calculates the D% and DFast% Stochastic indicator values:
		/// 
		/// D% : "The moving average of FastStochastic (%K) calculated over 
		/// som interval n:
		/// D%=t-1(%K_t))...+t-n(%K_n)";
		///
		/// This function takes its first argument: an array of int values representing the desired
		/// period input; 
		/// -The first input type may be (CurrPeriod, IntraDay Period, EndPeriod...)
		/// -The second input type - is a method for doing the moving average of K%
		/// to provide D%: 1 for SMA - simple moving Average
		///  The third argument - lengthOfMA
		/// -signifying the length of the moving average to use for calculating D% and D% Fast stochastics
		/// indicator . 
		/// TakLENGTH_OF_MA (see java doc for input explination)
		/// -standard length 0f three-period. Returns an array of double values.
		/// </summary>
		double[] DStochastic(double[] stochastic, int method, int lengthOfMA);

		/// <summary>
		/// This function calculates calculates the D% and DFast% Stochastic indicator values over
		/// an n period
		/// D% : "The moving average of FastStochastic (%K) calculated over 
		/// som interval n:
		/// D%=t-1(%K_t))...+t-n(%K_n)";
		///
		/// This function takes the input usual input, though, instead of a K% argument
		/// the functions calls on the indicatorsImplemenation to set the K% variable
		/// and then begins to calculate the D% in the respective method 
		/// above lengthOfMA
		/// signifying the length of the moving average to use for calculating D% and D% Fast stochastics
		/// indicator.
		/// TakLENGTH_OF_MA (see java doc for input explination)
		/// standard length 0f three-period. Returns an array of doubles.
		/// 
		/// </summary>
		double[] DStochastic(double[] high, double[] low, double[] close, int noOfPeriods, int method, int lengthOfMA);

		/// <summary>
		/// To determine Stochastic Oscillator's value (-D% or -D%Fast indicators),
		/// the use of a buy/sell signal from identifying Stochastic's value as 
		/// overbought and oversold is a popular one. For instance:
		///        value	      date
		/// 		10 2/1/03
		/// 	       5 3/1/03
		///	       9 4/1/03
		/// 	       8 5/1/03
		/// 	       7 6/1/03
		/// 	       9 7/1/03
		/// 	       8 8/1/03
		/// 	       6 9/1/03
		///	       7 10/1/03
		///   	       5 11/1/03
		/// 	       4 12/1/03
		/// 	       4 1/1/04
		/// 	       3 2/1/04
		///	       2 3/1/04
		/// 	       4 4/1/04
		/// 	       5 5/1/04
		/// 	       5 6/1/04
		/// 	       6 7/1/04
		/// 	       3 8/1/04
		/// 	       4 9/1/04
		/// 	       5 10/1/04
		/// 	       3 11/1/04
		/// 	       2 12/1/04
		/// 	       3 1/1/05
		/// 	       2 2/1/05
		/// 	       1 3/1/05
		///
		///     A trader may determine on interval 2/1/03-3/1/05 to buy the asset
		///     in the interval 2/1/03-9/1/03, sell on 10/1/03 (overbought) 
		///     and buy back in the interval 11/1/03-1/1/04, and cash out on the interval 2/1/04-3/1/05 (oversold).
		/// 
		/// A trader can determine the buy/sell point at extreme values. 
		/// The argument extremeLow is the threshold for the oversold position, the argument
		/// extremeHigh is a threshold for the overvalued position,
		/// the lastStochastic measures the value of the last element in the array
		/// of the indicator, the previousStochastic is the value of second to the 
		/// last element of the array.
		/// </summary>
		int ExtremeValueSignal(double extremeLow, double extremeHigh, double lastStochastic, double previousStochastic);

		/// <summary>
		/// This function signals a buy or sell for the "-K%" indicator. 
		/// If the function receives -1 value, the underlying asset was at 
		/// its oversold position and there was no buy opportunity.If the function
		/// returns a value of 0, there was no sell or buy signal generated.
		/// If the function returns a 1- Buy signal was generated. 
		/// If the function returns a 2- Sell signal was initialized. 
		/// The parameter singnalThreshold defines the level - 
		/// either oversold (0-until signalThreshold) or
		/// overbought (signalThreshold-100), where the value of "-K%" indicator
		/// is located. Examplary implementation of the function:
		/// int helper = ExtremeValueSignal(20,80)- function takes the bunch of elements
		/// of K%(fastStochastic) array, which are sorted by time and if K% moves from:
		/// underbought into neutral, it will provide a buy signal.
		/// if K% moves from NEUTRAL to overbought, it provides a sell signal
		///</summary>
		int[] ExtremeValueKSignalPeriod(double extremeLow, double extremeHigh, double[] high, double[] low, double[] close, int noOfPeriods);

		/// <summary>
		/// This function signals a buy or sell for the "-D%" indicator. 
		/// If the function receives -1 value, the underlying asset was at 
		/// its oversold position and there was no buy opportunity.If the function
		/// returns a value of 0, there was no sell or buy signal generated.
		/// If the function returns a 1- Buy signal was generated. 
		/// If the function returns a 2- Sell signal was initialized. 
		/// The parameter singnalThreshold defines the level - 
		/// either oversold (0-until signalThreshold) or
		/// overbought (signalThreshold-100), where the value of "-D%" indicator
		/// is located. Examplary implementation of the function:
		/// int helper = ExtremeValueSignal(20,80)- function takes the bunch of elements
		/// of D%(stochastic) array, which are sorted by time and if D% moves from:
		/// underbought into neutral, it will provide a buy signal.
		/// if D% moves from NEUTRAL to overbought, it provides a sell signal
		///</summary>
		int[] ExtremeValueDSignalPeriod(double extremeLow, double extremeHigh, double[] high, double[] low, double[] close, int noOfPeriods, int method, int lengthOfMA);

		/// <summary>
		/// The Crossing Signal serves as a buy or sell indicator by comparing the value
		/// of %K or %D stochastic lines. First, a prediction at the extreme values must 
		/// be made (buy in the interval below 30 and sell in the interval above 70) or invested 
		/// in the opposite direction once the stochastic line moves into the oversold
		/// position.
		/// 
		/// A crossing signal may be used as a buy or sell indicator when the %K fast 
		/// (sometimes it is called as a first stochastic's value) and %k fast slow
		/// (sometimes defined as the second stochastic's variable) cross each other 
		/// within the interval 0 - 30 or 70 - 100. For example, if the %k stochastic  crosses 
		/// its "brother" say %k fast slow moves above it into the interval 70-100 denotes 
		/// that the asset is overbought and we might want to sell
		/// it here.This indicator is more profitable in rangebound markets.
		/// To perform the function, the function takes in 
		/// firstStochasticLast - last value from the array of stochastics,
		/// firstStochasticPrevious - "yesterday's" value of the first argument
		/// secondStochasticLast - last realtionship when the second stochastic crosses it
		/// secondStochasticPrevious - "yesterday's" value of the second argument
		/// The function signals a buy(if it returns a value of 1), sell(returns 2) or nothing ( returns 0) to a user (trader)
		/// </summary>
		int CrossingSignal(double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, double secondStochasticPrevious);

		/// <summary>
		/// The function takes the elements of both stochastic lines (holding them at their
		/// period) and provides a crossing signal. if the crossing signal has value 1
		/// (in this case, buy signal).If the signal is 2 - sell signal. If 0 - 
		/// no signal. It is worthwhile mentioning that the most profitable is to play 
		/// a crossing signal technique at an extet value
		/// </summary>
		int[] CrossingSignalPeriod(double[] firstStochastic, double[] secondStochastic);
		
		
		/// <summary>
		/// The function takes the next arguments: high, low, close to define stochastic line
		/// elements (if we take example of D% - we take the arary of "-d%" indicators by taking all the
		/// higher, lower, close prices)
		/// The function can be considered as a helper function for the previous one by taking
		/// two stochastic indicators prepared earlier.
		/// The function also takes into account the input parameters of 
		/// "DStochastic" function such as a desired no of periods for the second stochastic value
		/// and "-D%" is returned as a result. The method is what kind of smoothing average
		/// is taken to be 1
		/// and lengthOfMA is what is the desirable length of the moving average.
		/// </summary>
		int[] CrossingSignal(double[] high, double[] low, double[] close, int noOfPeriods, int method, int lengthOfMA);
		
		/// <summary>
		/// The function combines two above functions to provide (overbought or over-sold signal and
		/// a crossing two lines with a respect to a threshold level. 
		/// </summary>
		
		int CrossingExtremeSignal(double extremeLow, double extremeHigh, double firstStochasticLast, double firstStochasticPrevious, double secondStochasticLast, double secondStochasticPrevious);

		/// <summary>
		/// This function combines signal of de-facto crossing of lines of stochastics by
		/// taking into account the extreme values of indicators over n period
		/// This function takes in 
		/// extremeHigh - a threshold value above which the stochastic is considered to be 
		/// overbought
		/// extremeLow - the interval below the value of which, a stochastic is considered to be 
		/// oversold (undervalued) and thus its buy signal should alert
		/// an array of indicators for close, high, low. I.e. we take the array of "%Fast stochastic" 
		/// and "%D%Fast" indicators, set the first and second stochastic indicators, the one which we want 
		/// to set in the inspection of crossing signal. Do not mix with the fast stochastic oscillator
		/// We also take the input parameters for the D indicator, sush as
		/// "method" - which type of moving average to use for t  he calculation and lengthOfMA, 
		///  which is the length of the moving average under the given method
		/// </summary>
		int[] CrossingExtremeSignalPeriod(double extremeLow, double extrememHigh, double[] high, double[] low, double[] close, int noOfPeriods, int method, int lengthOfMA);

		}
	
	
	/// <summary>
	/// Volatility implements this interface. Only ChaikinVolatility validates its arrays there,
	/// while the historical estimates rely on callers passing at least three positive prices.
	/// </summary>
	public interface COM_Volatility
		{
		
		/// <summary>
		/// The Chaikin Oscillator is the measure of the volatility of an underlying asset and is based on the high-low
		/// differential of asset's price. The function takes into account a number of periods needed to calculate
		/// the index (starting date is specified).
		/// </summary>
		double[] ChaikinVolatility(double[] highs, double[] lows, int lengthOfMA, int noOfPeriods);
			
		/// <summary>
		/// The historical asset price volatility is a sample standard deviation of the natural logarithms of the
		/// daily returns of an asset's price.
		/// </summary>
		double HistoricalEstimate(double[] assetPrices);
			
		/// <summary>
		/// The function of this function is to estimate the error of the historical estimate of the volatility of 
		/// a certain instrument. The higher the error, the more unstable is the estimate. The argument numberOfPeriods
		/// is the number of observations used to calculate the estimate. The argument volatilityEstimate is the output value
		/// of the function by the name HistoricalEstimate implemeted above.
		/// </summary>
		double HistoricalEstimateStandardError(double numberOfPeriods, double volatilityEstimate);
			
		/// <summary>
		/// This function returns a historic estimate of asset price volatility adjusted for dividends paid.
		/// </summary>
		double HistoricalEstimateWithDividends(double[] assetPrices, double[] dividendsPaid);
			
		/// <summary>
		/// The functions returns the log of the returns of an instrument during a particular period. The function
		/// takes two arguments: the price of an asset at the end of a period and the price of the asset at the beginning
		/// of the period (returns are calculated on time-continuous basis)
		/// </summary>
		double ReturnDuringithPeriod(double ithPeriodAssetPrice, double i_1thPeriodAssetPrice);

		}
	
	
	/// <summary>
	/// Volume implements this interface. The index members return one value fewer than the inputs,
	/// while OnBalanceVolume returns as many values as it is given.
	/// </summary>
	public interface COM_Volume {
		
		/// <summary>
		/// The function calculates negative volume index. The function takes into account the number of shares
		/// traded for a given calculation period.
		/// </summary>
		double[] NegativeVolumeIndex(double[] closes, double[] volumes);
			
		/// <summary>
		/// The function calculates positive volume index. The function takes into account the number of shares
		/// traded for a given calculation period.
		/// </summary>
		double[] PositiveVolumeIndex(double[] closes, double[] volumes);
			
		/// <summary>
		/// On-balance volume provides a numerical assessment of a security's buying and selling pressure as a cumulative
		/// total that adds the day's volume on up days and subtracts it on down days.
		/// </summary>
		double[] OnBalanceVolume(double[] volumes)	;
		}
	}

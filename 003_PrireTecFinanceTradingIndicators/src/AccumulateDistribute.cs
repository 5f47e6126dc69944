/*
 * Exposes accumulation/distribution indicators as an ASP.NET XML Web service. Each web method does
 * no work itself and forwards its arguments to a private nested implementation object built in the
 * constructor. That object validates the input and computes the value.
 * accumulationDistributionPeriod and chaikinOscillator both reduce their arrays to bars passed
 * through accumulationDistribution, so its rejection of negative input applies to them as well.
 * The oscillator then smooths its bars with a private exponentially weighted average. The
 * implementation keeps no fields, so every result depends only on the arguments of that call.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

//Implementation of the WebService class.
namespace PrireTec.Finance.Trading.Indicators
{
  [WebService(Namespace="http://tradingindicators.example/webservices")]
  public class AccumulateDistribute : System.Web.Services.WebService
  {
    /// <summary>
    /// Created once in the constructor and used by every web method below.
    /// </summary>
    private AccumulateDistributeImplementation reference = null; //Reference to the actual xml web service implementation.

    /// <summary>
    /// Building the object outside an ASP.NET request throws, because the HTTP context, Context and
    /// Application must all exist; this also applies to direct construction from test code.
    /// </summary>
    public AccumulateDistribute()
    {
      //DONOT remove the following check.  The only class that should be instantiating this is the ASP.NET Web Service runtime.
      if (HttpContext.Current == null || Context == null || Application == null)
        throw new Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
      reference = new AccumulateDistributeImplementation();
    }
    

    /// <summary>
    /// EnableSession=false, as on every web method here, keeps each call independent of ASP.NET
    /// session state.
    /// </summary>
    [WebMethod(EnableSession=false)]
    public double AccumulationDistribution(double high, double low, double volume)
    {
      return reference.accumulationDistribution(high,low,volume);
    }

    [WebMethod(EnableSession=false)]
    public double AccumulationDistributionPeriod(double[] highs, double[] lows, double[] volume)
    {
      return reference.accumulationDistributionPeriod(highs, lows, volume);
    }
    
    [WebMethod(EnableSession=false)]
    public double ChaikinOscillator(double[] high, double[] low, double[] volume, double smoothingFactor)
    {
      return reference.chaikinOscillator(high,low,volume,smoothingFactor);
    }

    [WebMethod(EnableSession=false)]
    public double ChaikinMoneyFlow(double [] high, double [] low, double [] closing, double [] volume)
    {
      return reference.chaikinMoneyFlow(high,low,closing,volume);
    }

  //Implementation class.
  private class AccumulateDistributeImplementation
  {
    /// <summary>
    /// Computes (high-low)*volume/high. Example: high 10, low 8 and volume 50 give 2*50/10 = 10.
    /// Only negative inputs are rejected, so zero passes the check; a high of 0 then divides by
    /// zero and yields an infinity or NaN instead of an exception.
    /// </summary>
    public virtual double accumulationDistribution(double high, double low, double volume)
    {
      if (high<0 || low<0 || volume<0)
        throw new System.ArgumentException("Each of the three parameters high, low, volume must be strictly positive.");
      else
        return (((high-low)*volume)/high);
    }
    
    /// <summary>
    /// Folds the whole period into one bar made of the highest high, the lowest low and the summed
    /// volume, then applies accumulationDistribution. All three arrays must share one length, and
    /// any negative element throws before anything is summed.
    /// </summary>
    public virtual double accumulationDistributionPeriod(double[] highs, double[] lows, double[] volume)
    {
      if ((highs.Length!=lows.Length) || (lows.Length!=volume.Length))
        throw new System.ArgumentException("The three arrays highs, lows, volume must have the same length.");
      for (int i=0; i<highs.Length; i++)
        if (highs[i]<0)
          throw new System.ArgumentException("An element of the highs array is a strictly negative number.");
      for (int j=0; j<lows.Length; j++)
        if (lows[j]<0)
          throw new System.ArgumentException("An element of the lows array is a strictly negative number.");
      for (int k=0; k<volume.Length; k++)
        if (volume[k]<0)
          throw new System.ArgumentException("An element of the volume array is a strictly negative number.");
      // maxHigh can start at 0 because negative highs were already rejected, and minLow starts at
      // Double.MaxValue so that any real low replaces it. With empty arrays these starting values
      // reach accumulationDistribution as high 0, low MaxValue and volume 0, and the result is
      // NaN.
      double maxHigh = 0;
      double minLow = System.Double.MaxValue;
      double totalVolume = 0;
      // maxHigh and minLow are the highest high and the lowest low of the whole period.
      for (int w=0; w<highs.Length; w++)
        maxHigh=System.Math.Max(maxHigh,highs[w]);
      for (int x=0; x<lows.Length; x++)
        minLow=System.Math.Min(minLow,lows[x]);
      for (int y=0; y<volume.Length; y++)
        totalVolume+=volume[y];
      // Example: maxHigh 12, minLow 8, volume 100 gives (12-8)*100/12 = 33.33.
      return this.accumulationDistribution(maxHigh,minLow,totalVolume);
    }

    /// <summary>
    /// Day-over-day difference of two values that were already computed. Example: 30 yesterday and
    /// 45 today give 15, and a negative result means the indicator fell.
    /// </summary>
    public virtual double accumulationDistributionChange(double yesterdaysValue, double todaysValue)
    {
      return (todaysValue-yesterdaysValue);
    }

    /// <summary>
    /// Same subtraction as accumulationDistributionChange, applied to two period values as latest
    /// minus previous.
    /// </summary>
    public virtual double accumulationDistributionPeriodChange(double previousPeriodsValue, double latestPeriodsValue)
    {
      return (latestPeriodsValue-previousPeriodsValue);
    }
      
    /// <summary>
    /// Needs at least 10 elements in each array; shorter input throws ArgumentException. Only the
    /// last 3 and last 10 entries, the most recent ones, are read; earlier ones are ignored.
    /// </summary>
    public virtual double chaikinOscillator(double[] high, double[] low, double[] volume, double smoothingFactor)
    {
      // Lengths are checked first and the 10-element minimum after that. Element signs are not
      // checked here; accumulationDistribution checks them for each bar this method reads.
      if ((high.Length!=low.Length) || (low.Length!=volume.Length))
        throw new System.ArgumentException("The three arrays high, low, volume must has the same length");
      if (smoothingFactor<0 || smoothingFactor>1)
        throw new System.ArgumentException("The value given for the smoothing factor must lie within the closed interval [0,1].");
      if (high.Length<10)
        throw new System.ArgumentException("The three arrays high, low, volume must have at least 10 elements.");
      
      // Copies the 3 most recent bars in chronological order. Example: with 12 elements, indices
      // 9, 10 and 11 go to positions 0, 1 and 2, so the newest bar sits at the end.
      double[] high3 = new double[3];
      double[] low3 = new double[3];
      double[] volume3 = new double[3];
      for (int i=0; i<3; i++)
      {
        high3[i]=high[high.Length-3+i];
        low3[i]=low[low.Length-3+i];
        volume3[i]=volume[volume.Length-3+i];
      }
      // Same copy for the 10 most recent bars, indices Length-10 through Length-1.
      double[] high10 = new double[10];
      double[] low10 = new double[10];
      double[] volume10 = new double[10];
      for (int i=0; i<10; i++)
      {
        high10[i]=high[high.Length-10+i];
        low10[i]=low[low.Length-10+i];
        volume10[i]=volume[volume.Length-10+i];
      }
      // Each window becomes a series of daily accumulationDistribution values with the newest
      // value last, which is the element the private average weights most.
      double[] ad10 = new double[10];
      double[] ad3 = new double[3];
      for (int i=0;i<3;i++)
	    	ad3[i]=this.accumulationDistribution(high3[i], low3[i], volume3[i]);
    	for (int i=0;i<10;i++)
	    	ad10[i]=this.accumulationDistribution(high10[i],low10[i],volume10[i]);
	    
	    // Returns the weighted average of the last 3 daily values minus that of the last 10,
	    // both with the same smoothing factor.
	    return (this.exponentiallyWeightedMovingAverage(ad3,smoothingFactor)-this.exponentiallyWeightedMovingAverage(ad10,smoothingFactor));
    }

    /// <summary>
    /// Each day's money flow is ((close-low)-(high-close))/(high-low)*volume, and the result is the
    /// summed flows divided by the summed volume. Example: high 10, low 6, close 9 and volume 100
    /// give (3-1)/4*100 = 50, so that single day returns 50/100 = 0.5. The four arrays must share
    /// one length and hold no negative element.
    /// </summary>
    public virtual double chaikinMoneyFlow(double [] high, double [] low, double [] close, double [] volume)
    {
      if ((high.Length!=low.Length) || (low.Length!=close.Length) || (close.Length!=volume.Length))
        throw new System.ArgumentException("The three arrays high, low, close, volume do not have the same length");
      for(int i=0; i<high.Length; i++)
        if (high[i]<0)
          throw new System.ArgumentException("An element of the highs array is a strictly negative number.");
      for(int i=0; i<low.Length; i++)
        if (low[i]<0)
          throw new System.ArgumentException("An element of the lows array is a strictly negative number.");
      for(int i=0; i<close.Length; i++)
        if (close[i]<0)
          throw new System.ArgumentException("An element of the close array is a strictly negative number.");
      for(int i=0; i<volume.Length; i++)
        if (volume[i]<0)
          throw new System.ArgumentException("An element of the volume array is a strictly negative number.");

      double[] moneyFlows = new double[high.Length];
      for (int i=0; i<high.Length; i++)
      {
        // A day with high equal to low has no range to place the close in, so its flow is 0.
        moneyFlows[i] = (high[i]==low[i]) ? 0 : ((close[i]-low[i]-(high[i]-close[i]))/(high[i]-low[i])*volume[i]);
      }
      double totalMoneyFlows = 0;
      double totalVolume = 0;
      for (int i=0; i<high.Length; i++)
      {
        totalMoneyFlows += moneyFlows[i];
        totalVolume += volume[i];
      }
      // Empty arrays, or a total volume of 0, make this 0/0, which is NaN in double arithmetic.
      return totalMoneyFlows/totalVolume;
    }

    /// <summary>
    /// Sums smoothingFactor*(1-smoothingFactor)^i times the element i places back from the end of
    /// the series. Example: {1,2,3} with factor 0.5 gives 0.5*3 + 0.25*2 + 0.125*1 = 2.125. A
    /// factor of 0 returns 0, and a factor of 1 returns only the last element.
    /// </summary>
    private double exponentiallyWeightedMovingAverage(double [] timeSeries, double smoothingFactor)
    {
      if (timeSeries.Length==0 || timeSeries==null)
        throw new System.ArgumentException("The timeSeries array is empty.");
      if (smoothingFactor<0 || smoothingFactor>1) 
        throw new System.ArgumentException("The smoothing factor does not lie in the closed range [0.1].");
      double val = 0;
      for (int i=0; i<timeSeries.Length; i++)
      {
        val += (smoothingFactor*System.Math.Pow((1-smoothingFactor),i)*timeSeries[(timeSeries.Length-1)-i]);
      }
      return (val);
  
    }
      
  }
  }

}

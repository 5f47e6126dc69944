/*
 * Exposes Bollinger band limits as an ASP.NET XML Web service, forwarding each web method to a
 * private implementation built in the constructor. Both band methods take the mean of the whole
 * price array and shift it down or up by the given multiple of the standard deviation. That
 * deviation comes from sampleVariance through sampleStdDeviation.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PrireTec.Finance.Trading.Indicators{
  [WebService(Namespace="http://tradingindicators.example/webservices")]
  public class BollingerBands : System.Web.Services.WebService
  {
    private BollingerBandsImplementation reference = null; //Reference to the actual xml web service implementation.

    public BollingerBands()
    {
      //DONOT remove the following check.  The only class that should be instantiating this is the ASP.NET Web Service runtime.
      if (HttpContext.Current == null || Context == null || Application == null)
        throw new Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");

      reference = new BollingerBandsImplementation();
    }

    [WebMethod(EnableSession=false)]
    public double BollingerBandsLower(double[] historicalPrices, double standardDeviationLevel) 
    {
      return reference.bollingerBandsLower(historicalPrices,standardDeviationLevel);
    }

    [WebMethod(EnableSession=false)]
    public double BollingerBandsHigher(double[] historicalPrices, double standardDeviationLevel) 
    {
      return reference.bollingerBandsHigher(historicalPrices,standardDeviationLevel);
    }

  //Implementation Class
  private class BollingerBandsImplementation
  {
    /// <summary>
    /// The band is the mean minus level times the deviation from sampleStdDeviation. A null or
    /// empty array throws ArgumentException.
    /// </summary>
    public virtual double bollingerBandsLower(double[] historicalPrices, double standardDeviationLevel)
    {
      if (historicalPrices==null || historicalPrices.Length==0)
        throw new System.ArgumentException("The array historicalPrices is empty.");
      if (standardDeviationLevel<0)
        throw new System.ArgumentException("The number of standard deviations considered must be a positive number.");
      double smVal = this.simpleMovingAverage(historicalPrices);
      double stdDev = this.sampleStdDeviation(historicalPrices);
      // Example: prices {2,4} at level 2 give mean 3, deviation 1 and a lower band of 3-2*1 = 1.
      return smVal-(standardDeviationLevel*stdDev);
    }

    /// <summary>
    /// Uses the same mean and deviation as bollingerBandsLower but adds instead of subtracting, so
    /// {2,4} at level 2 gives 5. A level of 0 makes both bands equal the mean.
    /// </summary>
    public virtual double bollingerBandsHigher(double[] historicalPrices, double standardDeviationLevel)
    {
       if (historicalPrices==null || historicalPrices.Length==0)
        throw new System.ArgumentException("The array historicalPrices is empty.");
      if (standardDeviationLevel<0)
        throw new System.ArgumentException("The number of standard deviation shifts must be positive.");
      double smVal = this.simpleMovingAverage(historicalPrices);
      double stdDev = this.sampleStdDeviation(historicalPrices);
      return smVal+(standardDeviationLevel*stdDev);
    }

    /// <summary>
    /// The squared distances from the mean are divided by n. Example: {2,4} gives a mean of 3 and
    /// (1+1)/2 = 1. An empty array gives NaN.
    /// </summary>
    public virtual double sampleVariance(double[] aSet)
    {
      int i,j;
      double ua=0;
      double addUp=0;
      double summation=0;
      if (aSet==null)
        throw new System.ArgumentException("The present data set is empty.");
      
        // The first pass sums the values to get the mean ua, and the second pass sums the squared
        // distances from that mean.
        for (i=0;i<aSet.Length;i++)
          addUp+=aSet[i];
        int n=aSet.Length;
        ua = addUp/n;
        for (j=0; j<aSet.Length;j++)
          summation+=System.Math.Pow((aSet[j]-ua),2);
        return (summation/n);
    }

    /// <summary>
    /// Square root of sampleVariance, so it divides by n as well. Example: {2,4} gives sqrt(1) = 1,
    /// and a single price gives 0.
    /// </summary>
    public virtual double sampleStdDeviation (double[] aSet)
    {
      if (aSet==null)
        throw new System.ArgumentException("The present data data in empty.");
      return (System.Math.Sqrt(sampleVariance(aSet)));
    }

    /// <summary>
    /// Same sum-over-length formula as simpleMovingAverage, but an empty array is not rejected and
    /// yields 0/0 = NaN.
    /// </summary>
    public virtual double arithmeticMean(double[] aSet)
    {
      int i;
      double addUp=0;
      if (aSet==null)
        throw new System.ArgumentException("The present data set is empty.");

      for (i=0;i<aSet.Length;i++)
        addUp+=aSet[i];
      return addUp/aSet.Length;
    }
    
    /// <summary>
    /// Averages every element, so the whole array is the window and callers choose the period by
    /// how many prices they send.
    /// </summary>
    public virtual double simpleMovingAverage (double[] historicalPrice)
    {
      if (historicalPrice==null || historicalPrice.Length==0)
        throw new System.ArgumentException("The array historicalPrice is empty.");
      double sum =0;
      for (int i=0;i<historicalPrice.Length;i++)
        sum+=historicalPrice[i];
      return sum/historicalPrice.Length;
    }


  } //Implementation Class
  }
}

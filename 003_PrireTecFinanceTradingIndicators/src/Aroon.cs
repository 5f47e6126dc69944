/*
 * Exposes the Aroon indicators as an ASP.NET XML Web service whose web methods forward to a
 * private implementation object created in the constructor. aroonUp finds where the extreme high
 * falls in the given window and turns that position into a percentage, and aroonDown does the same
 * with the extreme low. aroonOscillator subtracts the two.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PrireTec.Finance.Trading.Indicators {
  [WebService(Namespace="http://tradingindicators.example/webservices")]
  public class Aroon : System.Web.Services.WebService {
    private AroonImplementation reference = null; //Reference to the actual xml web service implementation.

    public Aroon(){
      //DONOT remove the following check.  The only class that should be instantiating this is the ASP.NET Web Service runtime.
      if (HttpContext.Current == null || Context == null || Application == null)
        throw new Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");
      reference = new AroonImplementation();
    }
    
    [WebMethod(EnableSession=false)]
    public double AroonUp(double[] highs) {
      return reference.aroonUp(highs);
    }

    [WebMethod(EnableSession=false)]
    public double AroonDown(double[] lows) {
      return reference.aroonDown(lows);
    }
    
    [WebMethod(EnableSession=false)]
    public double AroonOscillator(double aroonUpIndicator, double aroonDownIndicator) {
      return reference.aroonOscillator(aroonUpIndicator,aroonDownIndicator);
    }
  
  private class AroonImplementation
  {
    /// <summary>
    /// Returns (n - index of the highest high)*100/n, with the index counted from 0. Example: highs
    /// {5,9,7} have their maximum at index 1, giving (3-1)*100/3 = 66.67. A maximum at index 0
    /// gives 100, and one at the last index gives 100/n.
    /// </summary>
    public virtual double aroonUp(double[] highs)
    {
      if (highs==null)
        throw new System.ArgumentException("The high array is null.");
      if (highs.Length==0) 
        throw new System.ArgumentException("The high array cannot be empty.");
      double n = highs.Length;
      int maxPosition=this.maxArrayPosition(highs);
      return ((n-maxPosition)*100)/n;
    }
  
    /// <summary>
    /// Mirror of aroonUp using the lowest low. Example: lows {4,2,3} give (3-1)*100/3 = 66.67.
    /// </summary>
    public virtual double aroonDown(double[] lows)
    {
      if (lows==null)
        throw new System.ArgumentException("The low array is null.");
      if (lows.Length==0) 
        throw new System.ArgumentException("The low array is empty.");
      double n=lows.Length;
      int minPosition=this.minArrayPosition(lows);
      return ((n-minPosition)*100)/n;
    }
  
    /// <summary>
    /// Example: up 80 and down 30 give 50. When both inputs come from aroonUp and aroonDown, the
    /// result lies between -100 and 100.
    /// </summary>
    public virtual double aroonOscillator(double aroonUpIndicator, double aroonDownIndicator)
    {
      return (aroonUpIndicator-aroonDownIndicator);
    }
  
    /// <summary>
    /// The first pass finds the maximum and the second returns the index of its first occurrence,
    /// so a tie resolves to the earliest element. Example: {3,7,7} gives 1.
    /// </summary>
    public virtual int maxArrayPosition(double[] t)
    {
      if (t.Length==0 || t==null)
	    	throw new System.ArgumentException("The Array cannot be empty");
	    double max = t[0];
	    for (int i = 1; i < t.Length; i++)
      if (t[i] > max)
		    max = t[i];
	    int pos=0;
      for (pos=0; pos<t.Length;pos++)
    	  if (max == t[pos])
	        break;
	    return (pos);
    }

    /// <summary>
    /// Same two passes for the minimum. Example: {5,2,2} gives 1.
    /// </summary>
    public virtual int minArrayPosition(double[] t)
    {
      if (t.Length==0 || t==null)
    	  throw new System.ArgumentException("The Array cannot be empty");
      double min = t[0];
	    for (int i = 1; i < t.Length; i++)
	      if (t[i] < min)
		      min = t[i];

	    int pos=0;
      for (pos=0; pos<t.Length;pos++)
    	  if (min == t[pos])
	        break;
      return (pos);
    }
  
  
  } //Implementation class.
  }

} //Namespace

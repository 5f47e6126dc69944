/*
 * Exposes directional movement indicators as an ASP.NET XML Web service. Each web method forwards
 * to a private implementation that receives the request's HttpContext and uses it only to locate
 * the sibling MovingAverage service. The per-bar functions build on each other: directional
 * movement and trueRange feed the ratio overloads, those feed directionalMotion, and
 * wilderAverageDirectionalMotion averages two directionalMotion results. dmiSignal is the one path
 * that calls out of the process. It reaches the MovingAverage service through a client proxy that
 * is created on first use and then kept by that implementation object.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PrireTec.Finance.Trading.Indicators {
  [WebService(Namespace="http://tradingindicators.example/webservices")]
  public class DirectionalMovementIndicator : System.Web.Services.WebService
  {
    private DirectionalMovementIndicatorImplementation reference = null; //Reference to the actual xml web service implementation.
  
    public DirectionalMovementIndicator()
    {
      //DONOT remove the following check.  The only class that should be instantiating this is the ASP.Net Web Service runtime.
      if (HttpContext.Current == null || Context == null || Application == null)
        throw new Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");

      // Context is passed in so the implementation can later derive the MovingAverage service
      // address from this request's URL.
      reference = new DirectionalMovementIndicatorImplementation(Context);

    }

    /// <summary>
    /// Returns a movement code from 1 to 6; classifyMovements defines what each code means.
    /// </summary>
    [WebMethod(EnableSession=false)]
    public int ClassifyMovements(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
	    return reference.classifyMovements(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow);
	  }
    
    
    [WebMethod(EnableSession=false)]
    public double PositiveDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
      return reference.positiveDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow);
    }
    
    /// <summary>
    /// ASMX needs distinct message names for overloaded web methods, so this four-price
    /// MinusDirectionalMovement gets its own SOAP name while the five-price overload keeps the
    /// default one.
    /// </summary>
    [WebMethod(EnableSession=false, MessageName="MinusDirectionalMovementHighLow")]
    public double MinusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
      return reference.minusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow);
    }
    
    [WebMethod(EnableSession=false)]
    public double TrueRange(double todaysHigh, double todaysLow, double yesterdaysClose)
    {
      return reference.trueRange(todaysHigh,todaysLow,yesterdaysClose);
    }
    
    [WebMethod(EnableSession=false)]
    public double AverageDailyTrueRange(double [] trueRange)
    {
      return reference.averageDailyTrueRange(trueRange);
    }
    
    /// <summary>
    /// Takes a precomputed true range and positive movement; the message name keeps it apart from
    /// the five-price PlusDirectionalMovement.
    /// </summary>
    [WebMethod(EnableSession=false, MessageName="PlusDirectionalMovementHighLevelVariables")]
    public double PlusDirectionalMovement(double trueRange, double positiveDirectionalMovement)
    {
      return reference.plusDirectionalMovement(trueRange,positiveDirectionalMovement);
    }
    
    /// <summary>
    /// The message name separates this ratio overload from the two other MinusDirectionalMovement
    /// methods.
    /// </summary>
    [WebMethod(EnableSession=false, MessageName="MinusDirectionalMovementTR")]
    public double MinusDirectionalMovement(double trueRange, double minusDirectionalMovement)
    {
      return reference.minusDirectionalMovement(trueRange,minusDirectionalMovement);
    }
    
    [WebMethod(EnableSession=false)]
    public double PlusDirectionalMovement(double todaysHigh,double todaysLow,double yesterdaysHigh,double yesterdaysLow,double yesterdaysClose)
    {
      return reference.plusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
    }
    
    [WebMethod(EnableSession=false)]
    public double MinusDirectionalMovement(double todaysHigh,double todaysLow,double yesterdaysHigh,double yesterdaysLow,double yesterdaysClose)
    {
      return reference.minusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
    }

    [WebMethod(EnableSession=false)]
    public double DirectionalMotion(double todaysHigh,double todaysLow,double yesterdaysHigh,double yesterdaysLow,double yesterdaysClose)
    {
      return reference.directionalMotion(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
    }
    
    /// <summary>
    /// Takes the two ratios directly instead of raw prices; the message name separates it from the
    /// five-price overload.
    /// </summary>
    [WebMethod(EnableSession=false, MessageName="DirectionalMotionHighLevelVariables")]
    public double DirectionalMotion(double plusDirectionalMovement, double minusDirectionalMovement)
    { 
      return reference.directionalMotion(plusDirectionalMovement,minusDirectionalMovement);
    }
    
    /// <summary>
    /// method selects the averaging: 1 simple, 2 geometric, 3 linearly weighted and 4 exponential
    /// with factor 0.5; any other value throws.
    /// </summary>
    [WebMethod(EnableSession=false)]
    public int DmiSignal(double[] pdi, double[] mdi, int method)
    {
      return reference.dmiSignal(pdi,mdi,method);
    }

    /// <summary>
    /// The first five prices describe the latest bar and the one before it; the next five describe
    /// the bar n days earlier and the one before that.
    /// </summary>
    [WebMethod(EnableSession=false)]
    public double WilderAverageDirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose, double nDaysHigh, double nDaysLow, double yesterdaysNDaysHigh, double yesterdaysNDaysLow, double yesterdaysNDaysClose)
    {
      return reference.wilderAverageDirectionalMotion(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose,nDaysHigh,nDaysLow,yesterdaysNDaysHigh,yesterdaysNDaysLow,yesterdaysNDaysClose);
    }

  //Implementation Class
  private class DirectionalMovementIndicatorImplementation
  {
    /// <summary>
    /// Client proxy for the MovingAverage service; it stays null until dmiSignal first needs it and
    /// is reused for later calls on this object.
    /// </summary>
    private MovingAverageClientProxy movingAverage = null;
    /// <summary>
    /// Request context handed in by the web service constructor; only its request URL is read.
    /// </summary>
    public HttpContext webServiceContext = null;
    
    /// <summary>
    /// Builds the MovingAverage address by cutting the trailing "DirectionalMovementIndicator.asmx"
    /// off the current request URL and appending "MovingAverage.asmx", so both services must sit in
    /// the same folder. Example: .../svc/DirectionalMovementIndicator.asmx becomes
    /// .../svc/MovingAverage.asmx. Any failure, such as a URL shorter than that name, is rethrown
    /// as ReferencedServiceException with the original exception nested inside.
    /// </summary>
    private MovingAverageClientProxy createMovingAverageInstance()
    {
      try
	    {
        string url = webServiceContext.Request.Url.ToString();
        url=url.Substring(0,url.Length-"DirectionalMovementIndicator.asmx".Length)+"MovingAverage.asmx";
        MovingAverageClientProxy maInstance = new MovingAverageClientProxy(url);
        // The cookie container lets the proxy keep cookies set by the MovingAverage service and
        // send them back on its later calls.
        maInstance.CookieContainer = new System.Net.CookieContainer();
        return maInstance;
      }
	    catch(Exception ex)
	    {
        throw new ReferencedServiceException("Exception caught while referencing the MovingAverage XML Web service. Nested exception is: ",ex);
	    }
    }

    public DirectionalMovementIndicatorImplementation(HttpContext webServiceContext)
    {
      this.webServiceContext = webServiceContext;
    }
    
    /// <summary>
    /// Negative prices throw; otherwise the first matching test wins. Code 1 means high and low are
    /// both above yesterday's, and code 2 means both are below. Code 5 means the high is at or
    /// above yesterday's high and the low at or below yesterday's low. Code 6 covers anything else,
    /// such as an equal high with a higher low. Tests 3 and 4 compare against the opposite end of
    /// yesterday's range. Example: 13/7 against yesterday's 11/8 gives 5, and 11/9 against 11/8
    /// gives 6.
    /// </summary>
    public virtual int classifyMovements(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      else if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      else if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      else if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      else if ((todaysHigh>yesterdaysHigh)&&(todaysLow>yesterdaysLow))
	    	return 1;
      else if ((todaysHigh<yesterdaysHigh)&&(todaysLow<yesterdaysLow))
	    	return 2;
      else if ((todaysHigh>yesterdaysHigh)&&(todaysLow>yesterdaysHigh))
	    	return 3;
      else if ((todaysHigh<yesterdaysLow)&&(todaysLow<yesterdaysLow))
    		return 4;
      else if ((todaysHigh>=yesterdaysHigh)&&(todaysLow<=yesterdaysLow))
	    	return 5;
      else 
		    return 6;
    }
    
    /// <summary>
    /// Returns the rise in the high when both high and low moved up, or for an outside bar whose
    /// rise in high exceeds its drop in low; otherwise it returns 0. Example: today 13/7 against
    /// yesterday 11/8 rises 2 and drops 1, so the result is 2.
    /// </summary>
    public virtual double positiveDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      else if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      else if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      else if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      else if ((todaysHigh>yesterdaysHigh)&&(todaysLow>yesterdaysLow))
        return (todaysHigh-yesterdaysHigh);
      else if ((todaysHigh>yesterdaysHigh)&&(todaysLow>yesterdaysHigh))
        return (todaysHigh-yesterdaysHigh);
      else if ((todaysHigh>=yesterdaysHigh)&&(todaysLow<=yesterdaysLow)&&((todaysHigh-yesterdaysHigh)>(yesterdaysLow-todaysLow)))
        return (todaysHigh-yesterdaysHigh);
      else
        return 0;
    }
    
    /// <summary>
    /// Mirror of positiveDirectionalMovement that returns the drop in the low. Example: today 12/5
    /// against yesterday 11/8 rises 1 and drops 3, so the result is 3. For 13/7 the rise is larger
    /// and the result is 0, and an equal rise and drop also gives 0.
    /// </summary>
    public virtual double minusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      if ((todaysHigh<yesterdaysHigh)&&(todaysLow<yesterdaysLow))
        return (yesterdaysLow-todaysLow);
      else if ((todaysHigh<yesterdaysLow)&&(todaysLow<yesterdaysLow))
        return (yesterdaysLow-todaysLow);
      else if ((todaysHigh>=yesterdaysHigh)&&(todaysLow<=yesterdaysLow)&&((yesterdaysLow-todaysLow)>todaysHigh-yesterdaysHigh))
        return (yesterdaysLow-todaysLow);
      else
        return 0;
    }
    
    public virtual double trueRange(double todaysHigh, double todaysLow, double yesterdaysClose)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysClose<0)
        throw new System.ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
      // Max of the three range terms. Example: high 12, low 10, previous close 9 gives max(2, 3,
      // 1) = 3, and previous close 13 gives max(2, 1, 3) = 3.
      double range=System.Math.Max(todaysHigh-todaysLow, System.Math.Abs(todaysHigh-yesterdaysClose));
      return System.Math.Max(range,System.Math.Abs(todaysLow-yesterdaysClose));
    }
    
    /// <summary>
    /// Plain mean of the given true ranges. Negative entries throw, and an empty array yields 0/0 =
    /// NaN.
    /// </summary>
    public virtual double averageDailyTrueRange(double [] trueRange)
    {
      for (int i=0; i<trueRange.Length; i++)
        if (trueRange[i]<0)
          throw new System.ArgumentException("An element of the trueRange array is strictly negative.");
      double adtr=0;
      for(int i=0; i<trueRange.Length; i++)
        adtr += trueRange[i];
      return (adtr/trueRange.Length);
    }
    
    /// <summary>
    /// Divides the movement by the true range. Example: movement 2 and range 4 give 0.5. Only a
    /// negative range is rejected; a range of 0 gives an infinite result, or NaN when the movement
    /// is 0 too.
    /// </summary>
    public virtual double plusDirectionalMovement(double trueRange, double positiveDirectionalMovement)
    {
      if (trueRange<0)
        throw new System.ArgumentException("The true range must be positive.");
      return positiveDirectionalMovement/trueRange;
    }
    
    /// <summary>
    /// Same ratio for downward movement, with the same behaviour on a zero range.
    /// </summary>
    public virtual double minusDirectionalMovement(double trueRange, double minusDirectionalMovement)
    {
      if (trueRange<0)
        throw new System.ArgumentException("The true range must be positive.");
      return minusDirectionalMovement/trueRange;
    }
    

    /// <summary>
    /// Computes trueRange and positiveDirectionalMovement from the same prices and divides them.
    /// Example: today 13/7, yesterday 11/8 and close 10 give a true range of max(6, 3, 3) = 6 and a
    /// movement of 2, so the result is 0.333.
    /// </summary>
    public virtual double plusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      if (yesterdaysClose<0)
        throw new System.ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
      double trueRangeVal=this.trueRange(todaysHigh,todaysLow,yesterdaysClose);
      double positiveDirectionalMovementVal=this.positiveDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow);
      return positiveDirectionalMovementVal/trueRangeVal;
    }
    
    /// <summary>
    /// Same as the five-price plus overload but with minusDirectionalMovement as the numerator. For
    /// 13/7 against 11/8 with close 10, the result is 0/6 = 0.
    /// </summary>
    public virtual double minusDirectionalMovement(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      if (yesterdaysClose<0)
        throw new System.ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
      double trueRangeVal=this.trueRange(todaysHigh,todaysLow,yesterdaysClose);
      double minusDirectionalMovementVal=this.minusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow);
      return minusDirectionalMovementVal/trueRangeVal;
    }


    /// <summary>
    /// Divides the difference of the two ratios by their sum and multiplies by 100, so the shared
    /// true range cancels and non-negative inputs give a value between -100 and 100. Example: plus
    /// 0.333 and minus 0 from the 13/7 bar give 100. A bar with no movement either way gives 0/0 =
    /// NaN.
    /// </summary>
    public virtual double directionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      if (yesterdaysClose<0)
        throw new System.ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");

      double minusDMI=this.minusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
      double plusDMI=this.plusDirectionalMovement(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
      double numerator = plusDMI-minusDMI;
      double denominator = (plusDMI+minusDMI);
      return ((numerator/denominator)*100);
    }

    /// <summary>
    /// Same formula applied to precomputed ratios. Example: plus 0.3 and minus 0.1 give 0.2/0.4*100
    /// = 50.
    /// </summary>
    public virtual double directionalMotion(double plusDirectionalMovement, double minusDirectionalMovement)
    {
      double denominator = (plusDirectionalMovement+minusDirectionalMovement);
      return (((plusDirectionalMovement-minusDirectionalMovement)/denominator)*100);
    }
    
    /// <summary>
    /// Compares a moving average of the plus series with one of the minus series, both now and one
    /// period earlier. It returns 1 when plus moves from at or below minus to above it, -1 for the
    /// opposite crossing and 0 otherwise. Both arrays are indexed by pdi's length, so mdi needs at
    /// least as many elements as pdi.
    /// </summary>
    public virtual int dmiSignal(double[] pdi, double[] mdi, int method)
    {
      double[] dmp = new double[pdi.Length];
      double[] dmn = new double[mdi.Length];
      for (int i=0; i<=pdi.Length-1; i++)
      {
        dmp[i]=pdi[i];
        dmn[i]=mdi[i];
      }
      double [] dmpMinus1 = new double[pdi.Length];
      double [] dmnMinus1 = new double[mdi.Length];
      // The "Minus1" arrays hold the series one period earlier: each value moves up one index and
      // index 0 is left at 0.
      for (int i=1; i<=pdi.Length-1; i++)
      {
        dmpMinus1[i]=pdi[i-1];
        dmnMinus1[i]=mdi[i-1];
      }
      // The first call on this object creates the proxy. Each average below is a separate call to
      // the MovingAverage service, four calls per signal.
      if (this.movingAverage==null)
         movingAverage = createMovingAverageInstance();
      
      double maOfPdi, maOfMdi, maOfPdiMinus1, maOfMdiMinus1;
      
      if(method==1)
	    {
	   		maOfPdi = movingAverage.SimpleMovingAverage(dmp);
	    	maOfMdi = movingAverage.SimpleMovingAverage(dmn);
	    	maOfPdiMinus1 = movingAverage.SimpleMovingAverage(dmpMinus1);
	    	maOfMdiMinus1 = movingAverage.SimpleMovingAverage(dmnMinus1);
	    }
      else if (method==2)
	    {
	    	maOfPdi = movingAverage.GeometricMovingAverage(dmp);
	    	maOfMdi = movingAverage.GeometricMovingAverage(dmn);
	    	maOfPdiMinus1 = movingAverage.GeometricMovingAverage(dmpMinus1);
	    	maOfMdiMinus1 = movingAverage.GeometricMovingAverage(dmnMinus1);
	    }
      else if (method==3)
	    {
	    	maOfPdi = movingAverage.LinearlyWeightedMovingAverage(dmp);
	    	maOfMdi = movingAverage.LinearlyWeightedMovingAverage(dmn);
	    	maOfPdiMinus1 = movingAverage.LinearlyWeightedMovingAverage(dmpMinus1);
	    	maOfMdiMinus1 = movingAverage.LinearlyWeightedMovingAverage(dmnMinus1);
	    }
      else if ( method==4)
	    {
	    	maOfPdi = movingAverage.ExponentiallyWeightedMovingAverage(dmp,0.5);
	    	maOfMdi = movingAverage.ExponentiallyWeightedMovingAverage(dmn,0.5);
	    	maOfPdiMinus1 = movingAverage.ExponentiallyWeightedMovingAverage(dmpMinus1,0.5);
	    	maOfMdiMinus1 = movingAverage.ExponentiallyWeightedMovingAverage(dmnMinus1,0.5);
	    }    
      else
        throw new ArgumentException("The method parameter must take one of the parameters 1, 2, 3, 4.");
      
      // Example: current averages 5 and 4 with earlier averages 3 and 4 give 1. If the plus
      // average is above now and was already above before, the result is 0.
      if (((maOfPdi>maOfMdi)&(maOfPdiMinus1<=maOfMdiMinus1)))
        return 1;
      else if ((maOfPdi<maOfMdi)&(maOfPdiMinus1>=maOfMdiMinus1))
        return -1;
      else
        return 0;
    }
    
    /// <summary>
    /// Averages two directionalMotion values: one for today against yesterday, and one for the bar
    /// n days ago against the bar before it, passed as the nDays and yesterdaysNDays prices.
    /// Example: values 100 and 50 give 75. All ten sign checks run first, so any negative price
    /// throws before a ratio is computed.
    /// </summary>
    public virtual double wilderAverageDirectionalMotion(double todaysHigh, double todaysLow, double yesterdaysHigh, double yesterdaysLow, double yesterdaysClose, double nDaysHigh, double nDaysLow, double yesterdaysNDaysHigh, double yesterdaysNDaysLow, double yesterdaysNDaysClose)
    {
      if (todaysHigh<0)
        throw new System.ArgumentException("Todays high (i.e. todaysHigh) must be a positive number.");
      if (todaysLow<0)
        throw new System.ArgumentException("Todays low (i.e. todaysLow) must be a positive number.");
      if (yesterdaysLow<0)
        throw new System.ArgumentException("Yesterdays low (i.e. yesterdaysLow) must be a positive number.");
      if (yesterdaysHigh<0)
        throw new System.ArgumentException("Yesterdays high (i.e. yesterdaysHigh) must be a positive number.");
      if (yesterdaysClose<0)
        throw new System.ArgumentException("Yesterdays close (i.e. yesterdaysClose) must be a positive number.");
      if (nDaysHigh<0)
        throw new System.ArgumentException("N days ago high (i.e. nDaysHigh) must be a positive number.");
      if (nDaysLow<0)
        throw new System.ArgumentException("N days ago low (i.e. nDaysLow) must be a positive number.");
      if (yesterdaysNDaysHigh<0)
        throw new System.ArgumentException("N+1 days ago high (i.e. yesterdaysNDaysHigh) must be a positive number.");
      if (yesterdaysNDaysLow<0)
        throw new System.ArgumentException("N+1 days ago low (i.e. yesterdaysNDaysLow) must be a positive number.");
      if (yesterdaysNDaysClose<0)
        throw new System.ArgumentException("N+1 days ago close (i.e. yesterdaysNDaysClose) must be a positive number.");
      double dirMotion1=this.directionalMotion(todaysHigh,todaysLow,yesterdaysHigh,yesterdaysLow,yesterdaysClose);
      double dirMotion2=this.directionalMotion(nDaysHigh,nDaysLow,yesterdaysNDaysHigh,yesterdaysNDaysLow,yesterdaysNDaysClose);
      return (((dirMotion1+dirMotion2)/(2)));
    }
    
   
  }
  }
}

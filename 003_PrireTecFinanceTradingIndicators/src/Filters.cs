using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace PrireTec.Finance.Trading.Indicators
{
  /// <summary>
  /// Web service facade for simple price filters that take one bar's values.
  /// </summary>
  [WebService(Namespace="http://tradingindicators.example/webservices")]
  public class Filters : System.Web.Services.WebService
  {
    FiltersImplementation reference = null; //Reference to the actual xml web service implementation.
  
    public Filters()
    {
      //DONOT remove the following check.  The only class that should be instantiating this is the ASP.NET Web Service runtime.
      if (HttpContext.Current == null || Context == null || Application == null)
        throw new Exception("You may only instantiate this class to be used as an XML Web service. Please refer to the enclosed product documentation on how to use XML Web services.");

      reference = new FiltersImplementation();
    }

    [WebMethod(EnableSession=false)]
    public double TypicalPrice(double high, double low, double closing)
    {
      return reference.typicalPrice(high,low,closing);
    }
    
    [WebMethod(EnableSession=false)]
    public double MedianPrice(double high, double low)
    {
	    return reference.medianPrice(high,low);
    }

  //Implementation Class
  private class FiltersImplementation
  {
    /// <summary>
    /// Example: high 12, low 9, close 10.5 gives 31.5/3 = 10.5. The inputs are not checked.
    /// </summary>
    public virtual double typicalPrice(double high, double low, double close)
    {
      return (high+low+close)/3;
    }
    
    /// <summary>
    /// Midpoint of the bar. Example: high 12, low 9 gives 10.5.
    /// </summary>
    public virtual double medianPrice(double high,double low)
    {
      return (high+low)/2;
    }

  }
  }

}

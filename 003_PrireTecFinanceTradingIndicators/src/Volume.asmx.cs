using System;
using System.Web;
using System.Web.Services;

namespace PrireTec.Finance.Trading.Indicators
{
	/// <summary>
	/// Summary description for Volume.
	/// </summary>
	[WebService(Namespace="http://webcabcomponents.com/webservices")]
	public class Volume : WebService
	{
		private VolumeImplementation reference = null;
		
		public Volume()
		{
			// The service must run inside an HTTP request; outside ASP.NET the constructor throws.
			if ((HttpContext.Current == null) || 
				(Context == null) ||
				(Application == null))
			{
				throw new Exception("You may only instantiate this class to be used as an " + 
									"XML Web service. Please refer to the enclosed product " + 
									"documentation on how to use XML Web services.");
			}	
			
			reference = new VolumeImplementation ();
		}
		
		#region Volume indicators
		
		[WebMethod (EnableSession=false)]
		public double [] NegativeVolumeIndex(double [] closes, double [] volumes)
		{
			return reference.negativeVolumeIndex (closes, volumes);
		}
		
		[WebMethod (EnableSession=false)]
		public double [] PositiveVolumeIndex(double [] closes, double [] volumes)
		{
			return reference.positiveVolumeIndex (closes, volumes );
		}
		
		[WebMethod (EnableSession=false)]
		public double [] OnBalanceVolume(double [] volumes)
		{
			return reference.onBalanceVolume (volumes);
		}
		
		#endregion
		
		class VolumeImplementation
        {				
		    /// <summary>
		    /// Measures the performance of secondary stocks, which are traded proportionately less relative to leading 
		    /// stocks than is the case with primary stocks. A negative volume index, and the moving average derived from it,
		    ///  are used as a confirming indicator during down moves in the general market.
		    /// </summary>
		    /// <param name="closes">array of close prices of the asset over a certain period of time</param>
		    /// <param name="volumes">array of volumes of the asset traded each period of the time</param>
		    /// <returns>Negative Volume Index</returns>
		    public virtual double [] negativeVolumeIndex(double [] closes, double [] volumes)
		    {
			    // A zero close that is the denominator of a change passes validation and divides
			    // by zero below.
			    validateVolumeStandardParameters (closes, volumes);			
            	
			    double [] retVal = new double [volumes.Length - 1];	
			    // The index starts from the volume of the oldest period, not from a fixed base
			    // value.
			    double backTimeNvi = volumes[volumes.Length - 1];			

			    // The loop walks from older to newer, leaving retVal one element shorter than the
			    // input. The index changes only when volume drops compared with the older period.
			    for(int i = volumes.Length - 1 ; i-- > 0; )
				    
				    if(volumes[i]>=volumes[i+1])
					    retVal[i] = backTimeNvi;							
				    else
				    {
					    // Applies the percentage price change, e.g. an index of 1000 with closes
					    // 100 then 105 gives 1050.
					    retVal[i] = backTimeNvi + (((closes[i] - closes[i + 1])/closes[i + 1]) * backTimeNvi);
					    backTimeNvi = retVal[i];
				    }
            	
			    return retVal;
		    }
		
		    /// <summary>
		    /// Measures the performance of primary stocks. Primary stocks are highly capitalized blue chip shares which dominate the market. 
		    /// Their price action and trading behavior changes and, as such, a separate indicator was conceived to track their movements.
		    /// </summary>
		    /// <param name="closes">array of close prices of the asset over a certain period of time</param>
		    /// <param name="volumes">array of volumes of the asset traded each period of the time</param>
		    /// <returns>Positive Volume Index</returns>
		    public virtual double [] positiveVolumeIndex(double [] closes, double [] volumes)
		    {
			    validateVolumeStandardParameters (closes, volumes);			
            	
			    // Same layout as negativeVolumeIndex, except that the index changes only when
			    // volume rises.
			    double [] retVal = new double [volumes.Length - 1];	
			    double backTimePvi = volumes[volumes.Length - 1];		
            
			    for(int i = volumes.Length - 1 ; i-- > 0; )
				    if(volumes[i]<=volumes[i+1])
					    retVal[i] = backTimePvi;
				    else
				    {
					    retVal[i] = backTimePvi + (((closes[i] - closes[i + 1])/closes[i + 1]) * backTimePvi);
					    backTimePvi = retVal[i];
				    }
				
			    return retVal;
		    }

		    /// <summary>
		    /// Attempts to signal major changes in a market direction and its sustainability by observing the volumes traded 
		    /// versus changes in share price
		    /// </summary>
		    /// <param name="volumes">array of volumes of the asset traded each period of the time</param>
		    /// <returns>On Balance Volume</returns>
		    public virtual double [] onBalanceVolume(double [] volumes)
		    {
			    // This method works from volumes alone and takes no closes, so volume direction
			    // controls the sign of each step.
			    if((volumes == null) || (volumes.Length == 0))
				    throw new ArgumentException("The array of volumes must contain at least one element");
			
			    for(int i = 0; i < volumes.Length; i++)
				    if(volumes[i] < 0)
					    throw new ArgumentException("An element of the volumes array is a strictly negative number.");

			    // The oldest value is seeded into backTimeObv and is the last slot's value.
			    double [] retVal = new double [volumes.Length];	
			    double backTimeObv = volumes[volumes.Length - 1];			
			    retVal[volumes.Length - 1] = backTimeObv;

			    for(int i = volumes.Length - 1 ; i-- > 0; )
				    if(volumes[i] > volumes[i+1])
				    {
					    // Example: with volumes {30, 20} and a seed of 20, the result is 20 + 30 =
					    // 50 in slot 0.
					    retVal[i] = backTimeObv + volumes[i];
					    backTimeObv = retVal[i];
				    }
				    else if(volumes[i] < volumes[i+1])
				    {
					    retVal[i] = backTimeObv - volumes[i];
					    backTimeObv = retVal[i];
				    }
				    else retVal[i] = backTimeObv;
            	
			    return retVal;
		    }		
		
		    #region Standard parameters validation methods

		    private void validateVolumeStandardParameters(double [] closes, double [] volumes)
		    {
			    if((closes == null) || (closes.Length == 0))
				    throw new ArgumentException("The array of close prices must contain at least one element");
			
			    for(int i = 0; i < closes.Length; i++)
				    if(closes[i] < 0)
					    throw new ArgumentException("An element of the closes array is a strictly negative number.");

			    if((volumes == null) || (volumes.Length == 0))
				    throw new ArgumentException("The array of volumes must contain at least one element");
			
			    for(int i = 0; i < volumes.Length; i++)
				    if(volumes[i] < 0)
					    throw new ArgumentException("An element of the volumes array is a strictly negative number.");

			    // The length match is checked only after both arrays are validated, so errors
			    // about null or negative values are reported before a mismatch.
			    if(closes.Length != volumes.Length)
				    throw new ArgumentException("The arrays closes and volumes must have the same length");		
		    }				

            #endregion
		}
    }
}

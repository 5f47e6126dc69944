using System;

namespace PrireTec.Finance.Trading.Indicators {
  /// <summary>
  /// Exception raised when a referenced XML Web service could not be set up.
  /// </summary>
	public class ReferencedServiceException : System.ApplicationException
	{
		/// <summary>
		/// The nested exception carries the original cause when the MovingAverage proxy cannot be
		/// built.
		/// </summary>
		public ReferencedServiceException(string message) : base (message) {}
		public ReferencedServiceException(string message, Exception e) : base (message,e) {}
	}
}

/*
 * Exception raised by the indicator code, for example when the dividend and price arrays differ in
 * length.
 */
using System;

namespace PrireTec.COM.Finance.Trading.Indicators
{
	public class IndicatorsException: Exception {
	public IndicatorsException() {}
	public IndicatorsException(string msg): base(msg) {}
	/// <summary>
	/// Only e's message is kept; e itself is not stored as the inner exception.
	/// </summary>
	public IndicatorsException(Exception e): base(e.Message) {}
	}
}

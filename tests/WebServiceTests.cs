/*
 * Calls the XML web services over HTTP, building each SOAP 1.1 envelope by hand. Post takes the
 * service namespace and the web method from the service type's attributes. It writes one element
 * per parameter, posts to BaseUrl plus the type name plus ".asmx", and returns the answer or the
 * SOAP fault as XML. Call throws on a fault and otherwise turns the <operation>Result element into
 * doubles; One expects exactly one. The MovingAverage cases go through MovingAverageClientProxy
 * instead, and every case needs the host already running.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Services;
using System.Xml.Linq;
using PrireTec.Finance.Trading.Indicators;
using Xunit;

// Jobs 16-28: the XML web services, called over SOAP 1.1 on the host that the test command starts
// (INDICATORS_URL, by default http://127.0.0.1:8080/).
public class WebServiceTests
{
	/// <summary>
	/// The variable sets the host, and its value must end with "/" because page names are appended
	/// to it.
	/// </summary>
	static readonly string BaseUrl = Environment.GetEnvironmentVariable("INDICATORS_URL") ?? "http://127.0.0.1:8080/";
	/// <summary>
	/// Ten equal bars shared by the ChaikinOscillator cases.
	/// </summary>
	static readonly double[] TenHighs = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
	static readonly double[] TenLows = { 8, 8, 8, 8, 8, 8, 8, 8, 8, 8 };
	static readonly double[] TenVolumes = { 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 };

	static string Text(object value)
	{
		// Arrays become a run of <double> elements, and scalars become plain text.
		double[] array = value as double[];
		if (array == null)
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		// The invariant culture keeps "." as the decimal point, and "R" writes a double that
		// parses back to the same value on the server.
		return string.Concat(array.Select(d => "<double>" + d.ToString("R", CultureInfo.InvariantCulture) + "</double>"));
	}

	// Posts the operation (a web method's name, or its MessageName) with the values in the order of
	// the method's parameters, and returns the response envelope, a fault included.
	static XDocument Post(Type service, string operation, object[] values)
	{
		// The namespace from WebServiceAttribute is used both as the xmlns of the operation
		// element and in the SOAPAction header.
		string ns = ((WebServiceAttribute) Attribute.GetCustomAttribute(service, typeof(WebServiceAttribute))).Namespace;
		// Single requires exactly one match. Overloads are found by their MessageName, and a
		// method with no MessageName by its name and its count of parameters. "TrueRange", for
		// example, matches the method with three parameters.
		MethodInfo method = service.GetMethods().Single(m => m.GetCustomAttribute<WebMethodAttribute>() != null
			&& (m.GetCustomAttribute<WebMethodAttribute>().MessageName == operation
				|| (m.GetCustomAttribute<WebMethodAttribute>().MessageName == "" && m.Name == operation && m.GetParameters().Length == values.Length)));
		StringBuilder body = new StringBuilder();
		ParameterInfo[] parameters = method.GetParameters();
		// The values are matched to parameters by position, and each element takes its parameter's
		// name.
		for (int i = 0; i < parameters.Length; i++)
			body.Append("<" + parameters[i].Name + ">" + Text(values[i]) + "</" + parameters[i].Name + ">");
		string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
			+ operation + " xmlns=\"" + ns + "\">" + body + "</" + operation + "></soap:Body></soap:Envelope>";
		using (WebClient client = new WebClient())
		{
			client.Headers["Content-Type"] = "text/xml; charset=utf-8";
			// The header value is quoted, as SOAP 1.1 asks of SOAPAction.
			client.Headers["SOAPAction"] = "\"" + ns + "/" + operation + "\"";
			try
			{
				// For Filters this posts to BaseUrl plus "Filters.asmx".
				return XDocument.Parse(client.UploadString(BaseUrl + service.Name + ".asmx", envelope));
			}
			catch (WebException e) when (e.Response != null)
			{
				// A SOAP fault comes back with an error status, which WebClient raises as a
				// WebException. The filter lets only exceptions that carry a response into this
				// block, and reading that response keeps the fault envelope. A failed connection
				// still throws.
				using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
					return XDocument.Parse(reader.ReadToEnd());
			}
		}
	}

	static double[] Call(Type service, string operation, params object[] values)
	{
		XDocument response = Post(service, operation, values);
		// In SOAP 1.1 the faultstring element has no namespace, so the plain name finds it.
		XElement fault = response.Descendants("faultstring").FirstOrDefault();
		if (fault != null)
			throw new Exception(operation + " answered a fault: " + fault.Value);
		// The result is found by local name, whatever namespace the service uses. An array result
		// has one child per value, and a scalar result holds its value as text.
		XElement result = response.Descendants().Single(e => e.Name.LocalName == operation + "Result");
		return (result.HasElements ? result.Elements().Select(e => e.Value) : new[] { result.Value })
			.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
	}

	static double One(Type service, string operation, params object[] values)
	{
		// Throws when the result is not exactly one value.
		return Call(service, operation, values).Single();
	}

	[Fact]
	public void AccumulateDistributeService()
	{
		Type s = typeof(AccumulateDistribute);
		Assert.Equal(20, One(s, "AccumulationDistribution", 10, 8, 100), 6);
		// Highest high 14 and lowest low 8 of the whole period, volume 350: 6 * 350 / 14.
		Assert.Equal(150, One(s, "AccumulationDistributionPeriod", new double[] { 14, 12, 11 }, new double[] { 8, 9, 10 }, new double[] { 100, 200, 50 }), 6);
		Assert.Equal(-2.48046875, One(s, "ChaikinOscillator", TenHighs, TenLows, TenVolumes, 0.5), 8);
		// Eleven bars: the oldest is left out, and the newest weighs alike in both averages.
		Assert.Equal(-2.48046875, One(s, "ChaikinOscillator", new double[] { 20, 10, 10, 10, 10, 10, 10, 10, 10, 10, 20 },
			TenLows.Concat(new double[] { 8 }).ToArray(), TenVolumes.Concat(new double[] { 100 }).ToArray(), 0.5), 8);
		Assert.Equal(-0.25, One(s, "ChaikinMoneyFlow", new double[] { 10, 12 }, new double[] { 8, 10 }, new double[] { 9.5, 10.5 }, new double[] { 100, 300 }), 6);
	}

	[Fact]
	public void AroonService()
	{
		Type s = typeof(Aroon);
		Assert.Equal(66.6667, One(s, "AroonUp", new double[] { 1, 5, 3 }), 4);
		// A low of 1 in the last place gives 33.3333, where {4, 2, 2} gave 66.6667.
		Assert.Equal(33.3333, One(s, "AroonDown", new double[] { 4, 2, 1 }), 4);
		Assert.Equal(40, One(s, "AroonOscillator", 70, 30), 6);
	}

	[Fact]
	public void BollingerBandsService()
	{
		Type s = typeof(BollingerBands);
		double deviation = Math.Sqrt(2.0 / 3);
		Assert.Equal(11 - 2 * deviation, One(s, "BollingerBandsLower", new double[] { 10, 11, 12 }, 2), 6);
		Assert.Equal(11 + 2 * deviation, One(s, "BollingerBandsHigher", new double[] { 10, 11, 12 }, 2), 6);
	}

	[Fact]
	public void DirectionalMovementIndicatorService()
	{
		Type s = typeof(DirectionalMovementIndicator);
		// The integer answer is parsed as a double, like every other result.
		Assert.Equal(1, One(s, "ClassifyMovements", 12, 9, 10, 8));
		Assert.Equal(2, One(s, "PositiveDirectionalMovement", 12, 9, 10, 8), 6);
		// The MessageName tells the four-argument MinusDirectionalMovement apart from the
		// overloads with other argument counts.
		Assert.Equal(1, One(s, "MinusDirectionalMovementHighLow", 9, 7, 10, 8), 6);
		Assert.Equal(3, One(s, "TrueRange", 12, 9, 11), 6);
		Assert.Equal(5, One(s, "TrueRange", 9, 7, 12), 6);
		Assert.Equal(2, One(s, "AverageDailyTrueRange", new double[] { 3, 1, 2 }), 6);
		// The two-argument PlusDirectionalMovement is reached by its MessageName.
		Assert.Equal(0.5, One(s, "PlusDirectionalMovementHighLevelVariables", 4, 2), 6);
		Assert.Equal(0.25, One(s, "MinusDirectionalMovementTR", 4, 1), 6);
		// With no MessageName given, this is matched by its name and its five parameters.
		Assert.Equal(0.6667, One(s, "PlusDirectionalMovement", 12, 9, 10, 8, 11), 4);
		Assert.Equal(1.0 / 3, One(s, "MinusDirectionalMovement", 9, 7, 10, 8, 10), 6);
		Assert.Equal(100, One(s, "DirectionalMotion", 12, 9, 10, 8, 11), 6);
		Assert.Equal(50, One(s, "DirectionalMotionHighLevelVariables", 0.3, 0.1), 6);
		Assert.Equal(0, One(s, "WilderAverageDirectionalMotion", 12, 9, 10, 8, 11, 9, 7, 10, 8, 10), 6);
	}

	[Fact]
	public void DmiSignalReachesMovingAverageService()
	{
		Type s = typeof(DirectionalMovementIndicator);
		// +DI crosses -DI on the last period, against the series one period earlier.
		Assert.Equal(1, One(s, "DmiSignal", new double[] { 1, 1, 4 }, new double[] { 2, 2, 1 }, 1));
		Assert.Equal(-1, One(s, "DmiSignal", new double[] { 2, 2, 1 }, new double[] { 1, 1, 4 }, 3));
		Assert.Equal(1, One(s, "DmiSignal", new double[] { 1, 1, 4 }, new double[] { 2, 2, 1 }, 4));
		Assert.Equal(0, One(s, "DmiSignal", new double[] { 4, 1 }, new double[] { 1, 2 }, 1));
	}

	[Fact]
	public void FiltersService()
	{
		Assert.Equal(11, One(typeof(Filters), "TypicalPrice", 12, 10, 11), 6);
		Assert.Equal(10.5, One(typeof(Filters), "MedianPrice", 12, 9), 6);
	}

	[Fact]
	public void MarketStrengthService()
	{
		// (12 - 10) / (13 - 9).
		Assert.Equal(0.5, One(typeof(MarketStrength), "BalanceOfPower", 10, 12, 13, 9), 6);
	}

	[Fact]
	public void MeanReversionService()
	{
		Assert.Equal(100, One(typeof(MeanReversion), "CommodityChannelIndex", new double[] { 12, 14, 16 }, new double[] { 8, 10, 12 }, new double[] { 10, 12, 14 }), 6);
	}

	[Fact]
	public void MomentumService()
	{
		Type s = typeof(Momentum);
		double[] prices = { 10, 12, 11, 13, 9 };
		Assert.Equal(5, One(s, "MomentumIndicator", 105, 100), 6);
		// Array results come back element by element and are compared in full.
		Assert.Equal(new double[] { -1, -1, 2 }, Call(s, "MomentumPeriod", prices, 2));
		Assert.Equal(110, One(s, "MomentumPct", 110, 100), 6);
		Assert.Equal(1100.0 / 9, Call(s, "MomentumPctPeriod", prices, 2)[2], 6);
		Assert.Equal(12, One(s, "Highest", prices, 3), 6);
		Assert.Equal(new double[] { 12, 12, 13, 13 }, Call(s, "HighestPeriod", prices, 2));
		Assert.Equal(10, One(s, "Lowest", prices, 3), 6);
		Assert.Equal(new double[] { 10, 11, 11, 9 }, Call(s, "LowestPeriod", prices, 2));
		Assert.Equal(3, One(s, "HighestPosition", prices, 4));
		Assert.Equal(1, One(s, "LowestPosition", new double[] { 12, 10, 11 }, 3));
		Assert.Equal(100.0 / 1.5, One(s, "TrendIntensityIndex", new double[] { 3, 1, 2 }, 2), 6);
	}

	[Fact]
	public void MovingAverageServiceThroughItsClientProxy()
	{
		// The proxy takes the full page address, and its typed methods stand in for Post and Call.
		MovingAverageClientProxy ma = new MovingAverageClientProxy(BaseUrl + "MovingAverage.asmx");
		Assert.Equal(4, ma.SimpleMovingAverage(new double[] { 2, 4, 6 }), 6);
		Assert.Equal(10, ma.MedianMovingAverage(new double[] { 10, 12 }, new double[] { 8, 10 }), 6);
		Assert.Equal(4, ma.GeometricMovingAverage(new double[] { 2, 8 }), 6);
		Assert.Equal(100, ma.GeometricMovingAverage(Enumerable.Repeat(100.0, 400).ToArray()), 6);
		Assert.Equal(17.5, ma.WeightedxDayMovingAverage(new double[] { 10, 20 }, new double[] { 1, 3 }), 6);
		Assert.Equal(14.0 / 6, ma.LinearlyWeightedMovingAverage(new double[] { 1, 2, 3 }), 6);
		Assert.Equal(2.5, ma.ExponentiallyWeightedMovingAverage(new double[] { 2, 4 }, 0.5), 6);
		Assert.Equal(0.1, ma.Kairi(110, 100), 6);
		Assert.Equal(-1, ma.SimpleCrossingSignal(1, 2, 1.5, 1.5));
	}

	[Fact]
	public void OscillatorsService()
	{
		Type s = typeof(Oscillators);
		Assert.Equal(1100.0 / 900, One(s, "MoneyFlowIndex", new double[] { 12, 10, 11 }, new double[] { 10, 8, 9 }, new double[] { 11, 9, 10 }, new double[] { 100, 100, 100 }), 6);
		Assert.Equal(5, One(s, "Momentum", 105, 100), 6);
		Assert.Equal(1.05, One(s, "RateOfChange", 105, 100), 6);
	}

	[Fact]
	public void StochasticsService()
	{
		Type s = typeof(Stochastics);
		Assert.Equal(0.5, One(s, "KFastStochastic", new double[] { 12, 15, 14 }, new double[] { 10, 11, 9 }, 12), 6);
		Assert.Equal(-1, One(s, "ExtremeValueSignal", 20, 80, 75, 85));
		Assert.Equal(1, One(s, "CrossingSignal", 0.6, 0.4, 0.5, 0.5));
	}

	[Fact]
	public void DStochasticReachesMovingAverageService()
	{
		Type s = typeof(Stochastics);
		Assert.Equal(0.4, One(s, "DStochastic", new double[] { 0.2, 0.4, 0.6 }, 1), 6);
		Assert.Equal(0.4, One(s, "DStochastic", new double[] { 0.2, 0.8 }, 2), 6);
		Assert.Equal(2.8 / 6, One(s, "DStochastic", new double[] { 0.2, 0.4, 0.6 }, 3), 6);
		Assert.Equal(0.425, One(s, "DStochastic", new double[] { 0.2, 0.4, 0.6 }, 4), 6);
	}

	[Fact]
	public void VolatilityService()
	{
		Type s = typeof(Volatility);
		// -200 / 7 is not exact, so each value is rounded to six places before comparing.
		Assert.Equal(new[] { -28.571429, 40 }, Call(s, "ChaikinVolatility", new double[] { 13, 16, 13, 16 }, new double[] { 10, 10, 10, 10 }, 2, 1).Select(v => Math.Round(v, 6)));
		// Log returns ln(1.1) and ln(100 / 105).
		Assert.Equal(0.1019, One(s, "HistoricalEstimate", new double[] { 110, 100, 105 }), 4);
		Assert.Equal(0.02, One(s, "HistoricalEstimateStandardError", 50, 0.2), 6);
		Assert.Equal(0.1162, One(s, "HistoricalEstimateWithDividends", new double[] { 110, 98, 105 }, new double[] { 0, 2, 0 }), 4);
		Assert.Equal(Math.Log(1.1), One(s, "ReturnDuringithPeriod", 110, 100), 9);
	}

	[Fact]
	public void VolumeService()
	{
		Type s = typeof(Volume);
		// 150 - 150 / 11 rounds to 136.3636.
		Assert.Equal(new[] { 136.3636, 150 }, Call(s, "NegativeVolumeIndex", new double[] { 10, 11, 12 }, new double[] { 100, 200, 150 }).Select(v => Math.Round(v, 4)));
		Assert.Equal(new double[] { 137.5, 137.5 }, Call(s, "PositiveVolumeIndex", new double[] { 10, 11, 12 }, new double[] { 100, 200, 150 }));
		Assert.Equal(new double[] { 310, 410, 210, 60, 180 }, Call(s, "OnBalanceVolume", new double[] { 100, 200, 150, 120, 180 }));
	}

	[Fact]
	public void AnEmptyArrayComesBackAsASoapFault()
	{
		// Post is used instead of Call, so the fault is returned rather than thrown. The empty
		// high array is what the service refuses.
		XElement fault = Post(typeof(Stochastics), "KFastStochastic", new object[] { new double[0], new double[] { 10 }, 12 }).Descendants("faultstring").Single();
		// The fault text carries the exception type and its message.
		Assert.Contains("ArgumentException: The array high is empty.", fault.Value);
	}
}

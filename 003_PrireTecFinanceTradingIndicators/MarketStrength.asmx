<%@ WebService Language="C#" Class="PrireTec.Finance.Trading.Indicators.MarketStrength" %>

<%@ WebService Language="C#" Class="LoanCalculator.Core.WS" %>

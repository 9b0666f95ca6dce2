<%@ WebHandler Language="C#" Class="LoanCalculator.Core.Download.DownloadHandler" %>

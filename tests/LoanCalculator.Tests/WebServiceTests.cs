using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LoanCalculator.Core;
using LoanCalculator.WebHost;
using NPOI.XSSF.UserModel;
using Xunit;

namespace LoanCalculator.Tests
{
    /// <summary>
    /// 站点（IIS 替身）：在空闲的回环端口上启动，测试结束后停止
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        public readonly Host Host;

        public SiteFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The tests run in tests/LoanCalculator.Tests/bin/<configuration>/net48.
            Host = new Host(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../site"), port);
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    /// <summary>
    /// Web 服务（WS.asmx）与下载（Download.ashx）
    /// </summary>
    public class WebServiceTests : IClassFixture<SiteFixture>
    {
        private readonly WS _ws = new WS();
        private readonly string _url;

        public WebServiceTests(SiteFixture site)
        {
            _url = site.Host.Url;
        }

        // Equal instalments worked out with Math.Pow, apart from the calculators' decimal loops.
        private static double Annuity(double loan, int months, double monthlyRate)
        {
            double growth = Math.Pow(1 + monthlyRate, months);
            return loan * monthlyRate * growth / (growth - 1);
        }

        private byte[] Get(string pathAndQuery)
        {
            var request = (HttpWebRequest)WebRequest.Create(_url + pathAndQuery);
            request.Timeout = request.ReadWriteTimeout = 60000;
            using (var response = request.GetResponse())
            using (var body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                return body.ToArray();
            }
        }

        [Fact]
        public void SolvesLoanRateAndTermFromAPayment()
        {
            // 120000 over 12 months at 12% (1% a month) costs 10661.85 by equal instalments.
            // Index 0 is equal principal (payment = first instalment), index 1 equal instalments.
            var loans = _ws.GetLoans(10661.86m, 12, 12m);
            var rates = _ws.GetRates(120000m, 10661.86m, 12);
            var months = _ws.GetMonths(120000m, 10661.86m, 12m);

            Assert.Equal(10661.86 / (1.0 / 12 + 0.01), (double)loans[0], 0.01);
            Assert.Equal(120000, (double)loans[1], 0.1);
            Assert.Equal((10661.86 - 10000) / 120000 * 1200, (double)rates[0], 0.0001);
            Assert.Equal(12, (double)rates[1], 0.001);
            Assert.Equal(new[] { 13, 12 }, months);
            Assert.Equal(120000, (double)_ws.Estimate(0, 10661.86m, 12, 12m), 0.1);
            Assert.Equal((double)loans[0], (double)_ws.Estimate(1, 10661.86m, 12, 12m), 0.01);
        }

        [Fact]
        public void LoanFiguresPerMethod()
        {
            var benXi = _ws.GetBenXi(120000m, 12, 12m);
            var benJin = _ws.GetBenJin(120000m, 12, 12m);

            Assert.Equal(Math.Round(Annuity(120000, 12, 0.01), 2), (double)benXi.FirstMonth);
            Assert.Equal(Math.Round(12 * Annuity(120000, 12, 0.01) - 120000, 2), (double)benXi.Interest);
            // Equal principal: 10000 a month plus 1% of the balance, 120000 down to 10000.
            Assert.Equal(11200m, benJin.FirstMonth);
            Assert.Equal(10100m, benJin.LastMonth);
            Assert.Equal(7800m, benJin.Interest);
            Assert.Equal(benXi.Interest - 7800m, benJin.Saving);
        }

        [Fact]
        public void InterestFreeLoansRepayTheLoanInEvenParts()
        {
            // 120000 at a rate of 0 is 12 payments of 10000 with no interest, by either method.
            Assert.Equal(10000m, _ws.GetBenXi(120000m, 12, 0m).FirstMonth);
            Assert.Equal(new[] { 12, 12 }, _ws.GetMonths(120000m, 10000m, 0m));
            Assert.Equal(120000m, _ws.Estimate(0, 10000m, 12, 0m));
            Assert.Equal(0m, _ws.GetNewLoan(1, 120000m, 0m, new DateTime(2024, 1, 1), 12).Interest);
            Assert.Equal(12, _ws.GetNewLoan(0, 120000m, 0m, new DateTime(2024, 1, 1), 0, 10000m).Months);
            Assert.Equal(50000m, _ws.GetPrepayResult(120000m, 12, 0m, 0, 1, 20000m, 0, "2024-01-01", "2024-06-15").NewLoan);
        }

        [Fact]
        public void PurchaseTaxesForNewAndSecondHandHomes()
        {
            var newHome = _ws.GetFeeDetailOfNewH(1, 1, 100, 1000000);
            var oldHome = _ws.GetFeeDetailOfSecH(false, 1, false, 2, 85, 1200000, 1000000);

            // Deed tax 1.5% above 90 m², fund 50 per m², stamp duty 0.05%.
            Assert.Equal(new[] { 15000.0, 5000, 500, 20500 }, new[] { newHome.QiShui, newHome.Fund, newHome.PrintTax, newHome.Total });
            // Deed tax 1% up to 90 m², VAT 5% and income tax 20% of the 200000 gain, stamp duty 5.
            Assert.Equal(new[] { 12000.0, 10000, 40000, 5, 62005 }, new[] { oldHome.QiShui, oldHome.AddTax, oldHome.GeShui, oldHome.PrintTax, oldHome.Total });
        }

        [Fact]
        public void OnePrepaymentPayOffKeepTermShortenTermAndOutsideTheLoan()
        {
            // 120000 over 12 months at 12% from January 2024: June is the 5th instalment, 7 are left.
            Func<int, decimal, int, string, Core.Model.PrepayResult> prepay = (method, amount, plan, date) =>
                _ws.GetPrepayResult(120000m, 12, 12m, 0, method, amount, plan, "2024-01-01", date);
            double payment = Annuity(120000, 12, 0.01);
            double left = 120000 * Math.Pow(1.01, 5) - payment * (Math.Pow(1.01, 5) - 1) / 0.01;

            var payOff = prepay(0, 0m, 0, "2024-06-15");
            Assert.True(payOff.Success);
            Assert.Equal(5, payOff.MonthPaid);
            Assert.Equal(left, (double)payOff.PrepayAmount, 0.01);
            Assert.Equal(7, payOff.MonthReduced);
            Assert.Equal(payOff.InterestLeft, payOff.InterestSaved);

            var keepTerm = prepay(1, 10000m, 0, "2024-06-15");
            double newLoan = left - 10000;
            Assert.Equal(newLoan, (double)keepTerm.NewLoan, 0.01);
            Assert.Equal(7, keepTerm.NewMonth);
            Assert.Equal((double)keepTerm.InterestLeft - (7 * Annuity(newLoan, 7, 0.01) - newLoan), (double)keepTerm.InterestSaved, 0.01);

            var shortenTerm = prepay(1, 30000m, 1, "2024-06-15");
            int months = (int)Math.Ceiling(Math.Log(payment / (payment - (left - 30000) * 0.01)) / Math.Log(1.01));
            Assert.Equal(months, shortenTerm.NewMonth);
            Assert.Equal(7 - months, shortenTerm.MonthReduced);

            Assert.False(prepay(1, 10000m, 0, "2030-01-01").Success);
        }

        [Fact]
        public void NewLoanAfterAChangeByMonthsAndByPayment()
        {
            var byMonths = _ws.GetNewLoan(0, 100000m, 6m, new DateTime(2024, 1, 1), 12);
            // Equal principal paying 30000 of principal a month: 4 months, interest 0.5% of
            // 100000, 70000, 40000 and 10000.
            var byPayment = _ws.GetNewLoan(1, 100000m, 6m, new DateTime(2024, 1, 1), 0, 30000m);

            Assert.Equal(12, byMonths.Months);
            Assert.Equal(Annuity(100000, 12, 0.005), (double)byMonths.FirstMonth, 0.0001);
            Assert.Equal(12 * Annuity(100000, 12, 0.005), (double)byMonths.Total, 0.01);
            Assert.Equal(4, byPayment.Months);
            Assert.Equal(new[] { 30500m, 10050m, 150m, 1100m }, new[] { byPayment.FirstMonth, byPayment.LastMonth, byPayment.Reduce, byPayment.Interest });
            Assert.Equal(new[] { "等额本息", "等额本金" }, new[] { byMonths.RMN, byPayment.RMN });
        }

        [Fact]
        public void MultiPrepaymentAnswersWithTheParsersError()
        {
            // The words the parser looks for are hidden strings, which read as empty here: every
            // line matches, no number is found and decimal.Parse("") fails.
            Assert.Throws<FormatException>(() => _ws.GetDuoCi("贷款 100万\n期限 30年\n利率 4.9\n等额本息\n2024年1月"));
        }

        [Fact]
        public void HelloAnswersOverHttpThroughTheStandInHost()
        {
            string xml = Encoding.UTF8.GetString(Get("WS.asmx/Hello?msg=hi"));

            Assert.Contains(">HI</string>", xml);
        }

        [Fact]
        public void DownloadsByTermAndByPaymentAreWorkbooks()
        {
            var byTerm = new XSSFWorkbook(new MemoryStream(Get("Download.ashx?method=equalPay&loan=120000&months=12&rate=12&date=2024-01-01"))).GetSheetAt(0);
            var byPayment = new XSSFWorkbook(new MemoryStream(Get("Download.ashx?method=equalPrincipal&loan=100000&payment=30000&rate=6&date=2024-01-01"))).GetSheetAt(0);

            // Five rows of loan figures, a blank row, the year and the headings, then 12 months.
            Assert.Equal(120000, byTerm.GetRow(1).GetCell(1).NumericCellValue);
            Assert.Equal(Math.Round(Annuity(120000, 12, 0.01), 2), byTerm.GetRow(8).GetCell(2).NumericCellValue);
            Assert.Equal("本月利息", byTerm.GetRow(7).GetCell(3).StringCellValue);
            Assert.Equal(1200, byTerm.GetRow(8).GetCell(3).NumericCellValue);
            Assert.Equal(19, byTerm.LastRowNum);
            // The rate reads as a percentage, and every style of the workbook has a valid format.
            Assert.Equal("12.00%", new NPOI.SS.UserModel.DataFormatter().FormatCellValue(byTerm.GetRow(4).GetCell(1)));
            Assert.DoesNotContain(Enumerable.Range(0, byTerm.Workbook.NumCellStyles), i => byTerm.Workbook.GetCellStyleAt(i).DataFormat == -1);
            // Seven rows of loan figures, a blank row, the year and the headings, then 4 months.
            Assert.Equal("等额本金", byPayment.GetRow(2).GetCell(2).StringCellValue);
            Assert.Equal("4月", byPayment.GetRow(3).GetCell(1).StringCellValue);
            Assert.Equal(30500, byPayment.GetRow(10).GetCell(2).NumericCellValue);
            Assert.Equal(10050, byPayment.GetRow(13).GetCell(2).NumericCellValue);
        }
    }
}

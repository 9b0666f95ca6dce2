using System;
using System.IO;
using System.Web;
using LoanCalculator.Utils;

namespace LoanCalculator.Core.Download
{
    /// <summary>
    /// 下载还款计划（Excel 工作簿）
    /// </summary>
    public class DownloadHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        /// <summary>
        /// 按 method（equalPay/equalPrincipal）、loan、rate、date 及 months（按期限）或 payment（按月供）生成并发送工作簿
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            var request = context.Request;
            int repayMethod = Common.GetRepayMethod(request["method"]);
            decimal loan = decimal.Parse(request["loan"]);
            decimal rate = decimal.Parse(request["rate"]);
            DateTime date = DateTime.Parse(request["date"]);
            // GetParameterValue reads word characters only and lowercases them: it suits the whole
            // number of months, not a decimal, a date or the method word.
            string months = Common.GetParameterValue(Common.GetUrlParameters(request), "months");

            string file;
            if (months != "")
            {
                file = ByLoanLord.Create(repayMethod, loan, int.Parse(months), rate, date,
                    Path.ChangeExtension(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), ".xlsx"));
            }
            else
            {
                file = ByPaymentLord.Create(repayMethod, loan, decimal.Parse(request["payment"]), rate, date);
            }

            context.Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=" + Path.GetFileName(file));
            context.Response.BinaryWrite(File.ReadAllBytes(file));
            // The by-term workbook was written only to be sent; ByPaymentLord keeps its own under
            // Results.
            if (months != "")
                File.Delete(file);
        }
    }
}

/*
 * Static helpers shared by a WinForms loan calculator and ASP.NET request handling: text
 * formatting for rates, amounts and loan terms, rounding, repayment-method code mapping, HTTP
 * fetching, and UI-thread helpers. ControlsDisabled and ExecuteAction work as a pair: the first
 * greys out the form's top-level controls and shows a wait cursor, and the second runs the work,
 * then re-enables those controls. Most members are independent and keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace LoanCalculator.Utils
{
	public class Common
	{
		/// <summary>
		/// 用Fisher-Yates算法来对数组进行随机排序。
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="list"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Shuffle<T>(IList<T> list)
		{
			Random rnd = new Random();
			int n = list.Count;
			while (n > 1)
			{
				n--;
				// k is drawn from [0, n], so the slot at n may swap with itself; each pass fixes
				// the element at index n.
				int k = rnd.Next(n + 1);
				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void OpenWebPage(string url)
		{
			try
			{
				// Any failure to launch the URL is swallowed, so callers get no signal that
				// nothing opened.
				Process.Start(url);
			}
			catch { }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetHtmlSource(string Url, int timeout = 1000)
		{
			HttpWebRequest request = null;
			HttpWebResponse response = null;
			StreamReader sr = null;
			string htmlSource;

			// SecurityProtocol is process-wide, so choosing TLS 1.2 here also affects later
			// requests in the process.
			bool isHTTPS = Url.ToLower().Trim().StartsWith("https://");
			if (isHTTPS)
			{
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			}
			request = (HttpWebRequest)WebRequest.Create(Url);
			request.ServicePoint.Expect100Continue = true;
			request.Method = "GET";
			// Timeout is in milliseconds; the default 1000 gives one second.
			request.Timeout = timeout;
			request.ContentType = "application/x-www-form-urlencoded";
			request.UserAgent = "Opera/9.25 (Windows NT 5.1; U; en)";
			request.KeepAlive = true;
			// GetResponse throws a WebException on timeout or an error status, and it is not
			// caught here. The body is decoded as UTF-8 whatever charset the server sends.
			using (response = (HttpWebResponse)request.GetResponse())
			using (sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
			{
				htmlSource = sr.ReadToEnd();
				sr.Close();
			}
			return htmlSource;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DialogResult ShowMessageBox(Form owner, string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (owner == null)
			{
				throw new ArgumentNullException();
			}
			// When called off the UI thread, the call re-enters itself through Invoke on the
			// owner's thread and returns that result.
			return owner.InvokeRequired ? (DialogResult)owner.Invoke(new Func<DialogResult>(() => ShowMessageBox(owner, message, caption, buttons, icon))) : MessageBox.Show(owner, message, caption, buttons, icon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal LoanRound(decimal d, int decimals = 2)
		{
			// Midpoints round away from zero: 2.345 gives 2.35 and -2.345 gives -2.35.
			return Math.Round(d, decimals, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// 格式化利率字符串，小数位不足两位时保留两个小数位，并加上百分号
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatRate(decimal value)
		{
			string res;
			string val = value.ToString();

			int p = val.IndexOf('.');
			// Decimal ToString keeps scale: 5.0m gives "5.0", so cnt is 1 and the result is
			// "5.00%". A value of 5.100m has cnt 3 and stays "5.100%".
			if (p < 0)
			{
				//值当中没有小数点
				res = value.ToString("F2") + "%";
			}
			else
			{
				//计算小数点后数字的长度
				int cnt = val.Length - p - 1;

				//检查小数点后的字符数
				if (cnt >= 2)
				{
					res = value.ToString() + "%";
				}
				else
				{
					//小数点后不足两位数字
					res = value.ToString("F2") + "%";
				}
			}
			return res;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static decimal Round(decimal d, int decimals = 2)
		{
			return Math.Round(d, decimals, MidpointRounding.AwayFromZero);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetRootPath()
		{
			// HttpContext.Current is only set during an ASP.NET request.
			return HttpContext.Current.Request.PhysicalApplicationPath;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetParameterValue(string args, string key)
		{
			string reg = key + "=(?<cname>\\w+)";
			Match m = Regex.Match(args, reg);
			// For "a=1&term=ABC" and key "term", \w+ stops at '&' and "abc" is returned. With no
			// match the group value is empty, so "" is returned.
			string ret = m.Groups["cname"].Value.Trim().ToLower();
			return ret;
		}

		//计息方式 0 等额本息 1 等额本金
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetRepayMethod(int repayMethod)
		{
			// Any value other than 0 maps to equalPrincipal.
			return repayMethod == 0 ? "equalPay" : "equalPrincipal";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int GetRepayMethod(string repayMethod)
		{
			// The match is case-sensitive; any other string, including null, gives 1.
			return (repayMethod == "equalPay") ? 0 : 1;
		}

		/// <summary>
		/// 将单位为元的金额转换成以万元为单位的金额
		/// </summary>
		/// <param name="amount"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatAmount(decimal amount)
		{
			//判断金额是否为整万元
			bool isDecimals = (amount % 10000 == 0);
			if (!isDecimals)
			{
				return amount.ToString("N0");
			}

			// Whole multiples only: 50000 gives "5万", and 0 gives "0万". Values outside the int
			// range make Convert.ToInt32 throw OverflowException.
			decimal value = Decimal.Parse(Convert.ToInt32(amount).ToString()) / 10000;
			string ret = value + "万";
			return ret;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatMonths(int month)
		{
			string btRes = "";
			// 30 months gives "2年6个月(30期)", 12 gives "1年(12期)", and 0 gives "(0期)".
			int year = month / 12;
			int mon = month % 12;
			if (year != 0)
			{
				btRes = btRes + year.ToString() + "年";
			}
			if (mon != 0)
			{
				btRes = btRes + mon.ToString() + "个月";
			}
			btRes = btRes + string.Format("({0}期)", month);
			return btRes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string FormatMonthsCN(int month)
		{
			string btRes = "";
			int year = month / 12;
			int mon = month % 12;
			if (year != 0)
			{
				btRes = btRes + year.ToString() + "年";
			}
			if (mon != 0)
			{
				btRes = btRes + mon.ToString() + "个月";
			}
			// Unlike FormatMonths, no period count is appended, so 0 months yields an empty
			// string.
			return btRes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetUrlParameters(HttpRequest request)
		{
			string url = request.RawUrl;
			// Without a '?', IndexOf returns -1 and Substring(0) returns the whole raw URL.
			int indexOfQuerySplitor = url.IndexOf("?");	//查找url中查询参数的起始位置

			return url.Substring(indexOfQuerySplitor + 1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string TrimExtraZeros(string value)
		{
			// The lazy group keeps significant digits: "12.500" becomes "12.5", and "12.000"
			// becomes "12." and then "12". Strings without a dot are left unchanged.
			return Regex.Replace(value, @"(\.\d*?)0+$", "$1").TrimEnd('.');
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ControlsDisabled(Form frm)
		{
			// Only the form's direct children are iterated. Nested controls follow their
			// container's Enabled state.
			foreach (Control ctl in frm.Controls)
			{
				ctl.Enabled = false;
			}
			frm.Cursor = Cursors.WaitCursor;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ExecuteAction(Form frm, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				// All top-level controls are re-enabled, including any that were disabled before
				// ControlsDisabled ran.
				foreach (Control ctl in frm.Controls)
				{
					ctl.Enabled = true;
				}
				frm.Cursor = Cursors.Default;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ColumnHeader BuildCH(string text, HorizontalAlignment textAlign = HorizontalAlignment.Right, int width = 100)
		{
			// The header text doubles as the column's Name.
			return BuildCH(text, text, textAlign, width);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ColumnHeader BuildCH(string name, string text, HorizontalAlignment textAlign = HorizontalAlignment.Right, int width = 100)
		{
			return new ColumnHeader()
			{
				Name = name,
				Text = text,
				Width = width,
				TextAlign = textAlign
			};
		}
	}
}

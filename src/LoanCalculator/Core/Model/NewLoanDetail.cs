/*
 * Holds one loan's inputs (amount, rate, term in months, repayment method, date, payment)
 * alongside result figures that are filled in through setters. It also exposes two read-only
 * labels derived from the term and the method.
 */
using System;

namespace LoanCalculator.Core.Model
{
	public class NewLoanDetail
	{
		public decimal Loan
		{
			get;
			set;
		}

		public decimal Rate
		{
			get;
			set;
		}

		public int Months
		{
			get;
			set;
		}

		public string MN
		{
			get
			{
				string text;
				// Whole-year terms read as years, e.g. 24 months gives "2年". Zero is excluded, so
				// an empty term shows "0月" rather than "0年".
				if (Months % 12 == 0 && Months != 0)
				{
					int num = Months / 12;
					text = string.Format("{0}年", num, Months);
				}
				else
				{
					text = string.Format("{0}月", Months);
				}
				return text;
			}
		}

		public int RepayMethod
		{
			get;
			set;
		}

		public string RMN
		{
			get
			{
				// Only 0 maps to 等额本息; any other value, negatives included, maps to 等额本金.
				if (RepayMethod != 0)
				{
					return "等额本金";
				}
				return "等额本息";
			}
		}

		public decimal FirstMonth
		{
			get;
			set;
		}

		public decimal LastMonth
		{
			get;
			set;
		}

		public decimal Reduce
		{
			get;
			set;
		}

		public decimal Interest
		{
			get;
			set;
		}

		public decimal Total
		{
			get;
			set;
		}

		public decimal Saving
		{
			get;
			set;
		}

		public decimal Payment
		{
			get;
			set;
		}

		public DateTime Date
		{
			get;
			set;
		}

		/// <summary>
		/// Every numeric field except Payment is set to zero here; Payment and Date keep their type
		/// defaults.
		/// </summary>
		public NewLoanDetail()
		{
			Loan = 0m;
			Rate = 0m;
			Months = 0;
			RepayMethod = 0;
			FirstMonth = 0m;
			LastMonth = 0m;
			Reduce = 0m;
			Interest = 0m;
			Total = 0m;
			Saving = 0m;
		}

		/// <summary>
		/// Result figures are reset to zero, and months and payment default to zero when omitted.
		/// </summary>
		public NewLoanDetail(int repayMethod, decimal loan, decimal rate, DateTime date, int months = 0, decimal payment = 0m)
		{
			Loan = loan;
			Rate = rate;
			Months = months;
			Date = date;
			Payment = payment;
			RepayMethod = repayMethod;
			Reduce = 0m;
			Interest = 0m;
			Total = 0m;
			Saving = 0m;
			FirstMonth = 0m;
			LastMonth = 0m;
		}
	}
}

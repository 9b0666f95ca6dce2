/*
 * Holds the inputs of a loan prepayment and sends schedule generation to one of two calculators.
 * PrepayInfo and TiQianInfo only store values: each property reads or writes its backing field
 * with no checks. TiQianCalc calls BenXiCalc when repayMethod is 0 and BenJinCalc for any other
 * value, working either from a month count or from a payment amount. TiQianInfo.DateYearMonth
 * formats Date with a format string fetched through GetString.
 */
using System;
using System.Collections.Generic;

namespace LoanCalculator.Core.DuoCi
{
	/// <summary>
	/// As a struct it is copied by value, so setting PrepayAmount on a copy leaves the original
	/// unchanged.
	/// </summary>
	public struct PrepayInfo
	{
		private DateTime _prepayDate;

		private decimal _prepayAmount;

		private int _prepayMethod;

		private int _prepayPlan;

		public DateTime PrepayDate
		{
			get
			{
				return _prepayDate;
			}
			set
			{
				_prepayDate = value;
			}
		}

		public decimal PrepayAmount
		{
			get
			{
				return _prepayAmount;
			}
			set
			{
				_prepayAmount = value;
			}
		}

		public int PrepayMethod
		{
			get
			{
				return _prepayMethod;
			}
			set
			{
				_prepayMethod = value;
			}
		}

		public int PrepayPlan
		{
			get
			{
				return _prepayPlan;
			}
			set
			{
				_prepayPlan = value;
			}
		}
	}
	public class TiQianCalc
	{
		/// <summary>
		/// Only 0 selects BenXiCalc; any other repayMethod, such as 1 or -1, falls through to
		/// BenJinCalc.
		/// </summary>
		public static List<MonthlyDetail> GetMonthlyDetailsByMonths(int repayMethod, decimal loan, int months, decimal rate, DateTime date)
		{
			if (repayMethod == 0)
			{
				return BenXiCalc.GetMonthlyDetails(loan, months, rate, date);
			}
			return BenJinCalc.GetMonthlyDetails(loan, months, rate, date);
		}

		/// <summary>
		/// Works like GetMonthlyDetailsByMonths, but the decimal payment argument selects the
		/// GetMonthlyDetails overloads that take a payment instead of a month count.
		/// </summary>
		public static List<MonthlyDetail> GetMonthlyDetailsByPayment(int repayMethod, decimal loan, decimal payment, decimal rate, DateTime date)
		{
			if (repayMethod == 0)
			{
				return BenXiCalc.GetMonthlyDetails(loan, payment, rate, date);
			}
			return BenJinCalc.GetMonthlyDetails(loan, payment, rate, date);
		}
	}
	[Serializable]
	public class TiQianInfo
	{
		private DateTime _date;

		private int _repayMethod;

		private int _prepayMethod;

		private int _prepayPlan;

		private decimal _rate;

		private decimal _amount;

		private decimal _payment;

		private decimal _capitalLeft;

		private int _monthsLeft;

		private int _newMonths;

		public DateTime Date
		{
			get
			{
				return _date;
			}
			set
			{
				_date = value;
			}
		}

		public string DateYearMonth
		{
			get
			{
				// Computed on every read with the current culture; the format comes from
				// GetString(2496).
				return Date.ToString((string)GetString(2496));
			}
		}

		public int RepayMethod
		{
			get
			{
				return _repayMethod;
			}
			set
			{
				_repayMethod = value;
			}
		}

		public int PrepayMethod
		{
			get
			{
				return _prepayMethod;
			}
			set
			{
				_prepayMethod = value;
			}
		}

		public int PrepayPlan
		{
			get
			{
				return _prepayPlan;
			}
			set
			{
				_prepayPlan = value;
			}
		}

		public decimal Rate
		{
			get
			{
				return _rate;
			}
			set
			{
				_rate = value;
			}
		}

		public decimal Amount
		{
			get
			{
				return _amount;
			}
			set
			{
				_amount = value;
			}
		}

		public decimal Payment
		{
			get
			{
				return _payment;
			}
			set
			{
				_payment = value;
			}
		}

		public decimal CapitalLeft
		{
			get
			{
				return _capitalLeft;
			}
			set
			{
				_capitalLeft = value;
			}
		}

		public int MonthsLeft
		{
			get
			{
				return _monthsLeft;
			}
			set
			{
				_monthsLeft = value;
			}
		}

		public int NewMonths
		{
			get
			{
				return _newMonths;
			}
			set
			{
				_newMonths = value;
			}
		}

		/// <summary>
		/// Passes id unchanged to pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY and returns the
		/// result as object, so callers must cast it, as DateYearMonth does.
		/// </summary>
		internal static object GetString(int id)
		{
			return pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(id);
		}
	}
}

/*
 * Collects the outcome of a prepayment: a success flag and message, months and capital and
 * interest already paid and left, the new loan amount and term, and the savings, plus the loan
 * details before and after.
 */
namespace LoanCalculator.Core.Model
{
	public class PrepayResult
	{
		public bool Success
		{
			get;
			set;
		}

		public string Message
		{
			get;
			set;
		}

		public int MonthPaid
		{
			get;
			set;
		}

		public int MonthLeft
		{
			get;
			set;
		}

		public decimal CapitalPaid
		{
			get;
			set;
		}

		public decimal CapitalPaidP
		{
			get;
			set;
		}

		public decimal CapitalLeft
		{
			get;
			set;
		}

		public decimal InterestPaid
		{
			get;
			set;
		}

		public decimal InterestPaidP
		{
			get;
			set;
		}

		public decimal InterestLeft
		{
			get;
			set;
		}

		public decimal PrepayAmount
		{
			get;
			set;
		}

		public decimal NewLoan
		{
			get;
			set;
		}

		public int NewMonth
		{
			get;
			set;
		}

		public int MonthReduced
		{
			get;
			set;
		}

		public decimal InterestSaved
		{
			get;
			set;
		}

		public LoanDetail OldLoanDetail
		{
			get;
			set;
		}

		public NewLoanDetail NewLoanDetail
		{
			get;
			set;
		}

		/// <summary>
		/// Success starts false, so a result counts as failed until it is set to true.
		/// </summary>
		public PrepayResult()
		{
			Success = false;
		}
	}
}

/*
 * Builds the text for one group of four digit places. ToStr joins the Utils.ToCN word for each
 * place with fixed separator strings, then runs a chain of regex replacements over the result.
 * When the group sits under a parent, it may prefix the lookup-428 string, which Utils also uses
 * as the word for digit 0. It then appends a unit chosen by Level. The constructor sets only the
 * context flags, so every digit stays 0 until assigned.
 */
using System;
using System.Text.RegularExpressions;

namespace DaXieSpirit
{
	public class RankInfo
	{
		public int Ge { get; set; }

		public int Shi { get; set; }

		public int Bai { get; set; }

		public int Qian { get; set; }

		public int Level { get; set; }

		public bool HasParent { get; set; }

		public bool ZeroAhead { get; set; }

		public bool Complete { get; set; }

		public RankInfo(int level, bool hasParent, bool zeroAhead, bool complete)
		{
			Level = level;
			HasParent = hasParent;
			ZeroAhead = zeroAhead;
			Complete = complete;
		}

		/// <summary>
		/// Levels 2, 3 and 4 each select their own suffix; every other level, including 0 and 1,
		/// falls to the default lookup.
		/// </summary>
		public string Unit
		{
			get
			{
				string result;
				switch (Level)
				{
				case 2:
					result = Text(508);
					break;
				case 3:
					result = Text(514);
					break;
				case 4:
					result = Text(520);
					break;
				default:
					result = Text(434);
					break;
				}
				return result;
			}
		}

		/// <summary>
		/// False only when all four places are zero, which sends ToStr down its early-return path.
		/// </summary>
		public bool HasValue
		{
			get
			{
				return Ge != 0 || Shi != 0 || Bai != 0 || Qian != 0;
			}
		}

		public string ToStr()
		{
			if (!HasValue)
			{
				// An all-zero group yields the 428 string when nested and empty otherwise; either
				// way no unit is appended.
				return HasParent ? Text(428) : "";
			}
			// Words are emitted for all four places, zeros included, so any trimming is left to
			// the regex passes below.
			string text = string.Concat(Utils.ToCN(Qian), Text(528), Utils.ToCN(Bai), Text(534), Utils.ToCN(Shi), Text(540), Utils.ToCN(Ge));
			// Each pass sees the previous pass's output, so reordering these lines can change the
			// result.
			text = Regex.Replace(text, Text(546), "");
			text = Regex.Replace(text, Text(554), "");
			text = Regex.Replace(text, Text(564), "");
			text = Regex.Replace(text, Text(574), "");
			text = Regex.Replace(text, Text(584), "");
			text = Regex.Replace(text, Text(594), "");
			text = Regex.Replace(text, Text(604), Text(428));
			text = Regex.Replace(text, Text(634), Text(428));
			text = Regex.Replace(text, Text(420), Text(428));
			// The 428 string is prefixed when Qian is 0, or when Qian is nonzero and both
			// ZeroAhead and Complete are set.
			if (HasParent)
			{
				if (Qian == 0)
				{
					text = Text(428) + text;
				}
				else if (ZeroAhead && Complete)
				{
					text = Text(428) + text;
				}
			}
			return text + Unit;
		}

		/// <summary>
		/// Every literal in this class comes from this numeric-id lookup.
		/// </summary>
		private static string Text(int id)
		{
			return (string)pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(id);
		}
	}
}

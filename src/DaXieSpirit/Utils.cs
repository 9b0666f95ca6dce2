/*
 * Maps digits 0–9 to words and converts between two parallel sets of strings. A static constructor
 * fills a ten-entry table before any member runs. ToCN indexes that table, and ToUpper and ToLower
 * apply the same twelve replacement pairs in opposite directions. The targets of ToUpper's first
 * nine pairs are table entries 1–9. Its last three targets are the separators RankInfo.ToStr
 * places between digit places.
 */
using System;

namespace DaXieSpirit
{
	public class Utils
	{
		/// <summary>
		/// Indexed by digit value; entry 0 uses the same lookup id as RankInfo's nested-empty-group
		/// string.
		/// </summary>
		private static string[] numberWord;

		/// <summary>
		/// Blocks instantiation, so the class is reached only through its static members.
		/// </summary>
		private Utils()
		{
		}

		/// <summary>
		/// The number is used directly as the index, so values outside 0–9 throw
		/// IndexOutOfRangeException.
		/// </summary>
		public static string ToCN(int number)
		{
			return numberWord[number];
		}

		/// <summary>
		/// Replacements run in sequence, so a target equal to a later pair's source would be
		/// replaced again.
		/// </summary>
		public static string ToUpper(string value)
		{
			value = value.Replace(Text(664), Text(670));
			value = value.Replace(Text(676), Text(682));
			value = value.Replace(Text(688), Text(694));
			value = value.Replace(Text(700), Text(706));
			value = value.Replace(Text(712), Text(718));
			value = value.Replace(Text(724), Text(730));
			value = value.Replace(Text(736), Text(742));
			value = value.Replace(Text(748), Text(754));
			value = value.Replace(Text(760), Text(766));
			value = value.Replace(Text(772), Text(540));
			value = value.Replace(Text(778), Text(534));
			value = value.Replace(Text(784), Text(528));
			return value;
		}

		/// <summary>
		/// Swaps each pair's source and target, keeping ToUpper's order.
		/// </summary>
		public static string ToLower(string value)
		{
			value = value.Replace(Text(670), Text(664));
			value = value.Replace(Text(682), Text(676));
			value = value.Replace(Text(694), Text(688));
			value = value.Replace(Text(706), Text(700));
			value = value.Replace(Text(718), Text(712));
			value = value.Replace(Text(730), Text(724));
			value = value.Replace(Text(742), Text(736));
			value = value.Replace(Text(754), Text(748));
			value = value.Replace(Text(766), Text(760));
			value = value.Replace(Text(540), Text(772));
			value = value.Replace(Text(534), Text(778));
			value = value.Replace(Text(528), Text(784));
			return value;
		}

		/// <summary>
		/// Runs once before Utils is first used, so ToCN always finds the table filled.
		/// </summary>
		static Utils()
		{
			numberWord = new string[10]
			{
				Text(428),
				Text(670),
				Text(682),
				Text(694),
				Text(706),
				Text(718),
				Text(730),
				Text(742),
				Text(754),
				Text(766)
			};
		}

		private static string Text(int id)
		{
			return (string)pJt6a2pbMVdOYNbSio.WvbI7wbewf7QPkbiTx.jSPpdD7orY(id);
		}
	}
}

/*
 * Small input, formatting and numeric helpers. There is a digit check for plain strings and for a
 * WinForms TextBox, which warns the user when the check fails. The other helpers zero-pad numbers,
 * turn numbers into column-style letters and take the minimum of an array.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace Tallenex.Revit.Libs
{
	class MyFunc
	{
		/// <summary>
		/// An empty string fails, and otherwise every character must pass Versioned.IsNumeric.
		/// </summary>
		public static bool CheckNumberFormatSM(string text)
		{
			bool result;
			if (text.Length == 0)
				result = false;
			else
			{
				result = true;
				for (int i = 0; i <= text.Length - 1; i++)
				{
					if (!Versioned.IsNumeric(text[i]))
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		public static bool CheckNumberFormatSM(System.Windows.Forms.TextBox control)
		{
			// The trimmed text is written back into the control before it is checked.
			control.Text = control.Text.Trim();
			bool result;
			if (!MyFunc.CheckNumberFormatSM(control.Text))
			{
				Interaction.MsgBox("Wrong number format. Only numbers acceptable.", MsgBoxStyle.Exclamation, "Wrong number format");
				control.Focus();
				result = false;
			}
			else
				result = true;
			return result;
		}


		public static string FormatNumberSM(int number, string format)
		{
			// Format is parsed as a starting number and keeps its width; for format "007" and
			// number 3 this gives 7+3-1=9, which becomes "009", and an overflow throws.
			return MyFunc.FormatNumberSM(checked(Convert.ToInt32(format) + number - 1), format.Length);
		}
		public static string FormatNumberSM(int number, int length)
		{
			string NewValue = Conversions.ToString(number);
			// Pads only, so a number longer than length is returned whole, for example 1234 with
			// length 3 gives "1234".
			while (NewValue.Length < length)
				NewValue = "0" + NewValue;
			return NewValue;
		}


		/// <summary>
		/// Counts like spreadsheet columns: 1 is A, 26 is Z and 27 is AA; for 28, (27)/26=1 gives
		/// "A" and 27%26=1 gives "B", so the result is "AB".
		/// </summary>
		public static string NumberToLetter(int number)
		{
			string result;
			if (number == 0)
				result = "";
			else
				result = MyFunc.NumberToLetter((number - 1) / 26) + Conversions.ToString(Strings.Chr(65 + (number - 1) % 26));
			return result;
		}
		public static double GetMin(double[] DoubleCollection)
		{
			// An empty array returns double.MaxValue.
			double min = double.MaxValue;
			foreach (double d in DoubleCollection)
			{
				if (d < min)
					min = d;
			}
			return min;
		}


		public const double DOUBLE_MIN_VALUE = -1e+18;
		public const double DOUBLE_MAX_VALUE = 1e+18;
	}

}

using TelvaVia.Revit.FramingExtensions4D.Classes.Mark;
using TelvaVia.Revit.FramingExtensions4D.Forms.RP;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings
{
    /// <summary>
    /// The settings of one nogging row; rows are numbered from zero (Index) and told apart by a
    /// Roman numeral after their name.
    /// </summary>
    public abstract class NoggingVmBase : IRuleParameterExtendedProvider
    {
        public string TAG { get; set; }
        public string DisplayName { get; set; }
        public string GroupName { get; set; }
        public StudType StudsType { get; set; } = StudType.NoggingStud;
        public int Index { get; set; }

        /// <summary>
        /// " I" for index 0, " II" for 1, " IV" for 3 and so on; empty for a negative index.
        /// </summary>
        public string GetRomanNumberFromIndex(int index)
        {
            if (index < 0)
                return "";
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            int number = index + 1;
            string result = "";
            for (int i = 0; i < values.Length; i++)
            {
                while (number >= values[i])
                {
                    result += numerals[i];
                    number -= values[i];
                }
            }
            return " " + result;
        }
    }
}

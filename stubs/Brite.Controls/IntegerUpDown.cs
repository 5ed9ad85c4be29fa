// Stand-in for Brite.Controls (IntegerUpDown, a numeric spin box for WPF): its value kept within its bounds.
namespace Brite.Controls
{
    public class IntegerUpDown
    {
        private int? value;
        public int Minimum { get; set; } = int.MinValue;
        public int Maximum { get; set; } = int.MaxValue;
        public int? Value
        {
            get => value;
            set => this.value = value == null ? (int?)null : System.Math.Max(Minimum, System.Math.Min(Maximum, value.Value));
        }
    }
}

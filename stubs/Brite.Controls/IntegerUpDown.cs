// Stand-in for Brite.Controls (IntegerUpDown, a numeric spin box for WPF): the project only constructs it.
namespace Brite.Controls
{
    public class IntegerUpDown
    {
    }
}

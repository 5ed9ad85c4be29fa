// Stand-in for Ac.WpfControls (Ac.WpfControls.MessageBoxExInfo).
namespace Ac.WpfControls
{
    public class MessageBoxExInfo
    {
        public string Title { get; set; } = "";
    }
}

// Stand-in for Ac.WpfControls (Ac.WpfControls.MessageBoxExInfo).
namespace Ac.WpfControls
{
    public class MessageBoxExInfo
    {
        public string Title { get; set; } = "";
        public string Message { get; set; } = "";
        public string DefaultAnswer { get; set; } = "ok";
    }
}

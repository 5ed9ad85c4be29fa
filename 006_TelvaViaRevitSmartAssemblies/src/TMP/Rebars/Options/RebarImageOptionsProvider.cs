using TelvaVia.Utilities.AppDomainUtils;
using TelvaVia.WorkshopDrawings.Image;

namespace TelvaVia.Revit.SmartAssemblies.TMP.Rebars.Options
{
    /// <summary>
    /// The rebar image options the user saved (in the tool's application data), else the
    /// defaults.
    /// </summary>
    public class RebarImageOptionsProvider
    {
        public const string FileName = "RebarImageOptions.xml";

        public RebarImageOptions Get()
        {
            try
            {
                if (ApplicationData.DeserializeXml(typeof(RebarImageOptions), FileName) is RebarImageOptions saved)
                    return saved;
            }
            catch
            {
            }
            return new RebarImageOptions();
        }

        public void Save(RebarImageOptions options)
        {
            ApplicationData.SerializeXml(options, FileName);
        }
    }
}

/*
 * Declares two payload-free Prism events, which publishers and subscribers look up by type.
 */
using Prism.Events;
namespace TelvaVia.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers
{
  public class SmartDetailsConfgurationViewCurrentCategoryChangedEvent:PubSubEvent


  {



  }
  public class SmartDetailsConfigurationGroupChangedEvent:PubSubEvent
  { }
}

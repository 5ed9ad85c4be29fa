using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.FramingExtensions4D.Classes.WorkShop
{
    /// <summary>
    /// The tags a tool placed in a view, recorded on the view in the text parameter named by the key
    /// (tag ids separated by ";"). Read with GetViewTags; dropping tags writes the record back when the
    /// document can be changed.
    /// </summary>
    public class ViewTags
    {
        private View _view;
        private string _key;

        public List<ViewTagInstance> TagInstances { get; set; } = new List<ViewTagInstance>();

        public static ViewTags GetViewTags(View view, string key)
        {
            var viewTags = new ViewTags { _view = view, _key = key };
            var text = view?.LookupParameter(key)?.AsString();
            if (!string.IsNullOrEmpty(text))
            {
                foreach (var part in text.Split(';'))
                {
                    if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out int id))
                    {
                        viewTags.TagInstances.Add(new ViewTagInstance { TagId = id });
                    }
                }
            }
            return viewTags;
        }

        public IEnumerable<Element> GetTagElements(Document doc)
        {
            return TagInstances.Select(x => doc.GetElement(x.ElementId)).Where(x => x != null).ToList();
        }

        /// <summary>Drops the records of tags that are no longer in the model (deleted by hand).</summary>
        public void DeleteMissingTags(Document doc)
        {
            if (TagInstances.RemoveAll(x => doc.GetElement(x.ElementId) == null) > 0)
            {
                WriteBack(doc);
            }
        }

        /// <summary>Deletes the recorded tags from the model and clears the record.</summary>
        public void DeleteTags(Document doc)
        {
            var ids = TagInstances.Select(x => x.ElementId).Where(x => doc.GetElement(x) != null).ToList();
            if (ids.Count > 0)
            {
                doc.Delete(ids);
            }
            TagInstances.Clear();
            WriteBack(doc);
        }

        /// <summary>Stores the record on the view; false when the view has no such parameter.</summary>
        public bool Persist(View view, string key)
        {
            var parameter = view?.LookupParameter(key);
            if (parameter == null || parameter.IsReadOnly)
            {
                return false;
            }
            return parameter.Set(string.Join(";", TagInstances.Select(x => x.TagId.ToString(CultureInfo.InvariantCulture))));
        }

        private void WriteBack(Document doc)
        {
            if (_view != null && doc.IsModifiable)
            {
                Persist(_view, _key);
            }
        }
    }
}

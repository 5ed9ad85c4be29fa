/*
 * Gives a description attribute whose text is looked up on each read, using the key passed to the
 * base constructor with a default value, then wrapped in a prefix and postfix.
 */
using Tallenex.Mui;
using System.ComponentModel;

namespace TelvaVia.SplitExtentions.HelperClasses {
    public class LocalizedAttributeSplitExtensions : DescriptionAttribute {
        private string _defaultValue;
        private string _postfix;
        private string _prefix;

        public LocalizedAttributeSplitExtensions(string displayNameKey,
            string defaultValue, string prefix, string postfix)
            : base(displayNameKey) {

            _defaultValue = defaultValue;
            _prefix = prefix;
            _postfix = postfix;
        }

        /// <summary>
        /// Empty prefix and postfix make Description just the looked-up text.
        /// </summary>
        public LocalizedAttributeSplitExtensions(string displayNameKey,
            string defaultValue) : this(displayNameKey, defaultValue, "", "") { }

        public override string Description {
            get {
                // DescriptionValue holds the key given to the base constructor.
                return _prefix
                    + Localization.GetString(DescriptionValue, _defaultValue)
                    + _postfix;
            }
        }
    }
}

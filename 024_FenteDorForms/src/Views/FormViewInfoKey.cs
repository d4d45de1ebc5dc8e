/*
 * Identifies a form view by module, view family, view name, culture and copy, and converts between
 * that identity and a dotted string of those five parts in that order. ToString writes the string
 * and Parse(string) reads it back. Parse(ElementReference) starts from the default view key in the
 * referenced form's static data and replaces its copy with the reference's form copy.
 */
#region Using...

using System;
using System.Globalization;
using FenteDor.Forms.Core;
using FenteDor.Forms.StaticData;
using FenteDor.Forms.Properties;

#endregion

namespace FenteDor.Forms.Views
{
    public sealed class FormViewInfoKey
    {
        #region Private Constants

        /// <summary>
        /// Position of each part within the dotted key string.
        /// </summary>
        const int _keySegmentModule = 0;
        const int _keySegmentViewFamily = 1;
        const int _keySegmentView = 2;
        const int _keySegmentCulture = 3;
        const int _keySegmentCopy = 4;

        #endregion

        #region Private Members

        string _moduleName;
        string _familyName;
        string _viewName;
        CultureInfo _culture;
        int _copy;

        #endregion

        #region Constructors

        public FormViewInfoKey(string moduleName, ViewDescriptor descriptor, int copy)
        {
            _moduleName = moduleName;
            _familyName = descriptor.FamilyName;
            _viewName = descriptor.Name;
            _culture = descriptor.Culture;
            _copy = copy;
        }
        public FormViewInfoKey(string moduleName, string familyName, string viewName
            , CultureInfo culture, int copy)
        {
            _moduleName = moduleName;
            _familyName = familyName;
            _viewName = viewName;
            _culture = culture;
            _copy = copy;
        }
        /// <summary>
        /// Used only by Parse(string), which fills every part through the setters.
        /// </summary>
        FormViewInfoKey() { }

        #endregion

        #region Public (Accessors)

        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }
        public string FamilyName
        {
            get { return _familyName; }
            set { _familyName = value; }
        }
        public string ViewName
        {
            get { return _viewName; }
            set { _viewName = value; }
        }
        public CultureInfo Culture
        {
            get { return _culture; }
            set { _culture = value; }
        }
        public int Copy
        {
            get { return _copy; }
            set { _copy = value; }
        }

        #endregion

        #region Public (Static) Methods

        public static FormViewInfoKey Parse(ElementReference reference)
        {
            // Both checks throw the same message, because the reference must be an instance
            // reference to a form or an entry element.
            if (!reference.IsInstanceReference)
                throw new ArgumentException(Resources.FormViewInfoKeyRequiresInstanceReference);

            if (!reference.IsFormElement && !reference.IsEntryElement)
                throw new ArgumentException(Resources.FormViewInfoKeyRequiresInstanceReference);

            FormStaticData staticData = StaticDataManager.GetFormStaticData(reference);
            if (staticData == null)
                throw new ArgumentException(string.Format(Resources.FormViewInfoKeyFormStaticDataResolutionFailed, reference.ToString("I")));

            // The default view key supplies the module, family, view and culture; only the copy
            // comes from the reference.
            FormViewInfoKey result = Parse(staticData.DefaultView.ViewKey);
            result.Copy = reference.FormCopy;

            return result;
        }

        public static FormViewInfoKey Parse(string key)
        {
            FormViewInfoKey info = new FormViewInfoKey();
            
            //Parse the parts.
            string[] parts = key.Split(new string[]{"."}, StringSplitOptions.RemoveEmptyEntries);

            // Empty entries are removed during the split, so repeated dots collapse, and any name
            // that contains a dot produces too many parts. For example, "M.F.V.en-US.1" splits
            // into exactly five parts.
            const string invalidMessage = "Invalid FormViewInfoKey {0}.";

            //We expect 5 parts.
            if (parts.Length != 5)
                throw new ViewException(invalidMessage, key);

            info.ModuleName = parts[_keySegmentModule];
            info.FamilyName = parts[_keySegmentViewFamily];
            info.ViewName = parts[_keySegmentView];
            // An unknown culture name throws CultureNotFoundException here rather than a
            // ViewException.
            info.Culture = CultureInfo.GetCultureInfo(parts[_keySegmentCulture]);
            
            int copy;
            // A copy part that is not an integer raises a ViewException that quotes the whole key.
            if (!int.TryParse(parts[_keySegmentCopy], out copy))
                throw new ViewException(invalidMessage + " Unable to resolve copy information.", key);

            info.Copy = copy;

            return info;
        }

        #endregion

        #region Public (Instance) Methods

        public override string ToString()
        {
            // Writes the parts in the same order as the segment constants so that Parse(string)
            // can read them back, with the culture written by its Name, such as "en-US".
            return string.Format("{0}.{1}.{2}.{3}.{4}", ModuleName, FamilyName, ViewName, Culture.Name, Copy);
        }

        #endregion
    }
}

using CyvaTro.Abstract;

namespace CyvaTro.Printing.SettingTypes
{
    /// <summary>
    /// Fingerprint Card Setting Type
    /// </summary>
    public class FingerprintCardFormsSettingType : SettingType
    {
        /// <summary>
        /// Gets the text.
        /// </summary>
        public override string Text
        {
            get { return "Fingerprint Card Forms"; }
        }

        /// <summary>
        /// Gets the name of the view.
        /// </summary>
        public override string View
        {
            // This is the same literal as Text but kept separately, so changing one does not
            // change the other.
            get { return "Fingerprint Card Forms"; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public override bool IsVisible
        {
            // Always true, so this setting type is never hidden.
            get { return true; }
        }
    }
}

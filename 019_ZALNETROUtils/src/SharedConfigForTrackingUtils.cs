namespace ZALNETRO.Utils
{
    /// <summary>
    /// Contains reusable methods for stroing shared configurtion used with analytics.
    /// </summary>
    public class SharedConfigForTrackingUtils
    {
        /// <summary>
        /// Indicates whether the user has clicked the Buy Now link on the tool.
        /// </summary>
        public static bool BuyNowLinkClicked
        {
            // A missing value or one that does not parse as a boolean reads as false.
            get
            {
                bool result = false;
                object value = RegistryUtils.GetKeyValueFromRegistry(@"SOFTWARE\Enigma Recovery\ER01", "BuyNowLinkClicked");
                if (value !=null)
                {
                    // On failure TryParse leaves result false, so stored text other than "True" or
                    // "False" counts as not clicked.
                    bool.TryParse(value.ToString(), out result);
                }

                return result;
            }

            set
            {
                RegistryUtils.CreateOrUpdateKeyInRegistry(@"SOFTWARE\Enigma Recovery\ER01", "BuyNowLinkClicked", value);
            }            
        }
    }
}

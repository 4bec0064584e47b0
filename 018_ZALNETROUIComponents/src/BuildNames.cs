/*
 * Exposes four build-name strings as public static fields shared across the process.
 */
namespace ZALNETRO.UIComponents
{
    public class BuildNames
    {
        public static string DrFoneBuild = "DrFone";
        public static string ReimageBuild = "Reimage";
        public static string RetailBuild = "Retail";
        public static string AmazonBuild = "Amazon";
    }
}

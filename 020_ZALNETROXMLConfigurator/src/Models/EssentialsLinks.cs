/*
 * Read-only copy of six Essentials strings, built by GetEssentialsLinksAsync from the loaded
 * configuration.
 */
using System;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class EssentialsLinks
    {
        public string IosAppMarketPath { get; private set; }


        public string DiscountLink { get; private set; }

        public string DiscountPriceForMulti { get; private set; }

        public string DiscountPercentage { get; private set; }

        public string DiscountCodeForUpgrade { get; private set; }


        public string AboutSoftwareLink { get; private set; }


        /// <summary>
        /// Trims each value, so " 15% " becomes "15%"; a null Essentials, or a null value, leaves
        /// the property null rather than empty.
        /// </summary>
        public EssentialsLinks(Essentials essentials)
        {
            this.IosAppMarketPath = essentials?.IosAppMarketPath?.Trim();
            this.DiscountLink = essentials?.DiscountLink?.Trim();
            this.DiscountPriceForMulti = essentials?.DiscountPriceForMulti?.Trim();
            this.DiscountPercentage = essentials?.DiscountPercentage?.Trim();
            this.DiscountCodeForUpgrade = essentials?.DiscountCodeForUpgrade?.Trim();
            this.AboutSoftwareLink = essentials?.AboutSoftwareLink?.Trim();
        }
    }
}

/*
 * Converts a deserialized PurchaseItem and its Variation entries into read-only store models, one
 * StorePurchaseOptionVariation per variation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNETRO.Infrastructure.Data;

namespace ZALNETRO.XMLConfigurator.Models
{
    public class StorePurchaseOption
    {
        public StorePurchaseOption(PurchaseItem p)
        {
            this.Id = p.Id;
            this.Mode = p.Type;
            this.Title = p.Title;
            this.ShortDescription = p.ShortDescription;
            this.CompareTitle = p.CompareTitle;
            // Replaces each literal two-character backslash-n sequence from the XML with
            // Environment.NewLine, so A\nB typed in the file shows as two lines; a null
            // ExtendedDescription throws NullReferenceException here.
            this.Description = p.ExtendedDescription.Replace("\\n", Environment.NewLine);

            // Copied eagerly with ToList, so the list is fixed at construction; a null Variations
            // makes Select throw ArgumentNullException.
            this.Variations = p.Variations.Select(v => new StorePurchaseOptionVariation(v))
                                          .ToList();
        }

        public int Id { get; private set; }
        public LicenseMode Mode { get; private set; }
        public string Title { get; private set; }
        public string ShortDescription { get; private set; }
        public string Description { get; private set; }
        public string CompareTitle { get; private set; }

        public List<StorePurchaseOptionVariation> Variations { get; private set; }
    }

    public class StorePurchaseOptionVariation
    {
        public StorePurchaseOptionVariation(int id,string period, string price, string buyNowLink, string upgradeLink, string upgradePrice)
        {
            this.Id = id;
            this.Period = period;
            this.Price = price;
            this.BuyLink = buyNowLink;
            this.UpgradeLink = upgradeLink;
            this.UpgradePrice = upgradePrice;
        }

        /// <summary>
        /// Copies the six Variation fields in order; BuyNowLink becomes BuyLink.
        /// </summary>
        public StorePurchaseOptionVariation(Variation v):this(v.Id,v.Period,v.Price, v.BuyNowLink, v.UpgradeLink, v.UpgradePrice)
        { }


        public int Id { get; private set; }
        public string Period { get; private set; }
        public string Price { get; private set; }
        public string BuyLink { get; private set; }
        public string UpgradeLink { get; private set; }
        public string UpgradePrice { get; private set; }
    }
}

/*
 * Translates a device product-type identifier into a display name by matching the lowercased
 * identifier against a fixed table in one switch. The boolean result reports whether a match was
 * found and the out parameter carries the name, in the Try pattern. Nothing is cached or shared,
 * so each call is independent.
 */
using System;

namespace ZALNETRO.Apple.Common.Utils
{
    public static class DeviceLookupUtils
    {
        /// <summary>
        /// Returns true with the mapped name only for identifiers listed below. Matching ignores
        /// case but is otherwise exact, so a value with extra characters or surrounding spaces,
        /// such as "iPhone10,3 ", falls to the default case.
        /// </summary>
        public static bool LookupProductName(string productType, out string productName)
        {
            // Null or empty input sets the name to null and returns false, unlike an unrecognized
            // non-empty value, which gets a name.
            if (string.IsNullOrEmpty(productType))
            {
                productName = null;
                return false;
            }

            // ToLowerInvariant makes the match culture-independent, so "IPHONE10,3" and
            // "iPhone10,3" both become "iphone10,3" and yield "iPhone X". Every case label must
            // therefore be written in lowercase, or it can never match.
            switch (productType.ToLowerInvariant())
            {
                case "iphone1,1": productName = "iPhone"; return true;
                case "iphone1,2": productName = "iPhone 3G"; return true;
                case "iphone2,1": productName = "iPhone 3GS"; return true;
                // Stacked labels fall through to one assignment, so several identifiers share a
                // name: "iphone3,1", "iphone3,2" and "iphone3,3" all return "iPhone 4".
                case "iphone3,1":
                case "iphone3,2":
                case "iphone3,3": productName = "iPhone 4"; return true;
                case "iphone4,1": productName = "iPhone 4S"; return true;
                case "iphone5,1":
                case "iphone5,2": productName = "iPhone 5"; return true;
                case "iphone5,3":
                case "iphone5,4": productName = "iPhone 5c"; return true;
                case "iphone6,1":
                case "iphone6,2": productName = "iPhone 5s"; return true;
                case "iphone7,2": productName = "iPhone 6"; return true;
                case "iphone7,1": productName = "iPhone 6 Plus"; return true;
                case "iphone8,1": productName = "iPhone 6s"; return true;
                case "iphone8,2": productName = "iPhone 6s Plus"; return true;
                case "iphone8,4": productName = "iPhoneSE"; return true;
                case "iphone9,1":
                case "iphone9,3": productName = "iPhone 7"; return true;
                case "iphone9,2":
                case "iphone9,4": productName = "iPhone 7 Plus"; return true;
                case "iphone10,1":
                case "iphone10,4": productName = "iPhone 8"; return true;
                case "iphone10,2":
                case "iphone10,5": productName = "iPhone 8 Plus"; return true;
                case "iphone10,3":
                case "iphone10,6": productName = "iPhone X"; return true;
                case "iphone11,2": productName = "iPhone XS"; return true;
                case "iphone11,8": productName = "iPhone XR"; return true;
                case "iphone11,4":
                case "iphone11,6": productName = "iPhone XS Max"; return true;
                case "iphone12,1": productName = "iPhone 11"; return true;
                case "iphone12,3": productName = "iPhone 11 Pro"; return true;
                case "iphone12,5": productName = "iPhone 11 Pro Max"; return true;
                case "iphone12,8": productName = "iPhone SE 2nd Gen"; return true;
                case "iphone13,1": productName = "iPhone 12 Mini"; return true;
                case "iphone13,2": productName = "iPhone 12"; return true;
                case "iphone13,3": productName = "iPhone 12 Pro"; return true;
                case "iphone13,4": productName = "iPhone 12 Pro Max"; return true;
                case "ipod1,1": productName = "iPod 1"; return true;
                case "ipod2,1": productName = "iPod 2"; return true;
                case "ipod3,1": productName = "iPod 3"; return true;
                case "ipod4,1": productName = "iPod 4"; return true;
                case "ipod5,1": productName = "iPod 5"; return true;
                case "ipod7,1": productName = "iPod 6"; return true;
                case "ipod9,1": productName = "iPod 7"; return true;
                case "ipad1,1":
                case "ipad1,2": productName = "iPad 1"; return true;
                case "ipad2,1":
                case "ipad2,2":
                case "ipad2,3":
                case "ipad2,4": productName = "iPad 2"; return true;
                case "ipad3,1":
                case "ipad3,2":
                case "ipad3,3": productName = "iPad 3"; return true;
                case "ipad3,4":
                case "ipad3,5":
                case "ipad3,6": productName = "iPad 4"; return true;
                case "ipad4,1":
                case "ipad4,2":
                case "ipad4,3": productName = "iPad Air"; return true;
                case "ipad5,3":
                case "ipad5,4": productName = "iPad Air 2"; return true;
                // Labels are not in numeric order; "ipad11,3" sits among the ipad5 and ipad6
                // entries. Search the whole switch before adding an identifier, because C# rejects
                // a duplicate case label at compile time.
                case "ipad11,3":
                case "ipad11,4": productName = "iPad Air 3"; return true;
                case "ipad6,3":
                case "ipad6,4": productName = "iPad Pro 9.7'"; return true;
                case "ipad6,7":
                case "ipad6,8": productName = "iPad Pro 12.9'"; return true;
                case "ipad2,5":
                case "ipad2,6":
                case "ipad2,7": productName = "iPad mini 1"; return true;
                case "ipad4,4":
                case "ipad4,5":
                case "ipad4,6": productName = "iPad mini Retina"; return true;
                case "ipad4,7":
                case "ipad4,8":
                case "ipad4,9": productName = "iPad mini 3"; return true;
                case "ipad5,1":
                case "ipad5,2": productName = "iPad mini 4"; return true;
                case "ipad11,1":
                case "ipad11,2": productName = "iPad mini 5"; return true;
                case "ipad6,11":
                case "ipad6,12": productName = "iPad (2017)"; return true;
                case "ipad7,1":
                case "ipad7,2": productName = "iPad Pro 2"; return true;
                case "ipad7,3":
                case "ipad7,4": productName = "iPad Pro 10.5'"; return true;
                case "ipad7,5":
                case "ipad7,6": productName = "iPad 6"; return true;
                case "ipad7,11":
                case "ipad7,12": productName = "iPad 7 10.2'"; return true;
                case "ipad8,1":
                case "ipad8,2":
                case "ipad8,3":
                case "ipad8,4": productName = "iPad Pro 3 11'"; return true;
                case "ipad8,5":
                case "ipad8,6":
                case "ipad8,7":
                case "ipad8,8": productName = "iPad Pro 3 12.9'"; return true;
                // These four identifiers return one combined name covering both sizes, so a caller
                // cannot tell the sizes apart from this result.
                case "ipad8,9":
                case "ipad8,10":
                case "ipad8,11":
                case "ipad8,12": productName = "iPad Pro 4 11' or 12.9'"; return true;
                case "ipad11,6":
                case "ipad11,7": productName = "iPad 8"; return true;
                case "ipad13,1":
                case "ipad13,2": productName = "iPad Air 4"; return true;
                // Any other non-empty identifier returns false but still sets the name to
                // "iPhone". A caller that ignores the return value therefore shows that generic
                // name rather than null.
                default: productName = "iPhone"; return false;
            }
        }

    }
}

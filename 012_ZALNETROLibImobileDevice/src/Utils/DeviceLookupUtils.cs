/*
 * Turns a device product-type identifier such as "iPhone7,2" into its marketing name through one
 * switch, returning whether a match was found.
 */
using System;

namespace ZALNETRO.LibImobileDevice.Utils {
	public static class DeviceLookupUtils {
		
		public static bool LookupProductName(string productType, out string productName) {
			
			// Lowercasing with the invariant culture makes "IPHONE5,1" and "iPhone5,1" match the
			// same case; a null productType throws here before any match.
			switch (productType.ToLowerInvariant()) {
				
				case "iphone1,1":
					productName = "iPhone";
					return true;
					
				case "iphone1,2":
					productName = "iPhone 3G";
					return true;
					
				case "iphone2,1":
					productName = "iPhone 3GS";
					return true;
					
                // Stacked labels let several identifiers share one name, so "iphone3,1" through
                // "iphone3,3" all give "iPhone 4".
                case "iphone3,1":
                case "iphone3,2":
                case "iphone3,3":
					productName = "iPhone 4";
					return true;
					
				case "iphone4,1":
					productName = "iPhone 4S";
					return true;
					
				case "iphone5,1":
				case "iphone5,2":
					productName = "iPhone 5";
					return true;
					
				case "iphone5,3":
				case "iphone5,4":
					productName = "iPhone 5c";
					return true;
					
				case "iphone6,1":
				case "iphone6,2":
					productName = "iPhone 5s";
					return true;
					
				case "iphone7,2":
					productName = "iPhone 6";
					return true;
					
				case "iphone7,1":
					productName = "iPhone 6 Plus";
					return true;
					
				case "iphone8,1":
					productName = "iPhone 6s";
					return true;
					
				case "iphone8,2":
					productName = "iPhone 6s Plus";
					return true;
					
				// An unknown identifier leaves productName null and returns false, so callers must
				// check the result before using the name.
				default:
					productName = null;
					return false;
			}
			
		}
		
	}
	
}

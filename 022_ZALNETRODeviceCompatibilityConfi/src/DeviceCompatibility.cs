/*
 * Holds the loaded compatibility catalog: platforms with their versions and manufacturers, then
 * series, models and model numbers, each model or model number carrying per-OS-version lists of
 * app titles. It also holds a two-level lookup from vendor id and product id to a manufacturer.
 * The lookup is filled from outside through the internal HardwareDictionary, and Oses and
 * Hardwares through their setters, so the query methods only give meaningful answers after a load.
 * GetOs picks a platform by vendor id first and by membership in the lookup second.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZALNETRO.DeviceCompatibilityConfigurator
{
    public class DeviceCompatibility
    {
        /// <summary>
        /// Outer key is the vendor id and inner key is the product id. A stored Manufacturer can be
        /// null, so a pair can be present while GetManufacturer still returns null.
        /// </summary>
        private Dictionary<ushort, Dictionary<ushort, Manufacturer>> _hardwareDictionary;

        public DeviceCompatibility()
        {
            _hardwareDictionary = new Dictionary<ushort, Dictionary<ushort, Manufacturer>>();
        }

        internal Dictionary<ushort, Dictionary<ushort, Manufacturer>> HardwareDictionary
        {
            get { return _hardwareDictionary; }
        }

		public Os[] Oses { get; set; }
		public Hardware[] Hardwares { get; set; }

		/// <summary>
		/// True when the vendor/product pair has an entry, even if its manufacturer is null. An
		/// unknown vendor and a known vendor with an unknown product both give false.
		/// </summary>
		public bool IsCompatibilityHardware(ushort vendorId, ushort productId)
		{
			Dictionary<ushort, Manufacturer> vendor;
			if (!_hardwareDictionary.TryGetValue(vendorId, out vendor))
				return false;
			return vendor.ContainsKey(productId);
		}

		public Manufacturer GetManufacturer(ushort vendorId, ushort productId)
		{
			if (_hardwareDictionary == null)
				return null;
			Dictionary<ushort, Manufacturer> vendor;
			if (!_hardwareDictionary.TryGetValue(vendorId, out vendor))
				return null;
			Manufacturer manu;
			if (!vendor.TryGetValue(productId, out manu))
				return null;
			return manu;
		}

		/// <summary>
		/// Vendor 0x5ac maps to the iOS platform for any product id, before the lookup is
		/// consulted. Any other pair maps to Android only if it is in the lookup. Oses must be set
		/// first, and a platform missing from Oses yields null.
		/// </summary>
		public Os GetOs(ushort vendorId, ushort productId)
		{
			if (vendorId == 0x5ac)
				return Oses.Where(x => x.Id == (int)OsType.iOS).FirstOrDefault();
			if (IsCompatibilityHardware(vendorId, productId))
				return Oses.Where(x => x.Id == (int)OsType.Android).FirstOrDefault();
			return null;
		}

		/// <summary>
		/// Casts the stored Id directly, so an Id other than 1 or 2 gives an OsType value with no
		/// named member.
		/// </summary>
		public OsType GetOsType(Os os)
		{
			return (OsType)os.Id;
		}

		public class Os
		{
			public int Id { get; set; }
			public bool RequiresRoot { get; set; }
			public string Title { get; set; }
			public Version[] Versions { get; set; }
			public Manufacturer[] Manufacturers { get; set; }
		}

		public class Version
		{
			public int Id { get; set; }
			public int OsId { get; set; }
			public string Title { get; set; }
		}

		public class Manufacturer
		{
			public int Id { get; set; }
			public int OsId { get; set; }
			public string Title { get; set; }
			public Serie[] Series { get; set; }
			public Model[] Models { get; set; }
		}

		public class Serie
		{
			public int Id { get; set; }
			public int ManufacturerId { get; set; }
			public string Title { get; set; }
			public Model[] Models { get; set; }
		}

		public class Model
		{
			public int Id { get; set; }
			public int SerieId { get; set; }
			public string Title { get; set; }
			/// <summary>
			/// Stays null until the loader finds a relation with a model number for this model. The
			/// same ModelNumber object can appear under several models.
			/// </summary>
			public List<ModelNumber> ModelNumbers { get; set; }
			/// <summary>
			/// Keyed by OS version id. Holds compatibilities recorded for the model without a model
			/// number.
			/// </summary>
			public Dictionary<int, CompatibilityItem> CompatibilityItems { get; set; } = new Dictionary<int, CompatibilityItem>();
		}

		public class ModelNumber
		{
			public int Id { get; set; }
			public int ModelId { get; set; }
			public string Title { get; set; }
			public Dictionary<int, CompatibilityItem> CompatibilityItems { get; set; } = new Dictionary<int, CompatibilityItem>();
		}

		public class CompatibilityItem
		{
			/// <summary>
			/// Each list holds app titles. The loader fills them by action id: 1 Retrieve, 2
			/// Recovery, 3 Restore, 4 Export.
			/// </summary>
			public List<string> RecoveryCompatibilities { get; set; } = new List<string>();
			public List<string> RetrieveCompatibilities { get; set; } = new List<string>();
			public List<string> RestoreCompatibilities { get; set; } = new List<string>();
			public List<string> ExportCompatibilities { get; set; } = new List<string>();
		}

		public enum OsType
		{
			iOS = 1,
			Android = 2
		}

		public class CompatibilityInfo
		{
			/// <summary>
			/// Holds the ModelVersion id, so it matches ModelOsRelation.Id and not a model id.
			/// </summary>
			public int Id { get; set; }
			public bool IsCompatible { get; set; }
			public int ActionId { get; set; }
			public string Title { get; set; }
		}

		public class ModelOsRelation
		{
			public int Id { get; set; }
			public int ModelId { get; set; }
			/// <summary>
			/// When null, the relation's compatibilities attach to the model itself rather than to
			/// a model number.
			/// </summary>
			public int? ModelNumberId { get; set; }
			public int OsVersionId { get; set; }
		}

		public class Hardware
		{
			public int Id { get; set; }
			/// <summary>
			/// Hex text, parsed into 16-bit keys when the lookup is built.
			/// </summary>
			public string VendorId { get; set; }
			public string ProductId { get; set; }
			public int ManufacturerId { get; set; }
			public Manufacturer Manufacturer { get; set; }
		}
	}
}

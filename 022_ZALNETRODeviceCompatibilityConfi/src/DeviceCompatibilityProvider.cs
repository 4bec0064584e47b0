/*
 * Rebuilds the shared compatibility catalog from a SQLite database in one pass.
 * LoadDeviceCompatibility reads each table into a flat list, then links the lists into the tree
 * platform, manufacturer, series, model, model number. Along the way it attaches per-OS-version
 * app lists built from compatible rows, then publishes the platforms as Oses. It then parses each
 * hardware row's hex ids into the vendor/product lookup and publishes all rows as Hardwares. The
 * catalog instance is static, so every provider instance reads and reloads the same object.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Dapper;
using Ninject.Extensions.Logging;
using ZALNETRO.Utils;

namespace ZALNETRO.DeviceCompatibilityConfigurator
{
    public class DeviceCompatibilityProvider : IDeviceCompatibilityProvider
    {
        /// <summary>
        /// Static, so a load through any provider replaces the data seen by all of them.
        /// </summary>
        private static readonly DeviceCompatibility _deviceCompatibility = new DeviceCompatibility();

        private readonly ILogger _logger;

        public DeviceCompatibility DeviceCompatibility
        {
            get { return _deviceCompatibility; }
        }

        public DeviceCompatibilityProvider(ILogger logger)
        {
            _logger = logger;
        }

        public void LoadDeviceCompatibility()
        {
            // Cleared before the database is opened. If opening or a query throws, the lookup
            // stays empty while Oses and Hardwares keep whatever an earlier load set.
            DeviceCompatibility.HardwareDictionary.Clear();

			using (var dbConnection = new SQLiteConnection("Data Source=" + CompatibilityDB.CompatibilityDatabasePath))
			{
				var oses = dbConnection.Query<DeviceCompatibility.Os>("SELECT Id, Name AS Title FROM DevicePlatform");
				// The descending order carries into each Os.Versions array, since Where keeps
				// source order.
				var versions = dbConnection.Query<DeviceCompatibility.Version>("SELECT Id, Version_name AS Title, DevicePlatform_id AS OsId FROM OSVersion ORDER BY Version_name desc");
				var manufacturers = dbConnection.Query<DeviceCompatibility.Manufacturer>("SELECT Id, Name AS Title, DevicePlatform_id AS OsId FROM Manufacturer");
				var series = dbConnection.Query<DeviceCompatibility.Serie>("SELECT Id, Name AS Title, Manufacturer_id AS ManufacturerId FROM Serie");
				var models = dbConnection.Query<DeviceCompatibility.Model>("SELECT Id, Name AS Title, Serie_id AS SerieId FROM Model");
				// ModelId is not selected, so it stays 0 on loaded model numbers. The link to
				// models comes from the ModelVersion rows instead.
				var modelNumbers = dbConnection.Query<DeviceCompatibility.ModelNumber>("SELECT Id, Name AS Title FROM ModelNumber");
				// Id here is the ModelVersion id, matched against ModelOsRelation.Id below.
				// ActionId picks which list the app title goes into.
				var compatibilities = dbConnection.Query<DeviceCompatibility.CompatibilityInfo>(
					@"SELECT c.ModelVersion_id AS Id, a.Name AS Title, c.IsCompatible, a.Functionality_id AS ActionId
                          FROM Compatibility c
                          JOIN App                a   ON  c.App_id = a.Id");
				var relations = dbConnection.Query<DeviceCompatibility.ModelOsRelation>("SELECT Id, Model_id AS ModelId, ModelNumber_id AS ModelNumberId, OSVersion_id AS OsVersionId FROM ModelVersion");
				var devices = dbConnection.Query<DeviceCompatibility.Hardware>("SELECT Id, VendorId, ProductId, Manufacturer_id as ManufacturerId FROM HardwareProperty");

				// Selects the platform whose Id is Android's and marks it as requiring root.
				// SingleOrDefault throws if two rows share that Id.
				var ios = oses.SingleOrDefault(x => x.Id == (int)DeviceCompatibility.OsType.Android);
				if (ios != null)
					ios.RequiresRoot = true;

				foreach (var os in oses)
				{
					var osVersion = versions.Where(x => x.OsId == os.Id).ToArray();
					// Empty groups are stored as null rather than empty arrays, here and for
					// manufacturers, series and models, so readers must null-check. The ??
					// fallbacks in the loops below handle the same rule.
					os.Versions = osVersion.Any() ? osVersion : null;

					var manu = manufacturers.Where(x => x.OsId == os.Id).ToArray();
					os.Manufacturers = manu.Any() ? manu : null;

					foreach (var manufacturer in os.Manufacturers ?? new DeviceCompatibility.Manufacturer[0])
					{
						var manuSerie = series.Where(x => x.ManufacturerId == manufacturer.Id).ToArray();
						manufacturer.Series = manuSerie.Any() ? manuSerie : null;

						foreach (var serie in manufacturer.Series ?? new DeviceCompatibility.Serie[0])
						{
							var serieModel = models.Where(x => x.SerieId == serie.Id).ToArray();
							serie.Models = serieModel.Any() ? serieModel : null;

							foreach (var model in serie.Models ?? new DeviceCompatibility.Model[0])
							{
								// Each ModelVersion row ties one model, and optionally one model
								// number, to one OS version. Its compatibilities go to the model
								// number when it has one, otherwise to the model.
								foreach (var relation in relations.Where(x => x.ModelId == model.Id))
								{
									if (relation.ModelNumberId != null)
									{
										// First throws if the relation names a model number that
										// has no row.
										var modelNumber = modelNumbers.First(x => x.Id == relation.ModelNumberId);
										// Only compatible rows are counted, so incompatible ones
										// add nothing to the catalog.
										var compatible = compatibilities.Where(x => x.IsCompatible && x.Id == relation.Id);

										// The entry is created only when there is at least one
										// compatible row, so the indexer in the switch below
										// always finds it. An ActionId outside 1 to 4 still leaves
										// an empty entry.
										if (compatible.Any())
										{
											// Several relations can share a model number and OS
											// version, for example the same model number under two
											// models. Their titles then merge into one entry.
											if (!modelNumber.CompatibilityItems.ContainsKey(relation.OsVersionId))
												modelNumber.CompatibilityItems.Add(relation.OsVersionId, new DeviceCompatibility.CompatibilityItem());
										}

										foreach (var compat in compatible)
										{
											switch (compat.ActionId)
											{
												case 1:
													modelNumber.CompatibilityItems[relation.OsVersionId].RetrieveCompatibilities.Add(compat.Title);
													break;

												case 2:
													modelNumber.CompatibilityItems[relation.OsVersionId].RecoveryCompatibilities.Add(compat.Title);
													break;

												case 3:
													modelNumber.CompatibilityItems[relation.OsVersionId].RestoreCompatibilities.Add(compat.Title);
													break;

												case 4:
													modelNumber.CompatibilityItems[relation.OsVersionId].ExportCompatibilities.Add(compat.Title);
													break;
											}
										}

										// Each ModelNumber is listed once, however many OS versions it has.
										if (model.ModelNumbers == null)
											model.ModelNumbers = new List<DeviceCompatibility.ModelNumber>();
										if (!model.ModelNumbers.Contains(modelNumber))
											model.ModelNumbers.Add(modelNumber);
									}
									else
									{
										// Looks the model up again by the relation's ModelId,
										// which equals the current loop model's id, so modelX is
										// the first model with that id.
										var modelX = models.First(x => x.Id == relation.ModelId);
										var compatible = compatibilities.Where(x => x.IsCompatible && x.Id == relation.Id);

										if (compatible.Any())
										{
											if (!modelX.CompatibilityItems.ContainsKey(relation.OsVersionId))
												modelX.CompatibilityItems.Add(relation.OsVersionId, new DeviceCompatibility.CompatibilityItem());
										}

										foreach (var compat in compatible)
										{
											switch (compat.ActionId)
											{
												case 1:
													modelX.CompatibilityItems[relation.OsVersionId].RetrieveCompatibilities.Add(compat.Title);
													break;

												case 2:
													modelX.CompatibilityItems[relation.OsVersionId].RecoveryCompatibilities.Add(compat.Title);
													break;

												case 3:
													modelX.CompatibilityItems[relation.OsVersionId].RestoreCompatibilities.Add(compat.Title);
													break;

												case 4:
													modelX.CompatibilityItems[relation.OsVersionId].ExportCompatibilities.Add(compat.Title);
													break;
											}
										}
									}
								}
							}
						}
					}
				}

				DeviceCompatibility.Oses = oses.ToArray();

				foreach (var device in devices)
				{
					// On a failed parse the warning is logged and the row is skipped.
					uint vendorId, productId = 0;
					// Ids are hex text, so "1A2B" parses to 6699. Null or non-hex text fails the
					// parse.
					if (!TryParseHex(device.VendorId, out vendorId) || !TryParseHex(device.ProductId, out productId))
					{
						_logger.Warn(String.Format("Invalid {0} or {1} values.", device.VendorId, device.ProductId));
						continue;
					}

					Dictionary<ushort, DeviceCompatibility.Manufacturer> vendorDevices;
					// The ushort cast keeps only the low 16 bits, so a parsed value above 0xFFFF
					// lands on a truncated key; for example, 0x1FFFF becomes 0xFFFF.
					if (!DeviceCompatibility.HardwareDictionary.TryGetValue((ushort)vendorId, out vendorDevices))
					{
						vendorDevices = new Dictionary<ushort, DeviceCompatibility.Manufacturer>();
						DeviceCompatibility.HardwareDictionary.Add((ushort)vendorId, vendorDevices);
					}
				
					DeviceCompatibility.Manufacturer manu = null;
					// For a duplicate vendor/product pair the first row's manufacturer wins, and
					// later rows are given that same manufacturer.
					if (!vendorDevices.TryGetValue((ushort)productId, out manu))
					{
						// FirstOrDefault stores null if no manufacturer has that id, and the pair
						// still counts as compatible hardware.
						manu = manufacturers.FirstOrDefault(x => x.Id == device.ManufacturerId);
						vendorDevices.Add((ushort)productId, manu);
					}

					device.Manufacturer = manu;
				}

				// Also includes rows skipped for bad ids; their Manufacturer is left unset.
				DeviceCompatibility.Hardwares = devices.ToArray();
			}
		}

		/// <summary>
		/// Parses base-16 text. Any exception from Convert, such as on empty or non-hex text or an
		/// out-of-range value, becomes false with result 0.
		/// </summary>
		private static bool TryParseHex(string hex, out uint result)
		{
			result = 0;
			if (hex == null)
				return false;

			try
			{
				result = Convert.ToUInt32(hex, 16);
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}

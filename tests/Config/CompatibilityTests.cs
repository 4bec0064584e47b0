using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Dapper;
using Ninject;
using Ninject.Extensions.Logging.Log4net;
using Xunit;
using ZALNETRO.DeviceCompatibilityConfigurator;
using ZALNETRO.Utils;

namespace Tests.Config
{
    public class CompatibilityTests
    {
        static void Insert(SQLiteConnection db, string table, params object[] values)
        {
            var args = new DynamicParameters();
            for (var i = 0; i < values.Length; i++) args.Add("p" + i, values[i]);
            db.Execute($"INSERT INTO {table} VALUES ({string.Join(",", values.Select((v, i) => "@p" + i))})", args);
        }

        [Fact]
        public void LooksUpOsAndModelByUsbIds()
        {
            // The provider reads the database at this fixed path. Any file already there is moved
            // aside and put back in the finally block.
            var path = CompatibilityDB.CompatibilityDatabasePath;
            var saved = path + ".saved";
            if (File.Exists(path)) File.Move(path, saved);
            try
            {
                using (var db = new SQLiteConnection("Data Source=" + path))
                {
                    db.Open();
                    // The schema script is copied beside the test binaries. It creates the empty
                    // tables that the rows below fill.
                    db.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevicesCompatibility.sql")));
                    Insert(db, "DevicePlatform", 1, "iOS");
                    Insert(db, "DevicePlatform", 2, "Android");
                    Insert(db, "OSVersion", 1, "10", 2);
                    Insert(db, "OSVersion", 2, "11", 2);
                    Insert(db, "Manufacturer", 1, "Samsung", 2);
                    Insert(db, "Serie", 1, "Galaxy S", 1);
                    Insert(db, "Model", 1, "Galaxy S10", 1);
                    Insert(db, "ModelNumber", 1, "SM-G973F");
                    Insert(db, "ModelVersion", 1, 1, 1, 1);
                    Insert(db, "ModelVersion", 2, 1, 1, 2);
                    // A null value is bound as SQL NULL.
                    Insert(db, "ModelVersion", 3, 1, null, 2);
                    Insert(db, "App", 1, "Recovery", 2);
                    Insert(db, "Compatibility", 1, 1, 1);
                    Insert(db, "Compatibility", 3, 1, 1);
                    Insert(db, "HardwareProperty", 1, "04e8", "6860", 1);
                    // Vendor id "zz" is not hex. Loading must still succeed, and this row must not
                    // match 0x04e8/0x1.
                    Insert(db, "HardwareProperty", 2, "zz", "1", 1);
                }
                var provider = new StandardKernel(new NinjectSettings(), new Log4NetModule()).Get<DeviceCompatibilityProvider>();

                provider.LoadDeviceCompatibility();

                var compat = provider.DeviceCompatibility;
                Assert.Equal("Android", compat.GetOs(0x04e8, 0x6860).Title);
                // No row holds this pair, yet the lookup is expected to answer iOS.
                Assert.Equal("iOS", compat.GetOs(0x05ac, 0x12a8).Title);
                Assert.Null(compat.GetOs(0x04e8, 0x1));
                Assert.False(compat.IsCompatibilityHardware(0, 0));
                var model = compat.GetManufacturer(0x04e8, 0x6860).Series.Single().Models.Single();
                Assert.Equal("Galaxy S10", model.Title);
                Assert.Equal("Recovery", model.ModelNumbers.Single().CompatibilityItems[1].RecoveryCompatibilities.Single());
                Assert.Equal("Recovery", model.CompatibilityItems[2].RecoveryCompatibilities.Single());
            }
            finally
            {
                // Pooled connections keep the file open, and the delete would fail while they do.
                SQLiteConnection.ClearAllPools();
                File.Delete(path);
                if (File.Exists(saved)) File.Move(saved, path);
            }
        }
    }
}

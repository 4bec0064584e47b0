using Xunit;
using ZALNETRO.LibImobileDevice.Plist;

namespace Tests.DeviceLayer
{
    public class PlistTests
    {
        [Fact]
        public void RoundTripsThroughXmlAndBinary()
        {
            using (var dict = PlistNode.CreateDict(true))
            {
                dict.Add("Name", "Zoë");
                dict.Add("Count", 42UL);
                dict.Add("Encrypted", true);
                dict.Add("Key", new byte[] { 1, 2, 3 });
                Assert.False(dict.IsReadOnly);

                var xml = PlistNode.WriteToXml(dict);
                Assert.Contains("<string>Zoë</string>", xml);
                using (var fromXml = (PlistDict)PlistNode.ParseFromXml(xml))
                using (var fromBin = (PlistDict)PlistNode.ParseFromBinary(PlistNode.WriteToBinary(fromXml)))
                {
                    Assert.Equal(4, fromBin.Count);
                    Assert.Equal("Zoë", ((PlistValue)fromBin["Name"]).StringValue);
                    Assert.Equal(42UL, ((PlistValue)fromBin["Count"]).UintValue);
                    Assert.True(((PlistValue)fromBin["Encrypted"]).BoolValue);
                    Assert.Equal(new byte[] { 1, 2, 3 }, ((PlistValue)fromBin["Key"]).DataValue);
                    Assert.Null(fromBin["Missing"]);
                }
            }
        }
    }
}

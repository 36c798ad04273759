using System;
using System.IO;
using Xunit;

namespace PELDATO.Tests
{
    [Collection("Program")]
    public class ComTests
    {
        [Fact]
        public void Find_KeepsOnlyWellFormedEntitiesWithTheWantedIds()
        {
            string entities = Path.GetTempFileName();
            // The entities are a match, another vendor and product, a hub without IDs, and an HID
            // entity with the right IDs.
            File.WriteAllLines(entities, new[]
            {
                "USB\\VID_04B4&PID_F232\\0001\tUSB Serial Device (COM3)\tUSB Serial Device",
                "USB\\VID_1234&PID_5678\\0002\tUSB Serial Device (COM4)\tUSB Serial Device",
                "USB\\ROOT_HUB30\tUSB Root Hub\tUSB Root Hub",
                "HID\\VID_04B4&PID_F232\\0003\tHID Device (COM5)\tHID Device",
            });
            Environment.SetEnvironmentVariable("WMI_PNP_ENTITIES", entities);
            try
            {
                Com com = new Com();

                Assert.Equal(1, com.Find(0x04B4, 0xF232));
                FindPortInfo info = com.GetFindPortInfoList()[0];
                Assert.Equal("COM3", info.PortNum);
                Assert.Equal("0001", info.SerialNum);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WMI_PNP_ENTITIES", null);
                File.Delete(entities);
            }
        }
    }
}

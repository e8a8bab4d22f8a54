using System;
using System.Collections;
using System.Management;
using magneto;
using Xunit;

/// <summary>
/// Runs under stubs/with-device.sh, which serves the device stand-in at /dev/ttyACM9.
/// </summary>
public class DiscoverThreadTests
{
    private ArrayList Discover()
    {
        ArrayList events = new ArrayList();
        DiscoverThread discover = new DiscoverThread();
        discover.DiscoveryCheckPortHandler += (sender, e) => events.Add("check " + e.Data);
        discover.DiscoverySuccessifulHandler += (sender, e) => events.Add("found " + e.Data);
        discover.DiscoveryFailedHandler += (sender, e) => events.Add("failed " + (e.Data ?? "null"));
        discover.DoWork();
        return events;
    }

    [Fact]
    public void DeviceIsFoundOnItsPort()
    {
        Assert.Equal(new object[] { "check /dev/ttyACM9", "found /dev/ttyACM9" }, Discover().ToArray());
    }

    [Fact]
    public void PortWithAnotherCaptionIsNotTried()
    {
        string setting = Environment.GetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING);
        Environment.SetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING, "/dev/ttyACM9=Communications Port (/dev/ttyACM9)");
        try
        {
            Assert.Equal(new object[] { "failed null" }, Discover().ToArray());
        }
        finally
        {
            Environment.SetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING, setting);
        }
    }
}

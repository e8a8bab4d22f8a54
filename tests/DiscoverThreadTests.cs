/*
 * Runs DiscoverThread.DoWork and records its events in the order they are raised, so each test can
 * compare the whole sequence. The port list is set through WMI_SERIAL_PORTS, and only a port whose
 * caption matches is checked.
 */
using System;
using System.Collections;
using System.IO;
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
        // A failure carries null data, written here as "null".
        discover.DiscoveryFailedHandler += (sender, e) => events.Add("failed " + (e.Data ?? "null"));
        discover.DoWork();
        return events;
    }

    [Fact]
    public void DeviceIsFoundOnItsPort()
    {
        Assert.Equal(new object[] { "check /dev/ttyACM9", "found /dev/ttyACM9" }, Discover().ToArray());
    }

    private ArrayList DiscoverWithPorts(string ports)
    {
        // The current setting is kept and put back afterwards so later tests see the same port
        // list.
        string setting = Environment.GetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING);
        Environment.SetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING, ports);
        try
        {
            return Discover();
        }
        finally
        {
            Environment.SetEnvironmentVariable(ManagementObjectSearcher.SERIAL_PORTS_SETTING, setting);
        }
    }

    [Fact]
    public void PortWithAnotherCaptionIsNotTried()
    {
        // The caption differs from the one that the scan looks for, so the port is never checked
        // and the scan fails at once.
        Assert.Equal(new object[] { "failed null" }, DiscoverWithPorts("/dev/ttyACM9=Communications Port (/dev/ttyACM9)").ToArray());
    }

    [Fact]
    public void PortThatCannotBeOpenedFailsTheScan()
    {
        // A link to no device: listed among the ports, but it cannot be opened.
        File.CreateSymbolicLink("/dev/ttyACM8", "/dev/ttyACM8-gone");
        try
        {
            // The port is checked, opening it fails, and the scan ends as failed rather than
            // trying on.
            Assert.Equal(new object[] { "check /dev/ttyACM8", "failed null" },
                DiscoverWithPorts("/dev/ttyACM8=STMicroelectronics Virtual COM Port (/dev/ttyACM8)").ToArray());
        }
        finally
        {
            // Removing the link keeps it from showing up in later runs.
            File.Delete("/dev/ttyACM8");
        }
    }
}

using System;
using magneto;
using magneto.DataLayer;
using magneto.Events;

/// <summary>
/// Finds the device on the serial ports, then lists the programs of magneto.db3 for the device type
/// given on the command line.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        DiscoverThread discover = new DiscoverThread();
        discover.DiscoveryCheckPortHandler += (sender, e) => Console.WriteLine("checking " + e.Data);
        discover.DiscoverySuccessifulHandler += (sender, e) => Console.WriteLine("found " + e.Data);
        discover.DiscoveryFailedHandler += (sender, e) => Console.WriteLine("not found");
        discover.DoWork();

        int deviceType = int.Parse(args[0]);
        foreach (MagnetoProgram program in new ProgramDBHelper().LoadAllPrograms(deviceType))
        {
            Console.WriteLine(program.ID + " " + program.Name);
            foreach (Cycles cycle in program.Cycles)
            {
                Console.WriteLine("  " + cycle.Frequency + " Hz, duty " + cycle.Duty + ", " + History.getStringDuration(cycle.Duration));
            }
        }
    }
}

/*
 * Scans the machine's serial ports for one whose Windows Management Instrumentation caption names
 * an STMicroelectronics Virtual COM device and that answers a test command. The constructor reads
 * the port names once. DoWork goes through them in order, filters each with QueryPorts, then
 * probes it with TestSerial. TestSerial sets the shared found flag, and that flag ends the loop.
 * At the end DoWork raises the success event with the port name or the failure event with null.
 */
using System;
using System.Linq;
using System.Management;
using magneto.Events;
using System.IO.Ports;
using System.Threading;
using TestSerialDLL;

namespace magneto
{
    public class DiscoverThread
    {
        public event DiscoveryCheckPortDelegate DiscoveryCheckPortHandler;

        public event DiscoverySuccessifulDelegate DiscoverySuccessifulHandler;

        public event DiscoveryFailedDelegate DiscoveryFailedHandler;

        private String[] m_serialPortNames;

        private ICommand m_testCommand;

        /// <summary>
        /// Written by TestSerial and read by the DoWork loop. DoWork resets it to false at the
        /// start of each scan.
        /// </summary>
        private bool found;

        public DiscoverThread()
        {
            // One command instance is reused for every port probed.
            m_testCommand = new BaseCommand(8);
            // Port names are captured once, so a port attached after construction is not scanned
            // by this instance.
            m_serialPortNames = SerialPort.GetPortNames();
        }

        public void DoWork()
        {
            found = false;

            int i = 0;
            string foundPort = null;
            // The loop stops after the first port that sets found, so foundPort then names that
            // port. If no port answers, foundPort ends on the last name, but the failure event
            // sends null.
            while (!found && i < m_serialPortNames.Length)
            {
                foundPort = m_serialPortNames[i];

                if (QueryPorts(foundPort))
                {
                    DiscoveryCheckPortHandler(this, new StringEvent(foundPort));
                    // The return value is ignored. Only the found flag decides the outcome.
                    TestSerial(foundPort);
                }
                i++;
            }

            if (found)
            {
                DiscoverySuccessifulHandler(this, new StringEvent(foundPort));
            }
            else
            {
                DiscoveryFailedHandler(this, new StringEvent(null));
            }
        }

        private bool TestSerial(String comName)
        {
            // The \\.\ prefix is the Win32 device namespace form, which lets CreateFile-style APIs
            // open ports such as COM10 and above.
            SerialWrapper port = new SerialWrapper(@"\\.\" + comName);

            try
            {
                port.Open();
                port.Flush();
                port.SetQueue(8192, 2048);

                // The command is fragmented after every byte, as the 
                // magneto does not accept a Virtual COM Port message
                var messageBytes = m_testCommand.GetRequestMessage();
                var singleByte = new byte[1];
                for (int j = 0; j < messageBytes.Length; j++)
                {
                    singleByte[0] = messageBytes[j];
                    port.Write(singleByte);
                }

                // Waits 500 ms for the reply before a single read. A reply that arrives later is
                // not seen.
                Thread.Sleep(500);

                // We read some bytes back and check for the current command end bytes
                var responseArray = new byte[100];
                int noBytesResponse = port.Read(responseArray);
                // Trims the buffer to the bytes actually read. For example, 12 bytes read gives a
                // 12-byte array, so NotifyResponse never sees the unused zero tail.
                var reducedResponseArray = new byte[noBytesResponse];
                Buffer.BlockCopy(responseArray, 0, reducedResponseArray, 0, noBytesResponse);
                var result = m_testCommand.NotifyResponse(reducedResponseArray, null);
                // Only a completed result counts as an answer. Any other value lets the scan move on
                // to the next port.
                if (result == Constants.NOTIFY_RESULT_BASE_COMMAND_COMPLETED)
                {
                    found = true;
                }

            }
            catch (Exception)
            {
                // Any exception, such as a busy or missing port, returns false and leaves found
                // unchanged. The finally block still disposes the port.
                return false;
            }
            finally
            {
                port.Dispose();
            }
            // True only means the exchange ran without an exception, not that the device answered.
            return true;
        }

        /// <summary>
        /// Queries all Win32_SerialPort entries, joins them to portName on DeviceID, and builds
        /// "name - caption" strings. It returns true if any string contains the STMicroelectronics
        /// Virtual COM text. A fresh query runs for every port checked.
        /// </summary>
        private bool QueryPorts(String portName)
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM WIN32_SerialPort"))
            {
                string[] portnames = { portName };
                var ports = searcher.Get().Cast<ManagementBaseObject>().ToList();
                var matchingPorts = (from n in portnames
                                     join p in ports on n equals p["DeviceID"].ToString()
                                     select n + " - " + p["Caption"]).ToList();

                foreach (string port in matchingPorts)
                {
                    if (port.Contains("STMicroelectronics Virtual COM") && port.Contains(portName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

// Stand-in for System.Management (WMI), which exists only on Windows. It holds only the members
// that DiscoverThread calls, and answers its serial port query with one row per port listed in the
// environment variable WMI_SERIAL_PORTS, as DeviceID=Caption entries separated by ';'.
using System;
using System.Collections;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private Hashtable m_properties;

        public ManagementBaseObject(Hashtable properties)
        {
            m_properties = properties;
        }

        public object this[string propertyName]
        {
            get { return m_properties[propertyName]; }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private ArrayList m_objects;

        public ManagementObjectCollection(ArrayList objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        public const string SERIAL_PORTS_SETTING = "WMI_SERIAL_PORTS";

        private string m_query;

        /// <summary>
        /// Only SELECT * FROM WIN32_SerialPort is answered; any other query gives no rows.
        /// </summary>
        public ManagementObjectSearcher(string query)
        {
            m_query = query;
        }

        public ManagementObjectCollection Get()
        {
            ArrayList rows = new ArrayList();
            string setting = Environment.GetEnvironmentVariable(SERIAL_PORTS_SETTING);
            if (setting != null && m_query.EndsWith("WIN32_SerialPort", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string entry in setting.Split(';', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = entry.Split('=', 2);
                    Hashtable row = new Hashtable();
                    row["DeviceID"] = parts[0];
                    row["Caption"] = parts.Length > 1 ? parts[1] : "";
                    rows.Add(new ManagementBaseObject(row));
                }
            }
            return new ManagementObjectCollection(rows);
        }

        public void Dispose()
        {
        }
    }
}

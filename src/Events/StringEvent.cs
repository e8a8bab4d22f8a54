using System;

namespace magneto.Events
{
    public delegate void DiscoveryCheckPortDelegate(object sender, StringEvent e);

    public delegate void DiscoverySuccessifulDelegate(object sender, StringEvent e);

    public delegate void DiscoveryFailedDelegate(object sender, StringEvent e);

    /// <summary>
    /// Carries a string, such as the port that DiscoverThread checks or found. It may be null.
    /// </summary>
    public class StringEvent : EventArgs
    {
        public String Data { get; set; }

        public StringEvent(String data)
        {
            Data = data;
        }
    }
}

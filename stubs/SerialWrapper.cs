// Stand-in for the TestSerialDLL serial-port library, which cannot be had here. It holds only the
// members that DiscoverThread calls, and does their work through System.IO.Ports.
using System;
using System.IO.Ports;

namespace TestSerialDLL
{
    public class SerialWrapper : IDisposable
    {
        private const string DEVICE_PREFIX = @"\\.\";

        private SerialPort m_port;

        /// <summary>
        /// Takes a port name behind the Win32 device prefix, such as \\.\/dev/ttyACM0.
        /// </summary>
        public SerialWrapper(string portName)
        {
            if (portName.StartsWith(DEVICE_PREFIX))
            {
                portName = portName.Substring(DEVICE_PREFIX.Length);
            }
            m_port = new SerialPort(portName);
            // A read gives up after this many milliseconds without a byte.
            m_port.ReadTimeout = 100;
        }

        public void Open()
        {
            m_port.Open();
        }

        /// <summary>
        /// Drops whatever waits to be read or written.
        /// </summary>
        public void Flush()
        {
            m_port.DiscardInBuffer();
            m_port.DiscardOutBuffer();
        }

        /// <summary>
        /// Sets the sizes of the read and write buffers. They can only be set on a closed port, so an
        /// open port is closed and opened again.
        /// </summary>
        public void SetQueue(int readSize, int writeSize)
        {
            bool open = m_port.IsOpen;
            if (open)
            {
                m_port.Close();
            }
            m_port.ReadBufferSize = readSize;
            m_port.WriteBufferSize = writeSize;
            if (open)
            {
                m_port.Open();
            }
        }

        public void Write(byte[] data)
        {
            m_port.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Reads until the buffer is full or no byte comes within the read timeout, and gives the
        /// count of bytes read.
        /// </summary>
        public int Read(byte[] buffer)
        {
            int count = 0;
            try
            {
                while (count < buffer.Length)
                {
                    count += m_port.Read(buffer, count, buffer.Length - count);
                }
            }
            catch (TimeoutException)
            {
            }
            return count;
        }

        public void Dispose()
        {
            m_port.Dispose();
        }
    }
}

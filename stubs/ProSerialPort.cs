// Stand-in for the BFDX port library's serial port (a device): it opens and closes by name and keeps
// its baud rate; PayloadInvoker answers for the SA800 radio behind it. See README.
using System;
using System.IO.Ports;

namespace BFDX.IO.Ports.Protocol_v1
{
    public class ProSerialPort : IDisposable
    {
        public ProSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits, Handshake handshake)
        {
            PortName = portName;
            BaudRate = baudRate;
        }

        public string PortName { get; }

        public int BaudRate { get; }

        public int ReadTimeout { get; set; }

        public bool IsOpen { get; private set; }

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            IsOpen = false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}

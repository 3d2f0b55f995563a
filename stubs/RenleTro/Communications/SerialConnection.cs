// Stand-in for the outside library RenleTro (RenleTro.Communications.SerialConnection).
// A ByteStreamIO over System.IO.Ports.SerialPort. The port name may be a Windows name (COM3) or,
// under Mono on Linux, a device path such as /dev/ttyUSB0, /dev/pts/5 or a symlink to one; a
// pseudo-terminal, which SerialPort cannot open under Mono, is opened through PosixTerminal.
using System;
using System.IO;
using System.IO.Ports;

namespace RenleTro.Communications
{
    public class SerialConnection : ByteStreamIO
    {
        private readonly SerialPort _Port;
        private PosixTerminal _Terminal;

        public SerialConnection(string PortName, int BaudRate, Parity Parity, int DataBits, StopBits StopBits)
        {
            _Port = new SerialPort(PortName, BaudRate, Parity, DataBits, StopBits);
            _Port.ReadTimeout = 100;
            _Port.WriteTimeout = 1000;
        }

        public override bool IsConnected
        {
            get { return _Port.IsOpen || (_Terminal != null && _Terminal.IsOpen); }
        }

        protected override bool OpenDevice()
        {
            try
            {
                _Port.Open();
            }
            catch (IOException)
            {
                _Terminal = PosixTerminal.Open(_Port.PortName);
                if (_Terminal == null)
                    throw;
            }
            return IsConnected;
        }

        protected override void CloseDevice()
        {
            if (_Terminal != null)
                _Terminal.Close();
            if (_Port.IsOpen)
                _Port.Close();
        }

        protected override void WriteDevice(byte[] data)
        {
            if (_Terminal != null)
                _Terminal.Write(data);
            else
                _Port.Write(data, 0, data.Length);
        }

        protected override int ReadDevice(byte[] buffer)
        {
            if (_Terminal != null)
                return _Terminal.Read(buffer, 100);
            try
            {
                return _Port.Read(buffer, 0, buffer.Length);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }
    }
}

// Stand-in for the outside library RenleTro (RenleTro.FTDI.FTDIUSBConnection): a ByteStreamIO
// on an FTDI USB device chosen by serial number or USB location id (see FTDIUSBPort for the
// devices this machine has). A device with a device path (the badge reader) carries its bytes
// over that path as a serial port (a pseudo-terminal through PosixTerminal); the simulated tag reader has no byte link, MercuryComm drives
// it directly once this connection is open.
using System;
using System.IO.Ports;
using RenleTro.Communications;

namespace RenleTro.FTDI
{
    public class FTDIUSBConnection : ByteStreamIO
    {
        private readonly string _SerialNumber;
        private readonly uint? _LocationId;
        private readonly int _BaudRate;
        private readonly FTDI.Data_Bits _DataBits;
        private readonly FTDI.Parity _Parity;
        private readonly FTDI.Stop_Bits _StopBits;
        private readonly FTDI.Flow_Control _Flow;

        private FTDI.DeviceInfo _Device;
        private SerialPort _Port;
        private PosixTerminal _Terminal;
        private bool _Open;

        public FTDIUSBConnection(string SerialNumber, int BaudRate, FTDI.Data_Bits DataBits, FTDI.Parity Parity, FTDI.Stop_Bits StopBits)
        {
            _SerialNumber = SerialNumber;
            _BaudRate = BaudRate;
            _DataBits = DataBits;
            _Parity = Parity;
            _StopBits = StopBits;
            _Flow = FTDI.Flow_Control.FLOW_NONE;
        }

        public FTDIUSBConnection(uint LocationId, int BaudRate, FTDI.Data_Bits DataBits, FTDI.Parity Parity, FTDI.Stop_Bits StopBits, FTDI.Flow_Control Flow)
        {
            _LocationId = LocationId;
            _BaudRate = BaudRate;
            _DataBits = DataBits;
            _Parity = Parity;
            _StopBits = StopBits;
            _Flow = Flow;
        }

        /// <summary>The opened device (null until Connect succeeds).</summary>
        internal FTDI.DeviceInfo Device { get { return _Device; } }
        internal int BaudRate { get { return _BaudRate; } }

        public override bool IsConnected
        {
            get { return _Open && (_Port == null || _Port.IsOpen || (_Terminal != null && _Terminal.IsOpen)); }
        }

        protected override bool OpenDevice()
        {
            _Device = null;
            foreach (FTDI.DeviceInfo info in FTDIUSBPort.Enumerate())
            {
                if (_LocationId.HasValue ? info.LocId == _LocationId.Value
                                         : string.Equals(info.SerialNumber, _SerialNumber, StringComparison.Ordinal))
                {
                    _Device = info;
                    break;
                }
            }
            if (_Device == null)
                return false;

            if (!string.IsNullOrEmpty(_Device.DevicePath))
            {
                _Port = new SerialPort(_Device.DevicePath, _BaudRate,
                    _Parity == FTDI.Parity.PARITY_ODD ? System.IO.Ports.Parity.Odd :
                    _Parity == FTDI.Parity.PARITY_EVEN ? System.IO.Ports.Parity.Even : System.IO.Ports.Parity.None,
                    (int)_DataBits,
                    _StopBits == FTDI.Stop_Bits.STOP_BITS_2 ? StopBits.Two : StopBits.One);
                _Port.Handshake = _Flow == FTDI.Flow_Control.FLOW_XON_XOFF ? Handshake.XOnXOff :
                                  _Flow == FTDI.Flow_Control.FLOW_RTS_CTS ? Handshake.RequestToSend : Handshake.None;
                _Port.ReadTimeout = 100;
                _Port.WriteTimeout = 1000;
                try
                {
                    _Port.Open();
                }
                catch (System.IO.IOException)
                {
                    // a pseudo-terminal (the badge reader stand-in) has no modem lines for SerialPort
                    _Terminal = PosixTerminal.Open(_Device.DevicePath);
                    if (_Terminal == null)
                        throw;
                }
            }
            _Open = true;
            return true;
        }

        protected override void CloseDevice()
        {
            _Open = false;
            if (_Terminal != null)
                _Terminal.Close();
            if (_Port != null && _Port.IsOpen)
                _Port.Close();
        }

        protected override void WriteDevice(byte[] data)
        {
            if (_Port == null)
                return;     // the simulated reader takes no bytes
            if (_Terminal != null)
                _Terminal.Write(data);
            else
                _Port.Write(data, 0, data.Length);
        }

        protected override int ReadDevice(byte[] buffer)
        {
            if (_Port == null)
            {
                System.Threading.Thread.Sleep(100);
                return 0;
            }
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

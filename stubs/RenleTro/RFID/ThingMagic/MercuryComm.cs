// Stand-in for the outside library RenleTro (RenleTro.RFID.ThingMagic.MercuryComm), the driver of
// a Mercury-protocol RFID reader. There is no reader here: this class drives the simulated reader
// and field described in SimulatedReader.cs (tags in a field file). It keeps the reader's
// behaviour: a connection at the reader's baud rate (by FTDI serial number or serial port name),
// power limits (known before connecting), region/protocol/Gen2 settings, a tag buffer filled by
// inventories and drained in batches, Gen2 memory writes and kills on the tag a select filter
// picks, a temperature reading and an RSSI per tag.
using System;
using System.Collections.Generic;
using System.Threading;
using RenleTro.Communications;
using RenleTro.FTDI;
using RenleTro.RFID.ThingMagic.C1G2;

namespace RenleTro.RFID.ThingMagic
{
    public class MercuryComm
    {
        private const int BUFFER_BATCH = 16;
        private const ushort GEN2 = 5;

        private bool _Connected;
        private ByteStreamIO _Link;
        private ReaderStatusCodes _LastStatus = ReaderStatusCodes.NONE;
        private ushort _ReadPower_cdBm = 2100;
        private ushort _WritePower_cdBm = 2100;
        private Antennas _TxAntenna = Antennas.ANTENNA_1;
        private Antennas _RxAntenna = Antennas.ANTENNA_1;
        private RegionCodes _Region = RegionCodes.NA;
        private ushort _Protocol = GEN2;
        private readonly Dictionary<ReaderConfigCode, object> _ReaderConfig = new Dictionary<ReaderConfigCode, object>();
        private readonly Dictionary<ProtocolValue, object[]> _ProtocolConfig = new Dictionary<ProtocolValue, object[]>();
        private readonly List<RFIDTag> _Buffer = new List<RFIDTag>();
        private readonly ReaderInformation _ReaderInfo = new ReaderInformation();

        public MercuryComm()
        {
        }

        public bool IsConnected
        {
            get { return _Connected; }
        }

        public ReaderStatusCodes LastStatusCode
        {
            get { return _LastStatus; }
        }

        public ReaderInformation ReaderInfo
        {
            get { return _ReaderInfo; }
        }

        public double MinTxPower_dBm
        {
            get { return SimulatedReader.MinTxPower_dBm; }
        }

        public double MaxTxPower_dBm
        {
            get { return SimulatedReader.MaxTxPower_dBm; }
        }

        /// <summary>Connects on a serial port at the reader's default rate (115200).</summary>
        public void Connect(string ComPort)
        {
            Connect(ComPort, 115200);
        }

        /// <summary>The reader answers only on its own port name and at its current rate.</summary>
        public void Connect(string ComPort, int BaudRate)
        {
            Disconnect();
            if (string.Equals(ComPort, SimulatedReader.PortName, StringComparison.OrdinalIgnoreCase) &&
                BaudRate == SimulatedReader.BaudRate)
                SetConnected(null, SimulatedReader.SerialNumber);
            else
                _LastStatus = ReaderStatusCodes.NOT_CONNECTED;
        }

        /// <summary>Connects over an FTDI USB link; it must lead to the reader and run at its rate.</summary>
        public void Connect(ByteStreamIO Connection)
        {
            Disconnect();
            FTDIUSBConnection usb = Connection as FTDIUSBConnection;
            if (usb == null)
            {
                _LastStatus = ReaderStatusCodes.NOT_CONNECTED;
                return;
            }
            if (!usb.IsConnected)
                usb.Connect();
            if (usb.IsConnected && usb.Device != null && usb.Device.ID == FTDIUSBPort.READER_DEVICE_ID &&
                usb.BaudRate == SimulatedReader.BaudRate)
            {
                SetConnected(usb, usb.Device.SerialNumber);
            }
            else
            {
                usb.Disconnect();
                _LastStatus = ReaderStatusCodes.NOT_CONNECTED;
            }
        }

        private void SetConnected(ByteStreamIO link, string serial)
        {
            _Link = link;
            _Connected = true;
            _LastStatus = ReaderStatusCodes.NONE;
            _ReaderInfo.SerialNumber = serial;
            _ReaderInfo.HardwareVersion = "SIM-1.0";
            _ReaderInfo.FirmwareVersion = "SIM-1.0";
            _ReaderInfo.BootloaderVersion = "SIM-1.0";
        }

        public void Disconnect()
        {
            _Connected = false;
            lock (_Buffer) _Buffer.Clear();
            if (_Link != null)
            {
                ByteStreamIO link = _Link;
                _Link = null;
                link.Disconnect();
            }
        }

        /// <summary>False (status NOT_CONNECTED) when there is no reader.</summary>
        private bool Ready()
        {
            _LastStatus = _Connected ? ReaderStatusCodes.NONE : ReaderStatusCodes.NOT_CONNECTED;
            return _Connected;
        }

        private bool Fail(ReaderStatusCodes code)
        {
            _LastStatus = code;
            return false;
        }

        public bool SetBaudRate(int BaudRate)
        {
            if (!Ready())
                return false;
            SimulatedReader.BaudRate = BaudRate;
            return true;
        }

        public bool GetBootLoaderVersion()
        {
            return Ready();
        }

        public bool GetValidRegion(ref RegionCodes Region)
        {
            if (!Ready())
                return false;
            Region = RegionCodes.NA;
            return true;
        }

        public bool SetCurrentRegion(RegionCodes Region)
        {
            if (!Ready())
                return false;
            _Region = Region;
            return true;
        }

        public bool SetCurrentTagProtocol(ushort Protocol)
        {
            if (!Ready())
                return false;
            if (Protocol != GEN2)
                return Fail(ReaderStatusCodes.INVALID_PARAMETER);
            _Protocol = Protocol;
            return true;
        }

        public bool SetReaderConfiguration(ReaderConfigCode Code, object Value)
        {
            if (!Ready())
                return false;
            _ReaderConfig[Code] = Value;
            return true;
        }

        public bool SetProtocolConfiguration(ProtocolValue Parameter, object Value1, byte? Value2, byte? Value3)
        {
            if (!Ready())
                return false;
            _ProtocolConfig[Parameter] = new object[] { Value1, Value2, Value3 };
            return true;
        }

        private bool InPowerRange(ushort centi_dBm)
        {
            return centi_dBm >= MinTxPower_dBm * 100 && centi_dBm <= MaxTxPower_dBm * 100;
        }

        public bool SetReadTxPower(ushort Power_cdBm)
        {
            if (!Ready())
                return false;
            if (!InPowerRange(Power_cdBm))
                return Fail(ReaderStatusCodes.INVALID_PARAMETER);
            _ReadPower_cdBm = Power_cdBm;
            return true;
        }

        public bool SetWriteTxPower(ushort Power_cdBm)
        {
            if (!Ready())
                return false;
            if (!InPowerRange(Power_cdBm))
                return Fail(ReaderStatusCodes.INVALID_PARAMETER);
            _WritePower_cdBm = Power_cdBm;
            return true;
        }

        public bool SetSingleTagAntennaPort(Antennas TxAntenna, Antennas RxAntenna)
        {
            if (!Ready())
                return false;
            _TxAntenna = TxAntenna;
            _RxAntenna = RxAntenna;
            return true;
        }

        /// <summary>The reader's temperature: 30 C plus a little for the transmit power in use.</summary>
        public bool GetCurrentTemperature(ref byte DegreesC)
        {
            if (!Ready())
                return false;
            DegreesC = (byte)(30 + _ReadPower_cdBm / 500);
            return true;
        }

        public bool ClearTagBuffer()
        {
            if (!Ready())
                return false;
            lock (_Buffer) _Buffer.Clear();
            return true;
        }

        /// <summary>Inventory of the field (EPC only).</summary>
        public bool ReadTagMultiple(ushort Timeout_ms, ref byte TagsFound)
        {
            return Inventory(null, 0, 0, Timeout_ms, ref TagsFound);
        }

        /// <summary>Inventory of the field, each tag with WordCount words of Bank from WordAddress.</summary>
        public bool ReadTagMultipleWithData(AntennaSelection Antenna, MemoryBank Bank, uint WordAddress, byte WordCount, ushort Timeout_ms, ref byte TagsFound)
        {
            return Inventory(Bank, WordAddress, WordCount, Timeout_ms, ref TagsFound);
        }

        private bool Inventory(MemoryBank? Bank, uint WordAddress, byte WordCount, ushort Timeout_ms, ref byte TagsFound)
        {
            TagsFound = 0;
            if (!Ready())
                return false;
            // the air time of an inventory round
            Thread.Sleep(Math.Min((int)Timeout_ms, 50));
            List<string> lines;
            List<SimulatedTag> field = SimulatedReader.Load(out lines);
            int found = 0;
            lock (_Buffer)
            {
                foreach (SimulatedTag st in field)
                {
                    if (st.Killed)
                        continue;
                    ushort[] data = null;
                    if (Bank.HasValue)
                    {
                        data = ReadWords(st, Bank.Value, WordAddress, WordCount);
                        if (data == null)
                            continue;       // memory overrun: the tag gives no data
                    }
                    _Buffer.Add(new RFIDTag(st.ReportedEPC, data, Rssi(st)));
                    found++;
                }
            }
            TagsFound = (byte)Math.Min(found, 255);
            _LastStatus = found == 0 ? ReaderStatusCodes.NO_TAGS_FOUND : ReaderStatusCodes.NONE;
            return true;
        }

        private static ushort[] BankWords(SimulatedTag st, MemoryBank Bank)
        {
            switch (Bank)
            {
                case MemoryBank.RESERVED:
                    return new ushort[] { (ushort)(st.KillPassword >> 16), (ushort)st.KillPassword, 0, 0 };
                case MemoryBank.EPC:
                    ushort[] epc = new ushort[st.EPCBank.Length + 1];      // CRC word first
                    Array.Copy(st.EPCBank, 0, epc, 1, st.EPCBank.Length);
                    return epc;
                default:
                    return st.TID;
            }
        }

        private static ushort[] ReadWords(SimulatedTag st, MemoryBank Bank, uint WordAddress, byte WordCount)
        {
            ushort[] bank = BankWords(st, Bank);
            if (WordAddress + WordCount > bank.Length)
                return null;
            ushort[] data = new ushort[WordCount];
            Array.Copy(bank, (int)WordAddress, data, 0, WordCount);
            return data;
        }

        /// <summary>
        /// Signal strength in dBm: stronger with read power, and a little different per tag (as if
        /// each stood at its own distance).
        /// </summary>
        private sbyte Rssi(SimulatedTag st)
        {
            int spread = st.TID[st.TID.Length - 1] % 8;
            return (sbyte)(-80 + _ReadPower_cdBm / 100 - spread);
        }

        /// <summary>Hands over the next batch of buffered tags (replacing the list's contents).</summary>
        public bool GetTagsInBuffer(MetaDataFlags Flags, ref List<RFIDTag> Tags)
        {
            if (!Ready())
                return false;
            List<RFIDTag> batch = new List<RFIDTag>();
            lock (_Buffer)
            {
                int n = Math.Min(BUFFER_BATCH, _Buffer.Count);
                for (int i = 0; i < n; i++)
                {
                    RFIDTag t = _Buffer[i];
                    batch.Add(new RFIDTag(t.EPCData.GetFullData(),
                        (Flags & MetaDataFlags.READDATA) != 0 ? t.TagData : null,
                        (Flags & MetaDataFlags.RSSI) != 0 ? t.RSSI : (sbyte)0));
                }
                _Buffer.RemoveRange(0, n);
            }
            Tags = batch;
            return true;
        }

        public bool GetNumberTagsInBuffer(ref int TagCount)
        {
            if (!Ready())
                return false;
            lock (_Buffer) TagCount = _Buffer.Count;
            return true;
        }

        /// <summary>The first live tag whose TID the filter selects, or null (status NO_TAGS_FOUND).</summary>
        private SimulatedTag Select(List<SimulatedTag> field, SelectFilter Filter)
        {
            foreach (SimulatedTag st in field)
            {
                if (!st.Killed && (Filter == null || Filter.Matches(st.TID)))
                    return st;
            }
            _LastStatus = ReaderStatusCodes.NO_TAGS_FOUND;
            return null;
        }

        /// <summary>
        /// Writes Data into Bank from word WordAddress of the tag the filter selects. The EPC bank
        /// counts from its CRC word (word 1 = PC, word 2 = first EPC word); the reserved bank takes the
        /// kill password in words 0-1. The simulated tags have no access password (0).
        /// </summary>
        public bool C1G2WriteMemoryBank(uint WordAddress, MemoryBank Bank, uint AccessPassword, SelectFilter Filter, ushort[] Data, int Timeout_ms)
        {
            if (!Ready())
                return false;
            if (Data == null || Data.Length == 0)
                return Fail(ReaderStatusCodes.INVALID_PARAMETER);
            List<string> lines;
            List<SimulatedTag> field = SimulatedReader.Load(out lines);
            SimulatedTag st = Select(field, Filter);
            if (st == null)
                return false;
            if (AccessPassword != 0)
                return Fail(ReaderStatusCodes.WRITE_FAILED);

            long end = (long)WordAddress + Data.Length;
            switch (Bank)
            {
                case MemoryBank.EPC:
                    if (WordAddress < 1 || end > 2 + SimulatedReader.EPC_CAPACITY_WORDS)
                        return Fail(ReaderStatusCodes.WRITE_FAILED);
                    int needed = (int)end - 1;                  // words from PC on
                    ushort[] bank = st.EPCBank;
                    if (bank.Length < needed)
                        Array.Resize(ref bank, needed);
                    Array.Copy(Data, 0, bank, (int)WordAddress - 1, Data.Length);
                    st.EPCBank = bank;
                    break;
                case MemoryBank.RESERVED:
                    if (end > 2)
                        return Fail(ReaderStatusCodes.WRITE_FAILED);   // no access password memory
                    ushort[] pwd = { (ushort)(st.KillPassword >> 16), (ushort)st.KillPassword };
                    Array.Copy(Data, 0, pwd, (int)WordAddress, Data.Length);
                    st.KillPassword = ((uint)pwd[0] << 16) | pwd[1];
                    break;
                default:
                    return Fail(ReaderStatusCodes.WRITE_FAILED);       // TID is read-only
            }
            SimulatedReader.Save(st, lines);
            _LastStatus = ReaderStatusCodes.NONE;
            return true;
        }

        /// <summary>Kills the tag the filter selects; its kill password must be non-zero and match.</summary>
        public bool C1G2KillTag(uint KillPassword, SelectFilter Filter)
        {
            if (!Ready())
                return false;
            List<string> lines;
            List<SimulatedTag> field = SimulatedReader.Load(out lines);
            SimulatedTag st = Select(field, Filter);
            if (st == null)
                return false;
            if (KillPassword == 0 || st.KillPassword != KillPassword)
                return Fail(ReaderStatusCodes.KILL_FAILED);
            st.Killed = true;
            SimulatedReader.Save(st, lines);
            _LastStatus = ReaderStatusCodes.NONE;
            return true;
        }
    }
}

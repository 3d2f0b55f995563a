// Stand-in for the outside library's host client (RenleTro.CabineTRACK.CALVENEX.CoreClientControl).
// The real thing links a station to the plant's host server; this one is a working client of the
// HostServer stand-in (stubs/HostServer): TCP, one JSON request per line, one JSON reply per line
// (HostProtocol.cs). Its thread connects, logs the station on, reports the station status, sends
// the queued tag observations and reconnects when the server goes away. Lookups are synchronous
// request/replies with a timeout and fail with LastErrorCode/LastErrorMessage when not connected.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RenleTro.Logger;

namespace RenleTro.CabineTRACK.CALVENEX
{
    public class CoreClientControl : HostControl
    {
        public const int ErrorNotConnected = -1;
        public const int ErrorCommunication = -2;
        private const int RequestTimeoutMs = 5000;
        private const int ReconnectDelayMs = 2000;
        private const int IdleCheckMs = 1000;
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fff";

        private readonly string _hostIp;
        private readonly int _port;
        private readonly string _stationName;
        private readonly object _ioLock = new object();
        private readonly Queue<TagObservation> _pending = new Queue<TagObservation>();
        private readonly AutoResetEvent _wake = new AutoResetEvent(false);
        private TcpClient _client;
        private StreamReader _reader;
        private StreamWriter _writer;
        private volatile bool _connected;
        private readonly ManualResetEvent _connectedEvent = new ManualResetEvent(false);
        private bool _reportedDown;
        private int _nextRequestId;
        private int _nextSentId;
        private bool _active, _online, _readerConnected, _statusDirty = true;

        public CoreClientControl(string hostIp, int port, string stationName)
        {
            _hostIp = hostIp;
            _port = port;
            _stationName = stationName;
        }

        public override string Name
        {
            get { return "CoreClientControl"; }
        }

        public bool IsConnected
        {
            get { return _connected; }
        }

        /// <summary>Observations queued and not yet stored by the host.</summary>
        public int TagObservationCount
        {
            get { lock (_pending) { return _pending.Count; } }
        }

        public int LastErrorCode { get; private set; }

        public string LastErrorMessage { get; private set; }

        protected override void ThreadMain()
        {
            while (!ShutdownEvent.WaitOne(0, false))
            {
                if (!_connected && !Connect())
                {
                    if (ShutdownEvent.WaitOne(ReconnectDelayMs, false))
                    {
                        break;
                    }
                    continue;
                }
                SendStationStatus();
                SendPendingObservations();
                int which = WaitHandle.WaitAny(new WaitHandle[] { ShutdownEvent, _wake }, IdleCheckMs);
                if (which == 0)
                {
                    break;
                }
                if (which == WaitHandle.WaitTimeout && _connected)
                {
                    Exchange(new HostRequest { Op = "Ping" });
                }
            }
            Disconnect(false);
        }

        private bool Connect()
        {
            try
            {
                TcpClient client = new TcpClient();
                IAsyncResult ar = client.BeginConnect(_hostIp, _port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(RequestTimeoutMs) || !client.Connected)
                {
                    client.Close();
                    throw new IOException(string.Format("Cannot connect to host {0}:{1}", _hostIp, _port));
                }
                client.EndConnect(ar);
                client.ReceiveTimeout = RequestTimeoutMs;
                client.SendTimeout = RequestTimeoutMs;
                lock (_ioLock)
                {
                    _client = client;
                    NetworkStream stream = client.GetStream();
                    _reader = new StreamReader(stream, new UTF8Encoding(false));
                    _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                }
                HostReply reply = Send(new HostRequest { Op = "LogOn", Station = _stationName });
                if (reply == null || !reply.Ok)
                {
                    Disconnect(false);
                    throw new IOException(reply == null ? "No log-on reply" : reply.Message);
                }
                _connected = true;
                _connectedEvent.Set();
                _reportedDown = false;
                _statusDirty = true;
                AppLogger.LogMsg(LogLevel.Info, "Connected to host {0}:{1} as {2}", _hostIp, _port, _stationName);
                OnConnectionStatusChanged(true, new StationLogOnReply { StationName = _stationName, PlantCode = reply.PlantCode, StationId = reply.StationId });
                return true;
            }
            catch (Exception ex)
            {
                SetError(ErrorNotConnected, ex.Message);
                if (!_reportedDown)
                {
                    _reportedDown = true;
                    AppLogger.LogMsg(LogLevel.Warning, "Host connection failed: {0}", ex.Message);
                    OnConnectionStatusChanged(false, null);
                }
                return false;
            }
        }

        private void Disconnect(bool report)
        {
            bool was = _connected;
            _connected = false;
            _connectedEvent.Reset();
            lock (_ioLock)
            {
                if (_client != null)
                {
                    try { _client.Close(); } catch (Exception) { }
                }
                _client = null;
                _reader = null;
                _writer = null;
            }
            if (report && was)
            {
                _reportedDown = true;
                AppLogger.LogMsg(LogLevel.Warning, "Host connection lost: {0}", LastErrorMessage);
                OnConnectionStatusChanged(false, null);
                _wake.Set();
            }
        }

        /// <summary>One request and its reply on the open connection; null (and disconnected) on failure.</summary>
        private HostReply Send(HostRequest request)
        {
            lock (_ioLock)
            {
                if (_writer == null)
                {
                    SetError(ErrorNotConnected, "Not connected to host");
                    return null;
                }
                try
                {
                    request.Id = ++_nextRequestId;
                    _writer.WriteLine(HostJson.Write(request));
                    while (true)
                    {
                        string line = _reader.ReadLine();
                        if (line == null)
                        {
                            throw new IOException("Host closed the connection");
                        }
                        HostReply reply = HostJson.Read<HostReply>(line);
                        if (reply.Id == request.Id)
                        {
                            return reply;
                        }
                    }
                }
                catch (Exception ex)
                {
                    SetError(ErrorCommunication, ex.Message);
                }
            }
            Disconnect(true);
            return null;
        }

        private HostReply Exchange(HostRequest request)
        {
            // A look-up made while the client thread is still logging on waits for it.
            if (!_connected && IsRunning)
            {
                _connectedEvent.WaitOne(RequestTimeoutMs);
            }
            if (!_connected)
            {
                SetError(ErrorNotConnected, "Not connected to host");
                return null;
            }
            return Send(request);
        }

        private HostReply Request(HostRequest request, out int errorCode, out string errorMessage)
        {
            HostReply reply = Exchange(request);
            if (reply != null && !reply.Ok)
            {
                SetError(reply.Error, reply.Message);
            }
            errorCode = reply != null && reply.Ok ? 0 : LastErrorCode;
            errorMessage = reply != null && reply.Ok ? string.Empty : LastErrorMessage;
            return reply != null && reply.Ok ? reply : null;
        }

        private void SetError(int code, string message)
        {
            LastErrorCode = code;
            LastErrorMessage = message;
        }

        public void SetStationStatus(bool active, bool online, bool readerConnected)
        {
            lock (_pending)
            {
                _active = active;
                _online = online;
                _readerConnected = readerConnected;
                _statusDirty = true;
            }
            _wake.Set();
        }

        private void SendStationStatus()
        {
            HostRequest request;
            lock (_pending)
            {
                if (!_statusDirty)
                {
                    return;
                }
                _statusDirty = false;
                request = new HostRequest { Op = "StationStatus", Station = _stationName, Active = _active, Online = _online, ReaderConnected = _readerConnected };
            }
            if (Exchange(request) == null)
            {
                lock (_pending) { _statusDirty = true; }
            }
        }

        /// <summary>Queues the observation; the client thread sends it when connected.</summary>
        public bool LogTagObservation(TagObservation obs)
        {
            if (obs == null)
            {
                return false;
            }
            lock (_pending)
            {
                _pending.Enqueue(obs);
            }
            _wake.Set();
            return true;
        }

        private void SendPendingObservations()
        {
            while (_connected && !ShutdownEvent.WaitOne(0, false))
            {
                TagObservation obs;
                lock (_pending)
                {
                    if (_pending.Count == 0)
                    {
                        return;
                    }
                    obs = _pending.Peek();
                }
                HostRequest request = new HostRequest
                {
                    Op = "LogTagObservation",
                    Station = _stationName,
                    GenesisCode = TagObservation.ObservationTypeToString(TagObservation.ObservationType.Genesis),
                    Observation = ToWire(obs)
                };
                HostReply reply = Exchange(request);
                if (reply == null)
                {
                    return;
                }
                lock (_pending)
                {
                    _pending.Dequeue();
                }
                OnTagObservationSent(++_nextSentId);
                if (!reply.Ok)
                {
                    SetError(reply.Error, reply.Message);
                    AppLogger.LogMsg(LogLevel.Error, "Host refused observation {0}: {1}", obs, reply.Message);
                    continue;
                }
                OnTagObservationStored(reply.RecordId);
                if (reply.Duplicate)
                {
                    OnDuplicateTagProduced(obs, reply.StationDuplicate);
                }
            }
        }

        private HostObservation ToWire(TagObservation obs)
        {
            IAWCTag tag = obs.CALVENEXTag;
            return new HostObservation
            {
                TagId = tag == null ? 0UL : tag.UniqueId,
                StatusCode = TagObservation.ObservationTypeToString(obs.ObsType),
                ObsType = obs.ObsType.ToString(),
                Timestamp = obs.Timestamp.ToString(DateFormat, CultureInfo.InvariantCulture),
                Epc = !string.IsNullOrEmpty(obs.EPCData) ? obs.EPCData : (obs.TagId == null ? null : obs.TagId.GetHexStringFull()),
                Station = string.IsNullOrEmpty(obs.StationName) ? _stationName : obs.StationName,
                ReaderId = obs.ReaderId,
                Antenna = obs.Antenna,
                Location = obs.Location,
                UserId = obs.UserId,
                LocationCode = obs.LocationCode,
                DefectCode = obs.DefectCode,
                Comment = obs.Comment,
                ProviderBasedScrap = obs.ProviderBasedScrap,
                GroupId = obs.GroupId
            };
        }

        public bool LookupItemBase(string item, out RFIDItemBaseRecord rec, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "LookupItemBase", Item = item }, out errorCode, out errorMessage);
            rec = reply == null ? null : ToRecord(reply.ItemBase);
            return rec != null;
        }

        /// <summary>Every item base the host knows; keyResource tells which resource failed.</summary>
        public bool GetRFIDItemBases(out List<RFIDItemBaseRecord> items, out KeyResource keyResource, out string errorMessage)
        {
            int errorCode;
            HostReply reply = Request(new HostRequest { Op = "GetRFIDItemBases" }, out errorCode, out errorMessage);
            items = reply == null || reply.ItemBases == null ? null : reply.ItemBases.ConvertAll(ToRecord);
            keyResource = items != null ? KeyResource.None : errorCode < 0 ? KeyResource.Host : KeyResource.ItemBase;
            return items != null;
        }

        private static RFIDItemBaseRecord ToRecord(HostItemBase i)
        {
            return i == null ? null : new RFIDItemBaseRecord
            {
                ItemBase = i.ItemBase,
                Description = i.Description,
                Department = i.Department,
                ProductGroup = i.ProductGroup,
                SubType1 = i.SubType1
            };
        }

        public bool LookupPaintedItemRecord(string fromItem, string toItem, out PaintedItemRecord rec, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "LookupPaintedItemRecord", FromItem = fromItem, ToItem = toItem }, out errorCode, out errorMessage);
            rec = reply == null || reply.Painted == null ? null : new PaintedItemRecord
            {
                ComponentItemBase = reply.Painted.ComponentItemBase,
                ParentItemBase = reply.Painted.ParentItemBase
            };
            return rec != null;
        }

        public bool LookupProcessCodeFromItemBase(string item, out byte procCode, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "LookupProcessCodeFromItemBase", Item = item }, out errorCode, out errorMessage);
            procCode = reply == null ? (byte)0 : (byte)reply.ProcCode;
            return reply != null;
        }

        public bool GetItemsFromMasterTable(string table, out List<MasterItemRecord> items, out int errorCode, out string errorMessage)
        {
            return GetItemsFromMasterTable(null, table, out items, out errorCode, out errorMessage);
        }

        public bool GetItemsFromMasterTable(string group, string table, out List<MasterItemRecord> items, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "GetItemsFromMasterTable", Group = group, Table = table }, out errorCode, out errorMessage);
            items = ToRecords(reply);
            return reply != null;
        }

        public bool GetItemsFromMasterTableXRefGroupingTypeCode1(string masterType, string typeCode1, out List<MasterItemRecord> items, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "GetItemsFromMasterTableXRefGroupingTypeCode1", MasterType = masterType, TypeCode1 = typeCode1 }, out errorCode, out errorMessage);
            items = ToRecords(reply);
            return reply != null;
        }

        private static List<MasterItemRecord> ToRecords(HostReply reply)
        {
            List<MasterItemRecord> items = new List<MasterItemRecord>();
            if (reply != null && reply.Items != null)
            {
                foreach (HostMasterItem item in reply.Items)
                {
                    items.Add(new MasterItemRecord { Code = item.Code, CodeData = item.CodeData });
                }
            }
            return items;
        }

        public bool LookupPalletIDSuffix(int group, out string suffix, out int errorCode, out string errorMessage)
        {
            HostReply reply = Request(new HostRequest { Op = "LookupPalletIDSuffix", PalletGroup = group }, out errorCode, out errorMessage);
            suffix = reply == null ? null : reply.Suffix;
            return reply != null;
        }

        public int GetTagRepairCount(ulong uniqueId)
        {
            HostReply reply = Request(new HostRequest
            {
                Op = "GetTagRepairCount",
                TagId = uniqueId,
                StatusCode = TagObservation.ObservationTypeToString(TagObservation.ObservationType.InitializeTagRGInProcessRepair)
            }, out _, out _);
            return reply == null ? 0 : reply.Count;
        }

        public bool LookupUser(string badge, out CALVENEXUser user, out DateTime notBefore, out int overdueMinutes)
        {
            HostReply reply = Request(new HostRequest { Op = "LookupUser", Badge = badge }, out _, out _);
            user = reply == null || reply.User == null ? null : new CALVENEXUser { BadgeNumber = reply.User.Badge, EmployeeName = reply.User.Name };
            notBefore = reply == null || string.IsNullOrEmpty(reply.NotBefore) ? DateTime.MinValue
                : DateTime.ParseExact(reply.NotBefore, DateFormat, CultureInfo.InvariantCulture);
            overdueMinutes = reply == null ? 0 : reply.OverdueMinutes;
            return user != null;
        }

        public bool BadgedUserCanonical(string badge)
        {
            return LookupUser(badge, out _, out _, out _);
        }
    }
}

// Stand-in for the plant's host server (HostServer): the station protocol endpoint. TCP on a
// loopback address; each line from a station is one JSON request (Wire.cs) answered by one JSON
// reply line. Lookups are answered from HostData; observations go to HostStore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace HostServer
{
    public class StationServer
    {
        private readonly HostData _data;
        private readonly HostStore _store;
        private readonly TcpListener _listener;
        private readonly List<TcpClient> _clients = new List<TcpClient>();
        private Thread _acceptThread;
        private volatile bool _running;

        public StationServer(IPAddress address, int port, HostData data, HostStore store)
        {
            _data = data;
            _store = store;
            _listener = new TcpListener(address, port);
        }

        /// <summary>The port listened on (useful when started on port 0).</summary>
        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            _listener.Start();
            _running = true;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "StationServer" };
            _acceptThread.Start();
        }

        public void Stop()
        {
            _running = false;
            _listener.Stop();
            lock (_clients)
            {
                foreach (TcpClient c in _clients)
                {
                    try { c.Close(); } catch (Exception) { }
                }
                _clients.Clear();
            }
        }

        private void AcceptLoop()
        {
            while (_running)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_clients) { _clients.Add(client); }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "StationClient" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            string station = null;
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Reply reply;
                    try
                    {
                        Request request = JsonConvert.DeserializeObject<Request>(line, Wire.Settings);
                        reply = Handle(request, ref station);
                        reply.Id = request.Id;
                    }
                    catch (Exception ex)
                    {
                        reply = Fail(Wire.ErrorServer, ex.Message);
                    }
                    writer.WriteLine(JsonConvert.SerializeObject(reply, Wire.Settings));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                lock (_clients) { _clients.Remove(client); }
                client.Close();
                if (station != null)
                {
                    Console.WriteLine("Station {0} disconnected", station);
                }
            }
        }

        private static Reply Fail(int code, string message)
        {
            return new Reply { Ok = false, Error = code, Message = message };
        }

        private static Reply NotFound(string what, string key)
        {
            return Fail(Wire.ErrorNotFound, string.Format("{0} '{1}' not found", what, key));
        }

        private Reply Handle(Request r, ref string station)
        {
            switch (r.Op)
            {
                case "Ping":
                    return new Reply { Ok = true };
                case "LogOn":
                    if (string.IsNullOrEmpty(r.Station))
                    {
                        return Fail(Wire.ErrorBadRequest, "Station name missing");
                    }
                    station = r.Station;
                    Console.WriteLine("Station {0} logged on", station);
                    return new Reply { Ok = true, PlantCode = _data.PlantCode, StationId = StationId(station) };
                case "StationStatus":
                    Console.WriteLine("Station {0}: active={1} online={2} reader={3}", r.Station ?? station, r.Active, r.Online, r.ReaderConnected);
                    return new Reply { Ok = true };
                case "LookupItemBase":
                {
                    ItemBaseEntry item = FindItem(r.Item);
                    return item == null ? NotFound("Item base", r.Item) : new Reply { Ok = true, ItemBase = item };
                }
                case "GetRFIDItemBases":
                    return new Reply { Ok = true, ItemBases = _data.ItemBases };
                case "LookupProcessCodeFromItemBase":
                {
                    ItemBaseEntry item = FindItem(r.Item);
                    return item == null ? NotFound("Item base", r.Item) : new Reply { Ok = true, ProcCode = item.ProcCode };
                }
                case "LookupPaintedItemRecord":
                {
                    PaintedItemEntry p = _data.PaintedItems.FirstOrDefault(x => Same(x.ComponentItemBase, r.FromItem) && Same(x.ParentItemBase, r.ToItem));
                    return p == null ? NotFound("Painted item", r.FromItem + " -> " + r.ToItem) : new Reply { Ok = true, Painted = p };
                }
                case "GetItemsFromMasterTable":
                {
                    List<MasterItemEntry> items;
                    return r.Table != null && _data.MasterTables.TryGetValue(r.Table, out items)
                        ? new Reply { Ok = true, Items = items } : NotFound("Master table", r.Table);
                }
                case "GetItemsFromMasterTableXRefGroupingTypeCode1":
                {
                    Dictionary<string, List<MasterItemEntry>> byType;
                    List<MasterItemEntry> items;
                    return r.MasterType != null && _data.MasterXRef.TryGetValue(r.MasterType, out byType)
                        && byType.TryGetValue(r.TypeCode1 ?? "", out items)
                        ? new Reply { Ok = true, Items = items } : NotFound("Master cross reference", r.MasterType + "/" + r.TypeCode1);
                }
                case "LookupPalletIDSuffix":
                {
                    string suffix;
                    return _data.PalletSuffixes.TryGetValue(r.PalletGroup.ToString(), out suffix)
                        ? new Reply { Ok = true, Suffix = suffix } : NotFound("Pallet group", r.PalletGroup.ToString());
                }
                case "GetTagRepairCount":
                    return new Reply { Ok = true, Count = _store.CountObservations(r.TagId, r.StatusCode) };
                case "LookupUser":
                {
                    UserEntry u = _data.Users.FirstOrDefault(x => Same(x.Badge, r.Badge));
                    return u == null ? NotFound("Badge", r.Badge) : new Reply
                    {
                        Ok = true,
                        User = new WireUser { Badge = u.Badge, Name = u.Name },
                        NotBefore = u.NotBefore,
                        OverdueMinutes = u.OverdueMinutes
                    };
                }
                case "LogTagObservation":
                {
                    if (r.Obs == null)
                    {
                        return Fail(Wire.ErrorBadRequest, "Observation missing");
                    }
                    bool duplicate, stationDuplicate;
                    int recordId = _store.AddObservation(r.Obs, r.GenesisCode, out duplicate, out stationDuplicate);
                    if (duplicate)
                    {
                        Console.WriteLine("Duplicate tag {0} produced at {1} (same station: {2})", r.Obs.TagId, r.Obs.Station, stationDuplicate);
                    }
                    return new Reply { Ok = true, RecordId = recordId, Duplicate = duplicate, StationDuplicate = stationDuplicate };
                }
                default:
                    return Fail(Wire.ErrorBadRequest, "Unknown operation " + r.Op);
            }
        }

        private static bool Same(string a, string b)
        {
            return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        private ItemBaseEntry FindItem(string item)
        {
            return _data.ItemBases.FirstOrDefault(x => Same(x.ItemBase, item));
        }

        private int StationId(string station)
        {
            lock (_data)
            {
                int id;
                if (!_data.Stations.TryGetValue(station, out id))
                {
                    id = _data.Stations.Count == 0 ? 1 : _data.Stations.Values.Max() + 1;
                    _data.Stations[station] = id;
                }
                return id;
            }
        }
    }
}

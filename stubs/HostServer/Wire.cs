// Stand-in for the plant's host server (HostServer): the station protocol's messages, plain JSON,
// one object per line each way (request from the station, reply from the server, matched by id).
// The client half is RenleTro.CabineTRACK.CALVENEX.CoreClientControl (stubs/RenleTro/CabineTRACK/CALVENEX).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace HostServer
{
    public static class Wire
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            NullValueHandling = NullValueHandling.Ignore,
            DateParseHandling = DateParseHandling.None
        };

        public const int ErrorNotFound = 1;
        public const int ErrorBadRequest = 2;
        public const int ErrorServer = 3;
        public const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fff";
    }

    public class Request
    {
        public int Id { get; set; }
        public string Op { get; set; }
        public string Station { get; set; }
        public string Badge { get; set; }
        public string Item { get; set; }
        public string FromItem { get; set; }
        public string ToItem { get; set; }
        public string Group { get; set; }
        public string Table { get; set; }
        public string MasterType { get; set; }
        public string TypeCode1 { get; set; }
        public int PalletGroup { get; set; }
        public ulong TagId { get; set; }
        public string StatusCode { get; set; }
        public string GenesisCode { get; set; }
        public bool Active { get; set; }
        public bool Online { get; set; }
        public bool ReaderConnected { get; set; }
        public Observation Obs { get; set; }
    }

    public class Observation
    {
        public ulong TagId { get; set; }
        public string StatusCode { get; set; }
        public string ObsType { get; set; }
        public string Timestamp { get; set; }
        public string Epc { get; set; }
        public string Station { get; set; }
        public int ReaderId { get; set; }
        public int Antenna { get; set; }
        public string Location { get; set; }
        public string UserId { get; set; }
        public string LocationCode { get; set; }
        public string DefectCode { get; set; }
        public string Comment { get; set; }
        public bool ProviderBasedScrap { get; set; }
        public string GroupId { get; set; }
    }

    public class Reply
    {
        public int Id { get; set; }
        public bool Ok { get; set; }
        public int Error { get; set; }
        public string Message { get; set; }
        public int PlantCode { get; set; }
        public int StationId { get; set; }
        public ItemBaseEntry ItemBase { get; set; }
        public List<ItemBaseEntry> ItemBases { get; set; }
        public PaintedItemEntry Painted { get; set; }
        public int ProcCode { get; set; }
        public List<MasterItemEntry> Items { get; set; }
        public string Suffix { get; set; }
        public int Count { get; set; }
        public WireUser User { get; set; }
        public string NotBefore { get; set; }
        public int OverdueMinutes { get; set; }
        public int RecordId { get; set; }
        public bool Duplicate { get; set; }
        public bool StationDuplicate { get; set; }
    }

    public class WireUser
    {
        public string Badge { get; set; }
        public string Name { get; set; }
    }
}

// Stand-in for the outside library's host link: the wire messages of the station protocol spoken
// between CoreClientControl and the HostServer stand-in (stubs/HostServer). The protocol is ours:
// plain JSON, one request object per line from the station, one reply object per line back,
// matched by "id". Requests carry "op" (LogOn, StationStatus, Ping, LookupItemBase,
// LookupPaintedItemRecord, LookupProcessCodeFromItemBase, GetItemsFromMasterTable,
// GetItemsFromMasterTableXRefGroupingTypeCode1, LookupPalletIDSuffix, GetTagRepairCount,
// LookupUser, LogTagObservation); replies carry "ok", "error" and "message" plus the op's data.
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace RenleTro.CabineTRACK.CALVENEX
{
    [DataContract]
    internal class HostRequest
    {
        [DataMember(Name = "id")] public int Id;
        [DataMember(Name = "op")] public string Op;
        [DataMember(Name = "station", EmitDefaultValue = false)] public string Station;
        [DataMember(Name = "badge", EmitDefaultValue = false)] public string Badge;
        [DataMember(Name = "item", EmitDefaultValue = false)] public string Item;
        [DataMember(Name = "fromItem", EmitDefaultValue = false)] public string FromItem;
        [DataMember(Name = "toItem", EmitDefaultValue = false)] public string ToItem;
        [DataMember(Name = "group", EmitDefaultValue = false)] public string Group;
        [DataMember(Name = "table", EmitDefaultValue = false)] public string Table;
        [DataMember(Name = "masterType", EmitDefaultValue = false)] public string MasterType;
        [DataMember(Name = "typeCode1", EmitDefaultValue = false)] public string TypeCode1;
        [DataMember(Name = "palletGroup", EmitDefaultValue = false)] public int PalletGroup;
        [DataMember(Name = "tagId", EmitDefaultValue = false)] public ulong TagId;
        [DataMember(Name = "statusCode", EmitDefaultValue = false)] public string StatusCode;
        [DataMember(Name = "genesisCode", EmitDefaultValue = false)] public string GenesisCode;
        [DataMember(Name = "active", EmitDefaultValue = false)] public bool Active;
        [DataMember(Name = "online", EmitDefaultValue = false)] public bool Online;
        [DataMember(Name = "readerConnected", EmitDefaultValue = false)] public bool ReaderConnected;
        [DataMember(Name = "obs", EmitDefaultValue = false)] public HostObservation Observation;
    }

    [DataContract]
    internal class HostObservation
    {
        [DataMember(Name = "tagId")] public ulong TagId;
        [DataMember(Name = "statusCode")] public string StatusCode;
        [DataMember(Name = "obsType")] public string ObsType;
        [DataMember(Name = "timestamp")] public string Timestamp;
        [DataMember(Name = "epc")] public string Epc;
        [DataMember(Name = "station")] public string Station;
        [DataMember(Name = "readerId")] public int ReaderId;
        [DataMember(Name = "antenna")] public int Antenna;
        [DataMember(Name = "location")] public string Location;
        [DataMember(Name = "userId")] public string UserId;
        [DataMember(Name = "locationCode")] public string LocationCode;
        [DataMember(Name = "defectCode")] public string DefectCode;
        [DataMember(Name = "comment")] public string Comment;
        [DataMember(Name = "providerBasedScrap")] public bool ProviderBasedScrap;
        [DataMember(Name = "groupId")] public string GroupId;
    }

    [DataContract]
    internal class HostReply
    {
        [DataMember(Name = "id")] public int Id;
        [DataMember(Name = "ok")] public bool Ok;
        [DataMember(Name = "error")] public int Error;
        [DataMember(Name = "message")] public string Message;
        [DataMember(Name = "plantCode")] public int PlantCode;
        [DataMember(Name = "stationId")] public int StationId;
        [DataMember(Name = "itemBase")] public HostItemBase ItemBase;
        [DataMember(Name = "itemBases")] public List<HostItemBase> ItemBases;
        [DataMember(Name = "painted")] public HostPaintedItem Painted;
        [DataMember(Name = "procCode")] public int ProcCode;
        [DataMember(Name = "items")] public List<HostMasterItem> Items;
        [DataMember(Name = "suffix")] public string Suffix;
        [DataMember(Name = "count")] public int Count;
        [DataMember(Name = "user")] public HostUser User;
        [DataMember(Name = "notBefore")] public string NotBefore;
        [DataMember(Name = "overdueMinutes")] public int OverdueMinutes;
        [DataMember(Name = "recordId")] public int RecordId;
        [DataMember(Name = "duplicate")] public bool Duplicate;
        [DataMember(Name = "stationDuplicate")] public bool StationDuplicate;
    }

    [DataContract]
    internal class HostItemBase
    {
        [DataMember(Name = "itemBase")] public string ItemBase;
        [DataMember(Name = "description")] public string Description;
        [DataMember(Name = "department")] public string Department;
        [DataMember(Name = "productGroup")] public string ProductGroup;
        [DataMember(Name = "subType1")] public string SubType1;
        [DataMember(Name = "procCode")] public int ProcCode;
    }

    [DataContract]
    internal class HostPaintedItem
    {
        [DataMember(Name = "componentItemBase")] public string ComponentItemBase;
        [DataMember(Name = "parentItemBase")] public string ParentItemBase;
    }

    [DataContract]
    internal class HostMasterItem
    {
        [DataMember(Name = "code")] public string Code;
        [DataMember(Name = "codeData")] public string CodeData;
    }

    [DataContract]
    internal class HostUser
    {
        [DataMember(Name = "badge")] public string Badge;
        [DataMember(Name = "name")] public string Name;
    }

    internal static class HostJson
    {
        public static string Write<T>(T value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, value);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T Read<T>(string line)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(line)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }
    }
}

// Stand-in for the plant's host server (HostServer): the master data it answers station lookups
// from, read from a plain JSON file shipped beside the program (hostdata.json).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace HostServer
{
    public class HostData
    {
        public int PlantCode { get; set; } = 1;
        /// <summary>Station name → station id; stations not listed get the next free id.</summary>
        public Dictionary<string, int> Stations { get; set; } = new Dictionary<string, int>();
        public List<UserEntry> Users { get; set; } = new List<UserEntry>();
        public List<ItemBaseEntry> ItemBases { get; set; } = new List<ItemBaseEntry>();
        public List<PaintedItemEntry> PaintedItems { get; set; } = new List<PaintedItemEntry>();
        /// <summary>Table name (as the station sends it) → codes.</summary>
        public Dictionary<string, List<MasterItemEntry>> MasterTables { get; set; } = new Dictionary<string, List<MasterItemEntry>>();
        /// <summary>Master type → type code 1 → codes.</summary>
        public Dictionary<string, Dictionary<string, List<MasterItemEntry>>> MasterXRef { get; set; } = new Dictionary<string, Dictionary<string, List<MasterItemEntry>>>();
        /// <summary>Pallet group number → pallet id suffix.</summary>
        public Dictionary<string, string> PalletSuffixes { get; set; } = new Dictionary<string, string>();

        public static string DefaultPath
        {
            // CodeBase: the original location, also when the assembly runs from a shadow copy.
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(HostData).Assembly.CodeBase).LocalPath), "hostdata.json"); }
        }

        public static HostData Load(string path)
        {
            return JsonConvert.DeserializeObject<HostData>(File.ReadAllText(path), Wire.Settings);
        }
    }

    public class UserEntry
    {
        public string Badge { get; set; }
        public string Name { get; set; }
        /// <summary>Earliest log-on time ("yyyy-MM-ddTHH:mm:ss.fff"), or null.</summary>
        public string NotBefore { get; set; }
        public int OverdueMinutes { get; set; }
    }

    public class ItemBaseEntry
    {
        public string ItemBase { get; set; }
        public string Description { get; set; }
        public string Department { get; set; }
        public string ProductGroup { get; set; }
        public string SubType1 { get; set; }
        public int ProcCode { get; set; }
    }

    public class PaintedItemEntry
    {
        public string ComponentItemBase { get; set; }
        public string ParentItemBase { get; set; }
    }

    public class MasterItemEntry
    {
        public string Code { get; set; }
        public string CodeData { get; set; }
    }
}

// Stand-in for the outside library's tag observation (RenleTro.CabineTRACK.CALVENEX.TagObservation).
// What it really does: one event seen for a tag (read, write, kill, scrap...), sent to the host
// and stored in its database, where the type is kept as a short status code (<= 6 characters).
using System;
using System.Collections.Generic;
using RenleTro.RFID.EPCglobal.TDS;

namespace RenleTro.CabineTRACK.CALVENEX
{
    public class TagObservation
    {
        /// <summary>
        /// What happened to the tag. The scrap-and-repair outcome names of the two screens are the
        /// same three outcomes (equal values).
        /// </summary>
        public enum ObservationType
        {
            Read = 0,
            Write = 1,
            Recode = 2,
            Genesis = 3,
            Killed = 4,
            POLL = 5,
            POTS = 6,
            Reset = 7,
            InitializeTagRGInProcessRepair = 8,
            InitializeTagRGInProcessScrap = 9,
            InitializeTagRGInProcessLongTermStorage = 10,
            PrimeComponentRfidTagAttached = 11,
            DisabledScannableSystemRfidTagAttached = 12,
            ScannableSystemRfidTagAttached = 13,
            RepairCycleTagAttached = InitializeTagRGInProcessRepair,
            ScrapAndRepairTagAttached = InitializeTagRGInProcessScrap,
            ScrapSalvageTagAttached = InitializeTagRGInProcessLongTermStorage,
        }

        /// <summary>A location/defect pair recorded with an observation.</summary>
        public class AWCCodeFlag
        {
            public AWCCodeFlag() { }

            public AWCCodeFlag(string locationCode, string defectCode, bool providerBasedScrap)
            {
                LocationCode = locationCode;
                DefectCode = defectCode;
                ProviderBasedScrap = providerBasedScrap;
            }

            public string LocationCode { get; set; }
            public string DefectCode { get; set; }
            public bool ProviderBasedScrap { get; set; }
        }

        // Status codes stored for each type (index = type value).
        private static readonly string[] sStatusCodes =
        {
            "READ", "WRITE", "RECODE", "GENSIS", "KILLED", "POLL", "POTS", "RESET",
            "RGREP", "RGSCRP", "RGLTS", "PRIME", "DISSCN", "SCANSY",
        };

        private EPCEncoding mTagId;
        private string mEPCData;

        public TagObservation()
        {
            Timestamp = DateTime.Now;
            ReaderId = 1;
            Antenna = 1;
        }

        /// <summary>An observation of a tag; reference is the group (e.g. pallet) id it belongs to.</summary>
        public TagObservation(DateTime timestamp, EPCEncoding tagId, string reference, int quantity, int unitsPerTag, ObservationType obsType)
            : this()
        {
            Timestamp = timestamp;
            TagId = tagId;
            GroupId = reference;
            Quantity = quantity;
            UnitsPerTag = unitsPerTag;
            ObsType = obsType;
        }

        public DateTime Timestamp { get; set; }
        public ObservationType ObsType { get; set; }
        public int ReaderId { get; set; }
        public int Antenna { get; set; }
        public int Quantity { get; set; }
        public int UnitsPerTag { get; set; }
        public string GroupId { get; set; }
        public string StationName { get; set; }
        public string Location { get; set; }
        public string UserId { get; set; }
        public string LocationCode { get; set; }
        public string DefectCode { get; set; }
        public string Comment { get; set; }
        public bool ProviderBasedScrap { get; set; }
        public string Code3 { get; set; }
        public string Code4 { get; set; }
        public List<AWCCodeFlag> SubCodes { get; set; }

        /// <summary>The tag. Setting it also sets EPCData to the tag's PC+EPC hex.</summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public EPCEncoding TagId
        {
            get { return mTagId; }
            set
            {
                mTagId = value;
                mEPCData = value == null ? null : value.GetHexStringFull();
            }
        }

        /// <summary>
        /// The tag as PC+EPC hex text. Setting it decodes the tag (through EPCEncodingFactory) into
        /// TagId; text that is not EPC hex leaves TagId null.
        /// </summary>
        public string EPCData
        {
            get { return mEPCData; }
            set
            {
                mEPCData = value;
                mTagId = null;
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try { mTagId = EPCEncodingFactory.Create(value.Trim()); }
                    catch (FormatException) { }
                    catch (ArgumentException) { }
                }
            }
        }

        /// <summary>The tag as a CALVENEX item tag, or null.</summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public IAWCTag CALVENEXTag { get { return mTagId as IAWCTag; } }

        public static string ObservationTypeToString(ObservationType obsType)
        {
            int i = (int)obsType;
            return (i >= 0 && i < sStatusCodes.Length) ? sStatusCodes[i] : i.ToString();
        }

        /// <summary>Sets ObsType from a stored status code (the inverse of ObservationTypeToString).</summary>
        public void SetObsType(string statusCode)
        {
            string s = (statusCode ?? "").Trim();
            int i = Array.FindIndex(sStatusCodes, c => string.Equals(c, s, StringComparison.OrdinalIgnoreCase));
            int n;
            if (i >= 0)
                ObsType = (ObservationType)i;
            else if (int.TryParse(s, out n) && Enum.IsDefined(typeof(ObservationType), n))
                ObsType = (ObservationType)n;
            else
                throw new ArgumentException("Unknown observation status code '" + statusCode + "'");
        }

        public TagObservation Clone()
        {
            TagObservation c = (TagObservation)MemberwiseClone();
            c.mTagId = mTagId == null ? null : EPCEncodingFactory.Create(mTagId);
            if (SubCodes != null)
                c.SubCodes = SubCodes.ConvertAll(f => new AWCCodeFlag(f.LocationCode, f.DefectCode, f.ProviderBasedScrap));
            return c;
        }

        public override string ToString()
        {
            return string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}", Timestamp, ObservationTypeToString(ObsType),
                mTagId != null ? mTagId.GetTagUriString() : (mEPCData ?? "(no tag)"));
        }
    }
}

/*
 * Keeps one TagRecord per original tag, keyed and sorted by its 64-bit UniqueId; a repeat sighting
 * refreshes the stored record's status and last-seen time, and failures are only logged.
 */
using System;
using System.Collections.Generic;
using RenleTro.Logger;

namespace CabineTRACK.CALVENEX.RGStation
{
    public class RecodeTagManager : SortedDictionary<UInt64, TagRecord>
    {
        public void UpsertTagRecord(TagRecord TagRec)
        {
            try
            {
                // OriginalTag comes from an "as" cast and can be null, so such a record throws
                // here and is logged, never stored.
                if (this.ContainsKey(TagRec.OriginalTag.UniqueId))
                {
                    this[TagRec.OriginalTag.UniqueId].Update(TagRec.Status);
                }
                else
                {
                    this.Add(TagRec.OriginalTag.UniqueId, TagRec);
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Exception in UpsertTagRecord: {0}", ex.Message);
            }
        }
    }
}

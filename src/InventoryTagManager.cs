/*
 * Keeps one TagRecord per tag, keyed and sorted by its hex tag id; a repeat sighting only
 * refreshes the stored record's status and last-seen time, and any exception is logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using RenleTro.Logger;

namespace CabineTRACK.CALVENEX.RGStation
{
    public class InventoryTagManager : SortedDictionary<string, TagRecord>
    {
        public void UpsertTagRecord(TagRecord TagRec)
        {
            try
            {
                // On a duplicate key the incoming record is dropped once its status is copied
                // over.
                if (this.ContainsKey(TagRec.TagId))
                {
                    this[TagRec.TagId].Update(TagRec.Status);
                }
                else
                {
                    this.Add(TagRec.TagId, TagRec);
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Exception in UpsertTagRecord: {0}", ex.Message);
            }
        }
    }
}

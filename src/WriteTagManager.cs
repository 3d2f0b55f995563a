/*
 * Keeps one WriteTagRecord per tag, keyed and sorted by its TID string; a repeat sighting only
 * updates the stored record's status and last-seen time, and any failure is logged instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using RenleTro.Logger;

namespace CabineTRACK.CALVENEX.RGStation
{
    //==================================================================================
    // Manage a dictionary of these recrods using the tag id as the key
    //==================================================================================
    public class WriteTagManager : SortedDictionary<string, WriteTagRecord>
    {
        public void UpsertTagRecord(WriteTagRecord TagRec)
        {
            try
            {
                // A record without a TID gives a null key, which SortedDictionary rejects; the
                // exception is caught and logged, so such records are never stored.
                if (this.ContainsKey(TagRec.TIDAsString))
                {
                    this[TagRec.TIDAsString].Update(TagRec.Status);
                }
                else
                {
                    this.Add(TagRec.TIDAsString, TagRec);
                }
            }
            catch (Exception ex)
            {
                AppLogger.LogMsg(LogLevel.Error, "Exception in WriteTagManager::UpsertTagRecord: {0}", ex.Message);
            }
        }

    }
}

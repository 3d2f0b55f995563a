using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.RFID.EPCglobal.TDS;

namespace CabineTRACK.CALVENEX.RGStation
{
    // FinishTagRepair class - used to track state and data for a Finish Tag Repair operation
    public class FinishTagRepair
    {
        // Tag currently being viewed/selected by the operator
        public IAWCTag CurrentTagId;

        // TagId of the found Finish tag
        public IAWCTag FinishTagId = null;
        // Observation information of the Finish tag
        public TagObservation PreFinishTagObs = null;
        
        // Item record for the Finish tag
        public PaintedItemRecord FinishItemRecord = null;

        // Basic Constructor
        public FinishTagRepair()
        {
            this.CurrentTagId = null;
            this.FinishTagId = null;
            this.PreFinishTagObs = null;
            this.FinishItemRecord = null;
        }

        public FinishTagRepair(IAWCTag CurrentTagId)
        {
            // Builds a new tag object through the factory and does not keep the caller's
            // reference. The cast to EPCEncoding throws if the argument is not one, and the result
            // is null if the factory's product is not an IAWCTag.
            this.CurrentTagId = EPCEncodingFactory.Create((EPCEncoding)CurrentTagId) as IAWCTag;
        }

        /// <summary>
        /// Derived from PreFinishTagObs each time it is read, so it stays in step with that field
        /// and has no separate storage.
        /// </summary>
        public IAWCTag PreFinishTagId
        {
            get
            {
                if (PreFinishTagObs == null)
                {
                    return null;
                }
                else
                {
                    return PreFinishTagObs.TagId as IAWCTag;
                }
            }
        }

        // Call SetFinishTagId(IAWCTag) to correctly set the FinishTagId
        public void SetFinishTagId(IAWCTag awcTag)
        {
            // Stores a copy made by the factory, with the same cast rules as the constructor.
            this.FinishTagId = EPCEncodingFactory.Create((EPCEncoding)awcTag) as IAWCTag;
        }

    }
}

// Stand-in for the outside library's host client base (RenleTro.CabineTRACK.CALVENEX.HostControl).
// It holds the delegate types and events of the station's link to the host server; the working
// client is CoreClientControl, which talks to the HostServer stand-in (stubs/HostServer) over
// TCP with one JSON object per line (see HostProtocol.cs).
using RenleTro.Threading;

namespace RenleTro.CabineTRACK.CALVENEX
{
    public abstract class HostControl : ThreadManager
    {
        public delegate void ConnectionStatusChangedDelegate(object sender, bool success, StationLogOnReply logOnReply);
        public delegate void DuplicateTagProducedDelegate(TagObservation obs, bool stationDuplicate);
        public delegate void TagObservationSentDelegate(object sender, int recordId);
        public delegate void TagObservationStoredDelegate(object sender, int recordId);

        public event ConnectionStatusChangedDelegate ConnectionStatusChanged;
        public event DuplicateTagProducedDelegate DuplicateTagProduced;
        public event TagObservationSentDelegate TagObservationSent;
        public event TagObservationStoredDelegate TagObservationStored;

        protected void OnConnectionStatusChanged(bool success, StationLogOnReply logOnReply)
        {
            ConnectionStatusChanged?.Invoke(this, success, logOnReply);
        }

        protected void OnDuplicateTagProduced(TagObservation obs, bool stationDuplicate)
        {
            DuplicateTagProduced?.Invoke(obs, stationDuplicate);
        }

        protected void OnTagObservationSent(int recordId)
        {
            TagObservationSent?.Invoke(this, recordId);
        }

        protected void OnTagObservationStored(int recordId)
        {
            TagObservationStored?.Invoke(this, recordId);
        }
    }
}

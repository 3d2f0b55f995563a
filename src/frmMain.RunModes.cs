/*
 * Two enums nested in the partial main form: RunStateSR lists a sequence of steps that starts at
 * Startup, and RunModes lists the form's operating modes. Idle is the first RunModes member, so it
 * is the default value of any RunModes field.
 */
using System.Windows.Forms;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        enum RunStateSR
        {
            Startup,
            ReadTag,
            SelectLocationCode,
            SelectDefectCode,
            SelectQuantity,
            SelectObsType
        }
        /// <summary>
        /// Protected rather than private, so forms derived from frmMain can read and set these
        /// modes.
        /// </summary>
        protected enum RunModes
        {
            Idle,
            TagInitialization,
            ReadTags,
            RecodeTags,
            ReadTagForItemNumber,
            KillTags,
            ReadTagForKill,
            RepairFinishTags,
            ReadTagForRepairFinish,
            InitPlacard,
            Clamping,
            SingleTagRSSI,
            ScrapAndRepair,
            AutoPOTS,
            RewriteTags,
            ReadTagForRewrite,
            EmployeeTagInit,
            BayTagInit
        }
    }
}

using System.Windows.Forms;

using RenleTro.General;
using RenleTro.RFID.ThingMagic;
using RenleTro.CabineTRACK.CALVENEX;
using RenleTro.CabineTRACK.CALVENEX.Comm;
using RenleTro.CabineTRACK.CALVENEX.Calibration;
using RenleTro.CabineTRACK.CALVENEX.EF30;
using RenleTro.CabineTRACK.CALVENEX.Inspection;
using RenleTro.CabineTRACK.CALVENEX.AOG;
using RenleTro.CabineTRACK.Database;
using RenleTro.CabineTRACK.RGStation;
using RenleTro.CabineTRACK.CALVENEX.RGStation;
using RenleTro.CabineTRACK.CALVENEX.PrintingCTS622;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Printing;

using System.Management;
using System.Dynamic;

using CabineTRACK.CALVENEX.RGStation.Properties;
using RenleTro.Melrera;
using RenleTro.Melrera.CALVENEX;
using CabineTRACK.CALVENEX.RGStation;
using System.Data.SqlClient;
using System.Reflection.Emit;
using RenleTro.RFID.EPCglobal;
using System.ServiceProcess;
using RenleTro.FTDI;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Steps of the defect-reporting sequence, listed in the order they run: read the tag, then
        /// choose the location, defect, quantity and observation type.
        /// </summary>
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
        /// The station's run modes. Idle is the first member and so is the default value of a
        /// RunModes field that has not been set. Several modes come in pairs, where a ReadTagFor
        /// step reads a tag before the matching action.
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

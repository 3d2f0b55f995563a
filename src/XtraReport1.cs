using System;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace CabineTRACK.CALVENEX.RGStation
{
    /// <summary>
    /// The salvage pallet report: its parameters head the page and DataSource holds the pallet's
    /// line items (PalletLineItem: ItemCode, Description, Qty), one row each.
    /// </summary>
    internal class XtraReport1 : XtraReport
    {
        /// <summary>Pallet id.</summary>
        internal Parameter GUFyODv5Ut;
        /// <summary>Report heading.</summary>
        internal Parameter iiBypEmpY7;
        /// <summary>Location id.</summary>
        internal Parameter NCOyDJvHbC;
        /// <summary>Badge number of the user closing the pallet.</summary>
        internal Parameter LiUykokRZH;
        /// <summary>Print date.</summary>
        internal Parameter jRfy3wfh1R;

        public XtraReport1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            GUFyODv5Ut = new Parameter { Name = "PalletId", Description = "Pallet Id" };
            iiBypEmpY7 = new Parameter { Name = "Heading", Description = "Heading" };
            NCOyDJvHbC = new Parameter { Name = "LocationId", Description = "Location Id" };
            LiUykokRZH = new Parameter { Name = "BadgeNumber", Description = "Badge Number" };
            jRfy3wfh1R = new Parameter { Name = "PrintDate", Description = "Date", Value = DateTime.Now };
            Name = "PalletReport";
            Parameters.AddRange(new Parameter[] { GUFyODv5Ut, iiBypEmpY7, NCOyDJvHbC, LiUykokRZH, jRfy3wfh1R });
        }
    }
}

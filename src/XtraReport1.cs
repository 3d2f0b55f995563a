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
        internal Parameter paramPalletId;
        /// <summary>Report heading.</summary>
        internal Parameter paramHeading;
        /// <summary>Location id.</summary>
        internal Parameter paramLocationId;
        /// <summary>Badge number of the user closing the pallet.</summary>
        internal Parameter paramBadgeNumber;
        /// <summary>Print date.</summary>
        internal Parameter paramPrintDate;

        public XtraReport1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            paramPalletId = new Parameter { Name = "PalletId", Description = "Pallet Id" };
            paramHeading = new Parameter { Name = "Heading", Description = "Heading" };
            paramLocationId = new Parameter { Name = "LocationId", Description = "Location Id" };
            paramBadgeNumber = new Parameter { Name = "BadgeNumber", Description = "Badge Number" };
            paramPrintDate = new Parameter { Name = "PrintDate", Description = "Date", Value = DateTime.Now };
            Name = "PalletReport";
            Parameters.AddRange(new Parameter[] { paramPalletId, paramHeading, paramLocationId, paramBadgeNumber, paramPrintDate });
        }
    }
}

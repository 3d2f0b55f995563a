/*
 * Covers two pallet features. The first is SalvagePalletStore persisting rows in a temporary
 * directory: rows are added, the store is closed, and a new store over the same directory must
 * read and delete them. The second is pallet printing: three tags are grouped into line items,
 * bound to XtraReport1 with a pallet id, and printed with RGSTATION_PRINT_DIR pointing at the same
 * directory, and the single output file is then checked as text. Dispose removes the directory and
 * everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CabineTRACK.CALVENEX.RGStation;
using RenleTro.CabineTRACK.CALVENEX;
using Xunit;

namespace RGStation.Tests
{
    public class PalletTests : IDisposable
    {
        /// <summary>
        /// Not created here. Dispose checks that it exists because a test may never cause it to be
        /// created.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "rgstation-pallet-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Only the item number and serial vary, so two tags for the same item differ only by
        /// serial.
        /// </summary>
        private static CALVENEX96 Tag(string item, ushort serial)
        {
            return new CALVENEX96(FilterValues.Component, ProcessCodes.None, item, 1, 2, 3, new DateTime(2024, 5, 6), 1, serial);
        }

        [Fact]
        public void SalvagePalletRowsSurviveReopenAndAreDeleted()
        {
            string first = Tag("AB12", 1).GetHexStringFull();
            string second = Tag("AB12", 2).GetHexStringFull();
            var store = new SalvagePalletStore(_dir);
            // Initialize is called before any other use, both here and after the reopen.
            store.Initialize();
            store.AddRow(first, null, 1, 1, "4711");
            store.AddRow(second, null, 1, 1, "4711");
            // Closing and then opening a second instance shows that the rows come from disk rather
            // than from the first object's memory.
            store.Close();

            var reopened = new SalvagePalletStore(_dir);
            reopened.Initialize();
            Assert.Equal(2, reopened.NumRows);
            List<TagObservation> rows = null;
            Assert.True(reopened.GetResults(reopened.NumRows, ref rows));
            // Both sides are sorted because the store's row order is not part of what is checked.
            Assert.Equal(new[] { first, second }.OrderBy(s => s), rows.Select(r => r.EPCData).OrderBy(s => s));
            Assert.All(rows, r => Assert.Equal("4711", r.UserId));

            // A row is deleted by the same hex EPC and the same 1 it was added with.
            reopened.DeleteRow(first, 1);
            Assert.Equal(1, reopened.NumRows);
            // Asking for up to 10 rows when only one remains must return just that row.
            Assert.True(reopened.GetResults(10, ref rows));
            Assert.Equal(second, Assert.Single(rows).EPCData);
            reopened.Close();
        }

        [Fact]
        public void PalletReportCarriesPalletIdAndLineItemQuantities()
        {
            var group = new PalletGroup();
            group.AddProduct(Tag("AB12", 1), null, "03", 1);
            group.AddProduct(Tag("AB12", 2), null, "03", 1);
            group.AddProduct(Tag("CD34", 3), null, "03", 1);
            // Saved and restored in finally because environment variables are shared by the whole
            // process.
            string saved = Environment.GetEnvironmentVariable("RGSTATION_PRINT_DIR");
            Environment.SetEnvironmentVariable("RGSTATION_PRINT_DIR", _dir);
            try
            {
                using (var report = new XtraReport1())
                {
                    report.paramPalletId.Value = "12345-AZ";
                    report.DataSource = group.GetLineItems().Values;
                    ReportPrinter.PrintReport(report, false);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("RGSTATION_PRINT_DIR", saved);
            }

            string text = File.ReadAllText(Assert.Single(Directory.GetFiles(_dir)));
            Assert.Contains("PalletId: 12345-AZ", text);
            // The two AB12 tags merge into one line item with Qty=2. The item code is the "03"
            // passed to AddProduct followed by the item number.
            Assert.Contains("ItemCode=03AB12; Description=; Qty=2", text);
            Assert.Contains("ItemCode=03CD34; Description=; Qty=1", text);
        }
    }
}

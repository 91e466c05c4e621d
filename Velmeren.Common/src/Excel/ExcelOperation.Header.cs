/*
 * Reads and writes the worksheet's page-setup header and footer text through late-bound dynamic
 * calls. Each method gets PageSetup from the excelSheet field, adds it to a new ComStack, and
 * disposes that stack when the using block ends.
 */
using System;
using System.Drawing.Imaging;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        /// <summary>
        /// Sets all six header and footer slots through one PageSetup reference. The single-value
        /// setters each fetch it separately.
        /// </summary>
        public void SetHeaderAndFooter(string leftHeader, string centerHeader, string rightHeader, string leftFooter, string centerFooter, string rightFooter)
        {
            using (ComStack m = new ComStack())
            {
                dynamic pageSetup = m.Add(this.excelSheet.PageSetup);
                pageSetup.LeftHeader = leftHeader;
                pageSetup.CenterHeader = centerHeader;
                pageSetup.RightHeader = rightHeader;
                pageSetup.LeftFooter = leftFooter;
                pageSetup.CenterFooter = centerFooter;
                pageSetup.RightFooter = rightFooter;
            }
        }

        public void SetLeftHeader(string value)
        {
            using (ComStack m = new ComStack())
            {
                // The dynamic setter binds LeftHeader by name at run time, so a wrong member name
                // only fails when this line runs.
                m.Add(this.excelSheet.PageSetup).LeftHeader = value;
            }
        }

        public void SetCenterHeader(string value)
        {
            using (ComStack m = new ComStack())
            {
                m.Add(this.excelSheet.PageSetup).CenterHeader = value;
            }
        }

        public void SetRigthHeader(string value)
        {
            using (ComStack m = new ComStack())
            {
                m.Add(this.excelSheet.PageSetup).RightHeader = value;
            }
        }

        public string GetLeftHeader()
        {
            using (ComStack m = new ComStack())
            {
                // The header is read and converted to string before the using block disposes the
                // ComStack.
                return m.Add(this.excelSheet.PageSetup).LeftHeader;
            }
        }

        public string GetCenterHeader()
        {
            using (ComStack m = new ComStack())
            {
                return m.Add(this.excelSheet.PageSetup).CenterHeader;
            }
        }
    }
}

using System;
using System.Drawing.Imaging;

namespace Velmeren.Common.Excel
{
    public partial class ExcelOperation : IDisposable
    {
        public void SetHeaderAndFooter(string leftHeader, string centerHeader, string rightHeader, string leftFooter, string centerFooter, string rightFooter)
        {
            using (ComStack m = new ComStack())
            {
                // PageSetup is fetched once and registered with the ComStack so the single COM
                // object is released when the block ends, after all six assignments.
                dynamic objs = m.Add(this.excelSheet.PageSetup);
                objs.LeftHeader = leftHeader;
                objs.CenterHeader = centerHeader;
                objs.RightHeader = rightHeader;
                objs.LeftFooter = leftFooter;
                objs.CenterFooter = centerFooter;
                objs.RightFooter = rightFooter;
            }
        }

        public void SetLeftHeader(string value)
        {
            using (ComStack m = new ComStack())
            {
                // The PageSetup reference is never held in a local; Add returns it so the one
                // property can be set before the stack releases it.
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
            string str;
            using (ComStack m = new ComStack())
            {
                // The value is copied out inside the using block because disposing the ComStack
                // releases the PageSetup object it was read from.
                str = m.Add(this.excelSheet.PageSetup).LeftHeader;
            }
            return str;
        }

        public string GetCenterHeader()
        {
            string str;
            using (ComStack m = new ComStack())
            {
                str = m.Add(this.excelSheet.PageSetup).CenterHeader;
            }
            return str;
        }
    }
}

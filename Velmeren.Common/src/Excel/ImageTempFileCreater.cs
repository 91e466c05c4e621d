/*
 * Writes an image to a file in the temp folder when constructed and deletes that file on Dispose,
 * logging rather than throwing if the delete fails; TempFilePath is usable only until disposal.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using Velmeren.Common.Log;

namespace Velmeren.Common.Excel
{
    internal class ImageTempFileCreater : IDisposable
    {
        public ImageTempFileCreater(Image img)
        {
            //TmpFileは ApplicationName_ドメインID_日時.tmp とする
            this.TempFilePath = Path.Combine(System.IO.Path.GetTempPath(), Thread.GetDomain().SetupInformation.ApplicationName + "_" + Thread.GetDomainID() + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".tmp");
            img.Save(this.TempFilePath);
        }

        /// <summary>
        /// 作成したテンプファイルのフルパス
        /// </summary>
        public string TempFilePath { get; private set; }

        #region IDisposable メンバ

        /// <summary>
        /// Implemented explicitly, so it is reached through IDisposable or a using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            try
            {
                File.Delete(this.TempFilePath);
            }
            catch (System.Exception ex)
            {
                VelmerenLogger.Log(ex);
            }
        }

        #endregion
    }
}

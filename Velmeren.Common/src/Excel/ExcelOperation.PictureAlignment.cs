/*
 * Places a picture shape within a cell: it works out the picture's width and height from the
 * sizing mode, then its left and top from the alignment, raises negative offsets to zero, and
 * passes all four values to SetShapeAlignment. The cell and shape are dynamic, so only their
 * Width, Height, Left and Top members are read and nothing is type-checked at compile time.
 */
namespace Velmeren.Common.Excel
{
    using System;

    public partial class ExcelOperation : IDisposable
    {
        protected void SetPictureAlignment(dynamic shape, dynamic cell, PictureSize pictureSize, PictureAlignment pictureAlignment)
        {
            double pictureLeft = 0.0, pictureTop = 0.0, pictureWidth = 0.0, pictureHeight = 0.0;

            if (pictureSize == PictureSize.CellFit)
            {
                pictureWidth = cell.Width;
                pictureHeight = cell.Height;
            }
            else if (pictureSize == PictureSize.CellFitInside)
            {
                // The inside modes shrink the cell box by 2 on each axis; for example, a 64x20
                // cell gives a 62x18 picture.
                pictureWidth = cell.Width - 2;
                pictureHeight = cell.Height - 2;
            }
            else if (pictureSize == PictureSize.CellFitKeepAspectRatio)
            {
                // Scaling by the smaller ratio keeps the aspect ratio and fits both dimensions;
                // for example, a 100x40 cell and a 200x50 shape give ratios 0.5 and 0.8, so 0.5 is
                // used and the picture becomes 100x25.
                double widthScale = cell.Width / shape.Width;
                double heightScale = cell.Height / shape.Height;
                double scale = Math.Min(widthScale, heightScale);
                pictureWidth = shape.Width * scale;
                pictureHeight = shape.Height * scale;
            }
            else if (pictureSize == PictureSize.CellFitInsideKeepAspectRatio)
            {
                double widthScale = (double)(cell.Width - 2) / shape.Width;
                double heightScale = (double)(cell.Height - 2) / shape.Height;
                double scale = Math.Min(widthScale, heightScale);
                pictureWidth = shape.Width * scale;
                pictureHeight = shape.Height * scale;
            }
            else
            {
                // Any other size mode keeps the shape's current width and height.
                pictureWidth = shape.Width;
                pictureHeight = shape.Height;
            }

            // Centered modes add half the space left over in the cell, and right or bottom modes
            // add all of it; any other alignment falls back to the cell's top-left corner.
            if (pictureAlignment == PictureAlignment.TopLeft)
            {
                pictureLeft = cell.Left;
                pictureTop = cell.Top;
            }
            else if (pictureAlignment == PictureAlignment.TopCenter)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth) / 2;
                pictureTop = cell.Top;
            }
            else if (pictureAlignment == PictureAlignment.TopRight)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth);
                pictureTop = cell.Top;
            }
            else if (pictureAlignment == PictureAlignment.MiddleLeft)
            {
                pictureLeft = cell.Left;
                pictureTop = cell.Top + (cell.Height - pictureHeight) / 2;
            }
            else if (pictureAlignment == PictureAlignment.MiddleCenter)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth) / 2;
                pictureTop = cell.Top + (cell.Height - pictureHeight) / 2;
            }
            else if (pictureAlignment == PictureAlignment.MiddleRight)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth);
                pictureTop = cell.Top + (cell.Height - pictureHeight) / 2;
            }
            else if (pictureAlignment == PictureAlignment.BottomLeft)
            {
                pictureLeft = cell.Left;
                pictureTop = cell.Top + (cell.Height - pictureHeight);
            }
            else if (pictureAlignment == PictureAlignment.BottomCenter)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth) / 2;
                pictureTop = cell.Top + (cell.Height - pictureHeight);
            }
            else if (pictureAlignment == PictureAlignment.BottomRight)
            {
                pictureLeft = cell.Left + (cell.Width - pictureWidth);
                pictureTop = cell.Top + (cell.Height - pictureHeight);
            }
            else
            {
                pictureLeft = cell.Left;
                pictureTop = cell.Top;
            }

            // A picture larger than the cell gets a negative leftover, so the offset can fall
            // before the cell; only a value below zero is clamped, for example Left 10, cell width
            // 50 and picture width 80 centered gives 10 + (50 - 80) / 2 = -5, which becomes 0.
            if (pictureLeft < 0)
                pictureLeft = 0;
            if (pictureTop < 0)
                pictureTop = 0;

            SetShapeAlignment(shape, pictureLeft, pictureTop, pictureWidth, pictureHeight);
        }
    }
}

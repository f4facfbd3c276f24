namespace Infragistics.Win.UltraWinSchedule
{
    #region Using Directives

    using System;
    using System.Drawing;

    using Infragistics.Shared;

    using Image = System.Drawing.Image;
    using Graphics = System.Drawing.Graphics;
    using SolidBrush = System.Drawing.SolidBrush;
    using PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode;

    #endregion // Using Directives

    /// <summary>
    /// A class used to create a clock image.
    /// </summary>
    internal class Clock
    {
        #region Constants

        private const int DEFAULT_SIZE = 16;

        #endregion // Constants

        #region Private Members

        private static Color color_am_face = SystemColors.Window;
        private static Color color_am_hands = SystemColors.WindowText;
        private static Color color_am_face_selected = SystemColors.Highlight;
        private static Color color_am_hands_selected = SystemColors.HighlightText;

        #endregion // Private Members

        #region Public Methods

        /// <summary>
        /// Gets a clock image based on the colors of the appearance.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <param name="appearance">Appearance</param>
        /// <returns>An image of a clock of size 16x16.</returns>
        public static Image GetClockImage(DateTime time, AppearanceData appearance)
        {
            // Use the appearance to set the colors

            Color colorAmFace = color_am_face;
            Color colorAmHands = color_am_hands;

            if (appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
            {
                colorAmFace = appearance.BackColor;
            }

            if (appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
            {
                colorAmHands = appearance.ForeColor;
            }

            return Clock.GetClockImage(time, colorAmFace, colorAmHands);
        }

        /// <summary>
        /// Gets a clock image based, where 12am is white and pm is black.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <returns>An image of a clock of size 16x16.</returns>
        public static Image GetClockImage(DateTime time)
        {
            return Clock.GetClockImage(time, Clock.DEFAULT_SIZE, color_am_face, color_am_hands);
        }

        /// <summary>
        /// Gets a clock image based, where 12am is white and pm is black.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <param name="selected">Boolean stating whether day should be drawn as selected.</param>
        /// <returns>An image of a clock of size 16x16.</returns>
        public static Image GetClockImage(DateTime time, bool selected)
        {
            return Clock.GetClockImage(time, Clock.DEFAULT_SIZE, selected);
        }

        /// <summary>
        /// Gets a clock image based, where 12am is colorAmFace and pm is colorAmHands.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <param name="colorAmFace">Color to draw as 12am</param>
        /// <param name="colorAmHands">Color to draw as clock hands or 12pm.</param>
        /// <returns>An image of a clock of size 16x16.</returns>
        public static Image GetClockImage(DateTime time, Color colorAmFace, Color colorAmHands)
        {
            return Clock.GetClockImage(time, Clock.DEFAULT_SIZE, colorAmFace, colorAmHands);
        }

        /// <summary>
        /// Gets a clock image based on size.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <param name="size">Returns image of this size.</param>
        /// <param name="selected">Boolean stating whether day should be drawn as selected.</param>
        /// <returns>An image of a clock of this size.</returns>
        public static Image GetClockImage(DateTime time, int size, bool selected)
        {
            if (!selected)
                return Clock.GetClockImage(time, size, color_am_face, color_am_hands);

            return Clock.GetClockImage(time, size, color_am_face_selected, color_am_hands_selected);
        }

        /// <summary>
        /// Gets a clock image based on size.
        /// </summary>
        /// <param name="time">The time to draw.</param>
        /// <param name="size">Returns image of this size.</param>
        /// <param name="colorAmFace">Clock color at 12am.  This will be the clock background color at 12pm. 12am is used as it is indicated by the hands.</param>
        /// <param name="colorAmHands">The color the hands of the clock are drawn as.  This is the clock back color for times 12pm-12am.</param>
        /// <returns>An image of a clock of this size.</returns>
        public static Image GetClockImage(DateTime time, int size, Color colorAmFace, Color colorAmHands)
        {
            // Integer division happens before Math.Max, so the scale is a whole number: size 16 to
            // 31 gives 1, size 32 gives 2, size 48 gives 3. Sizes under 16 are floored to 1.
            double small = Math.Max(size / Clock.DEFAULT_SIZE, 1);//Because smaller and larger sizes mess up the look of the clock, multiply all lengths by ratios.
            Bitmap newImage = new Bitmap(size, size);

            SolidBrush faceSide = null;
            Pen handSide = null;

            Graphics gfx = Graphics.FromImage(newImage);

            // Radius measured so that the circle fits inside the bitmap. For even sizes it drops
            // half a pixel: size 16 gives 7.5 and a 15-pixel circle, while size 15 gives 7.5 with
            // no trim.
            double width = (double)size / (double)2 - ((size + 1) % 2) / (double)2;

            // Hours 0 to 11 draw the face in colorAmFace with hands in colorAmHands. From 12 on,
            // the two colours swap so afternoon reads as a dark face.
            if (time.Hour < 12)
            {
                faceSide = new SolidBrush(colorAmFace);
                handSide = new Pen(colorAmHands);
            }
            else
            {
                faceSide = new SolidBrush(colorAmHands);
                handSide = new Pen(colorAmFace);
            }

            gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

            gfx.FillEllipse(faceSide, 0, 0, (int)(width * 2), (int)(width * 2));

            // The outline always uses colorAmHands, whatever the half of the day, so an afternoon
            // clock's rim matches its face. This pen is never disposed here.
            gfx.DrawEllipse(new Pen(colorAmHands, 1), 0, 0, (int)(width * 2), (int)(width * 2));

            // The centre is truncated to whole pixels, so 7.5 becomes 7.
            int curX, curY; curX = curY = (int)(width);

            // The marks and hands are kept one pixel inside the outline so they don't overdraw it.
            width -= 1;

            int shiftX, shiftY, largShiftX, largShiftY; double ratioOfSeg;

            // Hour marks: i/6 of pi radians gives 30 degrees per hour. Sine gives x and cosine
            // gives y, with y subtracted, so i = 12 lands straight up.
            for (int i = 1; i <= 12; i++)
            {
                ratioOfSeg = i / (double)6;

                shiftX = (int)(width * Math.Sin(ratioOfSeg * Math.PI));
                shiftY = (int)(width * Math.Cos(ratioOfSeg * Math.PI));

                // At scale 2 or more, each mark is a short tick from radius (width - small) out to
                // width. At scale 1 it is a single pixel.
                if (small > 1.5)
                {
                    largShiftX = (int)((width - small) * Math.Sin(ratioOfSeg * Math.PI));
                    largShiftY = (int)((width - small) * Math.Cos(ratioOfSeg * Math.PI));

                    gfx.DrawLine(handSide, curX + largShiftX, curY - largShiftY, curX + shiftX, curY - shiftY);
                }
                else
                    newImage.SetPixel(curX + shiftX, curY - shiftY, handSide.Color);
            }

            // The minute hand turns pi per 30 minutes, so minute 15 points right and minute 30
            // points down.
            ratioOfSeg = time.Minute / (double)30;

            // At scale 1 the hands start one pixel right of and below the marks' centre, which
            // shifts them onto the lower-right of the even-sized centre.
            if (small < 1.5)
                curX = curY = curY + 1;

            shiftX = (int)(width * Math.Sin(ratioOfSeg * Math.PI));
            shiftY = (int)(width * Math.Cos(ratioOfSeg * Math.PI));

            gfx.DrawLine(handSide, curX, curY, curX + shiftX, curY - shiftY);

            // The hour hand uses the whole hour (0 to 23) with no minute fraction, so it jumps on
            // the hour. Hours past 12 wrap around, since 2 pi is a full turn. It is drawn at 70%
            // of the minute hand's length.
            ratioOfSeg = time.Hour / (double)6;

            shiftX = (int)((width * .7) * Math.Sin(ratioOfSeg * Math.PI));
            shiftY = (int)((width * .7) * Math.Cos(ratioOfSeg * Math.PI));

            gfx.DrawLine(handSide, curX, curY, curX + shiftX, curY - shiftY);

            // Only the graphics, brush and hand pen are released. The bitmap goes to the caller,
            // who owns and must dispose it.
            gfx.Dispose();
            faceSide.Dispose();
            handSide.Dispose();

            return newImage;
        }

        #endregion // Public Methods
    }
}

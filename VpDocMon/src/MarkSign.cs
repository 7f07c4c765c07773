/*
 * Tracks one selection rectangle drawn over a zoomed image, keeping its corner both in display
 * pixels (TopLeft, RightMostX/Y, theRectangle) and in unzoomed image pixels (TopLeftReal),
 * converting between the two with MainForm.ImageSizePercent. SetStartPoint seeds the mouse origin
 * that SetMove measures its deltas from, SetWidth and SetHeight move the right or bottom edge, and
 * the hit tests tell a move from an edge grab. While not in expert mode and either Common.myCtrl
 * or Common.myTextCtrl reports started, moves and the dragging and resizing flags are frozen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace VpDocMon
{
    public class MarkSign : UserControl
    {
        /// <summary>
        /// Size is in display pixels and can become negative when SetWidth or SetHeight places an
        /// edge left of or above TopLeft.
        /// </summary>
        Rectangle theRectangle;
        /// <summary>
        /// Corner in unzoomed image pixels, recomputed from TopLeft on every SetMove.
        /// </summary>
        Point TopLeftReal;
        /// <summary>
        /// Unzoomed right and bottom edges, assigned only in the constructor and by MarkReset.
        /// </summary>
        int RightMostXReal, RightMostYReal;
        Point startPoint;
        /// <summary>
        /// Last mouse position seen, so SetMove can apply only the movement since the previous
        /// call.
        /// </summary>
        Point oldPoint;
        /// <summary>
        /// Display-space corner used by all the hit tests.
        /// </summary>
        Point TopLeft;
        MainForm myForm;
        /// <summary>
        /// Display-space right and bottom edges, used as exclusive upper bounds by the hit tests.
        /// </summary>
        int RightMostX, RightMostY;
        int clickOffsetX, clickOffsetY;
        Size SizeLoc;

        bool isDragging = false;
        bool isResizing = false;

        public MarkSign(MainForm theForm)
        {
            myForm = theForm;
            TopLeft = new Point(2, 2);
            if (Common.bIsExpertMode)
            {
                // TopLeftReal is still (0,0) here because it is assigned further down, so this
                // rectangle only contributes its size; expert mode starts with an empty box,
                // otherwise with a 200 by 100 one.
                theRectangle = new Rectangle(TopLeftReal, new Size(0, 0));
            }
            else
            {

                theRectangle = new Rectangle(TopLeftReal, new Size(200, 100));

            }
            // At 50% zoom the right edge is 2 + 200*50/100 = 102 and the bottom edge is 2 +
            // 100*50/100 = 52.
            RightMostX = TopLeft.X + theRectangle.Width * myForm.ImageSizePercent / 100;
            RightMostY = TopLeft.Y + theRectangle.Height * myForm.ImageSizePercent / 100;


            TopLeftReal = new Point(2, 2);
            // Unzoomed edges ignore the zoom: 2 + 200 = 202 and 2 + 100 = 102.
            RightMostXReal = TopLeftReal.X + theRectangle.Width;
            RightMostYReal = TopLeftReal.Y + theRectangle.Height;
        }

        /// <summary>
        /// Zeroes the corners and edges but leaves theRectangle's size, so GetRectSize still
        /// reports the old size.
        /// </summary>
        public void MarkReset()
        {
            RightMostX = 0;
            RightMostY = 0;
            RightMostXReal = 0;
            RightMostYReal = 0;
            TopLeft = new Point(0, 0);
            TopLeftReal = new Point(0, 0);
        }

        public void SetTopLeft(Point Pnt)
        {
            TopLeft = new Point(Pnt.X, Pnt.Y);
        }
        /// <summary>
        /// Returns absolute values because an edge dragged past TopLeft leaves a negative extent; a
        /// width of -40 is reported as 40.
        /// </summary>
        public Size GetRectSize()
        {
            int Width, Height;
            if (theRectangle.Width > 0)
            {
                Width = theRectangle.Width;
            }
            else 
            {
                Width = - theRectangle.Width;
            }

            if (theRectangle.Height > 0)
            {
                Height = theRectangle.Height;
            }
            else 
            {
                Height = - theRectangle.Height;
            }
            SizeLoc = new Size(Width, Height);
            return SizeLoc;
        }

        /// <summary>
        /// Scales the display size back to image pixels, e.g. 100 display pixels at 50% become 200;
        /// the sign is kept, and integer division truncates.
        /// </summary>
        public Size GetRectSizeReal()
        {
            int Width = theRectangle.Width * 100 / myForm.ImageSizePercent;
            int Height = theRectangle.Height * 100 / myForm.ImageSizePercent;
            SizeLoc = new Size(Width, Height);
            return SizeLoc;
        }
        public Point GetStartPoint()
        {
            return startPoint;
        }

        /// <summary>
        /// Rebuilds the display corner from the unzoomed one and shifts it by any negative extent
        /// so it names the visual top-left; TopLeftReal (100,100) at 50% gives (50,50), and a width
        /// of -20 moves X to 30.
        /// </summary>
        public Point GetTopLeft()
        {
            Point tmpPoint = new Point();
            tmpPoint.X = TopLeftReal.X * myForm.ImageSizePercent / 100;
            tmpPoint.Y = TopLeftReal.Y * myForm.ImageSizePercent / 100;
            if (theRectangle.Height < 0)
            {
                tmpPoint.Y = tmpPoint.Y + theRectangle.Height;    
            }
            if (theRectangle.Width < 0)
            {
                tmpPoint.X = tmpPoint.X + theRectangle.Width;
            }
            return tmpPoint;
        }

        public Point GetTopLeftReal()
        {
            return new Point() { X = TopLeftReal.X, Y = TopLeftReal.Y };
        }

        /// <summary>
        /// Strict comparisons exclude the edges themselves; when the right or bottom edge lies
        /// before TopLeft, no point matches.
        /// </summary>
        public bool InsideRectangle(int X, int Y)
        {
            if (X > TopLeft.X && X < RightMostX && Y > TopLeft.Y && Y < RightMostY) return true;
            else return false;
        }
        public bool InsideWidth(int X)
        {
            if (X > TopLeft.X && X < RightMostX) return true;
            else return false;
        }
        public bool InsideHeight(int Y)
        {
            if (Y > TopLeft.Y && Y < RightMostY) return true;
            else return false;
        }

        /// <summary>
        /// An 8-pixel grab band around the bottom edge: with RightMostY 102 it accepts Y from 96
        /// through 103.
        /// </summary>
        public bool IsHeightLimit(int Y)
        {
            if (Y >= RightMostY - 6 && Y < RightMostY + 2) return true;
            else return false;
        }

        public bool IsWidthLimit(int X)
        {
            if (X >= RightMostX - 6 && X < RightMostX + 2) return true;
            else return false;
        }

        /// <summary>
        /// TopLeft stays fixed, so a Y above TopLeft.Y yields a negative height.
        /// </summary>
        public void SetHeight(int Y)
        {
            RightMostY = Y;
            theRectangle.Height = Y - TopLeft.Y;

        }

        /// <summary>
        /// Moves are ignored while not in expert mode and either control reports started.
        /// </summary>
        public void SetMove(Point Pnt)
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return;
            }
            else
            {
                // Example: TopLeft (10,10), oldPoint (50,50), Pnt (55,48) gives TopLeft (15,8)
                // and, at 50% zoom, TopLeftReal (30,16).
                TopLeft.X = TopLeft.X + Pnt.X - oldPoint.X;
                TopLeftReal.X = TopLeft.X * 100 / myForm.ImageSizePercent;
                TopLeft.Y = TopLeft.Y + Pnt.Y - oldPoint.Y;
                TopLeftReal.Y = TopLeft.Y * 100 / myForm.ImageSizePercent;
                // Edges shift by the same delta so the size is kept; the unzoomed edges are left
                // as they were.
                RightMostX = RightMostX + Pnt.X - oldPoint.X;
                RightMostY = RightMostY + Pnt.Y - oldPoint.Y;
                // Without a prior SetStartPoint, the first delta is measured from whatever
                // oldPoint last held.
                oldPoint = Pnt;
                myForm.AddToLog(String.Format("Rectangle moves to {0}, {1}", TopLeft.X, TopLeft.Y), MainForm.LogLevel.DEBUG);
            }
        }

        /// <summary>
        /// TopLeft is not changed, so the hit tests pair these new edges with the existing corner.
        /// </summary>
        public void SetRectangle(Rectangle myRect)
        {
            theRectangle = myRect;
            RightMostX = myRect.Right;
            RightMostY = myRect.Bottom;
        }

        /// <summary>
        /// Setting oldPoint too makes the first SetMove delta start from this click.
        /// </summary>
        public void SetStartPoint(Point Pnt)
        {
            startPoint = Pnt;
            oldPoint = Pnt;
            myForm.AddToLog(String.Format("Set start point to {0}, {1}", startPoint.X, startPoint.Y), MainForm.LogLevel.DEBUG);
        }

        public void SetWidth(int X)
        {
            RightMostX = X;
            theRectangle.Width = X - TopLeft.X;

        }

        /// <summary>
        /// Stores the raw event coordinates for GetOffsetX and GetOffsetY.
        /// </summary>
        public void SetClickOffset(MouseEventArgs e)
        {
            clickOffsetX = e.X;
            clickOffsetY = e.Y;
        }

        public Int32 GetOffsetX()
        {
            return clickOffsetX;
        }
        public Int32 GetOffsetY()
        {
            return clickOffsetY;
        }
        /// <summary>
        /// Ignored under the same lock as SetMove.
        /// </summary>
        public void SetResizing()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return;
            }
            else
            {
                isResizing = true;
            }

        }

        /// <summary>
        /// While locked this reports false without clearing the stored flag, so the flag shows
        /// again once the lock ends.
        /// </summary>
        public bool IsResizing()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return false;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return false;
            }
            else
            {
                return isResizing;
            }
        }
        public void SetDragging()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return;
            }
            else
            {
                isDragging = true;
            }
        }

        public bool IsDragging()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return false;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return false;
            }
            else
            {
                return isDragging;
            }
        }

        /// <summary>
        /// Clearing is also ignored while locked, so a flag set before the lock is still true after
        /// it.
        /// </summary>
        public void ResetResizing()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return;
            }
            else
            {
                isResizing = false;
            }
        }

        /// <summary>
        /// Same lock rule as ResetResizing.
        /// </summary>
        public void ResetDragging()
        {
            if ((Common.myCtrl != null) && (!Common.bIsExpertMode) && (Common.myCtrl.bIsStarted() == true))
            {
                return;
            }

            else if ((Common.myTextCtrl != null) && ((!Common.bIsExpertMode) && (Common.myTextCtrl.bIsStarted() == true)))
            {
                return;
            }
            else
            {
                isDragging = false;
            }
        }


        public void PaintMark(Point stPoint)
        {
            return;
        }

    }
}

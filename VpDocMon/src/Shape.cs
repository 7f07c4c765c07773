/*
 * A Windows Forms user control that only records whether it should be a rectangle or an ellipse,
 * defaulting to rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.AccessControl;
namespace VpDocMon
{
    public class Shape : UserControl
    {
        ShapeType shape = ShapeType.Rectangle;
        public enum ShapeType
        {
            Rectangle,
            Ellipse
        }

        public ShapeType Type
        {
            get { return shape; }
            // The value is stored without a check or a repaint.
            set { shape = value; }
        }

        public Shape()
        {

        }
    }
}

/*
 * Gives every toolbar image name the same picture, a 24 by 24 bitmap with a thin gray frame, drawn
 * anew on each read.
 */
using System.Drawing;

namespace VpDocMon.Properties
{
    // The toolbar images: blank placeholders of the buttons' size.
    internal static class Resources
    {
	private static Bitmap Blank()
	{
	    // The bitmap is 24 pixels square; the rectangle from 2, 2 with width and height 19 covers
	    // pixels 2 to 21, leaving a two-pixel margin on each side.
	    Bitmap bmp = new Bitmap(24, 24);
	    // The Graphics is disposed after drawing, but the bitmap is returned and belongs to the
	    // caller.
	    using (Graphics g = Graphics.FromImage(bmp))
		g.DrawRectangle(Pens.Gray, 2, 2, 19, 19);
	    return bmp;
	}

	/// <summary>
	/// Each property read builds a new Bitmap, so two reads of the same name give two separate
	/// objects.
	/// </summary>
	internal static Bitmap accept2 { get { return Blank(); } }
	internal static Bitmap apply1 { get { return Blank(); } }
	internal static Bitmap browser { get { return Blank(); } }
	internal static Bitmap configure { get { return Blank(); } }
	internal static Bitmap digikam { get { return Blank(); } }
	internal static Bitmap down { get { return Blank(); } }
	internal static Bitmap exit { get { return Blank(); } }
	internal static Bitmap fileprint { get { return Blank(); } }
	internal static Bitmap filequickprint { get { return Blank(); } }
	internal static Bitmap fitpage { get { return Blank(); } }
	internal static Bitmap fitwidth { get { return Blank(); } }
	internal static Bitmap folder_cyan { get { return Blank(); } }
	internal static Bitmap indeximg { get { return Blank(); } }
	internal static Bitmap info { get { return Blank(); } }
	internal static Bitmap landscape { get { return Blank(); } }
	internal static Bitmap marktext { get { return Blank(); } }
	internal static Bitmap portrait { get { return Blank(); } }
	internal static Bitmap showmark { get { return Blank(); } }
	internal static Bitmap tool_clipboard { get { return Blank(); } }
	internal static Bitmap up { get { return Blank(); } }
	internal static Bitmap view_icon { get { return Blank(); } }
	internal static Bitmap zoomin { get { return Blank(); } }
	internal static Bitmap zoomout { get { return Blank(); } }
    }
}

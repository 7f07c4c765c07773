// Stand-in for VR.PrintPreview's EnhancedPrintPreviewDialog (a third-party print preview form):
// WinForms' own PrintPreviewDialog with the page setup dialog it carries.
using System.Windows.Forms;

namespace VR.PrintPreview
{
	public class EnhancedPrintPreviewDialog : PrintPreviewDialog
	{
		public PageSetupDialog PageSetupDialog { get; set; }
	}
}

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace VpDocMon
{
    // A list of the entries of one of the agent's XML files in [VpsAgent] AdvFolder, as a tree.
    public class AdvTree : Form
    {
	protected TreeView tvEntries = new TreeView();

	public AdvTree(string sTitle, string sXmlFile)
	{
	    Text = sTitle;
	    StartPosition = FormStartPosition.CenterParent;
	    ClientSize = new Size(360, 400);
	    tvEntries.Dock = DockStyle.Fill;
	    KeyPreview = true;
	    KeyUp += new KeyEventHandler(delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) Close(); });
	    Controls.Add(tvEntries);
	    try
	    {
		XmlDocument doc = new XmlDocument();
		doc.Load(Common.AdvFolder + sXmlFile);
		AddNodes(tvEntries.Nodes, doc.DocumentElement);
		tvEntries.ExpandAll();
	    }
	    catch (Exception e)
	    {
		tvEntries.Nodes.Add(string.Format("Unable to read {0}: {1}", sXmlFile, e.Message));
	    }
	}

	private static void AddNodes(TreeNodeCollection nodes, XmlElement parent)
	{
	    foreach (XmlNode child in parent.ChildNodes)
	    {
		XmlElement element = child as XmlElement;
		if (element == null)
		    continue;
		string sText = element.GetAttribute("name");
		if (sText.Length == 0)
		    sText = element.HasChildNodes && element.FirstChild is XmlText ? element.InnerText : element.Name;
		AddNodes(nodes.Add(sText).Nodes, element);
	    }
	}
    }

    public class FormTree : AdvTree { public FormTree() : base("Index of Commercials", "commercials.xml") { } }
    public class BrowseTree : AdvTree { public BrowseTree() : base("Browse Commercials", "browse.xml") { } }
    public class SlideTree : AdvTree { public SlideTree() : base("Index of Slide shows", "slideshows.xml") { } }
    public class CustomTree : AdvTree { public CustomTree() : base("Custom Actions", "custom.xml") { } }
}

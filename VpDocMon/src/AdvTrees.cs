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
	    tvEntries.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(delegate(object sender, TreeNodeMouseClickEventArgs e) { Pick(e.Node.Tag as XmlElement); });
	    tvEntries.KeyUp += new KeyEventHandler(delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter && tvEntries.SelectedNode != null) Pick(tvEntries.SelectedNode.Tag as XmlElement); });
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
		TreeNode node = nodes.Add(sText);
		node.Tag = element;
		AddNodes(node.Nodes, element);
	    }
	}

	// What picking an entry (double-click or Enter) does: nothing, unless the list says.
	protected virtual void Pick(XmlElement entry)
	{
	}
    }

    // A picked commercial is shown on the pad for its time-out: <commercial name="..." file="..." timeout="..."/>
    public class FormTree : AdvTree
    {
	public FormTree() : base("Index of Commercials", "commercials.xml") { }

	protected override void Pick(XmlElement entry)
	{
	    int iTimeOut;
	    if (entry == null || !entry.HasAttribute("file"))
		return;
	    int.TryParse(entry.GetAttribute("timeout"), out iTimeOut);
	    WinDLL.VpsVpsSetAdFile(entry.GetAttribute("file"), iTimeOut);
	}
    }
    public class BrowseTree : AdvTree { public BrowseTree() : base("Browse Commercials", "browse.xml") { } }
    // A picked slide show's list goes to the pad: <slideshow name="..." list="..."/>
    public class SlideTree : AdvTree
    {
	public SlideTree() : base("Index of Slide shows", "slideshows.xml") { }

	protected override void Pick(XmlElement entry)
	{
	    if (entry != null && entry.HasAttribute("list"))
		WinDLL.VpsVpsSetAdList(entry.GetAttribute("list"));
	}
    }
    public class CustomTree : AdvTree { public CustomTree() : base("Custom Actions", "custom.xml") { } }
}

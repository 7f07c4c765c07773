/*
 * Pages reach the dialog as ConfigurationTreeNode objects added with AddConfigItem. Selecting a
 * node, by the user or through SetCurrentForm, moves that node's page into the right-hand panel
 * and shows its name above it. ForEachPage walks the whole tree, so Apply and Restore reach pages
 * nested under other nodes, not only those at the top level.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// The configuration dialog: the tree of pages on the left, the selected page with its
	/// name on the right, and Apply, Restore and Cancel. Apply applies every page, then raises
	/// ApplyBtn; Restore restores every page; Cancel raises CancelBtn.
	/// </summary>
	public class ConfigurationForm : Form
	{
		public event EventHandler ApplyBtn;
		public event EventHandler CancelBtn;

		public Button m_applyBtn = new Button();
		public Button m_restoreBtn = new Button();
		public Button m_cancelBtn = new Button();
		public TreeView m_tree = new TreeView();
		private Label m_pageName = new Label();
		private Panel m_pagePanel = new Panel();

		public ConfigurationForm()
		{
			Text = "VPort Configuration";
			ClientSize = new Size(904, 520);
			StartPosition = FormStartPosition.CenterScreen;

			m_tree.SetBounds(8, 8, 200, 468);
			m_tree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_tree.HideSelection = false;
			m_tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { SetCurrentForm(e.Node); };

			m_pageName.SetBounds(216, 8, 680, 24);
			m_pageName.Font = new Font(Font, FontStyle.Bold);
			m_pagePanel.SetBounds(216, 36, 680, 440);
			m_pagePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_pagePanel.AutoScroll = true;

			m_applyBtn.Text = "Apply";
			m_restoreBtn.Text = "Restore";
			m_cancelBtn.Text = "Cancel";
			Button[] buttons = { m_applyBtn, m_restoreBtn, m_cancelBtn };
			for (int i = 0; i < buttons.Length; i++)
			{
				// The buttons sit 82 pixels apart, at 656, 738 and 820, so the last one ends at
				// 895 in the 904-wide client area; anchored bottom-right, they stay in the corner
				// when the form is resized.
				buttons[i].SetBounds(656 + i * 82, 486, 75, 25);
				buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				buttons[i].Click += ClickHandler;
			}
			// Apply and Restore start disabled; SettingsPage enables them on the first edit and
			// disables them again on Restore.
			m_applyBtn.Enabled = false;
			m_restoreBtn.Enabled = false;
			// Pressing Escape now clicks Cancel, which raises CancelBtn just as a mouse click
			// does.
			CancelButton = m_cancelBtn;

			Controls.AddRange(new Control[] { m_tree, m_pageName, m_pagePanel, m_applyBtn, m_restoreBtn, m_cancelBtn });
		}

		public void AddConfigItem(TreeNode node)
		{
			m_tree.Nodes.Add(node);
		}

		/// <summary>Shows the page of the node.</summary>
		public void SetCurrentForm(TreeNode node)
		{
			// Nodes that are not ConfigurationTreeNode objects have no page, so selecting one
			// leaves the current page in place.
			ConfigurationTreeNode configNode = node as ConfigurationTreeNode;
			if (configNode == null)
				return;
			ConfigurationBaseControl control = configNode.GetConfigurationControl();
			// Only one page is in the panel at a time; the page that is removed stays referenced
			// by its node and is reused when that node is selected again.
			m_pagePanel.Controls.Clear();
			control.Location = new Point(0, 0);
			m_pagePanel.Controls.Add(control);
			m_pageName.Text = configNode.GetConfigurationName();
			// When this is called from AfterSelect, the node is already selected and nothing
			// happens; otherwise selecting it raises AfterSelect, which calls back here and stops
			// at this check.
			if (m_tree.SelectedNode != node)
				m_tree.SelectedNode = node;
		}

		/// <summary>The handler of the Apply, Restore and Cancel buttons.</summary>
		public void ClickHandler(object sender, EventArgs e)
		{
			if (sender == m_applyBtn)
			{
				ForEachPage(m_tree.Nodes, delegate(ConfigurationBaseControl page) { page.Apply(); });
				if (ApplyBtn != null)
					ApplyBtn(this, e);
			}
			else if (sender == m_restoreBtn)
			{
				ForEachPage(m_tree.Nodes, delegate(ConfigurationBaseControl page) { page.Restore(); });
			}
			else if (sender == m_cancelBtn && CancelBtn != null)
			{
				// The form is not closed here; closing is left to whatever handles CancelBtn.
				CancelBtn(this, e);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			m_tree.ExpandAll();
			base.OnLoad(e);
		}

		private static void ForEachPage(TreeNodeCollection nodes, Action<ConfigurationBaseControl> action)
		{
			foreach (TreeNode node in nodes)
			{
				ConfigurationTreeNode configNode = node as ConfigurationTreeNode;
				if (configNode != null)
					action(configNode.GetConfigurationControl());
				ForEachPage(node.Nodes, action);
			}
		}
	}
}

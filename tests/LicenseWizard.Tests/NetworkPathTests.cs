/*
 * Drives the license wizard form through its network pages, using a settings file whose path goes
 * in the LICENSESYSTEM_SETTINGS environment variable. The file lists a profile and three licences,
 * and tests append a server line when they need one. The constructor creates the native helper and
 * the profile manager, shows the form and clicks the network button. Dispose releases them in
 * reverse order and deletes the file. The current page is always the single control in
 * panelDataRight, and the tests move between pages by clicking numbered buttons and pumping
 * messages after each click.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LicenseWizard.Tests
{
	/// <summary>
	/// The network path as the form joins its pages: servers, profiles, the licence tree and the
	/// refused activation. Needs an X display (Xvfb).
	/// </summary>
	public unsafe class NetworkPathTests : IDisposable
	{
		/// <summary>
		/// MILL5 names MILL3 in its last field. It is not a top-level node and appears in the tree
		/// only once checkExpandReseller is ticked.
		/// </summary>
		private const string Licences = "profile=127.0.0.1|Default\nlicense=127.0.0.1|MILL3|Milling 3 axis|2\n" +
			"license=127.0.0.1|MILL5|Milling 5 axis|1|MILL3\nlicense=127.0.0.1|WIRE|Wire EDM|0\n";
		private readonly string m_settings = Path.Combine(Path.GetTempPath(), "wizard-net-" + Guid.NewGuid().ToString("N") + ".settings");
		private readonly LicenseWizardHelper* m_helper;
		private readonly CLicenseProfile* m_profile;
		private readonly LicenseWizardForm m_form;

		public NetworkPathTests()
		{
			File.WriteAllText(m_settings, Licences);
			// The variable is set before the helper, the profile manager and the form are created.
			// Each test instance overwrites it with its own file.
			Environment.SetEnvironmentVariable("LICENSESYSTEM_SETTINGS", m_settings);
			m_helper = Module1.CreateHelper();
			m_profile = Module1.CreateProfileManager();
			m_form = new LicenseWizardForm(m_helper, new LicenseWizardHelperManaged(m_helper), m_profile, (ClsProduct)3);
			m_form.Show();
			Click(Panel.Controls["buttonNetwork"]);
		}

		public void Dispose()
		{
			m_form.Dispose();
			Module1.ReleaseProfileManager(m_profile);
			Module1.ReleaseHelper(m_helper);
			File.Delete(m_settings);
		}

		private Button Button(int number) => (Button)m_form.Controls["button" + number];

		/// <summary>
		/// Single throws unless exactly one control is present, so every access also checks that a
		/// single page is shown.
		/// </summary>
		private Control Panel => m_form.Controls["panelDataRight"].Controls.Cast<Control>().Single();

		private static void Click(Control button)
		{
			((Button)button).PerformClick();
			// DoEvents handles the messages queued by the click before the test inspects the form.
			Application.DoEvents();
		}

		private DataGridView Grid => (DataGridView)Panel.Controls["dataGridViewServerList"];

		private TreeView Tree => (TreeView)Panel.Controls["treeLicenses"];

		private TreeLicense Licence(string code) => (TreeLicense)Node(Tree.Nodes, code).Tag;

		/// <summary>
		/// Searches the whole tree depth-first by licence code and returns the first match, or null
		/// when none matches. Every node's Tag must be a TreeLicense, or the cast throws.
		/// </summary>
		private static TreeNode Node(TreeNodeCollection nodes, string code)
		{
			foreach (TreeNode node in nodes)
			{
				TreeNode found = ((TreeLicense)node.Tag).code == code ? node : Node(node.Nodes, code);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A click on the node's text, raised through the tree as a mouse click raises it.
		/// </summary>
		private int ClickNode(string code, MouseButtons button = MouseButtons.Left)
		{
			TreeNode node = Node(Tree.Nodes, code);
			// OnNodeMouseClick is protected, so reflection raises the click as one on the node's
			// text would, at a point two pixels inside the node's bounds.
			typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, 1, node.Bounds.Left + 2, node.Bounds.Top + 2) });
			// Returns the state after the click, so a test can follow the state cycle.
			return ((TreeLicense)node.Tag).chosenState;
		}

		private void DefineServer(string name)
		{
			// The click below may not return until the prompt closes. The timer therefore ticks
			// every 200 ms on the UI thread, finds the prompt by its title, fills its only TextBox
			// and accepts it.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Define Server");
				if (prompt != null)
				{
					timer.Stop();
					prompt.Controls.OfType<TextBox>().Single().Text = name;
					prompt.AcceptButton.PerformClick();
				}
			};
			timer.Start();
			Click(Panel.Controls["buttonDefineServer"]);
		}

		private void OpenLicenceTree()
		{
			// The appended server lets Search find 127.0.0.1. button3 and then button4 move on to
			// the licence tree.
			File.AppendAllText(m_settings, "server=127.0.0.1\n");
			Click(Panel.Controls["buttonSearch"]);
			Click(Button(3));
			Click(Button(4));
		}

		[Fact]
		public void SearchDefineProfileTreeAndRefusedActivation()
		{
			// No server on the network: Next stays off.
			Click(Panel.Controls["buttonSearch"]);
			Assert.Equal(0, Grid.Rows.Count);
			Assert.False(Button(3).Enabled);
			File.AppendAllText(m_settings, "server=127.0.0.1\n");
			Click(Panel.Controls["buttonSearch"]);
			Assert.True(Button(3).Enabled);
			DefineServer("licsrv2");
			// The defined server is listed after the one that was found, and it becomes the
			// current row.
			Assert.Equal(new[] { "127.0.0.1", "licsrv2" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value.ToString()));
			Assert.Equal("licsrv2", Grid.CurrentRow.Cells["Name"].Value);
			Grid.CurrentCell = Grid.Rows[0].Cells["Name"];
			// A second search keeps the row the user chose rather than moving to the defined
			// server.
			Click(Panel.Controls["buttonSearch"]);
			Assert.Equal("127.0.0.1", Grid.CurrentRow.Cells["Name"].Value);

			Click(Button(3));
			Assert.IsType<SelectProfilePanel>(Panel);
			Assert.Equal(new object[] { "Default" }, ((ListBox)Panel.Controls["listProfiles"]).Items.Cast<object>());
			Click(Button(4));
			// Only the top-level licences are listed, and MILL5 stays hidden while reseller
			// expansion is off.
			Assert.Equal(new[] { "MILL3", "WIRE" }, Tree.Nodes.Cast<TreeNode>().Select(n => ((TreeLicense)n.Tag).code));
			Assert.False(Button(3).Enabled);
			ClickNode("MILL3");
			Assert.True(Button(3).Enabled);
			Click(Button(3));
			Assert.IsType<SelectProfilePanel>(Panel);
			Click(Button(4));
			// Going back to the profiles and forward again keeps the chosen state 1, and the tree
			// counts as unchanged.
			Assert.Equal(1, Licence("MILL3").chosenState);
			Assert.False(((ConfigNetLicsPanel)Panel).TreeHasChanged());

			Click(Button(5));
			Click(Button(3));
			Assert.IsType<FixProblemPanel>(Panel);
			// The activation is refused, so the form ends on the fix page with the refusal in its
			// text box.
			Assert.Contains("Licence refused by 127.0.0.1", m_form.Controls["richTextBox1"].Text);
		}

		[Fact]
		public void LicenceTree_ClickCycleResellerChildRightClickAndGrayedNodes()
		{
			OpenLicenceTree();
			ConfigNetLicsPanel panel = (ConfigNetLicsPanel)Panel;
			// Three clicks cycle MILL3 from 1 to 2 and back to 0, which leaves the tree unchanged.
			Assert.Equal(new[] { 1, 2, 0 }, new[] { ClickNode("MILL3"), ClickNode("MILL3"), ClickNode("MILL3") });
			Assert.False(panel.TreeHasChanged());
			// A click leaves WIRE at 0.
			Assert.Equal(0, ClickNode("WIRE"));
			Assert.Null(Node(Tree.Nodes, "MILL5"));

			((CheckBox)panel.Controls["checkExpandReseller"]).Checked = true;
			ClickNode("MILL3");
			ClickNode("MILL3");
			// With MILL3 at 2 after two clicks, one click on its child MILL5 gives 2. A right
			// click then resets MILL5 to 0.
			Assert.Equal(2, ClickNode("MILL5"));
			Assert.Equal(0, ClickNode("MILL5", MouseButtons.Right));
			Assert.True(panel.TreeHasChanged());
			Click(Button(5));
			Click(Button(4));
			// After leaving with button5 and returning with button4, MILL3 reads 0 again rather
			// than the 2 set above.
			Assert.Equal(0, Licence("MILL3").chosenState);
		}
	}
}

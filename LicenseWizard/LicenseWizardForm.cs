/*
 * Runs a license wizard dialog. On the left is a read-only rich text area for progress messages,
 * and on the right is a slot that hosts one page panel at a time. Four shared buttons change
 * meaning through the BUTTON_TYPE stored in their Tag, and four radio buttons show the current
 * step. Clicks are routed by the current page in m_Page to page-specific handlers, which move
 * between pages with SetPage. License updates run on a worker thread that hands its result back to
 * the UI thread with BeginInvoke. A close requested while that worker is alive is deferred through
 * m_delayclose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace LicenseWizard
{
	public partial class LicenseWizardForm : Form
	{
		/// <summary>
		/// Values stored in each button's Tag. Every click handler unboxes Tag back to this enum,
		/// so a button whose Tag holds anything else fails on that cast.
		/// </summary>
		private enum BUTTON_TYPE
		{
			ACTIVATE,
			BACK,
			CANCEL,
			CLOSE,
			CONFIGURE,
			CONNECT,
			FILE,
			FINISH,
			HELP,
			INSTALL,
			NEW,
			NEXT,
			NOINTERNET,
			OK,
			REFRESH,
			SAVE,
			UPDATE,
			SAVEAS,
			HOME,
			SERVER,
			MANUAL
		}

		/// <summary>
		/// The two ButtonDisplay overloads below only ever pass NONE or ON: a true bOn becomes ON
		/// and a false one becomes NONE.
		/// </summary>
		private enum DISPLAYMODE
		{
			NONE,
			ENABLED,
			VISIBLE,
			ON
		}

		/// <summary>
		/// SetWizardStep maps each value to exactly one of the four radio buttons, in declaration
		/// order.
		/// </summary>
		private enum WIZARD_STEP
		{
			TYPE,
			SERVER,
			LICENSES,
			FINISH
		}

		/// <summary>
		/// The bool is marshaled as a single byte. Instances are posted to the UI thread with
		/// BeginInvoke from the worker.
		/// </summary>
		private delegate void DelegateUpdateLicensesComplete([MarshalAs(UnmanagedType.U1)] bool result);

		private delegate void DelegateCloseForm();

		/// <summary>
		/// Set by InitPages to UpdateLicensesCompleteFinish. When null, the worker posts no
		/// completion callback.
		/// </summary>
		private DelegateUpdateLicensesComplete delegateUpdateLicensesComplete;

		/// <summary>
		/// Invoked only when m_delayclose is set. When null, finishing the worker does not close
		/// the form.
		/// </summary>
		private DelegateCloseForm delegateCloseForm;

		private unsafe LicenseWizardHelper* m_pHelper;

		/// <summary>
		/// Panel currently parented to panelDataRight, kept in sync by DisplayCurrentControl. Null
		/// means the text box spans the full width.
		/// </summary>
		private LicenseWizardPanel m_currentControl;

		private LicenseWizardHelperManaged m_helperManaged;

		private DataTable m_dtServers;

		private StandaloneNetworkPanel m_panelConnectOption;

		private ConnectToServerPanel m_panelConnectToServer;

		private InstallFromInternetPanel m_panelInstallFromInternet;

		private InstallFromFilePanel m_panelInstallFromFile;

		private FixProblemPanel m_panelFixProblem;

		private InstallStandalonePanel m_panelInstallStandalone;

		private UpdateFromInternetPanel m_panelUpdateFromInternet;

		private SwitchStandalonePanel m_panelSwitchStandalone;

		private SelectProfilePanel m_panelSelectProfile;

		private ConfigNetLicsPanel m_panelConfigNetLics;

		private TransparentLabel m_TransparentLabel;

		private bool m_debug;

		/// <summary>
		/// Decides which exit code Dispose sets. The CANCEL tag on button2 sets it, and CloseForm
		/// forces it true while a worker is alive.
		/// </summary>
		private bool m_cancelled;

		/// <summary>
		/// Set when a close is requested while the worker runs. The worker and
		/// UpdateLicensesCompleteNext check it to close once the work ends.
		/// </summary>
		private bool m_delayclose;

		private int m_MaintenanceExpiryDays;

		private int m_LicenseExpiryDays;

		private int m_activateRetry;

		/// <summary>
		/// Current page. button5_Click, IsValidated and ParseServerCodeData all branch on it.
		/// </summary>
		private LicenseWizardHelperManaged.PAGES m_Page;

		private LicenseWizardHelperManaged.PAGES m_fixPage;

		private readonly Stack<LicenseWizardHelperManaged.PAGES> m_backPages;

		private int m_requiredExpiry;

		private int m_fixCode;

		private string m_manual;

		private ClsProduct m_product;

		private DateTime m_maintenanceExpiryDate;

		private unsafe CLicenseProfile* m_pProfileManager;

		/// <summary>
		/// Latest worker started by UpdateLicensesAsync. CloseForm checks IsAlive to decide whether
		/// closing must wait.
		/// </summary>
		private Thread m_thread;

		private LicenseControls m_LicenseControls;

		private PictureBox pictureBox1;

		private Panel panelDataRight;

		private Button button2;

		private RichTextBox richTextBox1;

		private Button button3;

		private Button button4;

		private Label labelSplit;

		private Button button5;

		private RadioButton wizardStep1;

		private RadioButton wizardStep2;

		private RadioButton wizardStep3;

		private RadioButton wizardStep4;

		private Label bar1;

		private Label bar2;

		private Label bar3;

		private Button buttonMenu;

		private ContextMenuStrip contextMenuStrip;

		private ToolStripMenuItem licenseManagerToolStripMenuItem;

		private IContainer components;

		private ToolStripMenuItem aboutToolStripMenuItem;

		public LicenseWizardForm()
		{
			m_backPages = new Stack<LicenseWizardHelperManaged.PAGES>();
			// If designer setup throws, the partly built form is disposed before the exception is
			// rethrown to the caller.
			try
			{
				InitializeComponent();
			}
			catch
			{
				base.Dispose(true);
				throw;
			}
		}

		/// <summary>
		/// Shutdown order: the designer components go first. Then exactly one of SetExitCodeCancelled (cancelled) or
		/// SetExitCodeClosed (not cancelled) runs, chosen by m_cancelled. The wizard panels are disposed after
		/// that. base.Dispose sits in finally so the window handle is released even if any of these
		/// steps throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
					if (m_cancelled)
					{
						Module1.SetExitCodeCancelled();
					}
					else
					{
						Module1.SetExitCodeClosed();
					}
					if (m_panelConnectOption != null)
					{
						m_panelConnectOption.Dispose();
					}
					if (m_panelConnectToServer != null)
					{
						m_panelConnectToServer.Dispose();
					}
					if (m_panelInstallFromInternet != null)
					{
						m_panelInstallFromInternet.Dispose();
					}
					if (m_panelInstallFromFile != null)
					{
						m_panelInstallFromFile.Dispose();
					}
					if (m_panelFixProblem != null)
					{
						m_panelFixProblem.Dispose();
					}
					if (m_panelInstallStandalone != null)
					{
						m_panelInstallStandalone.Dispose();
					}
					if (m_panelUpdateFromInternet != null)
					{
						m_panelUpdateFromInternet.Dispose();
					}
					if (m_panelSwitchStandalone != null)
					{
						m_panelSwitchStandalone.Dispose();
					}
					if (m_panelSelectProfile != null)
					{
						m_panelSelectProfile.Dispose();
					}
					if (m_panelConfigNetLics != null)
					{
						m_panelConfigNetLics.Dispose();
					}
					// Keeps the form reachable up to this point, so it cannot be finalized while
					// calls that read its fields are still running.
					GC.KeepAlive(this);
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Any Tag other than CANCEL counts as a normal close for the exit code chosen in Dispose.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			BUTTON_TYPE type = (BUTTON_TYPE)((Button)sender).Tag;
			m_cancelled = type == BUTTON_TYPE.CANCEL;
			CloseForm();
		}

		/// <summary>
		/// On the switch-standalone and profile pages, the page handler reads the Tag to choose the
		/// action. On every other page button5 means BACK regardless of its Tag.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			LicenseWizardHelperManaged.PAGES page = m_Page;
			if (page != LicenseWizardHelperManaged.PAGES.SWITCH_STANDALONE_KEY)
			{
				if (page != LicenseWizardHelperManaged.PAGES.SELECT_PROFILE)
				{
					if (page != LicenseWizardHelperManaged.PAGES.CONFIGURE_PROFILE)
					{
						SetPage(LicenseWizardHelperManaged.PAGES.BACK);
					}
					else
					{
						ButtonClickConfigureProfile(sender, e);
					}
				}
				else
				{
					ButtonClickSelectProfile(sender, e);
				}
			}
			else
			{
				ButtonClickSwitchStandalone(sender, e);
			}
		}

		/// <summary>
		/// Setting Cancel stops WinForms from entering its own context-help cursor mode after the
		/// native help is shown.
		/// </summary>
		private unsafe void HelpButton_Click(object sender, CancelEventArgs e)
		{
			Module1.ShowHelp(m_pHelper);
			e.Cancel = true;
			GC.KeepAlive(this);
		}

		private void buttonMenu_Click(object sender, EventArgs e)
		{
			// MousePosition is in screen coordinates, which is what ContextMenuStrip.Show(Point)
			// expects.
			contextMenuStrip.Show(MousePosition);
			GC.KeepAlive(this);
		}

		private unsafe void licenseManagerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Module1.StartLicenseManager(m_pHelper);
			GC.KeepAlive(this);
		}

		private unsafe void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Module1.ShowAbout(m_pHelper);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Builds all ten panels up front, each sharing m_pHelper and m_helperManaged. It reads
		/// m_LicenseControls, m_pProfileManager and m_product at call time, so those must be set
		/// before this runs.
		/// </summary>
		private unsafe void InitPages(LicenseWizardHelper* helper)
		{
			delegateUpdateLicensesComplete = UpdateLicensesCompleteFinish;
			m_panelConnectOption = new StandaloneNetworkPanel(m_pHelper, m_helperManaged);
			m_panelConnectToServer = new ConnectToServerPanel(m_pHelper, m_helperManaged);
			m_panelInstallFromInternet = new InstallFromInternetPanel(m_pHelper, m_helperManaged);
			m_panelInstallFromFile = new InstallFromFilePanel(m_pHelper, m_helperManaged);
			m_panelFixProblem = new FixProblemPanel(m_pHelper, m_helperManaged);
			m_panelInstallStandalone = new InstallStandalonePanel(m_pHelper, m_helperManaged, m_LicenseControls);
			m_panelUpdateFromInternet = new UpdateFromInternetPanel(m_pHelper, m_helperManaged, m_LicenseControls);
			// This panel reports completion through UpdateLicensesCompleteNext, while the form's
			// own worker reports through UpdateLicensesCompleteFinish.
			m_panelUpdateFromInternet.delegateUpdateLicensesComplete = UpdateLicensesCompleteNext;
			m_panelSwitchStandalone = new SwitchStandalonePanel(m_pHelper, m_helperManaged);
			m_panelSelectProfile = new SelectProfilePanel(m_pHelper, m_helperManaged, m_pProfileManager, m_product);
			m_panelConfigNetLics = new ConfigNetLicsPanel(m_pHelper, m_helperManaged, m_pProfileManager, m_product);
		}

		private LicenseWizardHelperManaged.PAGES GetPage()
		{
			return m_Page;
		}

		/// <summary>
		/// Maps the BUTTONS value to one physical button. Values outside BUTTON2–BUTTON5 are
		/// ignored.
		/// </summary>
		private void EnableButton(LicenseWizardHelperManaged.BUTTONS button, [MarshalAs(UnmanagedType.U1)] bool enable)
		{
			switch (button)
			{
			case LicenseWizardHelperManaged.BUTTONS.BUTTON2:
				button2.Enabled = enable;
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON3:
				button3.Enabled = enable;
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON4:
				button4.Enabled = enable;
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON5:
				button5.Enabled = enable;
				break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same mapping as EnableButton. An unmatched value leaves the current default button
		/// unchanged.
		/// </summary>
		private void DefaultButton(LicenseWizardHelperManaged.BUTTONS button)
		{
			switch (button)
			{
			case LicenseWizardHelperManaged.BUTTONS.BUTTON2:
				SetDefaultButton(button2);
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON3:
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON4:
				SetDefaultButton(button4);
				break;
			case LicenseWizardHelperManaged.BUTTONS.BUTTON5:
				SetDefaultButton(button5);
				break;
			}
		}

		private unsafe void ParseServerCodeData()
		{
			// The standalone panel is used only when UsesCurrentLicense is false and the page is not
			// MANUAL_INSTALL_OPTIONS. IsValidated uses the same test, so validation and parsing
			// always hit the same panel.
			if (!Module1.UsesCurrentLicense((LicenseWizardData*)(void*)m_pHelper) && m_Page != LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS)
			{
				m_panelInstallStandalone.ParseData();
			}
			else
			{
				m_panelInstallFromInternet.ParseData();
			}
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool IsValidated()
		{
			if (!Module1.UsesCurrentLicense((LicenseWizardData*)(void*)m_pHelper) && m_Page != LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS)
			{
				bool result = m_panelInstallStandalone.IsValidated();
				GC.KeepAlive(this);
				return result;
			}
			bool validated = m_panelInstallFromInternet.IsValidated();
			GC.KeepAlive(this);
			return validated;
		}

		private void ClearText()
		{
			// Update repaints at once. Tab stops of 20, 40, 60 and 80 pixels then apply to text
			// appended afterwards.
			richTextBox1.Text = "";
			richTextBox1.Update();
			richTextBox1.SelectionTabs = new int[4]
			{
				20,
				40,
				60,
				80
			};
			GC.KeepAlive(this);
		}

		private void AppendText(string text)
		{
			AppendText(text, Color.Black);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Moving the caret to the end with a zero-length selection makes the font change apply
		/// only to the appended text. The saved font is restored afterwards, so later appends are
		/// not bold. With bold false, text uses the current font.
		/// </summary>
		private void AppendText(string text, [MarshalAs(UnmanagedType.U1)] bool bold)
		{
			richTextBox1.SelectionStart = richTextBox1.TextLength;
			richTextBox1.SelectionLength = 0;
			Font selectionFont = richTextBox1.SelectionFont;
			if (bold)
			{
				richTextBox1.SelectionFont = new Font(selectionFont.Name, selectionFont.SizeInPoints, FontStyle.Bold);
			}
			richTextBox1.AppendText(text);
			richTextBox1.SelectionFont = selectionFont;
			richTextBox1.Update();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Afterwards the selection color is reset to ForeColor, not to whatever color was active
		/// before the call.
		/// </summary>
		private void AppendText(string text, Color color)
		{
			richTextBox1.SelectionStart = richTextBox1.TextLength;
			richTextBox1.SelectionLength = 0;
			richTextBox1.SelectionColor = color;
			richTextBox1.AppendText(text);
			richTextBox1.SelectionColor = richTextBox1.ForeColor;
			richTextBox1.Update();
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Two newlines end the current line and leave one blank line.
		/// </summary>
		private void AppendNewLine()
		{
			AppendText("\n\n");
		}

		private void AppendSingleLine()
		{
			AppendText("\n");
		}

		/// <summary>
		/// The old panel gets OnHidePanel before it is removed, and the new one gets OnShowPanel
		/// after it is parented. Passing null clears the slot. Without a panel the text box is
		/// 770×240 and the splitter is hidden. With a panel it shrinks to 333×240. Both sizes pass
		/// through DPIScaling.
		/// </summary>
		private void DisplayCurrentControl(LicenseWizardPanel control)
		{
			SuspendLayout();
			if (m_currentControl != null)
			{
				m_currentControl.OnHidePanel();
				panelDataRight.Controls.Remove(m_currentControl);
				m_currentControl = null;
			}
			if (control != null)
			{
				m_currentControl = control;
				panelDataRight.Controls.Add(control);
				m_currentControl.OnShowPanel();
			}
			if (m_currentControl == null)
			{
				labelSplit.Visible = false;
				richTextBox1.Size = LicenseWizardHelperManaged.DPIScaling(new Size(770, 240));
			}
			else
			{
				labelSplit.Visible = true;
				richTextBox1.Size = LicenseWizardHelperManaged.DPIScaling(new Size(333, 240));
			}
			ResumeLayout(false);
			PerformLayout();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool MaintenanceTest()
		{
			return LicenseTest(true, true, false);
		}

		private void SetDefaultButton(Button defButton)
		{
			// TabIndex 0 puts it first in tab order, AcceptButton makes Enter click it, and Focus
			// moves the keyboard focus to it.
			defButton.TabIndex = 0;
			AcceptButton = defButton;
			defButton.Focus();
			GC.KeepAlive(this);
		}

		private void SetWizardStep(WIZARD_STEP step)
		{
			// The radio buttons share one parent, so checking one unchecks the others while
			// AutoCheck is left at its default.
			switch (step)
			{
			case WIZARD_STEP.TYPE:
				wizardStep1.Checked = true;
				break;
			case WIZARD_STEP.SERVER:
				wizardStep2.Checked = true;
				break;
			case WIZARD_STEP.LICENSES:
				wizardStep3.Checked = true;
				break;
			case WIZARD_STEP.FINISH:
				wizardStep4.Checked = true;
				break;
			}
			GC.KeepAlive(this);
		}

		private void EnableLicenseManager([MarshalAs(UnmanagedType.U1)] bool bEnable)
		{
			licenseManagerToolStripMenuItem.Enabled = bEnable;
			GC.KeepAlive(this);
		}

		private void ButtonDisplay(Button button, BUTTON_TYPE type, [MarshalAs(UnmanagedType.U1)] bool bOn)
		{
			DISPLAYMODE displayMode;
			if (!bOn)
			{
				displayMode = DISPLAYMODE.NONE;
			}
			else
			{
				displayMode = DISPLAYMODE.ON;
			}
			ButtonDisplay(button, type, displayMode);
		}

		private void ButtonDisplay(Button button, BUTTON_TYPE type)
		{
			ButtonDisplay(button, type, DISPLAYMODE.ON);
		}

		/// <summary>
		/// Tags not listed here are ignored.
		/// </summary>
		private unsafe void ButtonClickSwitchStandalone(object sender, EventArgs e)
		{
			BUTTON_TYPE tag = (BUTTON_TYPE)((Button)sender).Tag;
			switch (tag)
			{
			case BUTTON_TYPE.ACTIVATE:
				// Both ACTIVATE and CONNECT do nothing when GetSelectedServerOrKey returns null.
				if (Module1.GetSelectedServerOrKey(m_pHelper) != null)
				{
					FinishWithTest();
				}
				break;
			case BUTTON_TYPE.BACK:
				SetPage(LicenseWizardHelperManaged.PAGES.BACK);
				break;
			case BUTTON_TYPE.CONNECT:
				if (Module1.GetSelectedServerOrKey(m_pHelper) != null)
				{
					SetPage(LicenseWizardHelperManaged.PAGES.SELECT_PROFILE);
				}
				break;
			case BUTTON_TYPE.INSTALL:
				SetPage(LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE);
				break;
			case BUTTON_TYPE.HOME:
				SetPage(LicenseWizardHelperManaged.PAGES.CONNECT_OPTION);
				break;
			}
		}

		private unsafe void ButtonClickSelectProfile(object sender, EventArgs e)
		{
			BUTTON_TYPE tag = (BUTTON_TYPE)((Button)sender).Tag;
			switch (tag)
			{
			case BUTTON_TYPE.ACTIVATE:
				// SaveProfile and the final test run only when ActivateProfile succeeds for the current product.
				if (Module1.ActivateProfile(m_pProfileManager, m_product))
				{
					Module1.SaveProfile(m_pProfileManager);
					FinishWithTest();
				}
				break;
			case BUTTON_TYPE.BACK:
				SetPage(LicenseWizardHelperManaged.PAGES.BACK);
				break;
			case BUTTON_TYPE.CONFIGURE:
				SetPage(LicenseWizardHelperManaged.PAGES.CONFIGURE_PROFILE);
				// Pop runs after SetPage, so it removes whatever is then on top of m_backPages.
				// Stack.Pop throws InvalidOperationException on an empty stack.
				m_backPages.Pop();
				break;
			case BUTTON_TYPE.SERVER:
				SetPage(LicenseWizardHelperManaged.PAGES.CONNECT_TO_SERVER);
				break;
			}
		}

		/// <summary>
		/// INSTALL does nothing unless the matching panel validates. On success it parses the
		/// input, locks the server-code field so it cannot change during the update, and starts the
		/// worker. MANUAL opens the manual options page, and other tags are ignored.
		/// </summary>
		private void ButtonClickInstallStandalone(object sender, EventArgs e)
		{
			BUTTON_TYPE tag = (BUTTON_TYPE)((Button)sender).Tag;
			if (tag != BUTTON_TYPE.INSTALL)
			{
				if (tag == BUTTON_TYPE.MANUAL)
				{
					SetPage(LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS);
				}
			}
			else if (!IsValidated())
			{
				GC.KeepAlive(this);
			}
			else
			{
				ParseServerCodeData();
				m_panelInstallStandalone.ServerCodeControlEnabled(false);
				UpdateLicensesAsync();
			}
		}

		/// <summary>
		/// Must run before InitPages, because two panels receive m_LicenseControls in their
		/// constructors.
		/// </summary>
		private void RegisterLicenseControls()
		{
			m_LicenseControls = new LicenseControls();
			m_LicenseControls.RegisterButton("button2", button2);
			m_LicenseControls.RegisterButton("button3", button3);
			m_LicenseControls.RegisterButton("button4", button4);
			m_LicenseControls.RegisterButton("button5", button5);
			m_LicenseControls.RegisterRichTextBox(richTextBox1);
			m_LicenseControls.RegisterForm(this);
			m_helperManaged.RegisterForm(this);
		}

		private void UpdateLicensesAsync()
		{
			// Each call makes a new thread and overwrites m_thread. The thread is foreground by
			// default, so the process stays alive until UpdateLicenses returns.
			m_thread = new Thread(UpdateLicensesThread);
			m_thread.Start(this);
		}

		/// <summary>
		/// On success button2 becomes CANCEL and button3 becomes NEXT. On failure the buttons are
		/// left as they were. A pending delayed close then runs.
		/// </summary>
		private void UpdateLicensesCompleteNext([MarshalAs(UnmanagedType.U1)] bool result)
		{
			if (result)
			{
				ButtonDisplay(button2, BUTTON_TYPE.CANCEL);
				ButtonDisplay(button3, BUTTON_TYPE.NEXT);
			}
			if (m_delayclose && delegateCloseForm != null)
			{
				delegateCloseForm();
			}
		}

		/// <summary>
		/// While the worker is alive, this disables button2, marks the run cancelled and defers the
		/// close to the worker's end. Otherwise the form closes now. The fix-problem panel's
		/// AbortThread is called in both cases.
		/// </summary>
		private void CloseForm()
		{
			bool workerRunning = false;
			Thread thread = m_thread;
			// A worker waiting on the licensing service is alive too (WaitSleepJoin), so it counts.
			if (thread != null && thread.IsAlive)
			{
				m_helperManaged.EnableButton(LicenseWizardHelperManaged.BUTTONS.BUTTON2, false);
				m_cancelled = true;
				m_delayclose = true;
				workerRunning = true;
			}
			m_panelFixProblem.AbortThread();
			if (!workerRunning)
			{
				Close();
			}
		}

		/// <summary>
		/// Runs UpdateLicenses off the UI thread, then posts its callbacks with BeginInvoke, which
		/// queues them without waiting. The completion callback is queued before the close
		/// delegate, so the UI thread runs them in that order.
		/// </summary>
		private static void UpdateLicensesThread(object obj)
		{
			LicenseWizardForm form = (LicenseWizardForm)obj;
			bool result = form.UpdateLicenses();
			if (form.delegateUpdateLicensesComplete != null)
			{
				// BeginInvoke takes its arguments as an object array, so the bool is boxed into a
				// one-element array.
				object[] args = new object[1] { result };
				form.BeginInvoke(form.delegateUpdateLicensesComplete, args);
			}
			if (form.m_delayclose && form.delegateCloseForm != null)
			{
				form.BeginInvoke(form.delegateCloseForm);
			}
		}

		/// <summary>
		/// Layout is designed at 96 DPI with AutoScaleMode.Dpi. The four action buttons sit right
		/// to left from button2 at x 725 to button5 at x 425, with tab indices rising from button5
		/// at 1 to button2 at 4. The splitter at x 414 separates the text box from the panel slot
		/// at x 421.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LicenseWizardForm));
			richTextBox1 = new RichTextBox();
			panelDataRight = new Panel();
			button2 = new Button();
			button3 = new Button();
			button4 = new Button();
			pictureBox1 = new PictureBox();
			labelSplit = new Label();
			button5 = new Button();
			wizardStep1 = new RadioButton();
			wizardStep2 = new RadioButton();
			wizardStep3 = new RadioButton();
			wizardStep4 = new RadioButton();
			bar1 = new Label();
			bar2 = new Label();
			bar3 = new Label();
			buttonMenu = new Button();
			contextMenuStrip = new ContextMenuStrip(components);
			licenseManagerToolStripMenuItem = new ToolStripMenuItem();
			aboutToolStripMenuItem = new ToolStripMenuItem();
			((ISupportInitialize)pictureBox1).BeginInit();
			contextMenuStrip.SuspendLayout();
			SuspendLayout();
			richTextBox1.BorderStyle = BorderStyle.None;
			richTextBox1.Location = new Point(12, 147);
			richTextBox1.Name = "richTextBox1";
			richTextBox1.ReadOnly = true;
			richTextBox1.Size = new Size(396, 240);
			richTextBox1.TabIndex = 6;
			richTextBox1.TabStop = false;
			richTextBox1.Text = "";
			panelDataRight.Location = new Point(421, 147);
			panelDataRight.Name = "panelDataRight";
			panelDataRight.Size = new Size(400, 240);
			panelDataRight.TabIndex = 2;
			button2.FlatStyle = FlatStyle.Flat;
			button2.Location = new Point(725, 393);
			button2.Name = "button2";
			button2.Size = new Size(92, 23);
			button2.TabIndex = 4;
			button2.Text = "button2";
			button2.UseVisualStyleBackColor = true;
			button2.Click += new System.EventHandler(button2_Click);
			button3.FlatStyle = FlatStyle.Flat;
			button3.Location = new Point(625, 393);
			button3.Name = "button3";
			button3.Size = new Size(92, 23);
			button3.TabIndex = 3;
			button3.Text = "button3";
			button3.UseVisualStyleBackColor = true;
			button3.Click += new System.EventHandler(button3_Click);
			button4.FlatStyle = FlatStyle.Flat;
			button4.Location = new Point(525, 393);
			button4.Name = "button4";
			button4.Size = new Size(92, 23);
			button4.TabIndex = 2;
			button4.Text = "button4";
			button4.UseVisualStyleBackColor = true;
			button4.Click += new System.EventHandler(button4_Click);
			pictureBox1.Dock = DockStyle.Top;
			pictureBox1.Image = (System.Drawing.Image)componentResourceManager.GetObject("pictureBox1.Image");
			pictureBox1.Location = new Point(0, 0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(828, 131);
			pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			labelSplit.BorderStyle = BorderStyle.FixedSingle;
			labelSplit.Location = new Point(414, 147);
			labelSplit.Name = "labelSplit";
			labelSplit.Size = new Size(1, 269);
			labelSplit.TabIndex = 13;
			labelSplit.Text = "label1";
			button5.FlatStyle = FlatStyle.Flat;
			button5.Location = new Point(425, 393);
			button5.Name = "button5";
			button5.Size = new Size(92, 23);
			button5.TabIndex = 1;
			button5.Text = "button5";
			button5.UseVisualStyleBackColor = true;
			button5.Click += new System.EventHandler(button5_Click);
			wizardStep1.CheckAlign = ContentAlignment.TopCenter;
			wizardStep1.FlatStyle = FlatStyle.Flat;
			wizardStep1.Location = new Point(8, 389);
			wizardStep1.Name = "wizardStep1";
			wizardStep1.Size = new Size(96, 40);
			wizardStep1.TabIndex = 14;
			wizardStep1.TabStop = true;
			wizardStep1.Text = "Type";
			wizardStep1.TextAlign = ContentAlignment.MiddleCenter;
			wizardStep1.UseVisualStyleBackColor = true;
			wizardStep2.CheckAlign = ContentAlignment.TopCenter;
			wizardStep2.FlatStyle = FlatStyle.Flat;
			wizardStep2.Location = new Point(108, 389);
			wizardStep2.Name = "wizardStep2";
			wizardStep2.Size = new Size(96, 40);
			wizardStep2.TabIndex = 15;
			wizardStep2.TabStop = true;
			wizardStep2.Text = "Server";
			wizardStep2.TextAlign = ContentAlignment.MiddleCenter;
			wizardStep2.UseVisualStyleBackColor = true;
			wizardStep3.CheckAlign = ContentAlignment.TopCenter;
			wizardStep3.FlatStyle = FlatStyle.Flat;
			wizardStep3.Location = new Point(208, 389);
			wizardStep3.Name = "wizardStep3";
			wizardStep3.Size = new Size(96, 40);
			wizardStep3.TabIndex = 16;
			wizardStep3.TabStop = true;
			wizardStep3.Text = "Licenses";
			wizardStep3.TextAlign = ContentAlignment.MiddleCenter;
			wizardStep3.UseVisualStyleBackColor = true;
			wizardStep4.BackColor = SystemColors.Control;
			wizardStep4.CheckAlign = ContentAlignment.TopCenter;
			wizardStep4.FlatStyle = FlatStyle.Flat;
			wizardStep4.Location = new Point(308, 389);
			wizardStep4.Name = "wizardStep4";
			wizardStep4.Size = new Size(96, 40);
			wizardStep4.TabIndex = 17;
			wizardStep4.TabStop = true;
			wizardStep4.Text = "Finish";
			wizardStep4.TextAlign = ContentAlignment.MiddleCenter;
			wizardStep4.UseVisualStyleBackColor = false;
			bar1.BackColor = SystemColors.Control;
			bar1.BorderStyle = BorderStyle.FixedSingle;
			bar1.Location = new Point(67, 397);
			bar1.Name = "bar1";
			bar1.Size = new Size(76, 2);
			bar1.TabIndex = 18;
			bar2.BackColor = SystemColors.Control;
			bar2.BorderStyle = BorderStyle.FixedSingle;
			bar2.Location = new Point(168, 397);
			bar2.Name = "bar2";
			bar2.Size = new Size(76, 2);
			bar2.TabIndex = 19;
			bar3.BackColor = SystemColors.Control;
			bar3.BorderStyle = BorderStyle.FixedSingle;
			bar3.Location = new Point(268, 397);
			bar3.Name = "bar3";
			bar3.Size = new Size(76, 2);
			bar3.TabIndex = 20;
			buttonMenu.BackColor = SystemColors.Control;
			buttonMenu.BackgroundImage = (System.Drawing.Image)componentResourceManager.GetObject("buttonMenu.BackgroundImage");
			buttonMenu.ContextMenuStrip = contextMenuStrip;
			buttonMenu.FlatAppearance.BorderSize = 0;
			buttonMenu.FlatStyle = FlatStyle.Flat;
			buttonMenu.Location = new Point(793, 9);
			buttonMenu.Margin = new Padding(0);
			buttonMenu.Name = "buttonMenu";
			buttonMenu.Size = new Size(24, 24);
			buttonMenu.BackgroundImageLayout = ImageLayout.Zoom;
			buttonMenu.TabIndex = 21;
			buttonMenu.UseVisualStyleBackColor = false;
			buttonMenu.Click += new System.EventHandler(buttonMenu_Click);
			contextMenuStrip.Items.AddRange(new ToolStripItem[2] { licenseManagerToolStripMenuItem, aboutToolStripMenuItem });
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.Size = new Size(181, 70);
			licenseManagerToolStripMenuItem.Name = "licenseManagerToolStripMenuItem";
			licenseManagerToolStripMenuItem.Size = new Size(180, 22);
			licenseManagerToolStripMenuItem.Text = "License Manager";
			licenseManagerToolStripMenuItem.Click += new System.EventHandler(licenseManagerToolStripMenuItem_Click);
			aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			aboutToolStripMenuItem.Size = new Size(180, 22);
			aboutToolStripMenuItem.Text = "About";
			aboutToolStripMenuItem.Click += new System.EventHandler(aboutToolStripMenuItem_Click);
			AutoScaleDimensions = new SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(828, 431);
			Controls.Add(buttonMenu);
			Controls.Add(bar3);
			Controls.Add(bar2);
			Controls.Add(button5);
			Controls.Add(labelSplit);
			Controls.Add(pictureBox1);
			Controls.Add(button4);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(panelDataRight);
			Controls.Add(bar1);
			Controls.Add(richTextBox1);
			Controls.Add(wizardStep2);
			Controls.Add(wizardStep1);
			Controls.Add(wizardStep3);
			Controls.Add(wizardStep4);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			Icon = (System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LicenseWizardForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = " ";
			HelpButtonClicked += new CancelEventHandler(HelpButton_Click);
			((ISupportInitialize)pictureBox1).EndInit();
			contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}

using System;
using System.Windows.Forms;
using LicenseSystem;

namespace LicenseWizard
{
	public partial class LicenseWizardForm
	{
		/// <summary>
		/// The wizard as Program.Main starts it: the native helper, its managed side, the profile
		/// manager and the product; the helper's delegates point at this form, the pages are built
		/// and the connection-type page is on show.
		/// </summary>
		internal unsafe LicenseWizardForm(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, CLicenseProfile* profileManager, ClsProduct product)
			: this()
		{
			m_pHelper = helper;
			m_helperManaged = helperManaged;
			m_pProfileManager = profileManager;
			m_product = product;
			m_helperManaged.m_delegateEnableButton = EnableButton;
			m_helperManaged.m_delegateDefaultButton = DefaultButton;
			m_helperManaged.m_delegateSetPage = SetPage;
			delegateCloseForm = Close;
			RegisterLicenseControls();
			InitPages(helper);
			SetPage(LicenseWizardHelperManaged.PAGES.CONNECT_OPTION);
		}

		/// <summary>
		/// m_backPages holds the pages shown, the page on show on top. BACK drops the page on show
		/// and shows the one below; a page taken off the top right after it was shown (the
		/// configure page) is left without dropping another. CONNECT_OPTION starts a new history.
		/// </summary>
		private unsafe void SetPage(LicenseWizardHelperManaged.PAGES page)
		{
			if (page == LicenseWizardHelperManaged.PAGES.BACK)
			{
				if (m_backPages.Count > 0 && m_backPages.Peek() == m_Page)
				{
					m_backPages.Pop();
				}
				page = m_backPages.Count > 0 ? m_backPages.Peek() : LicenseWizardHelperManaged.PAGES.CONNECT_OPTION;
			}
			else
			{
				if (page == LicenseWizardHelperManaged.PAGES.CONNECT_OPTION)
				{
					m_backPages.Clear();
				}
				m_backPages.Push(page);
			}
			m_Page = page;
			m_pHelper->m_page = page;
			ClearText();
			switch (page)
			{
			case LicenseWizardHelperManaged.PAGES.CONNECT_OPTION:
				DisplayCurrentControl(m_panelConnectOption);
				SetWizardStep(WIZARD_STEP.TYPE);
				AppendText("Choose how this computer gets its licence.\n\nStandalone: from a USB security key on this computer.\n\nNetwork: from a licence server on the network.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.NEXT, BUTTON_TYPE.CANCEL, false, false, DISPLAYMODE.NONE);
				SetDefaultButton(button2);
				break;
			case LicenseWizardHelperManaged.PAGES.CONNECT_TO_SERVER:
				DisplayCurrentControl(m_panelConnectToServer);
				SetWizardStep(WIZARD_STEP.SERVER);
				AppendText("Search the network for licence servers or define a server by name, then select the server and click Next.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.NEXT, BUTTON_TYPE.CANCEL, true, false, LicenseWizardData.GetNetworkServersFound((LicenseWizardData*)m_pHelper) ? DISPLAYMODE.ON : DISPLAYMODE.VISIBLE);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.SWITCH_STANDALONE_KEY:
				DisplayCurrentControl(m_panelSwitchStandalone);
				SetWizardStep(WIZARD_STEP.SERVER);
				AppendText("Select the USB security key. Activate tests the licence on the key; Install installs a new licence on it.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.INSTALL, BUTTON_TYPE.ACTIVATE, BUTTON_TYPE.CANCEL, true, true, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.SELECT_PROFILE:
				DisplayCurrentControl(m_panelSelectProfile);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Select the licence profile to use. Configure shows the licences of the server; Activate uses the profile.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.CONFIGURE, BUTTON_TYPE.ACTIVATE, BUTTON_TYPE.CANCEL, true, true, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.CONFIGURE_PROFILE:
				DisplayCurrentControl(m_panelConfigNetLics);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Click a licence to change how it is taken for the profile.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.SAVE, BUTTON_TYPE.CANCEL, true, false, DISPLAYMODE.VISIBLE);
				SetDefaultButton(button5);
				break;
			case LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE:
				DisplayCurrentControl(m_panelInstallStandalone);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Enter the 7 digit server code and click Install. Manual shows the codes to give your supplier.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.MANUAL, BUTTON_TYPE.INSTALL, BUTTON_TYPE.CANCEL, true, true, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS:
				DisplayCurrentControl(m_panelInstallFromInternet);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Enter the server code and click Install, or click File to install from a licence file.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.FILE, BUTTON_TYPE.INSTALL, BUTTON_TYPE.CANCEL, true, true, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.INSTALL_FROM_FILE:
				DisplayCurrentControl(m_panelInstallFromFile);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Choose the licence file and click Install.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.INSTALL, BUTTON_TYPE.CANCEL, true, false, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.UPDATE_FROM_INTERNET:
				DisplayCurrentControl(m_panelUpdateFromInternet);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("Update fetches the licence update of the key from the internet.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.UPDATE, BUTTON_TYPE.CANCEL, true, false, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			case LicenseWizardHelperManaged.PAGES.FIX_PROBLEM:
				DisplayCurrentControl(m_panelFixProblem);
				SetWizardStep(WIZARD_STEP.LICENSES);
				AppendText("The licence could not be used. Install a new licence or update the key from the internet.");
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.UPDATE, BUTTON_TYPE.INSTALL, BUTTON_TYPE.CLOSE, true, true, DISPLAYMODE.ON);
				SetDefaultButton(button3);
				break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Buttons from left to right (button5 to button2). Hidden buttons still carry a tag, since
		/// LicenseControls reads every registered button's tag.
		/// </summary>
		private void SetButtons(BUTTON_TYPE type5, BUTTON_TYPE type4, BUTTON_TYPE type3, BUTTON_TYPE type2, bool show5, bool show4, DISPLAYMODE mode3)
		{
			ButtonDisplay(button5, type5, show5);
			ButtonDisplay(button4, type4, show4);
			ButtonDisplay(button3, type3, mode3);
			ButtonDisplay(button2, type2);
		}

		/// <summary>
		/// The tag the click handlers read, the caption, and the display mode: ENABLED and VISIBLE
		/// are one flag each, ON is both and NONE neither.
		/// </summary>
		private void ButtonDisplay(Button button, BUTTON_TYPE type, DISPLAYMODE displayMode)
		{
			button.Tag = type;
			button.Text = LicenseControls.ButtonText((int)type);
			button.Enabled = (displayMode & DISPLAYMODE.ENABLED) != 0;
			button.Visible = (displayMode & DISPLAYMODE.VISIBLE) != 0;
			GC.KeepAlive(this);
		}

		private void button3_Click(object sender, EventArgs e)
		{
			ButtonClickPage(sender, e);
		}

		private void button4_Click(object sender, EventArgs e)
		{
			ButtonClickPage(sender, e);
		}

		/// <summary>
		/// Button3 and button4 reach the page's own handler, as button5 does; the pages without one
		/// are handled by tag here.
		/// </summary>
		private unsafe void ButtonClickPage(object sender, EventArgs e)
		{
			switch (m_Page)
			{
			case LicenseWizardHelperManaged.PAGES.SWITCH_STANDALONE_KEY:
				ButtonClickSwitchStandalone(sender, e);
				return;
			case LicenseWizardHelperManaged.PAGES.SELECT_PROFILE:
				ButtonClickSelectProfile(sender, e);
				return;
			case LicenseWizardHelperManaged.PAGES.CONFIGURE_PROFILE:
				ButtonClickConfigureProfile(sender, e);
				return;
			case LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE:
				ButtonClickInstallStandalone(sender, e);
				return;
			}
			switch ((BUTTON_TYPE)((Button)sender).Tag)
			{
			case BUTTON_TYPE.BACK:
				SetPage(LicenseWizardHelperManaged.PAGES.BACK);
				break;
			case BUTTON_TYPE.NEXT:
				if (m_Page == LicenseWizardHelperManaged.PAGES.CONNECT_TO_SERVER)
				{
					// Connects to the server selected on the page; nothing happens while none is.
					if (Module1.GetSelectedServerOrKey(m_pHelper) != null)
					{
						SetPage(LicenseWizardHelperManaged.PAGES.SELECT_PROFILE);
					}
				}
				else
				{
					FinishWithTest();
				}
				break;
			case BUTTON_TYPE.FILE:
				SetPage(LicenseWizardHelperManaged.PAGES.INSTALL_FROM_FILE);
				break;
			case BUTTON_TYPE.UPDATE:
				if (m_Page == LicenseWizardHelperManaged.PAGES.UPDATE_FROM_INTERNET)
				{
					m_panelUpdateFromInternet.UpdateLicensesAsync();
					// A close meanwhile waits for this worker too (CloseForm, UpdateLicensesCompleteNext).
					m_thread = m_panelUpdateFromInternet.m_thread;
				}
				else
				{
					SetPage(LicenseWizardHelperManaged.PAGES.UPDATE_FROM_INTERNET);
				}
				break;
			case BUTTON_TYPE.INSTALL:
				if (m_Page == LicenseWizardHelperManaged.PAGES.FIX_PROBLEM)
				{
					SetPage(Module1.UsesCurrentLicense((LicenseWizardData*)(void*)m_pHelper) ? LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS : LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE);
				}
				else if (m_Page == LicenseWizardHelperManaged.PAGES.INSTALL_FROM_FILE)
				{
					m_panelInstallFromFile.ParseData();
					UpdateLicensesAsync();
				}
				else if (IsValidated())
				{
					ParseServerCodeData();
					m_panelInstallFromInternet.SetServerCodeReadOnly(true);
					UpdateLicensesAsync();
				}
				break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Save keeps the licence states of the tree in the profile when they changed; both Save and
		/// Back return to the profile page (the configure page is not in the history). Save is on
		/// only while the tree differs from the profile.
		/// </summary>
		private void ButtonClickConfigureProfile(object sender, EventArgs e)
		{
			BUTTON_TYPE tag = (BUTTON_TYPE)((Button)sender).Tag;
			if (tag == BUTTON_TYPE.SAVE && m_panelConfigNetLics.TreeHasChanged())
			{
				m_panelConfigNetLics.SaveTree();
			}
			if (tag == BUTTON_TYPE.SAVE || tag == BUTTON_TYPE.BACK)
			{
				SetPage(LicenseWizardHelperManaged.PAGES.BACK);
			}
		}

		/// <summary>
		/// Tests the licence of the chosen key, or of the chosen server for a network licence.
		/// A refusal is kept in the helper for the fix page; with fixOnFailure the fix page is
		/// shown, with showResult the answer is written in the text pane.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe bool LicenseTest(bool showResult, bool maintenance, bool fixOnFailure)
		{
			CString* target = m_pHelper->m_data.mLicenseType == LicenseWizardData.LICENSE_TYPE.NETWORK ? &m_pProfileManager->m_server : &m_pHelper->m_selectedKey;
			LicenseResult result = LocalLicenseSystem.TestLicense(Module1.GetEntry(target), (int)m_product, maintenance);
			if (!result.Granted)
			{
				Module1.SetEntry(&m_pHelper->m_lastError, result.Message);
				if (fixOnFailure)
				{
					m_fixPage = m_Page;
					SetPage(LicenseWizardHelperManaged.PAGES.FIX_PROBLEM);
				}
			}
			if (showResult)
			{
				AppendNewLine();
				AppendText(result.Granted ? "The licence is ready to use." : result.Message, true);
			}
			GC.KeepAlive(this);
			return result.Granted;
		}

		/// <summary>
		/// Tests the licence just activated or installed: on success the wizard ends with Finish,
		/// on a refusal the fix page says why.
		/// </summary>
		private void FinishWithTest()
		{
			if (LicenseTest(true, false, true))
			{
				SetWizardStep(WIZARD_STEP.FINISH);
				SetButtons(BUTTON_TYPE.BACK, BUTTON_TYPE.BACK, BUTTON_TYPE.NEXT, BUTTON_TYPE.FINISH, false, false, DISPLAYMODE.NONE);
				SetDefaultButton(button2);
			}
		}

		/// <summary>
		/// Worker thread: installs the licence entered on the page on show, from the server code or
		/// from the licence file. Buttons are off meanwhile; the answer goes to the text pane.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private unsafe bool UpdateLicenses()
		{
			m_LicenseControls.DisableButtonsDuringDownload();
			string key = Module1.GetEntry(&m_pHelper->m_selectedKey);
			string serverCode = Module1.GetEntry(&m_pHelper->m_serverCode);
			m_LicenseControls.PostRichTextBox("\n\nInstalling the licence for server code " + serverCode + "...\n");
			LicenseResult result = null;
			if (m_Page == LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE)
			{
				// The licensing service activates the licence first; when it refuses, nothing is installed.
				result = Functions.ActivateFromInternet(m_LicenseControls, key);
			}
			if (result == null && m_Page == LicenseWizardHelperManaged.PAGES.INSTALL_FROM_FILE)
			{
				result = LocalLicenseSystem.InstallFile(key, serverCode, Module1.GetEntry(&m_pHelper->m_licenseFile));
			}
			else if (result == null)
			{
				result = LocalLicenseSystem.Install(key, serverCode, Module1.GetEntry(&m_pHelper->m_lockCode));
			}
			if (!result.Granted)
			{
				Module1.SetEntry(&m_pHelper->m_lastError, result.Message);
			}
			m_LicenseControls.PostRichTextBox(result.Message + "\n");
			m_LicenseControls.PostRestoreButtonsAfterDownload();
			GC.KeepAlive(this);
			return result.Granted;
		}

		/// <summary>
		/// On the UI thread after the worker: an installed licence moves on to the final test; a
		/// refused one leaves the page with its server code open for another try.
		/// </summary>
		private void UpdateLicensesCompleteFinish([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool result)
		{
			if (result)
			{
				FinishWithTest();
			}
			else if (m_Page == LicenseWizardHelperManaged.PAGES.INSTALL_STANDALONE)
			{
				m_panelInstallStandalone.ServerCodeControlEnabled(true);
			}
			else if (m_Page == LicenseWizardHelperManaged.PAGES.MANUAL_INSTALL_OPTIONS)
			{
				m_panelInstallFromInternet.SetServerCodeReadOnly(false);
			}
		}
	}
}

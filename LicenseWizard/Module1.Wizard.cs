using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalroFen.Utilities;
using LicenseSystem;
using Microsoft.Win32;

/// <summary>
/// C# bodies of the native functions that the wizard's managed code calls, and the construction
/// and release of the native helper and profile manager.
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The wizard's exit code: 0 after Close or Finish (SetExitCodeClosed), 1 after Cancel (SetExitCodeCancelled).
	/// </summary>
	internal static int ExitCode;

	internal unsafe static void* @new(ulong size)
	{
		// Zero-filled, so every slot of a new native struct starts empty.
		IntPtr block = Marshal.AllocHGlobal((IntPtr)(long)size);
		byte* bytes = (byte*)block.ToPointer();
		for (ulong i = 0; i < size; i++)
		{
			bytes[i] = 0;
		}
		return bytes;
	}

	internal unsafe static void delete(void* pointer)
	{
		if (pointer != null)
		{
			Marshal.FreeHGlobal(new IntPtr(pointer));
		}
	}

	internal unsafe static void delete(void* pointer, ulong size)
	{
		delete(pointer);
	}

	internal static void SetExitCodeClosed()
	{
		ExitCode = 0;
	}

	internal static void SetExitCodeCancelled()
	{
		ExitCode = 1;
	}

	internal unsafe static LicenseWizardHelper* CreateHelper()
	{
		LicenseWizardHelper* helper = (LicenseWizardHelper*)@new((ulong)sizeof(LicenseWizardHelper));
		SetEntry(&helper->m_clsPath, AppDomain.CurrentDomain.BaseDirectory);
		return helper;
	}

	/// <summary>
	/// Destructor of the helper: frees its strings and lists, and the helper itself when bit 0 of
	/// flags is set.
	/// </summary>
	internal unsafe static void DestroyHelper(LicenseWizardHelper* helper, ulong count, uint flags)
	{
		FreeObject(&helper->m_keys);
		FreeObject(&helper->m_servers);
		FreeObject(&helper->m_definedServers);
		FreeEntry(&helper->m_selectedKey);
		FreeEntry(&helper->m_selectedServer);
		FreeEntry(&helper->m_serverCode);
		FreeEntry(&helper->m_lockCode);
		FreeEntry(&helper->m_recoveryCode);
		FreeEntry(&helper->m_licenseFile);
		FreeEntry(&helper->m_lastError);
		FreeEntry(&helper->m_clsPath);
		if ((flags & 1) != 0)
		{
			delete(helper, (ulong)sizeof(LicenseWizardHelper));
		}
	}

	internal unsafe static CLicenseProfile* CreateProfileManager()
	{
		return (CLicenseProfile*)@new((ulong)sizeof(CLicenseProfile));
	}

	internal unsafe static void ReleaseProfileManager(CLicenseProfile* profileManager)
	{
		FreeEntry(&profileManager->m_server);
		FreeEntry(&profileManager->m_profile);
		FreeEntry(&profileManager->m_lastError);
		FreeObject(&profileManager->m_licenses);
		delete(profileManager, (ulong)sizeof(CLicenseProfile));
	}

	internal unsafe static string GetEntry(CString* entry)
	{
		if (*(long*)entry == 0)
		{
			return "";
		}
		return GetHandleString((StringHandle*)entry) ?? "";
	}

	internal unsafe static void SetEntry(CString* entry, string value)
	{
		if (*(long*)entry == 0)
		{
			AllocStringHandle((StringHandle*)entry);
		}
		SetHandleString((StringHandle*)entry, value);
	}

	internal unsafe static void FreeEntry(CString* entry)
	{
		if (*(long*)entry != 0)
		{
			FreeStringHandle((StringHandle*)entry);
		}
	}

	internal unsafe static T GetObject<T>(ValueBlock8* slot) where T : class
	{
		long handle = *(long*)slot;
		if (handle == 0)
		{
			return null;
		}
		return (T)GCHandle.FromIntPtr(new IntPtr(handle)).Target;
	}

	internal unsafe static void SetObject(ValueBlock8* slot, object value)
	{
		FreeObject(slot);
		if (value != null)
		{
			*(long*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToInt64();
		}
	}

	internal unsafe static void FreeObject(ValueBlock8* slot)
	{
		long handle = *(long*)slot;
		if (handle != 0)
		{
			GCHandle.FromIntPtr(new IntPtr(handle)).Free();
			*(long*)slot = 0L;
		}
	}

	/// <summary>
	/// True when the wizard works on the current licence: installs then use the manual options
	/// panel.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UsesCurrentLicense(LicenseWizardData* data)
	{
		return IsCurrentLicense(data);
	}

	/// <summary>
	/// The licence server chosen on the server page for a network licence, else the USB key
	/// chosen on the standalone key page; null while none is chosen.
	/// </summary>
	internal unsafe static CString* GetSelectedServerOrKey(LicenseWizardHelper* helper)
	{
		CString* selected = helper->m_data.mLicenseType == LicenseWizardData.LICENSE_TYPE.NETWORK ? &helper->m_selectedServer : &helper->m_selectedKey;
		if (GetEntry(selected).Length == 0)
		{
			return null;
		}
		return selected;
	}

	internal unsafe static void SetNetworkServersFound(LicenseWizardData* data, [MarshalAs(UnmanagedType.U1)] bool found)
	{
		LicenseWizardData.SetNetworkServersFound(data, found);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetNetworkServersFound(LicenseWizardData* data)
	{
		return LicenseWizardData.GetNetworkServersFound(data);
	}

	/// <summary>
	/// Title-bar help: opens the help viewer on the topic of the page on show.
	/// </summary>
	internal unsafe static void ShowHelp(LicenseWizardHelper* helper)
	{
		string helpFile = Path.Combine(GetEntry(&helper->m_clsPath), "LicenseWizard.chm");
		string topic = helper->m_page.ToString().ToLowerInvariant() + ".htm";
		StartProgram(helper, "HelpViewer.exe", "\"" + helpFile + "::/" + topic + "\"");
	}

	/// <summary>
	/// "License Manager" menu: starts the licence manager program.
	/// </summary>
	internal unsafe static void StartLicenseManager(LicenseWizardHelper* helper)
	{
		StartProgram(helper, "LicenseManager.exe", "");
	}

	private unsafe static void StartProgram(LicenseWizardHelper* helper, string program, string arguments)
	{
		string path = Path.Combine(GetEntry(&helper->m_clsPath), program);
		try
		{
			Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false });
		}
		catch (Exception exception)
		{
			MessageBox.Show(path + "\n" + exception.Message, "License Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	/// <summary>
	/// "About" menu: a dialog with the version strings.
	/// </summary>
	internal unsafe static void ShowAbout(LicenseWizardHelper* helper)
	{
		using (Form about = new Form())
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, 12);
			label.Text = "License Wizard\nVersion " + Versioning.DisplayVersion + " (" + Versioning.MajorVersion + ")\nBuild " + Versioning.BuildStamp + "\n" + ClsVersion.version.COPYRIGHT_ATTRIBUTE;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(12, 90);
			about.Text = "About License Wizard";
			about.FormBorderStyle = FormBorderStyle.FixedDialog;
			about.StartPosition = FormStartPosition.CenterScreen;
			about.MaximizeBox = false;
			about.MinimizeBox = false;
			about.ShowInTaskbar = false;
			about.ClientSize = new Size(400, 125);
			about.Controls.Add(label);
			about.Controls.Add(ok);
			about.AcceptButton = ok;
			about.ShowDialog(Form.ActiveForm);
		}
	}

	/// <summary>
	/// Makes the chosen profile the product's profile. It must be one the chosen server offers;
	/// otherwise the reason is kept in the profile's m_lastError. The licence itself is asked for
	/// later, by the licence test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ActivateProfile(CLicenseProfile* profileManager, ClsProduct product)
	{
		string server = GetEntry(&profileManager->m_server);
		string profile = GetEntry(&profileManager->m_profile);
		bool offered = profile.Length > 0 && LocalLicenseSystem.Profiles(server).Contains(profile);
		SetEntry(&profileManager->m_lastError, offered ? "" : "The server " + server + " offers no profile '" + profile + "' for product " + (int)product + ".");
		return offered;
	}

	/// <summary>
	/// Saves the activated server and profile in the product's settings.
	/// </summary>
	internal unsafe static void SaveProfile(CLicenseProfile* profileManager)
	{
		using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + ClsVersion.version.REGISTRY_COMPANY + "\\" + ClsVersion.version.PRODUCT_ATTRIBUTE + "\\LicenseWizard"))
		{
			key.SetValue("LicenseServer", GetEntry(&profileManager->m_server));
			key.SetValue("LicenseProfile", GetEntry(&profileManager->m_profile));
			System.Collections.Generic.Dictionary<string, int> licenses = GetObject<System.Collections.Generic.Dictionary<string, int>>(&profileManager->m_licenses);
			if (licenses != null)
			{
				key.SetValue("LicenseStates", string.Join(";", System.Linq.Enumerable.Select(licenses, pair => pair.Key + "=" + pair.Value)));
			}
		}
	}
}

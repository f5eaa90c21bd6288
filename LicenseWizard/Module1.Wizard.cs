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

	internal unsafe static void* @new(ulong p0)
	{
		// Zero-filled, so every slot of a new native struct starts empty.
		IntPtr block = Marshal.AllocHGlobal((IntPtr)(long)p0);
		byte* bytes = (byte*)block.ToPointer();
		for (ulong i = 0; i < p0; i++)
		{
			bytes[i] = 0;
		}
		return bytes;
	}

	internal unsafe static void delete(void* p0)
	{
		if (p0 != null)
		{
			Marshal.FreeHGlobal(new IntPtr(p0));
		}
	}

	internal unsafe static void delete(void* p0, ulong p1)
	{
		delete(p0);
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
	internal unsafe static void DestroyHelper(LicenseWizardHelper* a, ulong count, uint flags)
	{
		FreeObject(&a->m_keys);
		FreeObject(&a->m_servers);
		FreeObject(&a->m_definedServers);
		FreeEntry(&a->m_selectedKey);
		FreeEntry(&a->m_selectedServer);
		FreeEntry(&a->m_serverCode);
		FreeEntry(&a->m_lockCode);
		FreeEntry(&a->m_recoveryCode);
		FreeEntry(&a->m_licenseFile);
		FreeEntry(&a->m_lastError);
		FreeEntry(&a->m_clsPath);
		if ((flags & 1) != 0)
		{
			delete(a, (ulong)sizeof(LicenseWizardHelper));
		}
	}

	internal unsafe static CLicenseProfile* CreateProfileManager()
	{
		return (CLicenseProfile*)@new((ulong)sizeof(CLicenseProfile));
	}

	internal unsafe static void ReleaseProfileManager(CLicenseProfile* a)
	{
		FreeEntry(&a->m_server);
		FreeEntry(&a->m_profile);
		FreeEntry(&a->m_lastError);
		FreeObject(&a->m_licenses);
		delete(a, (ulong)sizeof(CLicenseProfile));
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
	internal unsafe static bool UsesCurrentLicense(LicenseWizardData* a)
	{
		return IsCurrentLicense(a);
	}

	/// <summary>
	/// The licence server chosen on the server page for a network licence, else the USB key
	/// chosen on the standalone key page; null while none is chosen.
	/// </summary>
	internal unsafe static CString* GetSelectedServerOrKey(LicenseWizardHelper* a)
	{
		CString* selected = a->m_data.mLicenseType == LicenseWizardData.LICENSE_TYPE.NETWORK ? &a->m_selectedServer : &a->m_selectedKey;
		if (GetEntry(selected).Length == 0)
		{
			return null;
		}
		return selected;
	}

	internal unsafe static void SetNetworkServersFound(LicenseWizardData* a, [MarshalAs(UnmanagedType.U1)] bool found)
	{
		LicenseWizardData.SetNetworkServersFound(a, found);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetNetworkServersFound(LicenseWizardData* a)
	{
		return LicenseWizardData.GetNetworkServersFound(a);
	}

	/// <summary>
	/// Title-bar help: opens the help viewer on the topic of the page on show.
	/// </summary>
	internal unsafe static void ShowHelp(LicenseWizardHelper* a)
	{
		string helpFile = Path.Combine(GetEntry(&a->m_clsPath), "LicenseWizard.chm");
		string topic = a->m_page.ToString().ToLowerInvariant() + ".htm";
		StartProgram(a, "HelpViewer.exe", "\"" + helpFile + "::/" + topic + "\"");
	}

	/// <summary>
	/// "License Manager" menu: starts the licence manager program.
	/// </summary>
	internal unsafe static void StartLicenseManager(LicenseWizardHelper* a)
	{
		StartProgram(a, "LicenseManager.exe", "");
	}

	private unsafe static void StartProgram(LicenseWizardHelper* a, string program, string arguments)
	{
		string path = Path.Combine(GetEntry(&a->m_clsPath), program);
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
	internal unsafe static void ShowAbout(LicenseWizardHelper* a)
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
	internal unsafe static bool ActivateProfile(CLicenseProfile* p0, ClsProduct p1)
	{
		string server = GetEntry(&p0->m_server);
		string profile = GetEntry(&p0->m_profile);
		bool offered = profile.Length > 0 && LocalLicenseSystem.Profiles(server).Contains(profile);
		SetEntry(&p0->m_lastError, offered ? "" : "The server " + server + " offers no profile '" + profile + "' for product " + (int)p1 + ".");
		return offered;
	}

	/// <summary>
	/// Saves the activated server and profile in the product's settings.
	/// </summary>
	internal unsafe static void SaveProfile(CLicenseProfile* p0)
	{
		using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + ClsVersion.version.REGISTRY_COMPANY + "\\" + ClsVersion.version.PRODUCT_ATTRIBUTE + "\\LicenseWizard"))
		{
			key.SetValue("LicenseServer", GetEntry(&p0->m_server));
			key.SetValue("LicenseProfile", GetEntry(&p0->m_profile));
			System.Collections.Generic.Dictionary<string, int> licenses = GetObject<System.Collections.Generic.Dictionary<string, int>>(&p0->m_licenses);
			if (licenses != null)
			{
				key.SetValue("LicenseStates", string.Join(";", System.Linq.Enumerable.Select(licenses, pair => pair.Key + "=" + pair.Value)));
			}
		}
	}
}

// The wizard's own native types, as unsafe structs allocated with Module1.@new. Strings and
// managed lists kept in them sit in 8-byte GCHandle slots (Module1.AllocStringHandle pattern).
// Types named only in extern signatures of Module1 are declared empty.
#pragma warning disable CS0169

/// <summary>
/// A native CString slot: 8 bytes holding a GCHandle to the managed string.
/// </summary>
public struct CString
{
	private long m_handle;
}

/// <summary>
/// 8-byte slot holding a GCHandle to a managed object (list, web client).
/// </summary>
public struct ValueBlock8
{
	private long m_handle;
}

public struct WebQueryHandle
{
	private long m_handle;
}

public struct WebActivationHandle
{
	private long m_handle;
}

/// <summary>
/// Choices shared by the wizard pages. It is the first member of LicenseWizardHelper, so a
/// helper pointer is also a pointer to this data.
/// </summary>
public struct LicenseWizardData
{
	public enum LICENSE_TYPE
	{
		CURRENT,
		LOCAL,
		NETWORK
	}

	public const int eLocal = (int)LICENSE_TYPE.LOCAL;

	public const int eNetwork = (int)LICENSE_TYPE.NETWORK;

	public LICENSE_TYPE mLicenseType;

	public bool mNetworkServersFound;

	public unsafe static void SetLicenseType(LicenseWizardData* data, LICENSE_TYPE type)
	{
		Module1.SetLicenseType(data, type);
	}

	public unsafe static bool GetNetworkServersFound(LicenseWizardData* data)
	{
		return data->mNetworkServersFound;
	}

	public unsafe static void SetNetworkServersFound(LicenseWizardData* data, bool found)
	{
		data->mNetworkServersFound = found;
	}
}

/// <summary>
/// The wizard's native helper. Built by Module1.CreateHelper, released by Module1.ReleaseHelper.
/// </summary>
public struct LicenseWizardHelper
{
	public LicenseWizardData m_data;

	/// <summary>Page on show, for the title-bar help.</summary>
	public LicenseWizard.LicenseWizardHelperManaged.PAGES m_page;

	/// <summary>List&lt;LicenseSystem.UsbKey&gt; from the last standalone search.</summary>
	public ValueBlock8 m_keys;

	/// <summary>List&lt;string&gt; of servers from the last network search.</summary>
	public ValueBlock8 m_servers;

	/// <summary>List&lt;string&gt; of servers the user defined by name.</summary>
	public ValueBlock8 m_definedServers;

	/// <summary>USB key chosen on the standalone key page ("" until chosen).</summary>
	public CString m_selectedKey;

	/// <summary>Licence server chosen on the server page ("" until chosen).</summary>
	public CString m_selectedServer;

	public CString m_serverCode;

	public CString m_lockCode;

	public CString m_recoveryCode;

	public CString m_licenseFile;

	/// <summary>Message of the last refused licence test, install or update.</summary>
	public CString m_lastError;

	/// <summary>Folder of the licence programs (licence manager, help viewer, help file).</summary>
	public CString m_clsPath;
}

/// <summary>
/// The network licence profile manager: the server and profile chosen for the product.
/// </summary>
public struct CLicenseProfile
{
	public enum TakeType { }

	public CString m_server;

	public CString m_profile;

	/// <summary>Message of the last refused activation.</summary>
	public CString m_lastError;

	/// <summary>Dictionary&lt;string, int&gt;: licence code to the state saved on the configure page.</summary>
	public ValueBlock8 m_licenses;
}

public struct LicenseUtils { }
public struct ClsDate { }
public struct CLicenseList { }
public struct CLicenseOption { }
public struct CLicenseWizardApp { }
public struct CXmlParser { }
public struct CSafeNetHelper { }
public struct ServerItem { }
public struct ServerId { }
public struct LogFunction { }
public struct CLS_Password { }
public struct ICLS_Configuration { }
public struct ProductDetails { }
public struct CachedDongleData { }
public struct ConfigureServerDetails { }

public struct CDongle
{
	public enum DongleType { }
}

public struct CLSProfile
{
	public struct Profile { }
}

public struct ClsTrace
{
	public enum LoggingType { }
}

public struct ClsExec
{
	public enum LaunchAppType
	{
		FILEID_APP_LICENSEUPDATE
	}
}

public enum PO_TYPE { }
public enum SERVER_TYPE { }
public enum RMS_LIFESPAN { }
public enum SERVER_DATA { }
public enum TIMEOUT { }

public enum DONGLE_SEARCH
{
	NO_DONGLE_SEARCH,
	SEARCH_ALL_DONGLES
}

public enum NETWORK_SEARCH
{
	NO_NETWORK_SEARCH,
	SEARCH_NETWORK,
	SEARCH_STANDALONE
}

public enum CONNECTION_TYPE
{
	CONNECTION_TYPE_PROGRAM,
	CONNECTION_TYPE_NETWORK
}

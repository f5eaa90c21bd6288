// Stand-in declarations for MFC, ATL, Win32 and COM types that the wizard's Module1 glue names
// only in extern signatures or uncalled code. They are compiled into LicenseWizard and carry no
// behaviour; a slot read as a pointer or GCHandle is declared with its 8 bytes.
#pragma warning disable CS0169

public struct CStringData { }
public struct CWinApp { }
public struct CWnd { }
public struct CException { }
public struct CArchive { }
public struct CStdioFile { }
public struct CStringList { }
public struct CFileDialog { }
public struct CFolderPickerDialog { }
public struct CInternetSession { }
public struct CInternetFile { }
public struct CHttpFile { }
public struct CHttpConnection { }
public struct CAtlComModule { }
public struct AFX_MODULE_STATE { }
public struct IAtlStringMgr { }
public struct AtlValueBlock8 { private long m_value; }
public struct HWND__ { }
public struct HDC__ { }
public struct HKEY__ { }
public struct HINSTANCE__ { }
public struct _RTL_CRITICAL_SECTION { }
public struct _SYSTEMTIME { }
public struct _TIME_ZONE_INFORMATION { }
public struct UDATE { }
public struct _bstr_t
{
	private long m_data;

	public struct Data_t { }
}

namespace ATL
{
	internal struct AtlStandIn { }
}

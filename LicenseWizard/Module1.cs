/*
 * Connects a managed WinForms front end to native C++ and MFC code in the same image, and runs the
 * module's load and unload bookkeeping. Most members are extern declarations whose bodies are
 * native, so every pointer passed to them must point at storage laid out the way that native code
 * expects. The managed helpers fall into four groups: thin forwarders for WinForms controls and
 * native objects; readers and releasers for GCHandle values kept in the first 8 bytes of native
 * structs; the load and unload path, which counts domains in DomainCount, reports failures through
 * a string handle and runs exit callbacks; and a reference-counted Monitor lock that guards the
 * exit-callback lists. The order matters: a LanguageSupport string handle must be allocated before
 * any message is set on it, and a lock reference must be held before an exit list is allocated.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Threading;
using System.Windows.Forms;
using ATL;
using CrtImplementationDetails;

internal partial class Module1
{
	/// <summary>
	/// OnDomainUnload sets this to 1 with Interlocked.Exchange and goes on only when the old value
	/// was 0, so the unload body runs at most once until ResetUnloadStarted puts 0 back.
	/// FixedAddressValueType keeps this static at one address for its whole lifetime, so native
	/// code can hold a pointer to it; the same applies to each field below.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadStarted;

	/// <summary>
	/// Progress value for the init stage. ResetInitProgress puts it back to default(Progress); the
	/// code here does nothing else with it.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress InitProgress;

	/// <summary>
	/// Progress value for the unload stage, cleared by ResetUnloadProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress UnloadProgress;

	/// <summary>
	/// Gate for OnDomainUnload: while this is 0 the handler returns at once, even if the event
	/// fires. ResetUnloadRegistered sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int UnloadRegistered;

	/// <summary>
	/// Flag that ResetStartupPending sets back to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool StartupPending;

	/// <summary>
	/// Progress value for the registration stage, cleared by ResetRegisterProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress RegisterProgress;

	/// <summary>
	/// Progress value for the appdomain stage, cleared by ResetAppDomainProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress AppDomainProgress;

	/// <summary>
	/// End marker of the per-appdomain exit list. _initatexit_app_domain makes it equal to the
	/// begin pointer, so a fresh list holds zero entries.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the shared lock, read by GetLockHandle. Null means no handle, and
	/// GetLockHandle then returns null. SetLockObject clears it before storing a new object.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* ManagedTokenValue;

	/// <summary>
	/// Number of outstanding lock references. AddLockReference resets it to 0 when it has to create
	/// a new lock object and then adds 1; RemoveLockReference destroys the object when it falls to
	/// 0. For example, two EnsureLock calls give 2, and two ReleaseLock calls bring it to 0 and
	/// destroy the object.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockCount;

	/// <summary>
	/// Capacity of the per-appdomain exit list, counted in entries, not bytes.
	/// _initatexit_app_domain sets it to 32 for its 256-byte block.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the per-appdomain exit list. It is stored as the result of EncodePointer, so it
	/// must go through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer within the same process. Anything read back from the encoded
	/// exit-list fields must pass through here, or the bits are not a usable address. The
	/// reliability contract lets it be called inside constrained regions.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Encodes a pointer with a per-process value, so the stored bits are not the plain address.
	/// _initatexit_m and _initatexit_app_domain encode their freshly allocated list block with it
	/// before storing it.
	/// </summary>
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Native process entry point for a wide-character Windows GUI program. STAThread puts the
	/// thread in a single-threaded apartment, which WinForms and COM clipboard and dialog calls
	/// need.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[STAThread]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint wWinMainCRTStartup();

	/// <summary>
	/// MethodImplOptions.Unmanaged marks each extern of this kind as implemented in native code
	/// rather than IL; only its signature is declared here. As in other places, a C# char* is a
	/// UTF-16 string, because C# char is 16 bits, while sbyte* is a byte string.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern AFX_MODULE_STATE* AfxGetModuleState();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* tr(CString* p0, CString* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* aja(CStringData* p0);

	/// <summary>
	/// Overloads of the same constructor are told apart only by argument type: another CString to
	/// copy, a UTF-16 char*, a byte sbyte*, or an explicit string manager. Each takes the storage
	/// to build in as its first argument.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* CStringConstructor(CString* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ajc(sbyte* p0);

	/// <summary>
	/// CRT routine that reports an invalid parameter; it takes the expression, function and file
	/// names, a line number and a reserved value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _invoke_watson(char* p0, char* p1, char* p2, uint p3, ulong p4);

	/// <summary>
	/// Raises a native C++ exception from an object pointer and its throw-info descriptor, so
	/// control leaves by unwinding rather than by return.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Releases what __std_exception_copy allocated for an exception's message; each copy needs one
	/// matching destroy.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// Copies exception message data from the first argument into the second, allocating for the
	/// destination when needed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	/// <summary>
	/// Must be run once for every CString built in native storage here. The garbage collector does
	/// not track that memory, so skipping it leaks the string buffer.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void CStringDestructor(CString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CStringData* aje(CStringData* p0, IAtlStringMgr* p1);

	/// <summary>
	/// Returns the MFC string manager that CStrings allocate their buffers through; it can be
	/// passed to the CStringConstructor overload that takes an IAtlStringMgr.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern IAtlStringMgr* AfxGetStringManager();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajf(CStringData* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* ajg(CString* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* CStringConstructor(CString* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajh(void* p0, ulong p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* aji(CString* p0, CString* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* ajj(CString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ajk(CStringData* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ajl(CLSProfile.Profile* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajm(CStringList* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ajn(LicenseUtils* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CLicenseProfile* ajo(CLicenseProfile* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void InitLanguageTranslation(PO_TYPE p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void InitLanguageTranslation(CString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ICLS_Configuration* CLS_Configuration([MarshalAs(UnmanagedType.U1)] bool p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void ajp(ClsProduct p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _wtoi(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* Tokenize(CString* p0, CString* p1, char* p2, int* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajr(LogFunction* p0, ClsTrace.LoggingType p1, CString* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool ajt();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern ClsProduct aju();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ajv(CWinApp* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajw(LogFunction* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LogFunction* ajx(LogFunction* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2, CString* p3, CString* p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ajy(CWinApp* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void CWinAppDestructor(CWinApp* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CWinApp* CWinAppConstructor(CWinApp* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* CStringConstructor(CString* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int akd(CString* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* ajg(CString* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* CStringConstructor(CString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* ake(CString* p0, CString* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int Find(CString* p0, char* p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* akg(CString* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void akh(CStringData* p0, int p1);

	/// <summary>
	/// Copies a UTF-16 string into a buffer whose size is given in characters, counting the
	/// terminator. It returns 0 on success and a nonzero error code when the source does not fit.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int wcscpy_s(char* p0, ulong p1, char* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int AboutOpen(char* p0, char* p1, char* p2, char* p3, char* p4, char* p5, int p6, int p7, int p8, int p9);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* aki(CString* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int GetClsPath(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* akj();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* akk(sbyte* p0);

	/// <summary>
	/// BSTR allocation: SysStringLen counts characters without the terminator, while
	/// SysAllocStringByteLen takes a length in bytes. Each BSTR made by these must be freed with
	/// SysFreeString.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* SysAllocString(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint SysStringLen(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

	/// <summary>
	/// Throws a COM error object carrying the given HRESULT; it does not return.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _com_issue_error(int p0);

	/// <summary>
	/// Frees a BSTR allocated by the SysAlloc functions. A null argument is allowed and does
	/// nothing.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void SysFreeString(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* akl();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool akm(ClsExec.LaunchAppType p0, char* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* akn(CString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* ako(CString* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint akp(CSafeNetHelper* p0, ServerId* p1, CString* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool akq(CLicenseList* p0, CLicenseOption* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ProductDetails* akr(ProductDetails* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CDongle* aks(CDongle.DongleType p0, uint p1, int* p2, CString* p3, CLicenseList* p4, ProductDetails* p5, CachedDongleData** p6, [MarshalAs(UnmanagedType.U1)] bool p7);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void akt(CLicenseList* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CLicenseList* aku(CLicenseList* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void akv(char* p0, uint p1);

	/// <summary>
	/// Shows a modal message box; p3 holds the button and icon flags, and the return value is the
	/// identifier of the button the user pressed, or 0 on failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int MessageBoxW(HWND__* p0, char* p1, char* p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* akw(LicenseUtils* p0, CString* p1, CString* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool akx(CString* p0, uint* p1);

	/// <summary>
	/// The desktop window handle is often used as an owner when no application window is available.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HWND__* GetDesktopWindow();

	/// <summary>
	/// Opens compiled HTML help. The meaning of the last argument depends on the command passed in
	/// p2.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern HWND__* HtmlHelpW(HWND__* p0, char* p1, uint p2, ulong p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* aky(CString* p0, CString* p1);

	/// <summary>
	/// The copy comes from the CRT heap, so it must be released with the free declared further
	/// down, not with SysFreeString or LocalFree.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* _wcsdup(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool akz(CString* p0, CString* p1, CString* p2, CString* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* CStringConstructor(CString* p0, IAtlStringMgr* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void Concatenate(CStringData* p0, char* p1, int p2, char* p3, int p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* alb(CString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void alc(CException* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxQueryExceptionSize();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WriteString(CStdioFile* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ale(CStdioFile* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStdioFile* CStdioFileConstructor(CStdioFile* p0, char* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* alg(CString* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ali(CString* p0, CStringList* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool alj(LicenseUtils* p0, ClsProduct p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool alk(LicenseUtils* p0, NETWORK_SEARCH p1, DONGLE_SEARCH p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void all(LicenseUtils* p0, std.ERROR* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern std._stringstream* alm(LicenseUtils* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern SERVER_TYPE aln(LicenseUtils* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* alo(LicenseUtils* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern ServerItem* alp(LicenseUtils* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool alq(LicenseUtils* p0, ServerItem* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint alr(LicenseUtils* p0, ServerItem* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void als(LicenseUtils* p0, ServerItem* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool alt(LicenseUtils* p0, ServerItem* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool alu(LicenseUtils* p0, CString* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void alv(LicenseUtils* p0, ConfigureServerDetails* p1, ClsDate* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool alw(LicenseUtils* p0, ConfigureServerDetails* p1, ClsDate* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool alx(CString* p0, CString* p1, CString* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* akg(CString* p0, CStringData* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern IAtlStringMgr* GetManager(CString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* Mid(CString* p0, CString* p1, int p2, int p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ama(CSafeNetHelper* p0, ServerId* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* amb(LicenseUtils* p0, CString* p1, ServerId* p2, CString* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern ServerId* amc(ServerId* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CSafeNetHelper* amd(LicenseUtils* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void CloseLicenseConnection();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ame(LicenseUtils* p0, NETWORK_SEARCH p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool amf(LicenseUtils* p0, RMS_LIFESPAN p1, SERVER_DATA p2, DONGLE_SEARCH p3, TIMEOUT p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CStringList* CStringListConstructor(CStringList* p0, long p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern LicenseUtils* amh(LicenseUtils* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ami(CString* p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* ajg(CString* p0, sbyte* p1);

	/// <summary>
	/// Both path helpers change the buffer in place: PathRemoveFileSpecW cuts off the last element
	/// and PathAppendW adds one with a backslash. The buffer must have room for the longest result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int PathRemoveFileSpecW(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int PathAppendW(char* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ajh(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int amj(CStringData* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* amk(CStringData* p0, int p1);

	/// <summary>
	/// Returns the address of the calling thread's errno, so each thread sees its own value.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int* _errno();

	/// <summary>
	/// Calls the CRT invalid-parameter handler without details; by default this ends the process.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _invalid_parameter_noinfo();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int aml(char* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CString* CStringConstructor(CString* p0, sbyte* p1, IAtlStringMgr* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* amm(CString* p0, CString* p1);

	/// <summary>
	/// Win32 clipboard rules apply: SetClipboardData works only while this process has the
	/// clipboard open with OpenClipboard, and EmptyClipboard is needed first to take ownership. On
	/// success the system owns the memory handle passed in.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* SetClipboardData(uint p0, void* p1);

	/// <summary>
	/// Memory for clipboard data must come from GlobalAlloc with a movable flag. GlobalLock gives
	/// the address to write to, and GlobalUnlock must follow before the handle is passed on.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* GlobalAlloc(uint p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int EmptyClipboard();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GlobalUnlock(void* p0);

	/// <summary>
	/// Each GlobalLock raises the lock count on the block; it must be balanced by GlobalUnlock,
	/// which returns 0 once the count reaches zero.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* GlobalLock(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* GetClipboardData(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int OpenClipboard(HWND__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int CloseClipboard();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int IsClipboardFormatAvailable(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* amn(ClsDate* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int amo(ClsDate* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int amp(ClsDate* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int amq(ClsDate* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ClsDate* amr(ClsDate* p0);

	/// <summary>
	/// Every device context from GetDC has to be handed back with ReleaseDC on the same window.
	/// GetDeviceCaps reads one capability, chosen by its index, from that context.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ReleaseDC(HWND__* p0, HDC__* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetDeviceCaps(HDC__* p0, int p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HDC__* GetDC(HWND__* p0);

	/// <summary>
	/// Rounds up to the next whole number as a float, so 2.1f gives 3.0f and -2.1f gives -2.0f.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern float ceilf(float p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* ams(CLicenseProfile* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool amu(CLicenseProfile* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool amv(CLS_Password* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int amw(CLS_Password* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void DestroyPassword(CLS_Password* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CLS_Password* ConstructPassword(CLS_Password* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* ClsErrorMessage(CString* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int ana();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int anb();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int anc(ClsDate* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int ane(ClsDate* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool anf(ClsDate* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ClsDate* amr(ClsDate* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ang(LogFunction* p0, CString* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool LicenseForProduct(CLicenseOption* p0, ClsProduct p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void anh();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* ani(CStringData* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.StdBlock24C* anj(CLicenseProfile* p0, std.StdBlock24C* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ank(CLicenseProfile* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void anl(CLicenseProfile* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLicenseList* anm(CLicenseProfile* p0, CLicenseList* p1, CLicenseProfile.TakeType p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* ann(CString* p0, CLicenseOption* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsGlobalLicense(CLicenseOption* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ano(CLicenseProfile* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void anp(CLicenseProfile* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void anq(CLicenseProfile* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int anr(CLicenseProfile* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ans(CLicenseProfile* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void ant(CLicenseProfile* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* anu(CFileDialog* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void anv(CFolderPickerDialog* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CFolderPickerDialog* CFolderPickerDialogConstructor(CFolderPickerDialog* p0, char* p1, uint p2, CWnd* p3, uint p4, int p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CString* anx(CLicenseProfile* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void any(CLicenseProfile* p0, CLicenseList* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CLicenseProfile.TakeType* anz(CLicenseProfile* p0, CLicenseOption* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void aoa(CLicenseList* p0, CLicenseList* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void aob(CLicenseList* p0, CLicenseOption* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void aoc(CLicenseList* p0, CLicenseOption* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void aod(CLicenseList* p0, CLicenseList* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void aoe(CLicenseList* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool IsCompanionLicense(CLicenseOption* p0, ClsProduct p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CLicenseList* PreRequisiteList(CLicenseList* p0, CLicenseOption* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool IsSystemLicense(CLicenseOption* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern ClsDate* aof(ClsDate* p0, ClsDate* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ClsDate* aog(ClsDate* p0, ClsDate* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void akv(char* p0, uint p1, int p2, CString* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern std.ERROR* aoh(std.ERROR* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void aoi(CString* p0, CString* p1, CString* p2);

	/// <summary>
	/// Loads a string resource by identifier into the CString; it returns nonzero when the resource
	/// was found.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int LoadString(CString* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern int aok(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CAtlComModule* aol(CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void aom(CAtlComModule* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void aon(CAtlComModule* p0);

	/// <summary>
	/// Frees memory from LocalAlloc, including buffers that FormatMessageW allocates itself. It
	/// returns null on success and the handle on failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* LocalFree(void* p0);

	/// <summary>
	/// Each AfxThrow function throws an MFC exception object and never returns to its caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void AfxThrowArchiveException(int p0, char* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowMemoryException();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowOleException(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void AfxThrowInvalidArgException();

	/// <summary>
	/// Reads up to p2 bytes from the archive and returns how many were read, which can be fewer at
	/// the end of the data.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint Read(CArchive* p0, void* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void Write(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Reads or writes an element count in the archive's compact count format; a writer and its
	/// reader must use the same pair.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ulong ReadCount(CArchive* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WriteCount(CArchive* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void aos(CStringData* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int aot(LicenseUtils* p0, CString* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool aou(CString* p0, CString* p1, int* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void aov(CString* p0, CStringList* p1);

	/// <summary>
	/// Closes a kernel object handle; it returns 0 on failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int CloseHandle(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void akv(char* p0, uint p1, int p2, int p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void akv(char* p0, uint p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool aow(CSafeNetHelper* p0, CString* p1, CString* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool aox(CSafeNetHelper* p0, CString* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool aoy(CSafeNetHelper* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void aoz(CStringList* p0);

	/// <summary>
	/// Blocks until the object is signalled or p1 milliseconds pass. The return value tells which
	/// of the two happened.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern CXmlParser* apa(CXmlParser* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void apb(CXmlParser* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool apc(CXmlParser* p0, CString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool apd(CXmlParser* p0, CString* p1, CString* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bool ape(CXmlParser* p0, CString* p1, CString* p2, CString* p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool apf(CXmlParser* p0, CString* p1, CStringList* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* akg(CString* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* apg(CStringData* p0, int p1);

	/// <summary>
	/// OLE dates are doubles that count days, with the fraction giving the time of day. This splits
	/// one into a UDATE; a negative HRESULT means failure.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int VarUdateFromDate(double p0, uint p1, UDATE* p2);

	/// <summary>
	/// Returns nonzero on success and writes the OLE date through the second pointer.
	/// VariantTimeToSystemTime below does the reverse.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

	/// <summary>
	/// Every key opened with RegOpenKeyExW must be closed here; it returns 0 on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int RegCloseKey(HKEY__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CString* aph();

	/// <summary>
	/// Formats a tm into a UTF-16 buffer of p1 characters. It returns the number written without
	/// the terminator, or 0 when the result does not fit.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ulong wcsftime(char* p0, ulong p1, char* p2, tm* p3);

	/// <summary>
	/// Fills the time-zone structure, and the return value tells whether standard or daylight time
	/// currently applies.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetTimeZoneInformation(_TIME_ZONE_INFORMATION* p0);

	/// <summary>
	/// Returns 0 on success and writes the opened key through p4; the key must later go to
	/// RegCloseKey.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

	/// <summary>
	/// p5 holds the buffer size in bytes going in and the size of the data coming out. When the
	/// buffer is too small, the call fails and p5 reports the size needed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

	/// <summary>
	/// Replaces every occurrence of the first string with the second and returns the number of
	/// replacements, 0 when none were found.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int Replace(CString* p0, char* p1, char* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void apj(CStringData* p0, CStringData* p1);

	/// <summary>
	/// Creates an HTTP request on an open connection. The request is not sent until SendRequest is
	/// called on the returned file.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CHttpFile* OpenRequest(CHttpConnection* p0, int p1, char* p2, char* p3, ulong p4, char** p5, char* p6, uint p7);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HINSTANCE__* GetModuleHandleW(char* p0);

	/// <summary>
	/// An MFC internet session must exist before GetHttpConnection or OpenURL can be used on it,
	/// and every connection and file it opens depends on it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CInternetSession* CInternetSessionConstructor(CInternetSession* p0, char* p1, ulong p2, uint p3, char* p4, char* p5, uint p6);

	/// <summary>
	/// Opens a URL through the session and returns a file object to read the response from.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStdioFile* OpenURL(CInternetSession* p0, char* p1, ulong p2, uint p3, char* p4, uint p5);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CHttpConnection* GetHttpConnection(CInternetSession* p0, char* p1, uint p2, ushort p3, char* p4, char* p5);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void apo(CInternetSession* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SendRequest(CHttpFile* p0, char* p1, uint p2, void* p3, uint p4);

	/// <summary>
	/// Builds a message text for a system or module message id. With the allocate-buffer flag, p4
	/// receives a buffer that must later go to LocalFree. It returns the length in characters, or 0
	/// on failure.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

	/// <summary>
	/// Splits a URL into service type, server, object path and port; it returns nonzero on success.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int AfxParseURL(char* p0, uint* p1, CString* p2, CString* p3, ushort* p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SetOption(CInternetFile* p0, uint p1, void* p2, uint p3, uint p4);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void** __current_exception_context();

	/// <summary>
	/// Both terminate and abort end the process at once and do not return.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void** __current_exception();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Runs the registered exit routines and CRT cleanup without ending the process;
	/// DefaultDomainExit calls it when native startup was done from this module.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Suspends the calling thread for at least p0 milliseconds.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	/// <summary>
	/// Sets up the value that stack-overrun checks compare against; it has to run before any
	/// function that uses those checks.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// The four _Init_thread functions guard one-time initialisation of function-level statics when
	/// several threads reach it at once: a thread that finds another one mid-way waits, and the
	/// finishing thread notifies the waiters.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_wait_v2();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_lock();

	/// <summary>
	/// Placement delete overload. The body is empty because storage given to placement new belongs
	/// to the caller, so there is nothing to free. The two overloads below differ from this one
	/// only in the tag type.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place, PlacementNewA.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Clears the rich text box and repaints it right away.
	/// </summary>
	internal static void ClearRichText(RichTextBox richControl)
	{
		// Replacing all text with an empty string also drops any formatting the text carried.
		richControl.Text = "";
		// Update repaints the invalidated area immediately instead of waiting for the message
		// loop, so the cleared box shows even if a long task follows on the same thread.
		richControl.Update();
	}

	/// <summary>
	/// Passing an empty string clears the error icon next to the control; any other string shows it
	/// with that text as the tooltip.
	/// </summary>
	internal static void SetControlError(ErrorProvider errorProvider, Control control, string value)
	{
		errorProvider.SetError(control, value);
	}

	/// <summary>
	/// Adds the text at the end and keeps the existing contents.
	/// </summary>
	internal static void AppendRichText(RichTextBox richTextBox, string msgTxt)
	{
		richTextBox.AppendText(msgTxt);
	}

	/// <summary>
	/// Forwards to LicenseControls.ButtonDisplay with the same button, type and display mode.
	/// </summary>
	internal static void DisplayButton(LicenseWizard.LicenseControls licenseControls, Button button, LicenseWizard.LicenseControls.BUTTON_TYPE type, LicenseWizard.LicenseControls.DISPLAYMODE displayMode)
	{
		licenseControls.ButtonDisplay(button, type, displayMode);
	}

	/// <summary>
	/// The pointer is reinterpreted as CWinApp* with no offset, and only the CWinApp destructor is
	/// run. The memory itself is not freed here.
	/// </summary>
	internal unsafe static void DestroyWizardApp(CLicenseWizardApp* app)
	{
		CWinAppDestructor((CWinApp*)app);
	}

	/// <summary>
	/// Runs the container's destructor on caller-owned storage; the storage is not released here.
	/// </summary>
	internal unsafe static void DestroyContainer(std.StdContainer* container)
	{
		ContainerDestructor(container);
	}

	/// <summary>
	/// Frees the block with the sized delete; the size given, 72, must match the size the block was
	/// allocated with. The allocator argument is not read.
	/// </summary>
	internal unsafe static void DeallocateBlock72(std.allocator<std.StdBlock72>* allocator, std.StdBlock72* block)
	{
		delete(block, 72uL);
	}

	/// <summary>
	/// Same pattern for 24-byte blocks: the size must match the allocation size.
	/// </summary>
	internal unsafe static void DeallocateBlock24(std.allocator<std.StdBlock24B>* allocator, std.StdBlock24B* block)
	{
		delete(block, 24uL);
	}

	/// <summary>
	/// Returns the fixed value 5000 whatever app points to.
	/// </summary>
	internal unsafe static uint GetWaitTime(CWinApp* app)
	{
		return 5000u;
	}

	/// <summary>
	/// Returns null and ignores app, as the next method returns 0.
	/// </summary>
	internal unsafe static void* GetNullPointer(CWinApp* app)
	{
		return null;
	}

	internal unsafe static uint GetZeroValue(CWinApp* app)
	{
		return 0u;
	}

	/// <summary>
	/// Writes the license type straight into the native data struct; IsCurrentLicense reads the
	/// same field.
	/// </summary>
	internal unsafe static void SetLicenseType(LicenseWizardData* data, LicenseWizardData.LICENSE_TYPE type)
	{
		data->mLicenseType = type;
	}

	/// <summary>
	/// True only when mLicenseType equals CURRENT; every other value, including ones set through
	/// SetLicenseType, gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsCurrentLicense(LicenseWizardData* data)
	{
		bool result;
		if (data->mLicenseType == LicenseWizardData.LICENSE_TYPE.CURRENT)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Hands the helper to DestroyHelper with fixed extra arguments 0 and 1.
	/// </summary>
	internal unsafe static void ReleaseHelper(LicenseWizardHelper* helper)
	{
		DestroyHelper(helper, 0uL, 1u);
	}

	/// <summary>
	/// The value block is reinterpreted as a CString and destroyed as one, so it must hold a
	/// constructed CString at its start.
	/// </summary>
	internal unsafe static void DestroyValueBlock(AtlValueBlock8* block)
	{
		CStringDestructor((CString*)block);
	}

	internal unsafe static void DestroyError(std.ERROR* error)
	{
		ErrorDestructor(error);
	}

	/// <summary>
	/// The first 8 bytes of the block are read as a pointer. Zero means nothing is held and the
	/// call does nothing; otherwise the ERROR object there is destroyed.
	/// </summary>
	internal unsafe static void DestroyIfSet(std.StdBlock8E* block)
	{
		ulong pointer = (ulong)(*(long*)block);
		if (pointer != 0)
		{
			ErrorDestructor((std.ERROR*)pointer);
		}
	}

	/// <summary>
	/// The _bstr_t's first 8 bytes hold its data pointer. When it is nonzero, the data is released
	/// and the slot is zeroed, so a second call finds 0 and does nothing.
	/// </summary>
	internal unsafe static void ReleaseBstr(_bstr_t* bstr)
	{
		ulong pointer = (ulong)(*(long*)bstr);
		if (pointer != 0)
		{
			BstrDataRelease((_bstr_t.Data_t*)pointer);
			*(long*)bstr = 0L;
		}
	}

	/// <summary>
	/// Same steps as ReleaseBstr: release the data when present, then zero the slot.
	/// </summary>
	internal unsafe static void ReleaseBstrData(_bstr_t* bstr)
	{
		ulong pointer = (ulong)(*(long*)bstr);
		if (pointer != 0)
		{
			BstrDataRelease((_bstr_t.Data_t*)pointer);
			*(long*)bstr = 0L;
		}
	}

	/// <summary>
	/// Second placement delete overload, also empty, chosen by its tag type.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place, PlacementNewB.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Asks the managed helper to enable or disable a button; when no delegate is attached, nothing
	/// happens.
	/// </summary>
	internal static void EnableButton(LicenseWizard.LicenseWizardHelperManaged licenseWizardHelperManaged, LicenseWizard.LicenseWizardHelperManaged.BUTTONS button, [MarshalAs(UnmanagedType.U1)] bool enable)
	{
		// The delegate is copied to a local before the null check, so if the field is changed
		// between the check and the call, the call still uses the instance that was checked and
		// cannot be made through null.
		LicenseWizard.LicenseWizardHelperManaged.DelEnableButton delEnableButton = licenseWizardHelperManaged.m_delegateEnableButton;
		if (delEnableButton != null)
		{
			delEnableButton(button, enable);
		}
	}

	/// <summary>
	/// Same pattern for the default button: read the delegate once, call it only when it is
	/// non-null.
	/// </summary>
	internal static void SetDefaultButton(LicenseWizard.LicenseWizardHelperManaged licenseWizardHelperManaged, LicenseWizard.LicenseWizardHelperManaged.BUTTONS button)
	{
		LicenseWizard.LicenseWizardHelperManaged.DelDefaultButton delDefaultButton = licenseWizardHelperManaged.m_delegateDefaultButton;
		if (delDefaultButton != null)
		{
			delDefaultButton(button);
		}
	}

	/// <summary>
	/// Switches the wizard page through the attached delegate; without one, the request is dropped
	/// silently.
	/// </summary>
	internal static void SetPage(LicenseWizard.LicenseWizardHelperManaged licenseWizardHelperManaged, LicenseWizard.LicenseWizardHelperManaged.PAGES page)
	{
		LicenseWizard.LicenseWizardHelperManaged.DelSetPage delSetPage = licenseWizardHelperManaged.m_delegateSetPage;
		if (delSetPage != null)
		{
			delSetPage(page);
		}
	}

	/// <summary>
	/// Runs the block's destructor on caller-owned storage.
	/// </summary>
	internal unsafe static void DestroyBlock24C(std.StdBlock24C* block)
	{
		Block24CDestructor(block);
	}

	/// <summary>
	/// Third placement delete overload, empty for the same reason as the others.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place, PlacementNewC.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Runs the block's destructor on caller-owned storage.
	/// </summary>
	internal unsafe static void DestroyBlock16F(std.StdBlock16F* block)
	{
		Block16FDestructor(block);
	}

	/// <summary>
	/// Sized delete for 24-byte blocks; the size must match the allocation.
	/// </summary>
	internal unsafe static void DeallocateBlock24A(std.allocator<std.StdBlock24A>* allocator, std.StdBlock24A* block)
	{
		delete(block, 24uL);
	}

	/// <summary>
	/// Turns a failing HRESULT into an MFC exception: the one value compared here leads to a memory
	/// exception, and every other value to an OLE exception that carries hr.
	/// </summary>
	internal static void ThrowOnHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		// AfxThrow functions do not return, so this line is reached only when hr is not the value
		// above.
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Adds the native function aef to the managed exit list, which _initatexit_m must have set up.
	/// </summary>
	internal unsafe static void RegisterExitCallback()
	{
		_atexit_m(&aef);
	}

	/// <summary>
	/// The first 8 bytes at handlePointer hold an IntPtr from a GCHandle; GCHandle.FromIntPtr
	/// rebuilds the handle and Target returns the object. A zero slot, such as one already freed,
	/// makes FromIntPtr throw InvalidOperationException, and an object of another type fails the
	/// cast.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static GalroFen.Web.WebQuery GetWebQuery(WebQueryHandle* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		return (GalroFen.Web.WebQuery)gCHandle.Target;
	}

	/// <summary>
	/// Frees the GCHandle so the object can be collected, then zeroes the slot so a later Get or
	/// Free sees zero rather than a freed handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeWebQuery(WebQueryHandle* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		gCHandle.Free();
		*(long*)handlePointer = 0L;
	}

	/// <summary>
	/// Same read as GetWebQuery, but the target is cast to the geolocation type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static GalroFen.Web.geo.Geolocation GetGeolocation(ValueBlock8* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		return (GalroFen.Web.geo.Geolocation)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, as FreeWebQuery does.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGeolocation(ValueBlock8* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		gCHandle.Free();
		*(long*)handlePointer = 0L;
	}

	/// <summary>
	/// Same read as GetWebQuery, but the target is cast to the web activation type.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static GalroFen.Web.WebActivation GetWebActivation(WebActivationHandle* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		return (GalroFen.Web.WebActivation)gCHandle.Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, as FreeWebQuery does.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeWebActivation(WebActivationHandle* handlePointer)
	{
		nint handle = new IntPtr(*(long*)handlePointer);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		gCHandle.Free();
		*(long*)handlePointer = 0L;
	}

	/// <summary>
	/// Used when cleanup after a load failure fails in turn. Both exceptions are kept: the one that
	/// stopped the load and the one raised during cleanup, which is null when the thrown object was
	/// not an Exception.
	/// </summary>
	internal unsafe static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Throws the load failure with the message held in the LanguageSupport string handle and the
	/// cause as inner exception.
	/// </summary>
	internal unsafe static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal unsafe static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	/// <summary>
	/// Adds handler to the list run when the module is uninitialized; RegisterUnloadEvents uses it
	/// for OnDomainUnload.
	/// </summary>
	internal unsafe static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// The values 0 and 1 are the DllMain process-detach and process-attach reasons. During those
	/// the result is false, and for every other value, including the thread reasons, it is true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		uint reason = __scrt_native_dllmain_reason;
		if (reason != 0 && reason != 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns 0 in every case.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// The result reflects only the flags and the startup state read at the moment of the call, and
	/// changes nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool NeedsInitialization()
	{
		int result;
		// Initialization is needed in two cases: the first check holds and InitializedPerProcess is not yet set, or
		// the second holds, InitializedNative is not set and native startup is still uninitialized. Otherwise
		// nothing is done.
		if ((HasPerProcess() && !InitializedPerProcess) || (HasNative() && !InitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Reports the ModuleInitialized flag as is.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsModuleInitialized()
	{
		return ModuleInitialized;
	}

	/// <summary>
	/// The Reset methods below each put one static back to 0, false or default(Progress), without
	/// touching any other field.
	/// </summary>
	internal unsafe static void ResetUnloadRegistered()
	{
		UnloadRegistered = 0;
	}

	internal unsafe static void ResetUnloadStarted()
	{
		UnloadStarted = 0;
	}

	internal unsafe static void ResetStartupPending()
	{
		StartupPending = false;
	}

	internal unsafe static void ResetRegisterProgress()
	{
		RegisterProgress = default(Progress);
	}

	internal unsafe static void ResetInitProgress()
	{
		InitProgress = default(Progress);
	}

	internal unsafe static void ResetAppDomainProgress()
	{
		AppDomainProgress = default(Progress);
	}

	internal unsafe static void ResetUnloadProgress()
	{
		UnloadProgress = default(Progress);
	}

	/// <summary>
	/// The failure message is stored before the work begins, so that if ahj throws,
	/// InitializeLanguageSupport reports this message through GetHandleString instead of the
	/// generic one.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* support)
	{
		SetHandleString((StringHandle*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ahj();
	}

	/// <summary>
	/// Sets its own failure message first and then registers OnDomainUnload, so a failure during
	/// registration is reported with that message.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* support)
	{
		SetHandleString((StringHandle*)support, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(OnDomainUnload);
	}

	/// <summary>
	/// Runs the per-appdomain exit callbacks; OnDomainUnload and CleanupAfterFailure both call it
	/// before any default-domain teardown.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Returns 0 in every case; the cookie is not read.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int DefaultDomainExit(void* cookie)
	{
		// The order matters. Exit callbacks run first, then the flags are cleared. The native
		// state is reset only when InitializedNativeFromCCTOR shows native startup was done from here, so a second call
		// skips _cexit.
		_exit_callback();
		InitializedPerProcess = false;
		if (InitializedNativeFromCCTOR)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			InitializedNativeFromCCTOR = false;
		}
		// Cleared on every call, whether or not native startup was done from here.
		InitializedNative = false;
		return 0;
	}

	/// <summary>
	/// Unload handler that tears down this domain's state and, for the last domain, the default
	/// domain too. It runs at most once per registration because of the UnloadStarted exchange.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void OnDomainUnload(object sender, EventArgs e)
	{
		// Interlocked.Exchange returns the old value. Only the first caller sees 0 and goes on;
		// any later or concurrent caller sees 1 and skips the body.
		if (UnloadRegistered != 0 && Interlocked.Exchange(ref UnloadStarted, 1) == 0)
		{
			// Example: with two domains loaded, DomainCount is 2. The first unload brings it to 1
			// and runs only the app exit callbacks; the second brings it to 0 and also
			// uninitializes the default domain.
			bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	/// <summary>
	/// Undoes the DomainCount increment made in InitializeLanguageSupport after a load failure,
	/// with the same steps as OnDomainUnload. Any error raised here is wrapped with the original
	/// cause.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupAfterFailure(LanguageSupport* support, Exception innerException)
	{
		try
		{
			// The decrement happens before the callbacks run, so a failure inside them still
			// leaves the count reduced.
			bool lastDomain = Interlocked.Decrement(ref DomainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			// Catches thrown objects that are not Exception, as native code can raise; null is
			// passed because there is no managed exception to attach.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates a GCHandle with a null target and stores it in the support struct's first 8 bytes.
	/// SetHandleString, GetHandleString and the initialize methods need this to happen first.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* support)
	{
		AllocStringHandle((StringHandle*)support);
		return support;
	}

	/// <summary>
	/// Frees the handle made by ConstructLanguageSupport and zeroes its slot; the support struct
	/// must not be used for messages afterwards.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* support)
	{
		FreeStringHandle((StringHandle*)support);
	}

	/// <summary>
	/// Main load path. It counts this domain, runs the initialization steps, and on any failure
	/// undoes the count and throws a ModuleLoadException with the message set most recently.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void InitializeLanguageSupport(LanguageSupport* support)
	{
		bool flag = false;
		// Prepares the constrained region that follows ahead of time, so the finally block below
		// cannot fail to run because of a late failure in the runtime itself.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// Generic message used when no later step replaces it; steps such as
			// InitializeDefaultAppDomain overwrite it before their own work.
			SetHandleString((StringHandle*)support, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The try block is empty on purpose: code in the finally of a constrained region is
			// not interrupted by a thread abort, so the increment and flag = true happen together
			// or not at all.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref DomainCount);
				flag = true;
			}
			ahx(support);
		}
		catch (Exception innerException)
		{
			// flag is true only if DomainCount was incremented, so the count is undone only when
			// there is something to undo.
			if (flag)
			{
				CleanupAfterFailure(support, innerException);
			}
			// The message reported is whatever is in the handle at the point of failure, which
			// names the stage that failed.
			ThrowModuleLoadException(GetHandleString((StringHandle*)support), innerException);
		}
		catch
		{
			if (flag)
			{
				CleanupAfterFailure(support, null);
			}
			ThrowModuleLoadException(GetHandleString((StringHandle*)support), null);
		}
	}

	/// <summary>
	/// Reads the GCHandle from the first 8 bytes and returns its target as a string, or null if no
	/// message was set.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleString(StringHandle* stringHandle)
	{
		nint handle = new IntPtr(*(long*)stringHandle);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the handle's target in place, without a new allocation, and returns the same
	/// pointer so calls can be chained.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static StringHandle* SetHandleString(StringHandle* stringHandle, string t)
	{
		nint handle = new IntPtr(*(long*)stringHandle);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		gCHandle.Target = t;
		return stringHandle;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so a stale handle is not read later.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeStringHandle(StringHandle* stringHandle)
	{
		nint handle = new IntPtr(*(long*)stringHandle);
		GCHandle gCHandle = GCHandle.FromIntPtr(handle);
		gCHandle.Free();
		*(long*)stringHandle = 0L;
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target yet; a normal handle keeps its
	/// target alive until Free, so a message set later is not collected.
	/// </summary>
	[SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static StringHandle* AllocStringHandle(StringHandle* stringHandle)
	{
		IntPtr intPtr = (nint)GCHandle.Alloc(null);
		*(void**)stringHandle = intPtr.ToPointer();
		return stringHandle;
	}

	/// <summary>
	/// Returns the lock's GCHandle boxed as a ValueType, or null when ManagedTokenValue holds no
	/// handle.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static ValueType GetLockHandle()
	{
		if (ManagedTokenValue != null)
		{
			nint handle = new IntPtr(ManagedTokenValue);
			return GCHandle.FromIntPtr(handle);
		}
		return null;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void SetLockObject(object value)
	{
		// The token is cleared before the new object is handed to StoreLockObject, so a stale handle is never
		// read in between.
		ManagedTokenValue = null;
		StoreLockObject(value);
	}

	/// <summary>
	/// True when a lock object exists; EnterLock and ExitLock pass that object to Monitor, so they
	/// must only run when this is true.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockAvailable()
	{
		int result;
		if (GetLockObject() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// The first reference creates the lock object. Later references only raise the count.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockReference()
	{
		if (!IsLockAvailable())
		{
			SetLockObject(new object());
			LockCount = 0;
		}
		LockCount++;
	}

	/// <summary>
	/// The count is reduced without checking it first, so every call must match an earlier
	/// AddLockReference.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockReference()
	{
		LockCount--;
		if (LockCount == 0)
		{
			DestroyLockObject();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException when there is no lock object; TryEnterLock checks
	/// first to avoid that.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	/// <summary>
	/// Monitor.Exit must run on the thread that entered, or it throws SynchronizationLockException.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Enters only when a lock object exists; the return value tells the caller whether TryExitLock
	/// or ExitLock must follow.
	/// </summary>
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	[System.Diagnostics.DebuggerStepThrough]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockAvailable())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Exits only when a lock object exists and reports whether it did.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockAvailable())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Takes a lock reference, creating the object if needed, and reports whether one now exists.
	/// Each call needs a matching ReleaseLock.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLock()
	{
		AddLockReference();
		return IsLockAvailable();
	}

	/// <summary>
	/// Drops one reference; the last ReleaseLock destroys the lock object.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockReference();
	}

	/// <summary>
	/// Sets up the process-level exit list. It returns 1 only when a lock reference could be taken,
	/// and 0 otherwise with the list fields unchanged.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (EnsureLock())
		{
			// The list is 256 bytes holding 8-byte function pointers, so it has room for 32
			// entries (256 / 8 = 32). __exit_list_size records that capacity.
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			// Begin and end start out equal, so the list holds no entries until callbacks are
			// added.
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Builds the per-appdomain exit list with the same layout as _initatexit_m: a 256-byte block,
	/// begin and end equal, capacity 32 entries.
	/// </summary>
	[SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnsureLock())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		// The result is 1 whether or not EnsureLock reported a lock.
		return 1;
	}

	/// <summary>
	/// typeof(ThisModule).Module is the module that contains that type, so the handle always refers
	/// to this module.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The argument's bits carry a metadata method token, not an address. It is turned into a
	/// callable native entry point for that method in this module.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		// The value is cut to 32 bits because metadata tokens are 32-bit. ResolveMethodHandle
		// looks the token up only in this module, so a token from another module would resolve to
		// the wrong method or fail.
		RuntimeMethodHandle runtimeMethodHandle = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}

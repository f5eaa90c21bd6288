// Stand-in declarations for the C runtime, C++ exception and STL names that Module1's
// module-load, exit-list and container glue refers to. Nothing in the wizard calls that glue;
// these only let it compile. Functions are declared extern like Module1's own imports.
#pragma warning disable CS0169, CS0626
using System;
using System.Runtime.CompilerServices;
using System.Security;
using CrtImplementationDetails;

public struct __std_exception_data { }
public struct _s__ThrowInfo { }
public struct _EXCEPTION_POINTERS { }
/// <summary>
/// The C runtime's struct tm holds the broken-down calendar time as int fields, from seconds up to
/// the daylight-saving flag. This stub declares it empty, so its size and layout here are not those
/// of the real struct.
/// </summary>
public struct tm { }
public struct Progress { private int m_value; }
public struct LanguageSupport { private long m_handle; }
public struct StringHandle { private long m_handle; }

public struct PlacementNewA { public struct __clr_placement_new_t { } }
public struct PlacementNewB { public struct __clr_placement_new_t { } }
public struct PlacementNewC { public struct __clr_placement_new_t { } }

namespace std
{
	public struct ERROR { }
	public struct StdContainer { }
	public struct StdBlock8E { private long m_pointer; }
	public struct StdBlock16F { }
	public struct StdBlock24A { }
	public struct StdBlock24B { }
	public struct StdBlock24C { }
	public struct StdBlock72 { }
	public struct allocator<T> { }
	public struct _stringstream { }
}

namespace Interop
{
	internal struct InteropStandIn { }
}

namespace CrtImplementationDetails
{
	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message) : base(message) { }
		public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public Exception NestedException;

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	internal class ModuleUninitializer
	{
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		internal void AddHandler(EventHandler handler)
		{
			AppDomain.CurrentDomain.DomainUnload += handler;
		}
	}

	internal class ThisModule { }

	internal enum __scrt_native_startup_state
	{
		uninitialized,
		initializing,
		initialized
	}
}

internal partial class Module1
{
	internal static uint __scrt_native_dllmain_reason;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;
	internal static bool ModuleInitialized;
	internal static bool InitializedPerProcess;
	internal static bool InitializedNativeFromCCTOR;
	internal static bool InitializedNative;
	internal static int DomainCount;
	internal unsafe static delegate*<void>* __onexitbegin_m;
	internal unsafe static delegate*<void>* __onexitend_m;
	internal static ulong __exit_list_size;

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ContainerDestructor(std.StdContainer* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ErrorDestructor(std.ERROR* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void BstrDataRelease(_bstr_t.Data_t* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void Block24CDestructor(std.StdBlock24C* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void Block16FDestructor(std.StdBlock16F* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _atexit_m(delegate*<void> p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void aef();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool HasPerProcess();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern bool HasNative();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void ahj();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ahx(LanguageSupport* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void UninitializeDefaultDomain();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _app_exit_callback();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _exit_callback();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void StoreLockObject(object p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern object GetLockObject();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DestroyLockObject();
}

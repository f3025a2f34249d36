// Stand-in for the ObjCRuntime types of .NET for macOS that the bindings use: blocks, handles to
// managed objects, and string constants read from loaded native libraries (dlopen and dlsym).
using System;
using System.Runtime.InteropServices;
using Foundation;

namespace ObjCRuntime
{
	[Flags]
	public enum BindingImplOptions
	{
		GeneratedCode = 1,
		Optimizable = 2,
	}

	public enum ArgumentSemantic
	{
		None,
		Copy,
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class BindingImplAttribute : Attribute
	{
		public BindingImplAttribute (BindingImplOptions options)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Delegate)]
	public sealed class UserDelegateTypeAttribute : Attribute
	{
		public UserDelegateTypeAttribute (Type userDelegateType)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute (Type delegateType)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Parameter)]
	public sealed class BlockProxyAttribute : Attribute
	{
		public BlockProxyAttribute (Type proxyType)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Interface)]
	public sealed class BaseTypeAttribute : Attribute
	{
		public BaseTypeAttribute (Type baseType)
		{
		}
	}

	public static class Runtime
	{
		public static T? GetNSObject<T> (IntPtr handle) where T : NSObject
		{
			// Makes a new wrapper on each call, unlike the real Runtime.GetNSObject, which hands
			// back the managed object already tied to a live handle.
			return handle == IntPtr.Zero ? null : (T) Activator.CreateInstance (typeof (T), handle)!;
		}
	}

	// An Objective-C block, followed by a handle to the managed delegate that it calls.
	[StructLayout (LayoutKind.Sequential)]
	public struct BlockLiteral
	{
		public IntPtr isa;
		public int flags;
		public int reserved;
		public IntPtr invoke;
		public IntPtr descriptor;
		IntPtr target;

		// The descriptor of every block that SetupBlockUnsafe makes: reserved, then size.
		internal static readonly IntPtr ManagedDescriptor = NewDescriptor ();

		static unsafe IntPtr NewDescriptor ()
		{
			var d = Marshal.AllocHGlobal (2 * IntPtr.Size);
			Marshal.WriteIntPtr (d, IntPtr.Zero);
			Marshal.WriteIntPtr (d, IntPtr.Size, sizeof (BlockLiteral));
			return d;
		}

		/// <summary>
		/// Sets only invoke, descriptor and target, leaving isa and flags zero, unlike the
		/// platform's SetupBlockUnsafe, which also fills isa and the block flags.
		/// </summary>
		public void SetupBlockUnsafe (Delegate? trampoline, Delegate? userDelegate)
		{
			invoke = Marshal.GetFunctionPointerForDelegate (trampoline!);
			descriptor = ManagedDescriptor;
			target = GCHandle.ToIntPtr (GCHandle.Alloc (userDelegate));
		}

		public object? Target => target == IntPtr.Zero ? null : GCHandle.FromIntPtr (target).Target;

		public void CleanupBlock ()
		{
			GCHandle.FromIntPtr (target).Free ();
			target = IntPtr.Zero;
		}

		public T GetDelegateForBlock<T> () where T : Delegate
		{
			return Marshal.GetDelegateForFunctionPointer<T> (invoke);
		}
	}

	public abstract class TrampolineBlockBase
	{
		protected unsafe TrampolineBlockBase (BlockLiteral *block)
		{
			BlockPointer = (IntPtr) block;
		}

		protected IntPtr BlockPointer { get; }

		protected static unsafe object? GetExistingManagedDelegate (IntPtr block)
		{
			var literal = (BlockLiteral *) block;
			return literal->descriptor == BlockLiteral.ManagedDescriptor ? literal->Target : null;
		}
	}

	public static class Dlfcn
	{
		public const int RTLD_NOW = 2;
		public const int RTLD_GLOBAL = 0x100;

		[DllImport ("libdl.so.2")]
		public static extern IntPtr dlopen (string? path, int mode);

		[DllImport ("libdl.so.2")]
		static extern IntPtr dlsym (IntPtr handle, string symbol);

		public static NSString? GetStringConstant (IntPtr handle, string symbol)
		{
			var indirect = dlsym (handle, symbol);
			return indirect == IntPtr.Zero ? null : Runtime.GetNSObject<NSString> (Marshal.ReadIntPtr (indirect));
		}
	}

	public static class Libraries
	{
		public static class __Internal
		{
			public static readonly IntPtr Handle = Dlfcn.dlopen (null, Dlfcn.RTLD_NOW);
		}
	}
}

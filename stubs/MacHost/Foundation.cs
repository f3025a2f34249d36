// Stand-in for the Foundation types of .NET for macOS that the bindings use. An object is only its
// native handle; a native string is a NUL-terminated UTF-8 buffer.
using System;
using System.Runtime.InteropServices;

namespace Foundation
{
	public class NSObject
	{
		public NSObject (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}

	public class NSString : NSObject
	{
		public NSString (IntPtr handle) : base (handle)
		{
		}

		// There is no autorelease pool here: the buffer is left to the receiver.
		public static IntPtr CreateNative (string str, bool autorelease)
		{
			return Marshal.StringToCoTaskMemUTF8 (str);
		}

		public static string? FromHandle (IntPtr handle)
		{
			return handle == IntPtr.Zero ? null : Marshal.PtrToStringUTF8 (handle);
		}

		public override string ToString ()
		{
			return FromHandle (Handle)!;
		}
	}

	public class NSData : NSObject
	{
		public NSData (IntPtr handle) : base (handle) { }
	}

	public class NSError : NSObject
	{
		public NSError (IntPtr handle) : base (handle) { }
	}

	public class NSHttpUrlResponse : NSObject
	{
		public NSHttpUrlResponse (IntPtr handle) : base (handle) { }
	}

	public class NSDictionary : NSObject
	{
		public NSDictionary (IntPtr handle) : base (handle) { }
	}

	public class NSUrl : NSObject
	{
		public NSUrl (IntPtr handle) : base (handle) { }
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class PreserveAttribute : Attribute
	{
		public bool Conditional;
	}

	[AttributeUsage (AttributeTargets.Method | AttributeTargets.Property)]
	public sealed class ExportAttribute : Attribute
	{
		public ExportAttribute (string selector, ObjCRuntime.ArgumentSemantic semantic = ObjCRuntime.ArgumentSemantic.None)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Property)]
	public sealed class FieldAttribute : Attribute
	{
		public FieldAttribute (string symbolName, string libraryName)
		{
		}
	}
}

using System;
using System.Runtime.InteropServices;

// Plays the native side of a message send: classes and methods registered with Debian's GNU
// Objective-C runtime.
static class ObjC
{
	const string Lib = "libobjc.so.4";

	[DllImport (Lib)]
	static extern IntPtr objc_getClass (string name);

	[DllImport (Lib)]
	static extern IntPtr objc_allocateClassPair (IntPtr superclass, string name, nuint extraBytes);

	[DllImport (Lib)]
	static extern byte class_addMethod (IntPtr cls, IntPtr selector, IntPtr imp, string types);

	[DllImport (Lib)]
	static extern void objc_registerClassPair (IntPtr cls);

	[DllImport (Lib)]
	public static extern IntPtr class_createInstance (IntPtr cls, nuint extraBytes);

	[DllImport (Lib)]
	public static extern IntPtr sel_registerName (string name);

	// A new class under superclass (the root class Object for zero), with the methods given.
	public static IntPtr Class (string name, IntPtr superclass, params (string selector, IntPtr imp) [] methods)
	{
		var cls = objc_allocateClassPair (superclass == IntPtr.Zero ? objc_getClass ("Object") : superclass, name, 0);
		foreach (var (selector, imp) in methods)
			Assert.Equal (1, class_addMethod (cls, sel_registerName (selector), imp, "v@:"));
		objc_registerClassPair (cls);
		return cls;
	}
}

/*
 * Checks that each Messaging send puts its arguments in the slots and widths a native method
 * expects, and that the super send reaches the superclass. Each test registers unmanaged static
 * methods with ObjC.Class and sends selectors to an instance; the recording methods store what
 * arrived in the shared args array, which each assertion reads right after its send.
 */
using System;
using System.Runtime.InteropServices;
using ApiDefinition;

public unsafe class MessagingTests
{
	// What the last native method was called with.
	static object [] args = [];

	[UnmanagedCallersOnly]
	static int ReturnTrue (IntPtr self, IntPtr selector) => 1;

	[UnmanagedCallersOnly]
	static void TakeInt64IntPtr (IntPtr self, IntPtr selector, long a1, IntPtr a2) => args = [a1, a2];

	/// <summary>
	/// The sixth parameter is an int where the send passes a bool, so true is recorded as 1.
	/// </summary>
	[UnmanagedCallersOnly]
	static void TakeSeven (IntPtr self, IntPtr selector, IntPtr a1, IntPtr a2, IntPtr a3, IntPtr a4, IntPtr a5, int a6, IntPtr a7) => args = [a1, a2, a3, a4, a5, a6, a7];

	/// <summary>
	/// Writes 42 through the out pointer and returns its first argument, checking both the return
	/// value and the out slot in one call.
	/// </summary>
	[UnmanagedCallersOnly]
	static IntPtr WriteOutInt (IntPtr self, IntPtr selector, IntPtr a1, int *a2)
	{
		*a2 = 42;
		return a1;
	}

	[UnmanagedCallersOnly]
	static void TakeUInt32 (IntPtr self, IntPtr selector, IntPtr a1, uint a2, IntPtr a3, IntPtr a4, IntPtr a5, uint a6) => args = [a1, a2, a3, a4, a5, a6];

	[UnmanagedCallersOnly]
	static void TakeUInt64 (IntPtr self, IntPtr selector, IntPtr a1, ulong a2, IntPtr a3, IntPtr a4, IntPtr a5, uint a6) => args = [a1, a2, a3, a4, a5, a6];

	[UnmanagedCallersOnly]
	static IntPtr ReturnSelf (IntPtr self, IntPtr selector) => self;

	[UnmanagedCallersOnly]
	static IntPtr ReturnZero (IntPtr self, IntPtr selector) => IntPtr.Zero;

	[Fact]
	public void SendReachesTheMethodWithEachArgumentInItsSlotAndWidth ()
	{
		var cls = ObjC.Class ("Shapes", IntPtr.Zero,
			("isReady", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, int>) &ReturnTrue),
			("take:pointer:", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, long, IntPtr, void>) &TakeInt64IntPtr),
			("seven:::::::", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, IntPtr, void>) &TakeSeven),
			("count:out:", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, int *, IntPtr>) &WriteOutInt),
			("narrow::::::", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, uint, IntPtr, IntPtr, IntPtr, uint, void>) &TakeUInt32),
			("wide::::::", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, ulong, IntPtr, IntPtr, IntPtr, uint, void>) &TakeUInt64));
		var receiver = ObjC.class_createInstance (cls, 0);

		Assert.True (Messaging.bool_objc_msgSend (receiver, ObjC.sel_registerName ("isReady")));

		// 0x1_0000_0002 needs its high half: if the first argument crossed as 32 bits it would be
		// recorded as 2, not the full long.
		Messaging.void_objc_msgSend_Int64_IntPtr (receiver, ObjC.sel_registerName ("take:pointer:"), 0x1_0000_0002, 3);
		Assert.Equal ([0x1_0000_0002L, (IntPtr) 3], args);

		Messaging.void_objc_msgSend_IntPtr_IntPtr_IntPtr_IntPtr_IntPtr_bool_IntPtr (receiver, ObjC.sel_registerName ("seven:::::::"), 1, 2, 3, 4, 5, true, 7);
		Assert.Equal ([(IntPtr) 1, (IntPtr) 2, (IntPtr) 3, (IntPtr) 4, (IntPtr) 5, 1, (IntPtr) 7], args);

		// The method returns its first argument, 9, and the out parameter comes back as the 42
		// written on the native side.
		Assert.Equal (9, Messaging.IntPtr_objc_msgSend_IntPtr_out_Int32 (receiver, ObjC.sel_registerName ("count:out:"), 9, out var count));
		Assert.Equal (42, count);

		// narrow and wide differ only in the second argument, uint against ulong; the trailing 6u
		// is recorded right only if that argument took its full width and slot.
		Messaging.void_objc_msgSend_IntPtr_UInt32_IntPtr_IntPtr_IntPtr_UInt32 (receiver, ObjC.sel_registerName ("narrow::::::"), 1, 0xFFFF_FFFF, 3, 4, 5, 6);
		Assert.Equal ([(IntPtr) 1, 0xFFFF_FFFFu, (IntPtr) 3, (IntPtr) 4, (IntPtr) 5, 6u], args);
		Messaging.void_objc_msgSend_IntPtr_UInt64_IntPtr_IntPtr_IntPtr_UInt32 (receiver, ObjC.sel_registerName ("wide::::::"), 1, 0x1_0000_0002, 3, 4, 5, 6);
		Assert.Equal ([(IntPtr) 1, 0x1_0000_0002ul, (IntPtr) 3, (IntPtr) 4, (IntPtr) 5, 6u], args);
	}

	[Fact]
	public void SuperSendRunsTheSuperclassMethodOnTheReceiver ()
	{
		var who = ObjC.sel_registerName ("who");
		var baseClass = ObjC.Class ("Base", IntPtr.Zero, ("who", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr>) &ReturnSelf));
		var subclass = ObjC.Class ("Derived", baseClass, ("who", (IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr>) &ReturnZero));
		var receiver = ObjC.class_createInstance (subclass, 0);
		Assert.Equal (IntPtr.Zero, Messaging.IntPtr_objc_msgSend (receiver, who));

		// The super record is the receiver, then the class to start the method search from; with
		// Base, who returns the receiver instead of the zero that Derived gives.
		var super = stackalloc IntPtr [] { receiver, baseClass };
		Assert.Equal (receiver, Messaging.IntPtr_objc_msgSendSuper ((IntPtr) super, who));
	}
}

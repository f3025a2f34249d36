/*
 * Checks each block trampoline both ways. ManagedBlock wraps a managed delegate as generated code
 * does, and the test calls its invoke as native code would, block address first; NativeBlock wraps
 * an unmanaged function, and the matching Create turns it into a delegate whose call must reach
 * it. Native functions record what they got in shared static fields, and CleanupBlock frees each
 * managed block's delegate handle.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;
using Microsoft.AppCenter.MacOS.Bindings;
using ObjCRuntime;
using static ObjCRuntime.Trampolines;

// The native side: blocks whose invoke is an unmanaged function, and calls through a block's invoke.
public unsafe class TrampolineTests
{
	// What the last native block was called with.
	static IntPtr [] received = [];
	static string? textFromProvider;
	static readonly IntPtr nativeText = Marshal.StringToCoTaskMemUTF8 ("native text");

	/// <summary>
	/// Only invoke is set; the zero descriptor is not ManagedDescriptor, so
	/// GetExistingManagedDelegate returns null for this block.
	/// </summary>
	static BlockLiteral NativeBlock (IntPtr invoke) => new BlockLiteral { invoke = invoke };

	// A block as the binding's generated code sets one up over a managed delegate.
	static BlockLiteral ManagedBlock (Delegate trampoline, Delegate userDelegate)
	{
		// The block is returned by value, so the test's local copy carries the delegate handle and
		// is the one CleanupBlock must be called on.
		var block = new BlockLiteral ();
		block.SetupBlockUnsafe (trampoline, userDelegate);
		return block;
	}

	[UnmanagedCallersOnly]
	static void NativeCompletion (IntPtr block, IntPtr responseBody, IntPtr response, IntPtr error) => received = [block, responseBody, response, error];

	[UnmanagedCallersOnly]
	static IntPtr NativeProvider (IntPtr block) => nativeText;

	[UnmanagedCallersOnly]
	static IntPtr EmptyProvider (IntPtr block) => IntPtr.Zero;

	[UnmanagedCallersOnly]
	static void NativeLogHandler (IntPtr block, IntPtr provider, nuint level, IntPtr arg2, IntPtr arg3, uint arg4)
	{
		// Calls the provider block through its invoke, passing the block itself as the first
		// argument, and reads the returned UTF-8 handle as a string.
		textFromProvider = NSString.FromHandle (((delegate* unmanaged<IntPtr, IntPtr>) ((BlockLiteral *) provider)->invoke) (provider));
		received = [(IntPtr) level, arg2, arg3, (IntPtr) arg4];
	}

	[UnmanagedCallersOnly]
	static void NativeSetLogLevelDone (IntPtr block, int result) => received = [result];

	[Fact]
	public void HttpCompletionHandlerCrossesBothWays ()
	{
		NSObject? [] got = [];
		MSACHttpRequestCompletionHandler handler = (body, response, error) => got = [body, response, error];
		var block = ManagedBlock (SDMSACHttpRequestCompletionHandler.Handler, handler);
		((delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, void>) block.invoke) ((IntPtr) (&block), 5, IntPtr.Zero, 7);
		// The zero response arrives as null, while 5 and 7 come wrapped in their parameter types.
		Assert.Equal (5, Assert.IsType<NSData> (got [0]).Handle);
		Assert.Null (got [1]);
		Assert.Equal (7, Assert.IsType<NSError> (got [2]).Handle);
		// For a block set up by SetupBlockUnsafe, Create hands back the very delegate it stores
		// rather than a new wrapper.
		Assert.Same (handler, NIDMSACHttpRequestCompletionHandler.Create ((IntPtr) (&block)));
		Assert.Null (NIDMSACHttpRequestCompletionHandler.Create (IntPtr.Zero));
		block.CleanupBlock ();

		var native = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, IntPtr, IntPtr, IntPtr, void>) &NativeCompletion);
		NIDMSACHttpRequestCompletionHandler.Create ((IntPtr) (&native))! (new NSData (5), null!, new NSError (7));
		Assert.Equal ([(IntPtr) (&native), 5, IntPtr.Zero, 7], received);
	}

	[Fact]
	public void LogHandlerCrossesBothWaysWithItsProvider ()
	{
		object [] got = [];
		MSACLogHandler handler = (provider, level, arg2, arg3, arg4) => got = [provider (), level, arg2, arg3, arg4];
		var block = ManagedBlock (SDMSACLogHandler.Handler, handler);
		var provider = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, IntPtr>) &NativeProvider);
		((delegate* unmanaged<IntPtr, IntPtr, nuint, IntPtr, IntPtr, uint, void>) block.invoke) ((IntPtr) (&block), (IntPtr) (&provider), 4, 5, 6, 7);
		Assert.Equal (["native text", (MSACLogLevel) 4, (IntPtr) 5, (IntPtr) 6, 7u], got);
		block.CleanupBlock ();

		var native = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, IntPtr, nuint, IntPtr, IntPtr, uint, void>) &NativeLogHandler);
		// Here the managed lambda provider has to cross as a block that NativeLogHandler can
		// invoke to read managed text.
		NIDMSACLogHandler.Create ((IntPtr) (&native))! (() => "managed text", (MSACLogLevel) 4, 5, 6, 7);
		Assert.Equal ("managed text", textFromProvider);
		Assert.Equal ([4, 5, 6, 7], received);
	}

	[Fact]
	public void LogMessageProviderCrossesBothWays ()
	{
		var block = ManagedBlock (SDMSACLogMessageProvider.Handler, (MSACLogMessageProvider) (() => "managed text"));
		Assert.Equal ("managed text", NSString.FromHandle (((delegate* unmanaged<IntPtr, IntPtr>) block.invoke) ((IntPtr) (&block))));
		block.CleanupBlock ();

		var native = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, IntPtr>) &NativeProvider);
		Assert.Equal ("native text", NIDMSACLogMessageProvider.Create ((IntPtr) (&native))! ());
		var empty = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, IntPtr>) &EmptyProvider);
		// A zero handle from the provider gives a null string.
		Assert.Null (NIDMSACLogMessageProvider.Create ((IntPtr) (&empty))! ());
	}

	[Fact]
	public void SetLogLevelCompletionCarriesTheResultBothWays ()
	{
		bool? got = null;
		var block = ManagedBlock (SDMSACSetLogLevelCompletionHandlerCallback.Handler, (MSACSetLogLevelCompletionHandlerCallback) (result => got = result));
		((delegate* unmanaged<IntPtr, int, void>) block.invoke) ((IntPtr) (&block), 1);
		Assert.True (got);
		block.CleanupBlock ();

		var native = NativeBlock ((IntPtr) (delegate* unmanaged<IntPtr, int, void>) &NativeSetLogLevelDone);
		NIDMSACSetLogLevelCompletionHandlerCallback.Create ((IntPtr) (&native))! (true);
		Assert.Equal ([1], received);
	}
}

/*
 * Bridges Objective-C blocks and managed delegates in both directions for four callback types: an
 * HTTP completion handler, a log handler, a log message provider and a log-level completion
 * callback. For each type, a Cdecl delegate mirrors the block's native invoke function, whose
 * first argument is the block literal itself. The SD class supplies the entry point that native
 * code calls when a block wraps a managed delegate, recovering that delegate from the literal's
 * Target. The NID class goes the other way, wrapping a native block so managed code can call it.
 * Because the log handler carries a provider block, both of its directions lean on the provider
 * classes.
 */
using System;
using System.Runtime.InteropServices;
using ObjCRuntime;
using Foundation;
using Microsoft.AppCenter.MacOS.Bindings;

namespace ObjCRuntime
{
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	internal static class Trampolines
	{
		/// <summary>
		/// Native signature of the completion block: the block literal, then handles for the
		/// response body, the HTTP response and the error.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (MSACHttpRequestCompletionHandler))]
		internal delegate void DMSACHttpRequestCompletionHandler (IntPtr block, IntPtr responseBody, IntPtr response, IntPtr error);
		internal static class SDMSACHttpRequestCompletionHandler {
			[MonoPInvokeCallback (typeof (DMSACHttpRequestCompletionHandler))]
			static unsafe void Invoke (IntPtr block, IntPtr responseBody, IntPtr response, IntPtr error)
			{
				// This block was built around a managed delegate, so its Target holds that
				// delegate; if Target is null, the call does nothing.
				var literal = (BlockLiteral *) block;
				var del = (MSACHttpRequestCompletionHandler) (literal->Target);
				if (del is not null){
					// Each handle is turned into its managed wrapper before the user delegate
					// runs.
					del (Runtime.GetNSObject<NSData> (responseBody)!, Runtime.GetNSObject<NSHttpUrlResponse> (response)!, Runtime.GetNSObject<NSError> (error)!);
				}
			}

			/// <summary>
			/// Kept in a static readonly field so that the delegate, whose function pointer native
			/// code holds, is not collected by the garbage collector.
			/// </summary>
			internal static readonly DMSACHttpRequestCompletionHandler Handler = Invoke;
		}
		internal sealed class NIDMSACHttpRequestCompletionHandler : TrampolineBlockBase {
			/// <summary>
			/// Native invoke function of the wrapped block; it is set once in the constructor and
			/// always called with the block pointer as its first argument.
			/// </summary>
			DMSACHttpRequestCompletionHandler? invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDMSACHttpRequestCompletionHandler (BlockLiteral *block) : base (block)
			{
				this.invoker = (*block).GetDelegateForBlock<DMSACHttpRequestCompletionHandler> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe MSACHttpRequestCompletionHandler? Create (IntPtr block)
			{
				// A zero block means no callback was supplied, so callers get null rather than a
				// wrapper.
				if (block == IntPtr.Zero)
					return null;
				// If the block was created from a managed delegate, that delegate is returned
				// directly. This avoids wrapping native code that would only call back into
				// managed code.
				return GetExistingManagedDelegate (block) as MSACHttpRequestCompletionHandler ?? new MSACHttpRequestCompletionHandler (new NIDMSACHttpRequestCompletionHandler ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (NSData responseBody, NSHttpUrlResponse response, NSError error)
			{
				// Null managed objects are passed as zero handles, which native code sees as nil.
				invoker!(BlockPointer, responseBody is null ? IntPtr.Zero : responseBody.Handle, response is null ? IntPtr.Zero : response.Handle, error is null ? IntPtr.Zero : error.Handle);
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (MSACLogHandler))]
		internal delegate void DMSACLogHandler (IntPtr block, IntPtr arg0, nuint arg1, IntPtr arg2, IntPtr arg3, uint arg4);
		internal static class SDMSACLogHandler {
			[MonoPInvokeCallback (typeof (DMSACLogHandler))]
			static unsafe void Invoke (IntPtr block, IntPtr arg0, nuint arg1, IntPtr arg2, IntPtr arg3, uint arg4)
			{
				var literal = (BlockLiteral *) block;
				var del = (MSACLogHandler?) (literal->Target);
				if (del is not null){
					// arg0 is itself a native block, wrapped so the user delegate can call it;
					// arg1 is the native level cast to MSACLogLevel.
					del (NIDMSACLogMessageProvider.Create (arg0)!, (MSACLogLevel) arg1, arg2, arg3, arg4);
				}
			}

			internal static readonly DMSACLogHandler Handler = Invoke;
		}
		internal sealed class NIDMSACLogHandler : TrampolineBlockBase {
			DMSACLogHandler? invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDMSACLogHandler (BlockLiteral *block) : base (block)
			{
				this.invoker = (*block).GetDelegateForBlock<DMSACLogHandler> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe MSACLogHandler? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				return GetExistingManagedDelegate (block) as MSACLogHandler ?? new MSACLogHandler (new NIDMSACLogHandler ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			unsafe void Invoke ([BlockProxy (typeof (NIDMSACLogMessageProvider))] MSACLogMessageProvider arg0, MSACLogLevel arg1, IntPtr arg2, IntPtr arg3, uint arg4)
			{
				// The provider delegate must reach native code as a block. So a block literal is
				// built on the stack, with the provider trampoline as its invoke function and arg0
				// as its target.
				BlockLiteral arg0_block;
				BlockLiteral *arg0_ptr = &arg0_block;
				arg0_block = new BlockLiteral ();
				arg0_block.SetupBlockUnsafe (Trampolines.SDMSACLogMessageProvider.Handler, arg0);
				// This passes the address of the stack literal, which is valid only until this
				// method returns. Native code that keeps the provider past the call must copy the
				// block first.
				invoker!(BlockPointer, (IntPtr) arg0_ptr, (nuint) arg1, arg2, arg3, arg4);
				// Releases what SetupBlockUnsafe attached to the literal, once the native handler
				// has returned.
				arg0_ptr->CleanupBlock ();
			}
		}

		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (MSACLogMessageProvider))]
		internal delegate IntPtr DMSACLogMessageProvider (IntPtr block);
		internal static class SDMSACLogMessageProvider {
			[MonoPInvokeCallback (typeof (DMSACLogMessageProvider))]
			static unsafe IntPtr Invoke (IntPtr block)
			{
				var literal = (BlockLiteral *) block;
				// Calls the managed provider and converts its string into a native NSString; true
				// asks for it to be autoreleased, so the native caller does not take ownership.
				return NSString.CreateNative (((MSACLogMessageProvider?) (literal->Target))!(), true);
			}

			internal static readonly DMSACLogMessageProvider Handler = Invoke;
		}
		internal sealed class NIDMSACLogMessageProvider : TrampolineBlockBase {
			DMSACLogMessageProvider? invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDMSACLogMessageProvider (BlockLiteral *block) : base (block)
			{
				this.invoker = (*block).GetDelegateForBlock<DMSACLogMessageProvider> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe MSACLogMessageProvider? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				return GetExistingManagedDelegate (block) as MSACLogMessageProvider ?? new MSACLogMessageProvider (new NIDMSACLogMessageProvider ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			string Invoke ()
			{
				// Calls the native provider and converts the NSString handle it returns into a
				// managed string.
				return NSString.FromHandle (invoker!(BlockPointer))!;
			}
		}

		/// <summary>
		/// Native signature of the log-level completion block: the block literal and a single
		/// boolean result.
		/// </summary>
		[UnmanagedFunctionPointer (CallingConvention.Cdecl)]
		[UserDelegateType (typeof (MSACSetLogLevelCompletionHandlerCallback))]
		internal delegate void DMSACSetLogLevelCompletionHandlerCallback (IntPtr block, bool result);
		internal static class SDMSACSetLogLevelCompletionHandlerCallback {
			[MonoPInvokeCallback (typeof (DMSACSetLogLevelCompletionHandlerCallback))]
			static unsafe void Invoke (IntPtr block, bool result)
			{
				var literal = (BlockLiteral *) block;
				var del = (MSACSetLogLevelCompletionHandlerCallback?) (literal->Target);
				if (del is not null){
					del (result);
				}
			}

			internal static readonly DMSACSetLogLevelCompletionHandlerCallback Handler = Invoke;
		}
		internal sealed class NIDMSACSetLogLevelCompletionHandlerCallback : TrampolineBlockBase {
			DMSACSetLogLevelCompletionHandlerCallback? invoker;

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public unsafe NIDMSACSetLogLevelCompletionHandlerCallback (BlockLiteral *block) : base (block)
			{
				this.invoker = (*block).GetDelegateForBlock<DMSACSetLogLevelCompletionHandlerCallback> ();
			}

			[Preserve (Conditional = true)]
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			public static unsafe MSACSetLogLevelCompletionHandlerCallback? Create (IntPtr block)
			{
				if (block == IntPtr.Zero)
					return null;
				return GetExistingManagedDelegate (block) as MSACSetLogLevelCompletionHandlerCallback ?? new MSACSetLogLevelCompletionHandlerCallback (new NIDMSACSetLogLevelCompletionHandlerCallback ((BlockLiteral *) block).Invoke);
			}

			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			void Invoke (bool result)
			{
				// Forwards the boolean unchanged to the native block's invoke function.
				invoker!(BlockPointer, result);
			}
		}
	}
}

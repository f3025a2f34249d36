/*
 * Declares the delegate shapes that the bindings pass to and from native blocks; MSACLogLevel has
 * no named members, so each level is only a cast number.
 */
using System;
using Foundation;

namespace Microsoft.AppCenter.MacOS.Bindings
{
	public delegate void MSACHttpRequestCompletionHandler (NSData responseBody, NSHttpUrlResponse response, NSError error);

	public delegate void MSACLogHandler (MSACLogMessageProvider arg0, MSACLogLevel arg1, IntPtr arg2, IntPtr arg3, uint arg4);

	public delegate string MSACLogMessageProvider ();

	public delegate void MSACSetLogLevelCompletionHandlerCallback (bool result);

	public enum MSACLogLevel : ulong
	{
	}
}

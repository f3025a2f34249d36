/*
 * Exposes string constants exported by the native library as managed NSString properties. Each
 * getter looks up its symbol by name on first read and caches the result in a static field. The
 * lookup goes through Dlfcn.GetStringConstant against the handle of the "__Internal" library,
 * meaning the current process image. Constants holds the error-domain string, and Notifications
 * holds notification names and keys. No lock guards the lazy fill, so concurrent first reads may
 * each run the lookup before one stored value remains.
 */
using Foundation;
using ObjCRuntime;

namespace Sparkle {
	public static class Constants {
		[Field ("SUSparkleErrorDomain", "__Internal")]
		public static NSString SUSparkleErrorDomain {
			get {
				// A null field means the symbol has not been resolved yet. If the lookup itself
				// returns null, this check passes again on every read, and the lookup repeats each
				// time.
				if (_SUSparkleErrorDomain == null)
					_SUSparkleErrorDomain = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUSparkleErrorDomain");
				return _SUSparkleErrorDomain;
			}
		}
		#pragma warning disable 0169
		/// <summary>
		/// The backing field is only ever assigned inside the getter above, so reading the property
		/// is the only way to fill it.
		/// </summary>
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUSparkleErrorDomain;
		#pragma warning restore 0169
	}
	/// <summary>
	/// Groups the notification-related symbols, each resolved with the same check, lookup and cache
	/// pattern as Constants.
	/// </summary>
	public static class Notifications {
		[Field ("SUUpdaterWillRestartNotification", "__Internal")]
		public static NSString SUUpdaterWillRestartNotification {
			get {
				if (_SUUpdaterWillRestartNotification == null)
					_SUUpdaterWillRestartNotification = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterWillRestartNotification");
				return _SUUpdaterWillRestartNotification;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterWillRestartNotification;
		#pragma warning restore 0169
		/// <summary>
		/// The symbol string passed to GetStringConstant must match the name in the Field attribute
		/// and the native export exactly, or the lookup yields null.
		/// </summary>
		[Field ("SUUpdaterAppcastItemNotificationKey", "__Internal")]
		public static NSString SUUpdaterAppcastItemNotificationKey {
			get {
				if (_SUUpdaterAppcastItemNotificationKey == null)
					_SUUpdaterAppcastItemNotificationKey = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterAppcastItemNotificationKey");
				return _SUUpdaterAppcastItemNotificationKey;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterAppcastItemNotificationKey;
		#pragma warning restore 0169
		[Field ("SUUpdaterAppcastNotificationKey", "__Internal")]
		public static NSString SUUpdaterAppcastNotificationKey {
			get {
				if (_SUUpdaterAppcastNotificationKey == null)
					_SUUpdaterAppcastNotificationKey = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterAppcastNotificationKey");
				return _SUUpdaterAppcastNotificationKey;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterAppcastNotificationKey;
		#pragma warning restore 0169
		/// <summary>
		/// Each property has its own backing field, so resolving one symbol never fills or affects
		/// another.
		/// </summary>
		[Field ("SUUpdaterDidFindValidUpdateNotification", "__Internal")]
		public static NSString SUUpdaterDidFindValidUpdateNotification {
			get {
				if (_SUUpdaterDidFindValidUpdateNotification == null)
					_SUUpdaterDidFindValidUpdateNotification = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterDidFindValidUpdateNotification");
				return _SUUpdaterDidFindValidUpdateNotification;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterDidFindValidUpdateNotification;
		#pragma warning restore 0169
		[Field ("SUUpdaterDidNotFindUpdateNotification", "__Internal")]
		public static NSString SUUpdaterDidNotFindUpdateNotification {
			get {
				if (_SUUpdaterDidNotFindUpdateNotification == null)
					_SUUpdaterDidNotFindUpdateNotification = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterDidNotFindUpdateNotification");
				return _SUUpdaterDidNotFindUpdateNotification;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterDidNotFindUpdateNotification;
		#pragma warning restore 0169
		/// <summary>
		/// The lookup is case-sensitive, so "AppCast" here must keep that capitalisation, which
		/// differs from the "Appcast" spelling in the keys above.
		/// </summary>
		[Field ("SUUpdaterDidFinishLoadingAppCastNotification", "__Internal")]
		public static NSString SUUpdaterDidFinishLoadingAppCastNotification {
			get {
				if (_SUUpdaterDidFinishLoadingAppCastNotification == null)
					_SUUpdaterDidFinishLoadingAppCastNotification = Dlfcn.GetStringConstant (Libraries.__Internal.Handle, "SUUpdaterDidFinishLoadingAppCastNotification");
				return _SUUpdaterDidFinishLoadingAppCastNotification;
			}
		}
		#pragma warning disable 0169
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static NSString _SUUpdaterDidFinishLoadingAppCastNotification;
		#pragma warning restore 0169
	}
}

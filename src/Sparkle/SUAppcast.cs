using System;
using Foundation;
using ObjCRuntime;

namespace Sparkle {
	// @interface SUAppcast : NSObject
	[BaseType (typeof (NSObject))]
	interface SUAppcast {
		// - (NSArray *)items;
		[Export ("items", ArgumentSemantic.Copy)]
		NSObject [] Items { get; }

		// - (void)setHttpHeaders:(id)headers;
		// - (NSDictionary *)httpHeaders;
		[Export ("httpHeaders", ArgumentSemantic.Copy)]
		NSDictionary HttpHeaders { get; set; }

		// - (SUAppcast *)copyWithoutDeltaUpdates;
		[Export ("copyWithoutDeltaUpdates")]
		SUAppcast CopyWithoutDeltaUpdates { get; }

		// - (void)fetchAppcastFromURL:(NSURL *) url completionBlock:(void (^)(NSError *))err;
		[Export ("fetchAppcastFromURL:completionBlock:")]
		void FetchAppcastFromURL (NSUrl url, Action<NSError> err);

		// - (void)setUserAgentString:(NSString *)userAgent;
		[Export ("userAgentString")]
		string UserAgentString { set; get; }
	}
}

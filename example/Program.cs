using System;
using System.IO;
using ObjCRuntime;
using Sparkle;

// An app's part: its Sparkle framework is loaded into the process's global scope, then the binding
// reads the framework's constants.
Dlfcn.dlopen (Path.Combine (AppContext.BaseDirectory, "libSparkle.so"), Dlfcn.RTLD_NOW | Dlfcn.RTLD_GLOBAL);
Console.WriteLine (Constants.SUSparkleErrorDomain);
Console.WriteLine (Notifications.SUUpdaterWillRestartNotification);
Console.WriteLine (Notifications.SUUpdaterAppcastItemNotificationKey);
Console.WriteLine (Notifications.SUUpdaterAppcastNotificationKey);
Console.WriteLine (Notifications.SUUpdaterDidFindValidUpdateNotification);
Console.WriteLine (Notifications.SUUpdaterDidNotFindUpdateNotification);
Console.WriteLine (Notifications.SUUpdaterDidFinishLoadingAppCastNotification);

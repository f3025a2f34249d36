/* Stand-in for the Sparkle framework: its exported string constants, each a pointer to its text
 * (the host stand-in's native string form), the text being its own name. */
const char *const SUSparkleErrorDomain = "SUSparkleErrorDomain";
const char *const SUUpdaterWillRestartNotification = "SUUpdaterWillRestartNotification";
const char *const SUUpdaterAppcastItemNotificationKey = "SUUpdaterAppcastItemNotificationKey";
const char *const SUUpdaterAppcastNotificationKey = "SUUpdaterAppcastNotificationKey";
const char *const SUUpdaterDidFindValidUpdateNotification = "SUUpdaterDidFindValidUpdateNotification";
const char *const SUUpdaterDidNotFindUpdateNotification = "SUUpdaterDidNotFindUpdateNotification";
const char *const SUUpdaterDidFinishLoadingAppCastNotification = "SUUpdaterDidFinishLoadingAppCastNotification";

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Foundation;
using ObjCRuntime;
using Sparkle;

// Loads the Sparkle stand-in into the process's global scope, as an app has its framework loaded.
// The error domain is read once just before, so that read comes first in the test process.
public class SparkleFramework
{
	public readonly NSString BeforeLoad;

	public SparkleFramework ()
	{
		BeforeLoad = Constants.SUSparkleErrorDomain;
		Assert.NotEqual (IntPtr.Zero, Dlfcn.dlopen (Path.Combine (AppContext.BaseDirectory, "libSparkle.so"), Dlfcn.RTLD_NOW | Dlfcn.RTLD_GLOBAL));
	}
}

public class SparkleTests : IClassFixture<SparkleFramework>
{
	readonly SparkleFramework framework;

	public SparkleTests (SparkleFramework framework)
	{
		this.framework = framework;
	}

	[Fact]
	public void ErrorDomainIsFoundOnceTheFrameworkIsLoadedThenCached ()
	{
		Assert.Null (framework.BeforeLoad);
		var domain = Constants.SUSparkleErrorDomain;
		Assert.Equal ("SUSparkleErrorDomain", domain.ToString ());
		Assert.Same (domain, Constants.SUSparkleErrorDomain);
	}

	[Fact]
	public void EachNotificationNameAndKeyIsItsOwnConstant ()
	{
		var properties = typeof (Notifications).GetProperties ();
		Assert.Equal (6, properties.Length);
		foreach (var property in properties)
			Assert.Equal (property.Name, property.GetValue (null)!.ToString ());
	}

	// The first argument of a member's attribute, as the binding generator reads it.
	static object? Argument (MemberInfo member, Type attribute)
	{
		return member.GetCustomAttributesData ().Single (a => a.AttributeType == attribute).ConstructorArguments [0].Value;
	}

	[Fact]
	public void AppcastDefinitionIsAnNSObjectWithEachMemberExported ()
	{
		Assert.Equal (typeof (NSObject), Argument (typeof (SUAppcast), typeof (BaseTypeAttribute)));
		var members = typeof (SUAppcast).GetMembers ().Where (m => m is not MethodInfo { IsSpecialName: true });
		Assert.Equal (["copyWithoutDeltaUpdates", "fetchAppcastFromURL:completionBlock:", "httpHeaders", "items", "userAgentString"], members.Select (m => Argument (m, typeof (ExportAttribute))).Order ());
	}
}

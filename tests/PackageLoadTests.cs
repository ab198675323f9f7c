using DotNet6VSAPITemplateWithNuget;
using System;
using System.Threading;
using VsHost;
using Xunit;

// One class: the stand-in sets a static of the SDK, so loads must not run at once.
public class PackageLoadTests
{
    static readonly Guid PackageGuid = new Guid(DotNet6VSAPITemplateWithNugetPackage.PackageGuidString);

    [Fact]
    public void InitializationEndsOnTheUiThread() =>
        Assert.True(Shell.LoadPackage(PackageGuid, CancellationToken.None));

    [Fact]
    public void ShutdownCancelsInitialization() =>
        Assert.ThrowsAny<OperationCanceledException>(() => Shell.LoadPackage(PackageGuid, new CancellationToken(true)));
}

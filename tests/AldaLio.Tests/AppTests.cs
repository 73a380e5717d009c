using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using Xunit;
using Device = Android.Device;

namespace AldaLio.Tests;

/// <summary>
/// One class, so the tests run one after another: they share the device's static state.
/// </summary>
public class AppTests
{
	/// <summary>
	/// Starts the app as the stand-in does; with no SynchronizationContext, because xunit's would wait
	/// for MainPage's pulse, which never ends.
	/// </summary>
	static MainPage Launch(NetworkAccess? network = null, string browser = null)
	{
		Device.Network = network;
		Environment.SetEnvironmentVariable("BROWSER", browser);
		lock (Device.Shown)
			Device.Shown.Clear();
		var context = SynchronizationContext.Current;
		SynchronizationContext.SetSynchronizationContext(null);
		try
		{
			Device.Launch();
		}
		finally
		{
			SynchronizationContext.SetSynchronizationContext(context);
		}
		return (MainPage)((Shell)Microsoft.Maui.Controls.Application.Current!.Windows[^1].Page!).CurrentPage;
	}

	static void WaitFor(Func<bool> condition)
	{
		var end = DateTime.UtcNow.AddSeconds(30);
		while (!condition())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			Thread.Sleep(50);
		}
	}

	/// <summary>
	/// Pages of earlier tests may still show their own lines; those come from the same code.
	/// </summary>
	static void WaitForShown(string line)
	{
		WaitFor(() => { lock (Device.Shown) return Device.Shown.Contains(line); });
	}

	[Fact]
	public void StartShowsMainPageInShellWithoutNavBar()
	{
		var page = Launch();
		var shell = Assert.IsType<AppShell>(page.Window.Page);
		Assert.False(Shell.GetNavBarIsVisible(shell));
	}

	/// <summary>
	/// Appearing again must keep one pulse going: a second loop would stall both.
	/// </summary>
	[Fact]
	public void BannerLoadsFreshImageThenFadesInAndPulses()
	{
		var page = Launch();
		var image = (Image)page.FindByName("AnimatedImage");
		Assert.StartsWith("https://www.portal.example/banner.png?t=", ((UriImageSource)image.Source).Uri.ToString());
		WaitFor(() => image.Opacity == 1);
		WaitFor(() => image.Scale > 1);
		WaitFor(() => image.Scale == 1);
		SynchronizationContext.SetSynchronizationContext(null);
		((IPageController)page).SendDisappearing();
		((IPageController)page).SendAppearing();
		for (int i = 0; i < 3; i++)
		{
			WaitFor(() => image.Scale > 1);
			WaitFor(() => image.Scale == 1);
		}
	}

	[Fact]
	public void OnlineOpensPortalInSystemBrowser()
	{
		Launch(NetworkAccess.Internet);
		WaitForShown("browser: https://www.portal.example/home/default.aspx SystemPreferred title Hide toolbar #006400 controls #006400");
	}

	[Theory]
	[InlineData(NetworkAccess.Internet, "/no/such/program", "alert: Error / An error occurred while opening the browser. / OK")]
	[InlineData(NetworkAccess.None, null, "alert: No Internet / Unable to connect to the internet. Please check your connectivity. / OK")]
	public void FailuresShowAlert(NetworkAccess network, string browser, string alert)
	{
		Launch(network, browser);
		WaitForShown(alert);
	}
}

/*
 * Android application class that delegates MAUI app construction to MauiProgram.CreateMauiApp when
 * the platform starts.
 */
using Android.App;
using Android.Runtime;

namespace AldaLio;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override MauiApp CreateMauiApp()
		=> MauiProgram.CreateMauiApp();
}

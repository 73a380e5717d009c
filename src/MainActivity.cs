/*
 * Android launcher activity hosting the MAUI app; the listed configuration changes are handled in
 * place instead of restarting the activity.
 */
using Android.App;
using Android.Content.PM;

namespace AldaLio;

[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
}

/*
 * Builds the MAUI host with App as the application and registers two bundled Open Sans files under
 * aliases for XAML.
 */
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;

namespace AldaLio;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder()
			.UseMauiApp<App>()
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
				fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
			});

		return builder.Build();
	}
}

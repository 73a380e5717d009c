/*
 * About a second after the page is built, opens a web portal in the system browser if internet
 * access is reported, and shows an alert otherwise or if opening fails. Each time the page
 * appears, a banner image is reloaded, faded in and pulsed.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;

namespace AldaLio;

public partial class MainPage : ContentPage
{
	public MainPage()
	{
		InitializeComponent();
		CheckAndOpenBrowser();
	}

	private async void CheckAndOpenBrowser()
	{
		// The constructor does not await this method, so the page finishes building first and the
		// check runs a second later.
		await Task.Delay(1000);

		if (Connectivity.Current.NetworkAccess == NetworkAccess.Internet)
		{
			try
			{
				Uri uri = new Uri("https://www.portal.example/home/default.aspx");
				BrowserLaunchOptions options = new BrowserLaunchOptions
				{
					LaunchMode = BrowserLaunchMode.SystemPreferred,
					TitleMode = BrowserTitleMode.Hide,
					PreferredToolbarColor = Colors.DarkGreen,
					PreferredControlColor = Colors.DarkGreen
				};
				await Browser.Default.OpenAsync(uri, options);
			}
			catch (Exception)
			{
				await DisplayAlert("Error", "An error occurred while opening the browser.", "OK");
			}
		}
		else
		{
			await DisplayAlert("No Internet", "Unable to connect to the internet. Please check your connectivity.", "OK");
		}
	}

	private int appearances;

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		// The local number marks this run, and a later appearance raises the field, which ends
		// this run's loop.
		int appearance = ++appearances;

		string imageUrl = "https://www.portal.example/banner.png";
		// Appending Unix seconds makes the URL differ from one second to the next, so a cache
		// keyed on the URL misses.
		string freshUrl = $"{imageUrl}?t={DateTimeOffset.UtcNow.ToUnixTimeSeconds()}";
		AnimatedImage.Source = ImageSource.FromUri(new Uri(freshUrl));

		await AnimatedImage.FadeTo(1, 1000);

		// Pulses until the page appears again: each cycle grows to 1.05 then back to 1, 500 ms each,
		// one second total.
		while (appearance == appearances)
		{
			await AnimatedImage.ScaleTo(1.05, 500);
			await AnimatedImage.ScaleTo(1, 500);
		}
	}
}

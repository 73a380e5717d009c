// Stand-in for Android and MAUI's Android platform layer, neither of which is served here: it starts the
// app as Android does from its manifest and plays the device's UI thread, network, system browser and
// alert dialog, each of which prints one line on standard output for what it shows.
#nullable enable
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Reflection;
using Android.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Networking;

namespace Android
{
	/// <summary>
	/// The device the app runs on; Shown keeps every line it printed, so tests can read them.
	/// </summary>
	public static class Device
	{
		public static readonly List<string> Shown = new();
		public static NetworkAccess? Network;

		public static void Show(string line)
		{
			lock (Shown)
				Shown.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>
		/// Starts the app as Android does from its manifest: the [Application] class, then the main activity.
		/// </summary>
		public static void Launch()
		{
			DispatcherProvider.SetCurrent(new UiThread());
			typeof(Connectivity).GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [new Net()]);
			typeof(Browser).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [new SystemBrowser()]);
			var app = typeof(Device).Assembly;
			var application = app.GetTypes().Single(t => t.IsDefined(typeof(App.ApplicationAttribute)));
			var activity = app.GetTypes().Single(t => t.GetCustomAttribute<App.ActivityAttribute>()?.MainLauncher == true);
			((MauiApplication)Activator.CreateInstance(application, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)!).OnCreate();
			((MauiAppCompatActivity)Activator.CreateInstance(activity)!).OnCreate();
		}

		public static void Main()
		{
			Launch();
			Thread.Sleep(Timeout.Infinite);
		}

		internal class Services(IServiceProvider services) : IServiceProvider, IKeyedServiceProvider
		{
			public object? GetService(Type type) => services.GetService(type);

			public object? GetKeyedService(Type type, object? key) => key is "Microsoft.Maui.Controls.DisplayAlert"
				? new Func<Page, AlertArguments, Task<bool>>(Alert)
				: ((IKeyedServiceProvider)services).GetKeyedService(type, key);

			public object GetRequiredKeyedService(Type type, object? key) => GetKeyedService(type, key)
				?? throw new InvalidOperationException($"No service for {type} under {key}.");

			static Task<bool> Alert(Page page, AlertArguments alert)
			{
				Show($"alert: {alert.Title} / {alert.Message} / {alert.Cancel}");
				return Task.FromResult(false);
			}
		}

		class UiThread : IDispatcherProvider, IDispatcher
		{
			public IDispatcher GetForCurrentThread() => this;
			public bool IsDispatchRequired => false;

			/// <summary>
			/// Runs the action at once on the calling thread, while MAUI's Android dispatcher posts
			/// it to the main looper to run later on the UI thread.
			/// </summary>
			public bool Dispatch(Action action)
			{
				action();
				return true;
			}

			public bool DispatchDelayed(TimeSpan delay, Action action)
			{
				Task.Delay(delay).ContinueWith(_ => action());
				return true;
			}

			/// <summary>
			/// Throws, where MAUI's dispatcher returns a working timer.
			/// </summary>
			public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
		}

		class Net : IConnectivity
		{
			public NetworkAccess NetworkAccess => Network
				?? (NetworkInterface.GetIsNetworkAvailable() ? NetworkAccess.Internet : NetworkAccess.None);
			/// <summary>
			/// Throws, where MAUI lists the active connection types.
			/// </summary>
			public IEnumerable<ConnectionProfile> ConnectionProfiles => throw new NotSupportedException();
			/// <summary>
			/// Handlers are dropped and the event never fires, unlike MAUI, which raises it when
			/// connectivity changes.
			/// </summary>
			public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
		}

		class SystemBrowser : IBrowser
		{
			public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
			{
				if (Environment.GetEnvironmentVariable("BROWSER") is { Length: > 0 } program)
					Process.Start(program, uri.ToString());
				Show($"browser: {uri} {options.LaunchMode} title {options.TitleMode} toolbar {options.PreferredToolbarColor?.ToHex()} controls {options.PreferredControlColor?.ToHex()}");
				return Task.FromResult(true);
			}
		}

		internal class Handler(IMauiContext context) : IViewHandler
		{
			public IMauiContext? MauiContext => context;
			public IView? VirtualView { get; private set; }
			IElement? IElementHandler.VirtualView => VirtualView;
			public object? PlatformView => null;
			public object? ContainerView => null;
			public bool HasContainer { get; set; }

			public void SetVirtualView(IElement view) => VirtualView = view as IView;
			public void SetMauiContext(IMauiContext mauiContext) { }
			public void UpdateValue(string property) { }
			public void Invoke(string command, object? args = null) { }
			public void DisconnectHandler() { }
			public Size GetDesiredSize(double width, double height) => Size.Zero;
			public void PlatformArrange(Rect frame) { }
		}
	}
}

namespace Android.App
{
	public class ApplicationAttribute : Attribute
	{
	}

	public class ActivityAttribute : Attribute
	{
		public string? Theme { get; set; }
		public bool MainLauncher { get; set; }
		public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 1, ScreenLayout = 2, UiMode = 4, ScreenSize = 8, SmallestScreenSize = 16, Density = 32
	}
}

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer
	}
}

namespace Microsoft.Maui
{
	public abstract class MauiApplication
	{
		public static MauiApplication Current { get; private set; } = null!;
		public IApplication Application { get; private set; } = null!;
		internal MauiContext Context { get; private set; } = null!;

		/// <summary>
		/// The handle and ownership are ignored here, while MAUI passes them on to Android's
		/// Application base class.
		/// </summary>
		public MauiApplication(IntPtr handle, JniHandleOwnership ownership)
		{
			Current = this;
		}

		protected abstract MauiApp CreateMauiApp();

		public virtual void OnCreate()
		{
			Context = new MauiContext(new Android.Device.Services(CreateMauiApp().Services));
			Application = Context.Services.GetRequiredService<IApplication>();
			Application.Handler = new Android.Device.Handler(Context);
		}
	}

	public class MauiAppCompatActivity
	{
		public virtual void OnCreate()
		{
			var context = MauiApplication.Current.Context;
			var window = MauiApplication.Current.Application.CreateWindow(new ActivationState(context));
			window.Handler = new Android.Device.Handler(context);
			window.Content!.Handler = new Android.Device.Handler(context);
			var content = ((Shell)window.Content).CurrentItem.CurrentItem.CurrentItem;
			var page = ((IShellContentController)content).GetOrCreateContent();
			page.Handler = new Android.Device.Handler(context);
			((IPageController)page).SendAppearing();
		}
	}
}

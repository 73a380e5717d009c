/*
 * Builds the app's XAML resources and makes the shell its main page.
 */
namespace AldaLio;

public partial class App : Application
{
	public App ()
	{
		this.InitializeComponent();
		MainPage = new AppShell();
	}
}

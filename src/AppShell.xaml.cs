namespace AldaLio;

public partial class AppShell : global::Microsoft.Maui.Controls.Shell
{
	/// <summary>
	/// Builds the Shell declared in AppShell.xaml; its nav bar is hidden there.
	/// </summary>
	public AppShell()
	{
		this.InitializeComponent();
	}
}

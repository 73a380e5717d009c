/*
 * Shell whose navigation structure comes from its XAML markup.
 */
namespace AldaLio;

public partial class AppShell : Shell
{
	public AppShell()
	{
		this.InitializeComponent();
	}
}

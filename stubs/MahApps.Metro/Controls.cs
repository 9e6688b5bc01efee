// Stand-in for the MahApps.Metro package, which the package registry here does not serve.
// It holds only what EyeCareApp uses: MetroWindow, the base of its windows, is a plain WPF
// Window, and ToggleSwitch is a ToggleButton, so IsChecked and Command work as WPF gives them.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    public class ToggleSwitch : ToggleButton
    {
    }
}

/*
 * Bare MetroWindow code-behind: its constructor only builds the window from its XAML markup.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace EyeCareApp.Pages
{
    /// <summary>
    /// SmartWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SmartWindow : MetroWindow
    {
        public SmartWindow()
        {
            InitializeComponent();
        }
    }
}

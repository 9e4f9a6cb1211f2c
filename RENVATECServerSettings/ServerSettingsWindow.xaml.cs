/*
 * A window whose content InitializeComponent loads from its XAML.
 */
using System.Windows;

namespace Net.DalbeTor.WAI.RENVATECServerSettings
{
    public partial class ServerSettingsWindow : Window
    {
        public ServerSettingsWindow()
        {
            InitializeComponent();
        }
    }
}

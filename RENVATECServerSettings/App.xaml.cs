using System.Windows;
using RENVATEC;

namespace Net.DalbeTor.WAI.RENVATECServerSettings
{
    public partial class App : Application
    {
        /// <summary>Shows the settings window, its strings read in the language the registry holds.</summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            RENVATECApplication.Current.SetCurrentLanguage(RENVATECApplication.Current.CurrentLanguage.Key);
            base.OnStartup(e);
            new ServerSettingsWindow().Show();
        }
    }
}

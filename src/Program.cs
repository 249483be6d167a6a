/*
 * Starts the application. After the visual style settings, it builds one event hub service and one
 * license set over the file named by the licenseFile app setting, keeps the set in a static field
 * and runs the main window on both.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using NetLicenses;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace LicenseManager
{
    static class Program
    {
        /// <summary>
        /// The one license set, read by the main window and by EnterLicenseKey.
        /// </summary>
        internal static Licenses licenses;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var lleapEventHubHandlerService = new LleapEventHubHandlerService();
            licenses = new Licenses(ConfigurationManager.AppSettings.Get("licenseFile"));
            Application.Run(new LicenseManagerForm(licenses, lleapEventHubHandlerService));
        }
    }
}

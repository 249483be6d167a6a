using System.IO;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// Opens the program's help pages, kept in the Help folder beside the program.
    /// </summary>
    static class Help
    {
        public static void ShowHelp(string helpName, string topic)
        {
            string helpFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Help", helpName + ".html");
            System.Windows.Forms.Help.ShowHelp(null, helpFile, topic);
        }

        /// <summary>
        /// F1 on the control opens the help page.
        /// </summary>
        public static void EnableHelp(Control control, string helpName, string topic)
        {
            // A form sees the key first, whichever of its controls has the focus.
            if (control is Form form)
                form.KeyPreview = true;
            control.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.F1)
                    ShowHelp(helpName, topic);
            };
        }
    }
}

// Stand-in for the shared UI base library: the base of every window and its common colours.
using System.Drawing;
using System.Windows.Forms;
using Lleap.EventHub.Handler.Services.LleapEventHubHandler;

namespace Lleap.Ui.Base.Bases.Forms
{
    public class LleapBaseForm : Form
    {
        protected LleapEventHubHandlerService _lleapEventHubHandlerService;

        public LleapBaseForm(LleapEventHubHandlerService lleapEventHubHandlerService)
        {
            _lleapEventHubHandlerService = lleapEventHubHandlerService;
        }

        /// <summary>
        /// Sends a usage event naming this form and the control each time one of the controls is clicked.
        /// </summary>
        protected void GenericEventRegister(params Control[] controls)
        {
            foreach (var control in controls)
                control.Click += (sender, e) => _lleapEventHubHandlerService.SendUsageEvent(Name, control.Name);
        }
    }

    public static class CommonStyles
    {
        public static readonly Color SAPSBlack = Color.FromArgb(51, 51, 51);
    }
}

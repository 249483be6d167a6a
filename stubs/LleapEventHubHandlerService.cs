// Stand-in for the usage event hub client: writes each event as a trace line, sends nothing.
using System.Diagnostics;

namespace Lleap.EventHub.Handler.Services.LleapEventHubHandler
{
    public class LleapEventHubHandlerService
    {
        public void SendUsageEvent(string form, string control) => Trace.WriteLine("Usage event: " + form + "." + control);
    }
}

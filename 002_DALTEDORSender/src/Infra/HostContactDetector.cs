using System.Threading.Tasks;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// Checks the web API's connectivity at start and every CheckConnectivityInterval. The timer
    /// ticks on the UI thread, so OnHasContact and OnHasNoContact are raised there when the answer
    /// changes.
    /// </summary>
    public class HostContactDetector
    {
        public delegate void EventHandlerForContactDelegate();
        public event EventHandlerForContactDelegate OnHasContact;
        public event EventHandlerForContactDelegate OnHasNoContact;

        private readonly Timer _timer = new Timer();
        private bool _connectedToApi;

        public HostContactDetector()
        {
            // The first tick comes as soon as the message loop runs; later ones at the interval.
            _timer.Interval = 1;
            _timer.Tick += async (sender, e) =>
            {
                _timer.Interval = Globals.intervalSettings.CheckConnectivityInterval;
                await CheckConnectivityAsync();
            };
            _timer.Start();
        }

        public bool IsConnectedToApi() => _connectedToApi;

        public bool IsConnectedToIot() => Globals.deviceClient?.IsDeviceConnected == true;

        internal async Task CheckConnectivityAsync()
        {
            var connected = await new WebserviceHelperPF().CheckConnectivityAsync();
            if (connected == _connectedToApi)
            {
                return;
            }
            _connectedToApi = connected;
            if (connected)
            {
                OnHasContact?.Invoke();
            }
            else
            {
                OnHasNoContact?.Invoke();
            }
        }
    }
}

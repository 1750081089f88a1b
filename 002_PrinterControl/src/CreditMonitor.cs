using System.Timers;

namespace PrinterControl
{
    public class CreditMonitor
    {
        private const int TimerInterval = 60000; // One minute.

        private Timer CreditTimer;
        private SettingsManager Settings;

        public CreditMonitor(SettingsManager Settings)
        {
        }
    }
}

/*
 * Once a minute, grants scheduled credit to users by changing the shared SettingsManager's user
 * objects in place. If any user changed, it saves the settings to file. The timer is switched off
 * while a pass runs and switched back on at the end.
 */
using System;
using System.Diagnostics;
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
            this.Settings = Settings;

            CreditTimer = new Timer();
            CreditTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            CreditTimer.Interval = TimerInterval;
            CreditTimer.Enabled = true;
        }

        // Resets or raises the credit of each user whose automatic update is due.
        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            CreditTimer.Enabled = false;

            bool Changed = false;
            foreach (_tagUserSettings US in Settings.Sett.Users)
            {
                if (US.EnableAutoCredit && US.NextAdjustDate <= DateTime.Now)
                {
                    if (US.AutoCreditReset)
                    {
                        US.Credit = US.AutoCreditAmount;
                    }
                    else
                    {
                        US.Credit += US.AutoCreditAmount;
                    }
                    // The next date advances from the old due date, not from now, so a user
                    // overdue by several periods is adjusted once per tick until caught up. For
                    // example, with AutoAdjustDays 30 and a due date 70 days ago, the first tick
                    // moves it to 40 days ago, the next to 10 days ago, and the third to 20 days
                    // ahead.
                    US.NextAdjustDate = US.NextAdjustDate.AddDays(US.AutoAdjustDays);
                    Changed = true;
                    LogManager.WriteLine("Credit of user " + US.UserName + " was updated to " + US.Credit + ".",
                                         EventLogEntryType.Information, 10029);
                }
            }

            if (Changed)
            {
                try
                {
                    // A failed save is only logged, so the in-memory credit changes stay in effect
                    // until another save or a reload.
                    Settings.SaveToFile();
                }
                catch (Exception ex)
                {
                    LogManager.WriteLine("Error saving settings: " + ex.Message,
                                         EventLogEntryType.Error, 10030);
                }
            }

            CreditTimer.Enabled = true;
        }
    }
}

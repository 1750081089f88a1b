using System.Diagnostics;

namespace PrinterControl
{
    public class LogManager
    {
        private const string LogSource = "Printer Peer";

        public LogManager()
        {
        }

        static LogManager()
        {
            // Check whether our diagnostics source exists, and create if not.
            if (!EventLog.SourceExists(LogSource))
			{
                EventLog.CreateEventSource(LogSource, "Printer Peer Log");
			}
        }

        // This is the function other classes will call to write to our log.
        // Can be called with only the text parameter.
        public static void WriteLine(string Text, EventLogEntryType EntryType,
                             int EventID)
        {
            using (EventLog EL = new EventLog())
            {
                EL.Source = LogSource;
                EL.WriteEntry(Text, EntryType, EventID);
            }
        }

        public static void WriteLine(string Text)
        {
            WriteLine(Text, EventLogEntryType.Information, 0);
        }

        // Delete all entries in the event log.
        public static void EmptyLog()
        {
            EventLog EL = new EventLog();
            EL.Source = LogSource;
            EL.Clear();
        }
    }
}

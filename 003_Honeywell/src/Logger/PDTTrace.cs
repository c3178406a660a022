/*
 * Owns at most one Logger and registers it with Debug.Listeners, so Debug output also reaches the
 * log file. Write and WriteLine do nothing until Open has been called, and again after Close.
 */
using System;
using System.Diagnostics;

namespace Honeywell.Logger
{
    public class PDTTrace
    {
        private Logger logger;

        public void Close()
        {
            if (logger != null)
            {
                // Removed from Debug.Listeners before closing so no Debug output goes to a closed
                // writer.
                Debug.Listeners.Remove(logger);
                logger.Close();
                logger = null;
            }
        }

        public void Open(string logpath)
        {
            // Closing first makes a reopen replace the old listener instead of adding a second.
            Close();
            logger = new Logger(logpath);
            Debug.Listeners.Add(logger);
            if (Debug.Listeners.Contains(logger))
            {
                Debug.Listeners.ToString();
            }

        }

        public void Write(string message)
        {
            if (logger != null)
            {
                logger.Write(message);
            }
        }

        public void WriteLine(string message)
        {
            if (logger != null)
            {
                logger.WriteLine(message);
            }
        }
    }
}

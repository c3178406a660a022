/*
 * Appends timestamped lines to a log file opened in append mode with ASCII encoding. Every write
 * catches its own exceptions, so if the file failed to open, writes do nothing instead of
 * throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Honeywell.Logger
{
/// <summary>
/// Trace listener that appends timestamped lines to a log file.
/// </summary>
internal class Logger : TraceListener
{
    [DllImport("coredll", EntryPoint = "GetLastError")]
    private static extern int GetLastError();

    StreamWriter wrt;

    /// <summary>
    /// Set to formatted error text when opening or closing fails.
    /// </summary>
    string sError = "";

    public Logger(string logpath)
    {
        try
        {
            wrt = new StreamWriter(logpath, true, Encoding.ASCII);
            // AutoFlush writes each line through at once, so the file is complete up to the last
            // call even if Close is never reached.
            wrt.AutoFlush = true;
            WriteLine("***** LOG FILE OPENED: " + logpath);
        }
        catch
        {
            int code = GetLastError();
            sError = String.Format("Error 0x{0:X}: {0:D}", code, code);
        }
    }

    public override void Close()
    {
        try
        {
            WriteLine("***** LOG FILE CLOSED *****");
            WriteLine("");
            wrt.Flush();
            wrt.Close();
        }
        catch
        {
            int code = GetLastError();
            sError = String.Format("Error 0x{0:X}: {0:D}", code, code);
        }
        finally
        {
            // Runs even if closing the file throws, so the listener is still closed.
            base.Close();
        }
    }

    public override void Flush()
    {
        try
        {
            wrt.Flush();
        }
        catch
        {
        }
        finally
        {
            base.Flush();
        }
    }

    public override void Write(string message)
    {
        try
        {
            wrt.Write(message);
		}
        catch
        {
        }
    }

    public override void WriteLine(string message)
    {
        try
        {
            // Only WriteLine prefixes the current local time; Write passes text through unchanged.
            message = DateTime.Now + " " + message;
            wrt.WriteLine(message);
        }
        catch
        {
        }
    }
}
}

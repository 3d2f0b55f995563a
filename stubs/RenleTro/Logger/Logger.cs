// Stand-in for the outside company library's logger (RenleTro.Logger): not the vendor's code.
// AppLogger keeps a list of sinks; FileLogger appends one line per message to a log file in
// <CommonApplicationData>/RenleTro/Logs (or ./Logs when that folder cannot be made).
// Formatting never throws: a format string that does not match its arguments is logged as text
// followed by the arguments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RenleTro.Logger
{
    /// <summary>Log severity; a lower value is more severe. Alias spellings share one value.</summary>
    public enum LogLevel
    {
        System = 0,
        Error = 1,
        ERROR = Error,
        Warning = 2,
        WARNING = Warning,
        WARN = Warning,
        Info = 3,
        INFO = Info,
        INFORMATION = Info,
        Normal = 4,
        Debug = 5,
        Verbose = 6
    }

    /// <summary>Static front of the logging sinks.</summary>
    public static class AppLogger
    {
        private static readonly object _lock = new object();
        private static readonly List<FileLogger> _loggers = new List<FileLogger>();

        /// <summary>Logs the message to every sink whose threshold admits the level.</summary>
        public static void LogMsg(LogLevel level, string format, params object[] args)
        {
            Write(level, false, format, args);
        }

        /// <summary>Logs the message to every sink regardless of its threshold.</summary>
        public static void LogMsgUncond(LogLevel level, string format, params object[] args)
        {
            Write(level, true, format, args);
        }

        /// <summary>Removes all sinks.</summary>
        public static void Clear()
        {
            lock (_lock) { _loggers.Clear(); }
        }

        /// <summary>Adds a sink.</summary>
        public static void Add(FileLogger logger)
        {
            if (logger == null) return;
            lock (_lock) { _loggers.Add(logger); }
        }

        /// <summary>Formats without throwing: a bad format falls back to the text plus the arguments.</summary>
        public static string Format(string format, object[] args)
        {
            if (format == null) format = "";
            if (args == null || args.Length == 0) return format;
            try
            {
                string text = string.Format(format, args);
                // Arguments that have no placeholder (e.g. an exception passed after the text) are
                // appended so they are not lost.
                if (format.IndexOf('{') < 0)
                    text += " " + JoinArgs(args);
                return text;
            }
            catch (FormatException)
            {
                return format + " " + JoinArgs(args);
            }
        }

        private static string JoinArgs(object[] args)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append('[').Append(args[i] == null ? "null" : args[i].ToString()).Append(']');
            }
            return sb.ToString();
        }

        private static void Write(LogLevel level, bool unconditional, string format, object[] args)
        {
            try
            {
                string text = Format(format, args);
                FileLogger[] sinks;
                lock (_lock) { sinks = _loggers.ToArray(); }
                foreach (FileLogger sink in sinks)
                {
                    if (unconditional || level <= sink.MinLevel)
                        sink.Write(level, text);
                }
            }
            catch
            {
                // Logging is called from catch blocks; it must never throw.
            }
        }
    }

    /// <summary>A sink that appends lines to a log file, admitting levels up to MinLevel.</summary>
    public class FileLogger
    {
        private readonly object _lock = new object();

        public LogLevel MinLevel { get; private set; }
        public string FileName { get; private set; }

        public FileLogger(LogLevel minLevel)
        {
            MinLevel = minLevel;
            FileName = Path.Combine(GetLogFolder(), string.Format("{0}_{1:yyyy-MM-dd}.log", GetProcessName(), DateTime.Now));
        }

        public void Write(LogLevel level, string text)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, text, Environment.NewLine);
            lock (_lock)
            {
                try { File.AppendAllText(FileName, line); }
                catch (Exception) { }
            }
        }

        private static string GetProcessName()
        {
            try { return System.Diagnostics.Process.GetCurrentProcess().ProcessName; }
            catch (Exception) { return "app"; }
        }

        private static string GetLogFolder()
        {
            string[] candidates =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "RenleTro", "Logs"),
                Path.Combine(Directory.GetCurrentDirectory(), "Logs")
            };
            foreach (string folder in candidates)
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    string probe = Path.Combine(folder, ".probe");
                    File.WriteAllText(probe, "");
                    File.Delete(probe);
                    return folder;
                }
                catch (Exception) { }
            }
            return Directory.GetCurrentDirectory();
        }
    }
}

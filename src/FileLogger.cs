/*
 * Appends timestamped entries, tagged with the application name, to one text file, and serializes
 * writers across threads and processes with a named mutex built from the file path. The
 * username/IP and exception overloads only build a message string and pass it down to
 * LogString(string), which does all the writing. Each call creates, waits on, releases and closes
 * its own mutex.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Branevik.Util
{
    public class FileLogger
    {
        private readonly string appName;
        private readonly string file;

        public FileLogger(string appName, string file)
        {
            this.appName = appName;
            this.file = file;
        }

        private Mutex CreateMutex()
        {
            Mutex mutex = null;
            try
            {
                // Backslashes carry namespace meaning in Windows mutex names, so both slash kinds
                // become underscores. Two different spellings of the same path therefore get
                // different mutexes.
                var name = string.Format("{0}{1}", "Logger", file.Replace('/', '_').Replace('\\', '_'));
                mutex = new Mutex(false, name);
                return mutex;
            }
            catch (Exception)
            {
                if (mutex != null)
                {
                    mutex.Close();
                }
                throw;
            }
        }

        protected string GetExceptionDescription(Exception e, bool showStackTrace)
        {
            var exceptionType = e.GetType();
            var stackTrace = showStackTrace ? e.StackTrace : "Disabled";

            var items = new[]
            {
                Environment.NewLine,
                exceptionType.ToString(),
                e.Message,
                stackTrace
            };

            var text = string.Format("Type:      {1}{0}Message:   {2}{0}Stack Trace:{0}{3}{0}", items);

            return text;
        }

        public void LogString(string message)
        {
            var now = DateTime.UtcNow;

            var items = new[]
            {
                Environment.NewLine,
                now.ToString(),
                appName,
                message
            };

            // The timestamp uses the current culture's default DateTime format.
            var str = string.Format("{1} UTC - {2}{0}{3}{0}------------------------------{0}", items);

            Mutex mutex = null;
            try
            {
                mutex = CreateMutex();
                mutex.WaitOne();
                try
                {
                    using (StreamWriter sw = new StreamWriter(file, true))
                    {
                        sw.WriteLine(str);
                        sw.Flush();
                    }
                }
                finally
                {
                    // Releasing in an inner finally frees the lock even when the write throws, and
                    // this happens before the outer finally closes the handle.
                    mutex.ReleaseMutex();
                }
            }

            finally
            {
                if (mutex != null) mutex.Close();
            }
        }

        public void LogString(string username, string ip, string message)
        {
            var items = new[]
            {
                Environment.NewLine,
                username,
                ip,
                message
            };
            var str = string.Format("Username:  {1}{0}IP:        {2}{0}{3}", items);
            LogString(str);
        }

        public void LogException(Exception e, bool showStackTrace)
        {
            var description = GetExceptionDescription(e, showStackTrace);
            LogString(description);
        }

        public void LogException(string username, string ip, Exception e)
        {
            // This overload always includes the stack trace.
            var description = GetExceptionDescription(e, true);
            LogString(username, ip, description);
        }
    }
}

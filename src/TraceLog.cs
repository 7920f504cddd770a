using System;
using System.IO;

namespace SFAdministrationTool
{
    /// <summary>
    /// Writes time-stamped lines to the trace file; nothing is written until EnableTrace is called.
    /// </summary>
    public class TraceLog
    {
        protected static TraceLog _Instance = new TraceLog();

        protected string _FilePath = null;

        protected object _Lock = new object();

        public static TraceLog GetTrace()
        {
            return _Instance;
        }

        public void EnableTrace(string filepath)
        {
            _FilePath = filepath;
        }

        public void Trace(string message)
        {
            if (_FilePath == null)
            {
                return;
            }
            lock (_Lock)
            {
                try
                {
                    System.IO.File.AppendAllText(_FilePath, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
                catch (Exception)
                {
                    // A trace that cannot be written must not stop the job.
                }
            }
        }

        public void TraceException(Exception e)
        {
            Trace(string.Format("Exception Name : {0} , Message : {1}{2}{3}", e.GetType().ToString(), e.Message, Environment.NewLine, e.StackTrace));
        }
    }
}

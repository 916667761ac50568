namespace MetaVideoEditorEvolved.Helper
{
    using System;
    using System.IO;
    using mveEngine;

    /// <summary>
    /// The levels of trace: an error is always written, information only at the Information level.
    /// </summary>
    public enum TracerLevel
    {
        Error,
        Information
    }

    /// <summary>
    /// Appends traces to &lt;FileName&gt;.log in the log folder when Config.EnableTraceLogging is on.
    /// </summary>
    public class Tracer
    {
        private static readonly Tracer tracerInstance = new Tracer();
        private readonly object fileLock = new object();

        public static Tracer TracerInstance
        {
            get { return tracerInstance; }
        }

        public TracerLevel Level { get; set; }

        public string FileName { get; set; }

        public void TraceError(string message, Exception exception)
        {
            this.Write(TracerLevel.Error, message + Environment.NewLine + exception);
        }

        public void TraceInformation(string message)
        {
            this.Write(TracerLevel.Information, message);
        }

        private void Write(TracerLevel level, string text)
        {
            if (Config.Instance.EnableTraceLogging && level <= this.Level)
            {
                lock (this.fileLock)
                {
                    Directory.CreateDirectory(ApplicationPaths.AppLogPath);
                    File.AppendAllText(Path.Combine(ApplicationPaths.AppLogPath, this.FileName + ".log"), DateTime.Now.ToString("s") + " " + level + " " + text + Environment.NewLine);
                }
            }
        }
    }
}

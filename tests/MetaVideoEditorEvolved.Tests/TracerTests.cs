/*
 * Checks that Tracer writes to FileName plus .log in the log path only when
 * Config.EnableTraceLogging is on, and only messages that its Level lets through. An error with
 * logging off writes no file. An information message is dropped at Error level and kept once the
 * level is Information.
 */
using System;
using System.IO;
using MetaVideoEditorEvolved.Helper;
using mveEngine;
using Xunit;

namespace MetaVideoEditorEvolved.Tests
{
    public class TracerTests
    {
        [Fact]
        public void ErrorsAreTracedWhenLoggingIsOnAndTheLevelAllows()
        {
            new TestLibrary();
            var log = Path.Combine(ApplicationPaths.AppLogPath, "Test.log");
            Tracer.TracerInstance.FileName = "Test";
            Tracer.TracerInstance.Level = TracerLevel.Error;

            Tracer.TracerInstance.TraceError("Off", new InvalidOperationException());
            // Logging is still off here, so even an error leaves no log file.
            Assert.False(File.Exists(log));

            Config.Instance.EnableTraceLogging = true;
            // The exception's message, boom, is written along with the text.
            Tracer.TracerInstance.TraceError("Error in mvve", new InvalidOperationException("boom"));
            // Dropped, because the level is still Error.
            Tracer.TracerInstance.TraceInformation("Too detailed");
            Tracer.TracerInstance.Level = TracerLevel.Information;
            Tracer.TracerInstance.TraceInformation("Detail");

            var text = File.ReadAllText(log);
            Assert.Contains("Error in mvve", text);
            Assert.Contains("boom", text);
            Assert.DoesNotContain("Too detailed", text);
            Assert.Contains("Detail", text);
        }
    }
}

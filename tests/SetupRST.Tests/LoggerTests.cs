/*
 * Integration tests that drive a real Logger in a fresh random temp directory, deleted after each
 * test. They cover the lines written, including a leading blank line and a "Logging initiated"
 * entry at start-up, archiving before a line would pass the size limit, moving to a new file
 * through ChangeConfig, replacing a symlink at the log path, and reporting a failed line to the
 * event log while logging continues. Helpers build a config in that directory and a logger that
 * writes only level and message fields.
 */
using Core.SystemApi;
using Interfaces.Logging;
using SetupRST.Tools;
using SetupRST.Tools.Logging;
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SetupRST.Tests
{
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own directory name.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            // Deletes recursively, removing logs, archives, the report subdirectory and event log
            // files together.
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void LoggerWritesFormattedLinesAfterLoggingInitiated()
        {
            using (var logger = CreateLogger(Config("setup.log")))
            {
                logger.Info("one");
                // The object replaces the placeholder as its decoded properties, with the null
                // Name printed as Null.
                logger.Info("value {value1}", new ObjectDecoderTests.Item { Id = 3 });
                logger.Warn("two");
                // An exception alone is written as its type name followed by its message.
                logger.Error(new InvalidOperationException("boom"));
                Assert.Equal(_dir, logger.LogPath);
            }

            // ReadAllLines turns the leading newline into the empty first element; the initiated
            // entry comes next, and every line ends with the " | " delimiter.
            Assert.Equal(new[] { "", "Info | Logging initiated | ", "Info | one | ", "Info | value {Id : 3} {Name : Null}  | ",
                "Warn | two | ", "Error | System.InvalidOperationException: boom | " }, ReadLines("setup.log"));
        }

        [Fact]
        public void ALineThatWouldPassTheSizeLimitArchivesTheLogFirst()
        {
            // 29 bytes after start, then 16 a line: the fourth line would end one byte past 92.
            var config = Config("setup.log");
            // Lowered from the helper's 10000 so archiving happens within four lines.
            config.ArchiveAboveSize = 92;
            using (var logger = CreateLogger(config))
            {
                for (int i = 0; i < 4; i++)
                {
                    logger.Info("line" + i);
                    // Checked after every line, so the limit must hold at each step and not only
                    // at the end.
                    Assert.True(new FileInfo(Path.Combine(_dir, "setup.log")).Length <= 92);
                }
            }

            // The archive holds the whole old log: index 0 is the blank line, 1 the initiated
            // entry, and 2 to 4 are line0 to line2, so index 4 is the last line before the switch.
            Assert.Equal("Info | line2 | ", ReadLines("archive.log")[4]);
            // After archiving, the fresh log starts again with a blank line and the initiated
            // entry, then line3.
            Assert.Equal(new[] { "", "Info | Logging initiated | ", "Info | line3 | " }, ReadLines("setup.log"));
        }

        [Fact]
        public void ChangeConfigSendsLaterLinesToTheNewFileAndKeepsLogPathWhenTheReportSwitchIsUsed()
        {
            using (var logger = CreateLogger(Config("first.log")))
            {
                var config = Config("second.log");
                // The new config points at a subdirectory and a different file name.
                config.LogDirPath = Path.Combine(_dir, "report");
                config.ReportFileSwitchUsed = true;
                Directory.CreateDirectory(config.LogDirPath);
                logger.ChangeConfig(config);
                logger.Warn("moved");
                // With ReportFileSwitchUsed set, LogPath is expected to stay the original
                // directory even though lines now go elsewhere.
                Assert.Equal(_dir, logger.LogPath);
            }

            // The line written after the switch must appear only in the new file.
            Assert.DoesNotContain("Warn | moved | ", ReadLines("first.log"));
            Assert.Contains("Warn | moved | ", ReadLines("report/second.log"));
        }

        [Fact]
        public void ASymlinkAtTheLogPathIsRemovedAndItsTargetLeftUntouched()
        {
            Directory.CreateDirectory(_dir);
            var target = Path.Combine(_dir, "target.txt");
            File.WriteAllText(target, "keep");
            // Runs ln -s, so this test needs a Unix-like system with ln available; it makes
            // setup.log a symbolic link to target.txt.
            Process.Start("ln", "-s " + target + " " + Path.Combine(_dir, "setup.log")).WaitForExit();

            using (var logger = CreateLogger(Config("setup.log")))
            {
                logger.Info("one");
            }

            // The target keeps its text, so logging did not write through the link; the log is a
            // separate file at the same path.
            Assert.Equal("keep", File.ReadAllText(target));
            Assert.Contains("Info | one | ", ReadLines("setup.log"));
        }

        [Fact]
        public void AFailedLineIsReportedToTheEventLogAndLaterLinesStillLog()
        {
            var eventDir = Path.Combine(_dir, "events");
            // Points Mono's event log at local files under eventDir so the test can read what was
            // reported.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + eventDir);
            try
            {
                // FailingFormatter makes the start-up entry and the bad line fail to format.
                using (var logger = CreateLogger(Config("setup.log"), new FailingFormatter()))
                {
                    logger.Info("bad");
                    logger.Info("good");
                }
            }
            finally
            {
                // Cleared in finally so later tests do not send events to this directory.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }

            Assert.Contains("Info | good | ", ReadLines("setup.log"));
            // Some file under the event directory must carry the failure report naming the message
            // that could not be logged.
            Assert.Contains(Directory.GetFiles(eventDir, "*", SearchOption.AllDirectories),
                file => File.ReadAllText(file).Contains("Error while logging, message bad"));
        }

        private LoggerConfig Config(string fileName)
        {
            // A size limit of 10000 is far above what these tests write, so they never archive
            // unless the limit is changed.
            return new LoggerConfig { LogDirPath = _dir, LogFileName = fileName, ArchiveFileName = "archive.log", ArchiveAboveSize = 10000 };
        }

        private Logger CreateLogger(LoggerConfig config, ILogEntryFormatter formatter = null)
        {
            // Without a date field each line reads like "Info | one | ", so whole lines can be
            // compared exactly.
            return new Logger(config, new ObjectDecoder(),
                formatter ?? new LogEntryFormatter(new[] { LogOutputField.LEVEL, LogOutputField.MESSAGE }),
                new FileSystem(), path => new SecureDirectory(path), path => new SecureFile(path));
        }

        private string[] ReadLines(string fileName)
        {
            return File.ReadAllLines(Path.Combine(_dir, fileName));
        }

        /// <summary>
        /// Throws for "bad" and for the start-up "Logging initiated" entry, and otherwise formats
        /// like a level-and-message LogEntryFormatter.
        /// </summary>
        private class FailingFormatter : ILogEntryFormatter
        {
            public string Format(string message, LogLevel level)
            {
                if (message == "bad" || message == "Logging initiated")
                {
                    throw new InvalidOperationException("format failed");
                }
                return level + " | " + message + " | ";
            }
        }
    }
}

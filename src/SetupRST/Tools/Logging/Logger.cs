/*
 * Writes formatted entries to a log file through an auto-flushing StreamWriter opened for append,
 * with one lock serialising all access. The constructor validates its dependencies and then opens
 * the file via SetupLogWriter, which also logs a "Logging initiated" entry. Before each write, an
 * entry that would push the file past ArchiveAboveSize causes the file to be copied to the archive
 * name, deleted and reopened. A failure while writing or archiving is sent to the Windows event
 * log and triggers RebuildLogWriter. ChangeConfig reopens the file under new settings.
 */
using Interfaces.Core.SystemApi;
using Interfaces.Logging;
using Interfaces.Utils;
using Interfaces.Core;
using SetupRST.Tools;
using System;
using System.IO;
using System.Diagnostics;

namespace SetupRST.Tools.Logging
{
    public class Logger : ILogger, IDisposable
    {
        public const string DefaultLogFileName = "SetupRST.log";
        public string LogPath { get; private set; }

        private readonly IFileSystem _fileSystem;
        private readonly ILogEntryFormatter _formatter;
        private readonly IObjectDecoder _objectDecoder;
        private readonly Func<string, ISecureDirectory> _secureDirectoryCreator;
        private readonly Func<string, ISecureFile> _secureFileCreator;

        private ILoggerConfig _config;
        private bool _disposed = false;
        /// <summary>
        /// This is true only while RebuildLogWriter runs, and during that time Log skips the size
        /// check.
        /// </summary>
        private bool _rebuildingWriter = false;
        private StreamWriter _logWriter;
        /// <summary>
        /// Guards _logWriter and _config for Log, ChangeConfig and the error path. Monitor locks
        /// are reentrant, so the nested Log call inside SetupLogWriter does not deadlock.
        /// </summary>
        private object _writerLock = new object();

        public Logger(ILoggerConfig config, IObjectDecoder objectDecoder, ILogEntryFormatter formatter, IFileSystem fileSystem,
            Func<string, ISecureDirectory> secureDirectoryCreator,
            Func<string, ISecureFile> secureFileCreator)
        {
            _config = config;
            _config.ThrowOnNull("config");
            _objectDecoder = objectDecoder;
            _objectDecoder.ThrowOnNull("objectDecoder");
            _formatter = formatter;
            _formatter.ThrowOnNull("formatter");
            _fileSystem = fileSystem;
            _fileSystem.ThrowOnNull("fileSystem");
            _secureDirectoryCreator = secureDirectoryCreator;
            _secureDirectoryCreator.ThrowOnNull("secureDirectoryCreator");
            _secureFileCreator = secureFileCreator;
            _secureFileCreator.ThrowOnNull("secureFileCreator");
            SetupLogWriter();
        }

        public static string GetDefaultLogDirectoryName()
        {
            // Static helper that appends a fixed subfolder path to the user profile. The logger
            // itself always takes its directory from config.
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
                   + "\\Intel\\Logs";
        }

        public void ChangeConfig(ILoggerConfig config)
        {
            lock (_writerLock)
            {
                _config = config;
                SetupLogWriter();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Error(string message)
        {
            Log(message, LogLevel.Error);
        }

        public void Error(Exception exception)
        {
            Log(exception.ToString(), LogLevel.Error);
        }

        public void Error(Exception exception, string message)
        {
            // The exception text comes first, then a newline, then the caller's message.
            Log(exception.ToString() + " " + Environment.NewLine + " " + message, LogLevel.Error);
        }

        public void Info(string message)
        {
            Log(message, LogLevel.Info);
        }

        public void Info(string message, object obj)
        {
            Log(message, LogLevel.Info, obj);
        }

        public void Warn(string message)
        {
            Log(message, LogLevel.Warn);
        }

        public void Warn(string message, object obj)
        {
            Log(message, LogLevel.Warn, obj);
        }

        public void Warn(Exception exception, string message)
        {
            Log(exception.ToString() + " " + Environment.NewLine + " " + message, LogLevel.Warn);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing, and only the writer is released.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _logWriter?.Dispose();
            }

            _disposed = true;
        }

        private void Log(string message, LogLevel level)
        {
            try
            {
                lock (_writerLock)
                {
                    message = _formatter.Format(message, level);
                    // Sizes are in bytes: the current stream length plus the encoded entry and
                    // newline. For example, a 990-byte file with a 1000-byte limit and a 20-byte
                    // entry plus a 2-byte newline reaches 1012 and triggers archiving.
                    if(!_rebuildingWriter && _logWriter.BaseStream.Length + _logWriter.Encoding.GetByteCount(message + _logWriter.NewLine) > _config.ArchiveAboveSize)
                    {
                        // new message will make log too big -> archive; when that fails the
                        // reopened current file takes the message
                        TryToArchive();
                    }
                    _logWriter.WriteLine(message);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported to the event log under "SetupRST" rather than through this
                // logger. The message shown may already be formatted.
                EventLog.WriteEntry("SetupRST",
                                     string.Format("Error while logging, message {0}, level {1} : {2} {3}",
                                     message, level, Environment.NewLine, ex.ToString()),
                                     EventLogEntryType.Warning);
                lock (_writerLock)
                {
                    RebuildLogWriter();
                }
            }
        }

        private void Log(string message, LogLevel level, object obj)
        {
            // Only the placeholder "{value1}" is handled, and obj is decoded only when it appears.
            // Every occurrence receives the same decoded text.
            if (message.Contains("{value1}"))
            {
                message = message.Replace("{value1}", _objectDecoder.DecodeObjData(obj));
            }
            Log(message, level);
        }

        private void SetupLogWriter()
        {
            // Any open writer is closed first, so a config change or archive does not leave two
            // handles on the file.
            if (_logWriter.IsNotNull())
            {
                _logWriter.Flush();
                _logWriter.Close();
                _logWriter = null;
            }

            // When ReportFileSwitchUsed is set, LogPath keeps its previous value (null if never
            // set). The file is still opened under LogDirPath either way.
            if (!_config.ReportFileSwitchUsed)
            {
                LogPath = _secureDirectoryCreator(_config.LogDirPath).SecurePath;
            }
            var logAbsPath = _fileSystem.Path.Combine(_config.LogDirPath, _config.LogFileName);

            _fileSystem.DeleteIfSymlink(logAbsPath);
            _secureFileCreator(logAbsPath);

            // FileMode.Append keeps earlier sessions' content, and FileShare.Read lets others read
            // the file while it is being written.
            var filestream = _fileSystem.File.OpenStream(logAbsPath, FileMode.Append,
                                                         FileAccess.Write,
                                                         FileShare.Read);

            _logWriter = new StreamWriter(filestream);
            _logWriter.AutoFlush = true;
            // The blank line separates sessions within the appended file.
            _logWriter.WriteLine();
            Log("Logging initiated", LogLevel.Info);
        }

        /// <summary>
        /// On any failure, reports it and reopens the current file.
        /// </summary>
        private void TryToArchive()
        {
            try
            {
                var logAbsPath = _fileSystem.Path.Combine(_config.LogDirPath, _config.LogFileName);
                var archiveAbsPath = _fileSystem.Path.Combine(_config.LogDirPath, _config.ArchiveFileName);
               
                // The writer must be closed before Copy and Delete so the file handle is released.
                // The copy overwrites any earlier archive, so one archive generation is kept.
                _logWriter.Flush();
                _logWriter.Close();
                _logWriter = null;
                _fileSystem.File.Copy(logAbsPath, archiveAbsPath, true);
                _fileSystem.File.Delete(logAbsPath);
                SetupLogWriter();
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("SetupRST", "Error while archiving the log : " + ex.ToString(),
                                    EventLogEntryType.Warning);
                // This runs while Log, the caller, still holds _writerLock.
                RebuildLogWriter();
            }
        }

        /// <summary>
        /// Reopens the log after a failure. While it runs, its "Logging initiated" line neither
        /// archives nor rebuilds again, so a lasting failure cannot recurse without end.
        /// </summary>
        private void RebuildLogWriter()
        {
            if (_rebuildingWriter)
            {
                return;
            }
            _rebuildingWriter = true;
            try
            {
                SetupLogWriter();
            }
            finally
            {
                _rebuildingWriter = false;
            }
        }
    }
}

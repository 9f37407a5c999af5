/*
 * Runs a small demo of the tools: it loads the license page for the current UI language from the
 * loader's own assembly and prints it. It then builds a logger writing to the directory named by
 * the first argument, or to a default directory when there are no arguments, and logs each later
 * argument plus sample entries at each level. Finally it prints the log file's path once the
 * logger has been disposed.
 */
using Core.EmbeddedResource;
using Core.SystemApi;
using SetupRST.Tools;
using SetupRST.Tools.Logging;
using System;
using System.IO;
using System.Linq;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Prints the license page for the current UI language, then logs the arguments after the
        /// first to a log file in the directory given as the first argument.
        /// </summary>
        public static void Main(string[] args)
        {
            var licenseLoader = new LicenseLoader(new EmbeddedResourceExtractor(typeof(LicenseLoader).Assembly));
            // Blocks until the asynchronous load finishes, because LicenseContent is read on the
            // next line.
            licenseLoader.LoadLicenseAsync().GetAwaiter().GetResult();
            Console.WriteLine(licenseLoader.LicenseContent);

            var config = new LoggerConfig
            {
                LogDirPath = args.Length > 0 ? args[0] : Logger.GetDefaultLogDirectoryName(),
                LogFileName = Logger.DefaultLogFileName,
                ArchiveFileName = "SetupRST.archive.log",
                ArchiveAboveSize = 1024 * 1024
            };
            var formatter = new LogEntryFormatter(new[] { LogOutputField.LEVEL, LogOutputField.DATE_TIME, LogOutputField.MESSAGE });
            // Declared outside the using block so the path can still be printed after the logger
            // is disposed.
            string logFile;
            using (var logger = new Logger(config, new ObjectDecoder(), formatter, new FileSystem(),
                path => new SecureDirectory(path), path => new SecureFile(path)))
            {
                // Skip(1) leaves out the directory argument; with zero or one argument nothing is
                // logged here.
                foreach (var word in args.Skip(1))
                {
                    logger.Info(word);
                }
                // The whole args array is passed as the one object for the placeholder.
                logger.Info("Arguments: {value1}", args);
                logger.Warn("Example warning");
                logger.Error(new InvalidOperationException("Example failure"), "Example error");
                logFile = Path.Combine(logger.LogPath, config.LogFileName);
            }
            Console.WriteLine("Log file: " + logFile);
        }
    }
}

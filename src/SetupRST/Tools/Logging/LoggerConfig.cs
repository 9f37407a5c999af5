/*
 * A plain settings holder read by Logger on construction and on ChangeConfig. ArchiveAboveSize is
 * a byte limit compared with the log's length before each write.
 */
using Interfaces.Logging;

namespace SetupRST.Tools.Logging
{
    public class LoggerConfig : ILoggerConfig
    {
        public string LogFileName { get; set; }
        public string LogDirPath { get; set; }
        public string ArchiveFileName { get; set; }
        public long ArchiveAboveSize { get; set; }
        public bool ReportFileSwitchUsed { get; set; }
    }
}

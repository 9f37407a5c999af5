/*
 * Declares where logs go: file and directory names, the archive file and its size limit, and the
 * report switch flag.
 */
namespace Interfaces.Logging
{
    public interface ILoggerConfig
    {
        string LogFileName { get; }
        string LogDirPath { get; }
        string ArchiveFileName { get; }
        long ArchiveAboveSize { get; }
        bool ReportFileSwitchUsed { get; }
    }
}

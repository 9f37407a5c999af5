/*
 * Lists the three severities; the tests expect their names verbatim in log lines.
 */
namespace Interfaces.Logging
{
    public enum LogLevel { Info, Warn, Error }
}

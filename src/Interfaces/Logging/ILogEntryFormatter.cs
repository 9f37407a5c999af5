/*
 * Declares turning a message and its level into the text of one log line.
 */
namespace Interfaces.Logging
{
    public interface ILogEntryFormatter
    {
        string Format(string message, LogLevel level);
    }
}

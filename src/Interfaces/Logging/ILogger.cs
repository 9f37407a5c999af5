/*
 * Declares logging at info, warn and error levels, with overloads for a message, an exception,
 * both, or a message with one object; info has no exception overload.
 */
using System;

namespace Interfaces.Logging
{
    public interface ILogger
    {
        void Error(string message);
        void Error(Exception exception);
        void Error(Exception exception, string message);
        void Info(string message);
        void Info(string message, object obj);
        void Warn(string message);
        void Warn(string message, object obj);
        void Warn(Exception exception, string message);
    }
}

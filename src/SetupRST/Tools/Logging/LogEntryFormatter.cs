/*
 * Formats a message and level into one log line, writing the fields in the order the caller lists
 * them. Each field is followed by a space, the delimiter and another space, so every line ends
 * with a trailing delimiter.
 */
using Interfaces.Logging;
using SetupRST.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SetupRST.Tools.Logging
{
    public enum LogOutputField { LEVEL, DATE_TIME, MESSAGE }

    public class LogEntryFormatter : ILogEntryFormatter
    {
        private string delimeter;
        private string dateTimeFormat;
        /// <summary>
        /// The fields are copied to an array at construction, so later changes to the passed
        /// sequence do not alter the output. A field listed twice is written twice.
        /// </summary>
        private LogOutputField[] outputFieldsAndOrder;

        public LogEntryFormatter(IEnumerable<LogOutputField> outputFieldsAndOrder, string dateTimeFormat = "yyyy/MM/dd HH:mm:ss",
            string delimeter = "|")
        {
            this.delimeter = delimeter;
            this.dateTimeFormat = dateTimeFormat;
            this.outputFieldsAndOrder = outputFieldsAndOrder.ToArray();
        }

        public string Format(string message, LogLevel level)
        {
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < outputFieldsAndOrder.Length; i++)
            {
                switch (outputFieldsAndOrder[i])
                {
                    case LogOutputField.LEVEL:
                        // Level is written by its enum member name. With fields LEVEL, MESSAGE and
                        // the default delimiter, Info "started" becomes "Info | started | ".
                        builder.Append(Enum.GetName(typeof(LogLevel), level) + " " + delimeter + " ");
                        break;
                    case LogOutputField.DATE_TIME:
                        // This is local time, taken when the line is formatted rather than when
                        // the event happened.
                        builder.Append(DateTime.Now.ToString(dateTimeFormat) + " " + delimeter + " ");
                        break;
                    case LogOutputField.MESSAGE:
                        builder.Append(message + " " + delimeter + " ");
                        break;
                    default:
                        break;
                }
            }
            return builder.ToString();
        }
    }
}

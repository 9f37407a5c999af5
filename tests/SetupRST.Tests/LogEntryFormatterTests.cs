/*
 * Checks LogEntryFormatter's output. With only a field list, the fields come out in list order,
 * each followed by " | ", with a date and time in between. With a custom date format and
 * delimiter, the fields still follow the order given at construction.
 */
using Interfaces.Logging;
using SetupRST.Tools.Logging;
using System;
using System.Collections.Generic;
using Xunit;

namespace SetupRST.Tests
{
    public class LogEntryFormatterTests
    {
        [Fact]
        public void FormatWritesLevelDateAndMessageEachFollowedByTheDelimiter()
        {
            var formatter = new LogEntryFormatter(new[] { LogOutputField.LEVEL, LogOutputField.DATE_TIME, LogOutputField.MESSAGE });

            // The date must match four, two and two digits with slashes, then a time of two-digit
            // hours, minutes and seconds; the trailing " | " shows the delimiter follows the last
            // field too.
            Assert.Matches(@"^Info \| \d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2} \| text \| $", formatter.Format("text", LogLevel.Info));
        }

        [Fact]
        public void FormatKeepsTheFieldOrderGivenAtConstruction()
        {
            var fields = new List<LogOutputField> { LogOutputField.MESSAGE, LogOutputField.LEVEL, LogOutputField.DATE_TIME };
            var formatter = new LogEntryFormatter(fields, "yyyy", ";");
            // Clearing the caller's list after construction must not change the output, so the
            // formatter does not depend on later changes to that list.
            fields.Clear();

            // With format "yyyy" only the year is printed, and ";" is written with a space on each
            // side.
            Assert.Equal("text ; Warn ; " + DateTime.Now.ToString("yyyy") + " ; ", formatter.Format("text", LogLevel.Warn));
        }
    }
}

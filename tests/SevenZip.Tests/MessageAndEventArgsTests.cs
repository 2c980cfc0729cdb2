/*
 * Checks that the message table loads 45 entries with none under code 5. It also checks that both
 * password event-args types start with Cancel or Updated false and an empty-string password.
 */
using System.Collections.Generic;
using Localization;
using MessageCodes;
using Xunit;

namespace SevenZip.Tests
{
    public class MessageAndEventArgsTests
    {
        [Fact]
        public void MessageTableLoadsWithoutCode5()
        {
            Assert.Equal(45, MessageTable.Messages.Count);
            // An absent code makes the indexer throw rather than return null.
            Assert.Throws<KeyNotFoundException>(() => MessageTable.Messages[(MessageCode)5]);
        }

        [Fact]
        public void PasswordEventArgsStartUncancelledAndEmpty()
        {
            var request = new GetArchivePasswordEventArgs();
            Assert.False(request.Cancel);
            Assert.Equal("", request.Password);

            var update = new ArchivePasswordUpdatedEventArgs();
            Assert.False(update.Updated);
            Assert.Equal("", update.NewPassword);
        }
    }
}

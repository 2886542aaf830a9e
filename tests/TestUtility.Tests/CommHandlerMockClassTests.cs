/*
 * Tests the mock communication handler. A write is logged as a text line and stored, so a later
 * read of the same bank and address returns its bytes. A read fills Data from memory, sets Result
 * to OK and is logged too. Every sent message is also queued, and GetLastMessage hands the
 * messages back oldest first.
 */
using System.Collections.Generic;
using System.Threading;
using CommLayerInterface;
using TestUtility;
using Xunit;

namespace TestUtility.Tests
{
    public class CommHandlerMockClassTests
    {
        private static CommunicationMessage Read(ushort bank, ushort address, ushort count)
        {
            return new CommunicationMessage { Type = MessageType.READ, DC = bank, Addr = address, NrOfBytes = count };
        }

        [Fact]
        public void WriteIsLoggedAndStored()
        {
            var mock = new CommHandlerMockClass();
            mock.Send(new CommunicationMessage { Type = MessageType.WRITE, DC = 3, Addr = 10, Data = new byte[] { 0xAB, 0x01 } });
            // The log line shows the written bytes as dash-joined hex.
            Assert.Equal(new[] { "mb: 3, addr: 10, data:AB-01" }, mock.Messages);

            var read = Read(3, 10, 2);
            mock.Send(read);
            Assert.Equal(new byte[] { 0xAB, 0x01 }, read.Data);

            mock.ClearMessages();
            Assert.Empty(mock.Messages);
        }

        [Fact]
        public void ReadReturnsPreloadedBytesUntilCleared()
        {
            var mock = new CommHandlerMockClass();
            mock.SetMemoryBankMockData(1, 100, new byte[] { 7, 8 });

            var read = Read(1, 99, 4);
            // Data is pre-filled with one byte to show the read replaces it with a new array of
            // NrOfBytes entries.
            read.Data = new byte[] { 9 };
            mock.Send(read);
            // Four bytes from 99 cover addresses 99 to 102; only 100 and 101 hold 7 and 8, so the
            // ends read 0.
            Assert.Equal(new byte[] { 0, 7, 8, 0 }, read.Data);
            Assert.Equal(Result.OK, read.Result);
            Assert.Equal("reading: mb: 1, addr: 99, nrOfBytes: 4", mock.Messages[0]);

            mock.ClearMemoryBankMockData();
            var afterClear = Read(1, 100, 2);
            mock.Send(afterClear);
            Assert.Equal(new byte[] { 0, 0 }, afterClear.Data);
            // Clearing memory leaves the log alone, which now holds one line per read.
            Assert.Equal(2, mock.Messages.Count);
            // GetLastMessage dequeues the oldest message, which is the first read, not the most
            // recent send.
            Assert.Same(read, mock.GetLastMessage());
        }

        [Fact]
        public void RepliesAreQueuedOldestFirstAndAnnouncedOnTheSendingThread()
        {
            ICommHandler handler = new CommHandlerMockClass();
            var threads = new List<int>();
            handler.MessageReceivedEvent += (sender, e) => threads.Add(Thread.CurrentThread.ManagedThreadId);

            var first = Read(0, 0, 1);
            var second = new CommunicationMessage { Type = MessageType.WRITE, DC = 0, Addr = 0, Data = new byte[0] };
            handler.Send(first);
            handler.Send(second);

            // Both handlers ran on the test's own thread, once per Send.
            Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.ManagedThreadId }, threads);
            Assert.Same(first, handler.GetLastMessage());
            Assert.Same(second, handler.GetLastMessage());
            // Once both messages are taken, the empty queue yields null.
            Assert.Null(handler.GetLastMessage());
        }
    }
}

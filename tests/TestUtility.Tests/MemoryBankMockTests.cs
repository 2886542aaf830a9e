/*
 * Tests the byte store behind the mock handler. Bytes are kept per bank and address, and anything
 * never written reads as zero. A later write replaces only the addresses it covers.
 */
using CommLayerInterface;
using TestUtility;
using Xunit;

namespace TestUtility.Tests
{
    public class MemoryBankMockTests
    {
        [Fact]
        public void UnwrittenAddressesReadAsZeroAndLeaveResultUnset()
        {
            var memory = new MemoryBankMock();
            memory.SetMemoryBankMockData(1, 0, new byte[] { 5 });

            var otherBank = new CommunicationMessage { DC = 2, Addr = 0, NrOfBytes = 2 };
            var otherAddresses = new CommunicationMessage { DC = 1, Addr = 1, NrOfBytes = 2 };

            // Bank 2 was never written, and bank 1 has only address 0 set, so both two-byte reads
            // come back as zeros.
            Assert.Equal(new byte[] { 0, 0 }, memory.GetMockedMemoryBankData(otherBank));
            Assert.Equal(new byte[] { 0, 0 }, memory.GetMockedMemoryBankData(otherAddresses));
            // Reading straight from the store leaves Result at NONE; only a read sent through the
            // handler sets it to OK.
            Assert.Equal(Result.NONE, otherBank.Result);
            Assert.Equal(Result.NONE, otherAddresses.Result);
        }

        [Fact]
        public void LaterWritesOverwriteSingleBytes()
        {
            var memory = new MemoryBankMock();
            memory.SetMemoryBankMockData(4, 20, new byte[] { 1, 2, 3 });
            memory.SetMemoryBankMockData(4, 21, new byte[] { 9 });

            var read = new CommunicationMessage { DC = 4, Addr = 20, NrOfBytes = 3 };
            // The second write changed only address 21, so 20 and 22 keep 1 and 3.
            Assert.Equal(new byte[] { 1, 9, 3 }, memory.GetMockedMemoryBankData(read));
        }
    }
}

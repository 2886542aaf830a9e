/*
 * Simulates memory banks as sparse byte maps keyed by bank id, then by address. Unwritten
 * addresses read back as zero.
 */
using System.Collections.Generic;
using CommLayerInterface;

namespace TestUtility
{
    public class MemoryBankMock
    {
        private readonly Dictionary<ushort, Dictionary<int, byte>> _memoryBankMockData = new Dictionary<ushort, Dictionary<int, byte>>();

        public void Clear()
        {
            _memoryBankMockData.Clear();
        }

        /// <summary>
        /// Store memory data to mock memory banks
        /// </summary>
        public void SetMemoryBankMockData(ushort memoryBankId, ushort address, byte[] data)
        {
            Dictionary<int, byte> memoryBankData;
            // The first write to a bank creates its map, even when data is null and nothing is
            // stored.
            if (_memoryBankMockData.ContainsKey(memoryBankId))
            {
                memoryBankData = _memoryBankMockData[memoryBankId];
            }
            else
            {
                memoryBankData = new Dictionary<int, byte>();
                _memoryBankMockData[memoryBankId] = memoryBankData;
            }

            var currentAddress = address;
            if (data != null)
            {
                foreach (var byteReceived in data)
                {
                    memoryBankData[currentAddress] = byteReceived;
                    // currentAddress is a ushort, so in an unchecked context 65535 plus one wraps
                    // to 0; a two-byte write at 65535 fills addresses 65535 and 0.
                    currentAddress++;
                }
            }
        }

        public byte[] GetMockedMemoryBankData(CommunicationMessage message)
        {
            byte[] data = new byte[message.NrOfBytes];
            if (_memoryBankMockData.ContainsKey(message.DC))
            {
                var memoryBankData = _memoryBankMockData[message.DC];
                int currentAddress = message.Addr;
                for (int i = 0; i < message.NrOfBytes; i++)
                {
                    if (memoryBankData.ContainsKey(currentAddress))
                    {
                        data[i] = memoryBankData[currentAddress];
                        // Result becomes OK when at least one requested address holds a byte;
                        // otherwise it keeps its earlier value. Example: with only address 4 set
                        // to 0xAA, reading 2 bytes from address 3 gives {0x00, 0xAA} and OK.
                        message.Result = Result.OK;
                    }

                    currentAddress++;
                }
            }

            return data;
        }
    }
}

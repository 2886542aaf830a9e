/*
 * Stands in for a communication handler in tests. Send logs each read or write as a text line,
 * keeps written bytes in a MemoryBankMock and answers reads from it, then queues the message and
 * raises MessageReceivedEvent. Tests can seed bank contents with SetMemoryBankMockData, inspect or
 * reset the log through Messages and ClearMessages, and drain handled messages with
 * GetLastMessage. Connection, version and settings calls throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;

namespace TestUtility
{
    public class CommHandlerMockClass : ICommHandler
    {
        /// <summary>
        /// The add and remove accessors here and on the two events below discard handlers, so
        /// subscribing has no effect and these events are never raised.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged
        {
            add { }
            remove { }
        }

        public event EventHandler<LogEventArgs> LogMessageEvent
        {
            add { }
            remove { }
        }

        /// <summary>
        /// This is the only event with storage. Send raises it after the message is queued, so a
        /// handler can fetch that message with GetLastMessage.
        /// </summary>
        public event EventHandler MessageReceivedEvent;

        public event EventHandler<StringEventArgs> UpdateProgress
        {
            add { }
            remove { }
        }

        private readonly MemoryBankMock _memory = new MemoryBankMock();

        private readonly List<string> _messages = new List<string>();

        private readonly Queue<CommunicationMessage> _messageQueue = new Queue<CommunicationMessage>();

        private CommunicationSetting _settings;
        public CommunicationSetting Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        private bool _sniffingAvailable;
        public bool SniffingAvailable
        {
            get { return _sniffingAvailable; }
            set { _sniffingAvailable = value; }
        }

        public List<string> Messages
        {
            get { return _messages; }
        }

        public void ClearMessages()
        {
            _messages.Clear();
        }

        public void Send(CommunicationMessage message)
        {
            Thread.Sleep(1);

            if (message.Type == MessageType.WRITE)
            {
                // For DC 3, Addr 10 and Data {1, 2}, BitConverter.ToString gives the line "mb: 3,
                // addr: 10, data:01-02".
                _messages.Add(string.Format("mb: {0}, addr: {1}, data:{2}", message.DC, message.Addr, BitConverter.ToString(message.Data)));
                _memory.SetMemoryBankMockData(message.DC, message.Addr, message.Data);
            }
            else if (message.Type == MessageType.READ)
            {
                _messages.Add(string.Format("reading: mb: {0}, addr: {1}, nrOfBytes: {2}", message.DC, message.Addr, message.NrOfBytes));
                // Data is overwritten on the passed message itself, and that same object is queued
                // below.
                message.Data = _memory.GetMockedMemoryBankData(message);
            }

            // Messages of any type are queued, including ones that are neither logged nor stored.
            _messageQueue.Enqueue(message);

            if (MessageReceivedEvent != null)
            {
                MessageReceivedEvent(this, new EventArgs());
            }
        }

        public CommunicationMessage GetLastMessage()
        {
            // Returns the oldest queued message and removes it, or null when the queue is empty.
            return _messageQueue.Any() ? _messageQueue.Dequeue() : null;
        }

        public Commands GetCommands()
        {
            throw new NotImplementedException();
        }

        public string GetApplication()
        {
            throw new NotImplementedException();
        }

        public string GetVersion()
        {
            throw new NotImplementedException();
        }

        public byte? GetHardwareVersion()
        {
            throw new NotImplementedException();
        }

        public void ShowSettingsWindow()
        {
            throw new NotImplementedException();
        }

        public bool Connect()
        {
            throw new NotImplementedException();
        }

        public bool Disconnect()
        {
            throw new NotImplementedException();
        }

        public ConnectionStatus GetConnectionStatus()
        {
            throw new NotImplementedException();
        }

        public void ClearMemoryBankMockData()
        {
            _memory.Clear();
        }

        public void SetMemoryBankMockData(ushort memoryBankId, ushort address, byte[] data)
        {
            _memory.SetMemoryBankMockData(memoryBankId, address, data);
        }
    }
}

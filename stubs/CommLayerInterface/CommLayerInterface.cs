// Stand-in for the communication layer's interface assembly, which is not available here.
// It holds only the types and members that TestUtility uses.
using System;

namespace CommLayerInterface
{
    public interface ICommHandler
    {
        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        event EventHandler<LogEventArgs> LogMessageEvent;
        event EventHandler MessageReceivedEvent;
        event EventHandler<StringEventArgs> UpdateProgress;

        CommunicationSetting Settings { get; set; }
        bool SniffingAvailable { get; set; }

        void Send(CommunicationMessage message);
        CommunicationMessage GetLastMessage();
        Commands GetCommands();
        string GetApplication();
        string GetVersion();
        byte? GetHardwareVersion();
        void ShowSettingsWindow();
        bool Connect();
        bool Disconnect();
        ConnectionStatus GetConnectionStatus();
    }

    public class CommunicationMessage
    {
        public MessageType Type { get; set; }
        public ushort DC { get; set; }
        public ushort Addr { get; set; }
        public ushort NrOfBytes { get; set; }
        public byte[] Data { get; set; }
        public Result Result { get; set; }
    }

    public enum MessageType
    {
        READ,
        WRITE
    }

    // NONE comes first, so a new message starts with a Result that is not OK.
    public enum Result
    {
        NONE,
        OK
    }

    public enum ConnectionStatus
    {
    }

    public class ConnectionEventArgs : EventArgs
    {
    }

    public class LogEventArgs : EventArgs
    {
    }

    public class StringEventArgs : EventArgs
    {
    }

    public class CommunicationSetting
    {
    }

    public class Commands
    {
    }
}

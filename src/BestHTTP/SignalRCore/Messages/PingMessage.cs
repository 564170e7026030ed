/*
 * Message value whose type always reports Ping and that carries no other data.
 */
using BestHTTP.JSON;

namespace BestHTTP.SignalRCore.Messages
{
    public struct PingMessage
    {
        public MessageTypes type { get { return MessageTypes.Ping; } }
    }
}

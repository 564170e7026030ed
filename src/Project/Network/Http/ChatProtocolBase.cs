namespace Project.Network.Http {
    /// <summary>
    /// Base of the protocols sent to the chat server (HttpNetworkManager.GetChattingProtocolComponent
    /// gives them ChatServerUrl); they send and answer as every other protocol does.
    /// </summary>
    public abstract class ChatProtocolBase : ProtocolBase {
    }
}

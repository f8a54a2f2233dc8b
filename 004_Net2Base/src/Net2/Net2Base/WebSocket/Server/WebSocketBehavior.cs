namespace Net2Base.WebSocket.Server {
  /// <summary>
  /// Exposes the methods and properties used to define the behavior of a WebSocket service
  /// provided by the HttpServer; a session of WebSocketSharp-netstandard drives it.
  /// </summary>
  public abstract class WebSocketBehavior {
    private Session _session;

    protected void Send(string data) {
      _session.SendText(data);
    }

    protected virtual void OnOpen() {
    }

    protected virtual void OnMessage(MessageEventArgs e) {
    }

    protected virtual void OnClose(CloseEventArgs e) {
    }

    internal abstract class Session : WebSocketSharp.Server.WebSocketBehavior {
      internal void SendText(string data) {
        Send(data);
      }
    }

    internal sealed class Session<TBehavior> : Session where TBehavior : WebSocketBehavior, new() {
      private readonly TBehavior _behavior = new TBehavior();

      public Session() {
        _behavior._session = this;
      }

      protected override void OnOpen() {
        _behavior.OnOpen();
      }

      protected override void OnMessage(WebSocketSharp.MessageEventArgs e) {
        _behavior.OnMessage(new MessageEventArgs());
      }

      protected override void OnClose(WebSocketSharp.CloseEventArgs e) {
        _behavior.OnClose(new CloseEventArgs());
      }
    }
  }
}

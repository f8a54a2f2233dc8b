/*
 * WebSocket session that registers itself with the HttpHost singleton on open and removes itself
 * on close, so Broadcast can push messages to it; incoming messages are ignored.
 */
using Net2Base.WebSocket;
using Net2Base.WebSocket.Server;
using System;

namespace App.ServerHost
{
	public class ClientSession : WebSocketBehavior
	{
		private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(Config.StringTable.Text31());

		private string m_sessionId;

		public string SessionId
		{
			get { return m_sessionId; }
		}

		public ClientSession()
		{
			// A new GUID per session, used to identify it in log lines.
			m_sessionId = Guid.NewGuid().ToString();
			Logger.DebugFormat(Config.StringTable.Text27(), m_sessionId);
		}

		public void SendMessage(string message)
		{
			// Send failures are logged and swallowed, so one broken session does not interrupt a
			// Broadcast loop.
			try
			{
				Send(message);
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat(Config.StringTable.Text28(), m_sessionId, ex.Message);
			}
		}

		protected override void OnMessage(MessageEventArgs e)
		{
		}

		protected override void OnOpen()
		{
			Logger.DebugFormat(Config.StringTable.Text29(), m_sessionId);
			HttpHost.Instance.AddSession(this);
		}

		protected override void OnClose(CloseEventArgs e)
		{
			Logger.DebugFormat(Config.StringTable.Text30(), m_sessionId);
			HttpHost.Instance.RemoveSession(this);
		}
	}
}

using System.Net;
using Client;

namespace Server
{
	/// <summary>
	/// サーバの共通処理
	/// </summary>
	public class Util
	{
		/// <summary>
		/// 参加者のクライアント（ACCEPT_PORT）に接続できるかチェックする
		/// </summary>
		/// <param name="_RemoteIP">参加者のIPアドレス</param>
		/// <returns>true=接続可能 false=接続不可</returns>
		public static bool CheckConnectable(IPAddress _RemoteIP)
		{
			return Client.Util.Connectable(_RemoteIP, AmidaConst.ACCEPT_PORT);
		}
	}
}

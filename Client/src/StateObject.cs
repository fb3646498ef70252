using System.Net.Sockets;

namespace Client
{
	/// <summary>
	/// 非同期受信の状態（クライアント・サーバ共用）
	/// </summary>
	public class StateObject
	{
		public Socket workSocket = null;//受信中のソケット
		/// <summary>
		/// At most 2048 bytes arrive per receive call into this buffer.
		/// </summary>
		public byte[] buffer = new byte[2048];//受信バッファ
	}
}

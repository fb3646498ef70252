/*
 * Tests reachability by opening a TCP connection and closing it at once; the server check also
 * shows an error box when that fails.
 */
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Client
{
	/// <summary>
	/// クライアントの共通処理（接続確認はサーバと共用）
	/// </summary>
	public class Util
	{
		//サーバ（CONNECT_PORT）に接続できるかチェックする。接続できなければその旨を表示する。
		public static bool CheckConnectable(IPAddress _ServerAddress)
		{
			if(Connectable(_ServerAddress, AmidaConst.CONNECT_PORT)) return true;

			MessageBox.Show("サーバに接続できません。サーバが起動しているか確認してください。"
				,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
			return false;
		}


		//指定したアドレスとポートにTCP接続できるか（接続はすぐに閉じる）
		public static bool Connectable(IPAddress _Address, int _Port)
		{
			try
			{
				TcpClient tcp = new TcpClient();
				tcp.Connect(_Address, _Port);
				tcp.Close();
				return true;
			}
			catch(SocketException)
			{
				// Only socket errors count as unreachable; any other exception reaches the caller.
				return false;
			}
		}
	}
}

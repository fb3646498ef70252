namespace Client
{
	/// <summary>
	/// 全員のくじ結果（「イベント名 -> 参加者名 様」の一覧）
	/// </summary>
	public class frmResult : frmInfo
	{
		public frmResult()
			: base("くじ結果", "【くじ結果】", AmidaConst.COMMAND_RESULTALL, "NG", "まだくじ引きが実施されていません。")
		{
		}
	}
}

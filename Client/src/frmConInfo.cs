/*
 * Lists participant names; with no none-answer, every reply is split into rows.
 */
namespace Client
{
	/// <summary>
	/// 接続情報（参加者名の一覧）
	/// </summary>
	public class frmConInfo : frmInfo
	{
		public frmConInfo()
			: base("接続情報", "【参加者】", AmidaConst.COMMAND_CONINFO, null, null)
		{
		}
	}
}

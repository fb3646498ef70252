/*
 * Lists events; the reply NotFound becomes a single no-events message instead.
 */
namespace Client
{
	/// <summary>
	/// イベント一覧（「番号-イベント名」の一覧）
	/// </summary>
	public class frmEventInfo : frmInfo
	{
		public frmEventInfo()
			: base("イベント一覧", "【イベント】", AmidaConst.COMMAND_EVENT, "NotFound", "イベントは登録されていません。")
		{
		}
	}
}

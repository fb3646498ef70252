namespace Client
{
	/// <summary>
	/// あみだくじの横線１マス分（クライアント・サーバ共用）
	/// 列は左から何本目の線の右隣か、行は上から何段目かを表す。
	/// 位置は格納先の ArrayList の並びで表すので、ここでは横線の有無だけを持つ。
	/// </summary>
	public class HBar
	{
		private bool Bar = false;//横線が引いてあるか

		//横線なしで作成（サーバ）
		public HBar(int _Column, int _Row)
		{
		}


		//受信した "T"/"F" から作成（クライアント）
		public HBar(int _Column, int _Row, string _Bar)
		{
			SetBar(_Bar);
		}


		//横線をセット（"T"=あり それ以外=なし）
		public void SetBar(string _Bar)
		{
			Bar = _Bar.Equals("T");
		}


		//横線が引いてあるか
		public bool HasBar()
		{
			return Bar;
		}
	}
}

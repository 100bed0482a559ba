namespace MimeTra
	{
	/// <summary>
	/// 文字列が登録可能（表示先に収まる等）かどうかの判定関数
	/// </summary>
	/// <param name="s">判定する文字列</param>
	/// <returns>登録可能ならtrue</returns>
	public delegate bool ContainableStringDelegate(string s);
	}

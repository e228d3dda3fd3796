namespace Jalrebex.Account
{
	/// <summary>
	/// プレイヤーデータのキー
	/// </summary>
	enum PlayerPrefsKey
	{
		/// <summary>
		/// プレイヤーレベル
		/// </summary>
		Level,
	}
}

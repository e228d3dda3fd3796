/*
 * Lazily creates one T through its parameterless constructor on the first Instance read, and
 * returns that same object on every later read.
 */
using UnityEngine;

/// <summary>
/// クラスに属性とメソッドを付与するだけでシングルトンクラスを作成可能
/// 引数付きコンストラクタを持つクラスはモック化できないので、引数付きコンストラクタを削除すること
/// </summary>
public abstract class SimpleSingleton<T> where T : class, new()
{
	protected static T mInstance;

	protected SimpleSingleton()
	{

	}

	//get インスタンスがなければ生成する, インスタンス変数へ代入
	public static T Instance
	{
		get
		{
			if (SimpleSingleton<T>.mInstance == null)
			{
				SimpleSingleton<T>.mInstance = new T();
			}
			return SimpleSingleton<T>.mInstance;
		}
	}
}

/*
 * Gives each MonoBehaviour subtype one shared instance. When nothing is cached, Instance finds the
 * first active object of type T in the scene; if there is none, it logs an error and returns null.
 * Awake destroys any later copy, both its GameObject and the component, so only the cached
 * instance survives.
 */
using UnityEngine;

/// <summary>
/// このクラスを継承するとシングルトンクラスになる
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour
where T : MonoBehaviour
{
	//This is our instance, note that it is protected, so derived classes can access it
	protected static T instance;

    /// <summary>
    /// Returns the instance of this singleton.
    /// </summary> 
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                //仕方なくリフレクションを使ってる
                var type = typeof (T);
                instance = (T) FindObjectOfType(type);

                if (instance == null)
                {
                    Debug.LogError(string.Format("{0} is not found", type.Name));
                }
            }

            return instance;
        }
    }

	virtual protected void Awake()
	{
		if (this != Instance)
		{
			Destroy(this.gameObject);
			Destroy(this);
			return;
		}
	}

}

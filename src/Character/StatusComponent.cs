using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// キャラクター
    /// </summary>
    public class StatusComponent : MonoBehaviour
    {
    	/// <summary>
    	/// ステータス
    	/// </summary>
        [SerializeField]
        public Status status = new Status();
    }
}

/*
 * Small stat holder separate from Status: Calculate returns ceil((basePoint + bonusPoint) * (100 +
 * bonusPercent) / 100), with no effects, level bonus or clamp at zero, so negative inputs give
 * negative results. Example: base 10, bonus 3 and percent 20 give 13 * 1.2 = 15.6, returned as 16.
 */
using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// ステータスパラメータ
    /// </summary>
    public class StatusParam
    {
    	/// <summary>
    	/// ベースポイント
    	/// </summary>
        public int basePoint;

    	/// <summary>
    	/// ボーナスポイント
    	/// </summary>
        public int bonusPoint;

    	/// <summary>
    	/// ボーナスポイント倍率
    	/// </summary>
        public int bonusPercent;
        
        // 引数付きコンストラクタ
        public StatusParam(int basePoint) {
        	// With no bonuses, Calculate returns basePoint unchanged.
        	this.basePoint = basePoint;
        	this.bonusPoint = 0;
        	this.bonusPercent = 0;
        }

        // 引数付きコンストラクタ
        public StatusParam(int basePoint, int bonusPoint) {
        	this.basePoint = basePoint;
        	this.bonusPoint = bonusPoint;
        	this.bonusPercent = 0;
        }

        // 引数付きコンストラクタ
        public StatusParam(int basePoint, int bonusPoint, int bonusPercent) {
        	this.basePoint = basePoint;
        	this.bonusPoint = bonusPoint;
        	this.bonusPercent = bonusPercent;
        }

        /// <summary>
        /// 計算処理の実行
        /// </summary>
        public int Calculate() {

            // ポイント補正の反映
	    	float calPoint = this.basePoint + this.bonusPoint;
	    	
	        // 倍率の反映
	    	float calData = (100 + this.bonusPercent) / 100f;

			// 切り上げ
			return Mathf.CeilToInt(calPoint * calData);
        }
    }
}

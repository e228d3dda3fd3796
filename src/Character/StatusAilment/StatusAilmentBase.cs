namespace Jalrebex.Character.StatusAilment
{
    /// <summary>
    /// 状態異常の基底クラス
    /// </summary>
    public abstract class StatusAilmentBase
    {
        /// <summary>
        /// 状態異常にかかったキャラクター
        /// </summary>
        protected CharacterBase character;

        /// <summary>
        /// 残りの持続ターン数
        /// </summary>
        protected int durationCount;

        /// <summary>
        /// 効果の大きさ
        /// </summary>
        protected int effectSize;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public StatusAilmentBase(CharacterBase character, int durationCount, int effectSize)
        {
            this.character = character;
            this.durationCount = durationCount;
            this.effectSize = effectSize;
            IsEnable = true;
        }

        /// <summary>
        /// 効果が有効かどうか
        /// </summary>
        public bool IsEnable { get; protected set; }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public abstract void Effect();

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public abstract AilmentType AilmentType();

        /// <summary>
        /// ターンの経過
        /// </summary>
        public abstract void ProgressTurn();

        /// <summary>
        /// 状態異常が解除された時の処理
        /// </summary>
        public virtual void OnRemove()
        {
        }
    }
}

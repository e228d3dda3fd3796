/*
 * Abstract grid character that builds its scene object from a prefab, creates its movement and
 * attack helpers, and reads every stat through a CharacterComponent that is found or added on
 * first use. All HP changes go through the Hp setter, so each assignment fires OnChangeHP. When
 * damage brings HP to zero, OnBeforeDead, OnDead and OnAfterDead fire in that order, and the
 * constructor attaches Dead to OnDead. Timed ailments sit in ailmentList; ProgressTurn advances
 * them and prunes them each turn. The resistance and item dictionaries get an entry for every enum
 * value at construction, so indexed lookups always find a key.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections.Generic;
using Jalrebex.Utility;
using Jalrebex.Input;
using Jalrebex.Character.Skill;
using Jalrebex.Effect;
using System.Linq;
using Jalrebex.Item;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Dungeon.Map;
using Jalrebex.Dungeon;

namespace Jalrebex.Character
{
    /// <summary>
    /// Inherits the grid coordinates x and y, plus the scale and adjustPos that ChangePosition uses
    /// to place the object in the world.
    /// </summary>
    abstract public class CharacterBase : TileBase
    {
        #region フィールド

        // 実質エンティティ

        public Mover mover;
        /// <summary>
        /// Created in SetUpComponents. Attack delegates to it, and ChangeDamageScale adds to its
        /// damageScale.
        /// </summary>
        protected AttackBase attack;
        /// <summary>
        /// Built in the constructor from the child Animator and SpriteRenderer. Its speed follows
        /// Status.ActionSpeed through the Status.OnChange handler.
        /// </summary>
        protected PlayerAnimation animation;
        // 現在のステータス
        private int hp;

        /// <summary>
        /// Backing field for Component, which fills it on first access.
        /// </summary>
        protected CharacterComponent component;

        /// <summary>
        /// Both are found among the children in the constructor and may be null. Every use checks
        /// for null first.
        /// </summary>
        private StatusIconController ailmentIconController;
        private StatusPresenter statusPresenter;

        // キャラクターの向き
        public Direction nowDirection = Direction.DOWN;
        public Direction beforeDirection = Direction.NONE;

        // 種族名
        protected List<string> raceNames = new List<string> ();

        // スキル
        public List<SkillBase> skillList = new List<SkillBase> ();

        /// <summary>
        /// Each hook starts as an empty lambda so it can be invoked without a null check, and
        /// subscribers append with +=. SufferDamage calls OnBeforeDamage and OnAfterDamage on the
        /// victim with the attacker, and calls the Suffer variants on the attacker with the victim.
        /// </summary>
        public UnityEngine.Events.UnityAction<CharacterBase, int>
            OnBeforeDamage = ((attacker, damage) => {
            });

        public UnityEngine.Events.UnityAction<CharacterBase, int>
            OnAfterDamage = ((attacker, damage) => {
            });

        public UnityEngine.Events.UnityAction<CharacterBase, int>
            OnBeforeSufferDamage = ((target, damage) => {
            });

        public UnityEngine.Events.UnityAction<CharacterBase, int>
            OnAfterSufferDamage = ((target, damage) => {
            });

        /// <summary>
        /// Handed to AttackBase together with the target in Attack.
        /// </summary>
        public UnityEngine.Events.UnityAction<CharacterBase>
            OnBeforeAttack = ((target) => {
            });

        public UnityEngine.Events.UnityAction<CharacterBase>
            OnAfterAttack = ((target) => {
            });

        /// <summary>
        /// Fired in this order whenever HP reaches zero in DecreaseHp or SufferDamage. OnDead
        /// carries Dead once EnableDead has run.
        /// </summary>
        public UnityEngine.Events.UnityAction
            OnBeforeDead = (() => {
            });

        public UnityEngine.Events.UnityAction
            OnDead = (() => {
            });

        public UnityEngine.Events.UnityAction
            OnAfterDead = (() => {
            });

        // HP変化
        public UnityEngine.Events.UnityAction OnChangeHP = (() => {
        });
        #endregion

        // アイテム変化用

        // 効果範囲変化用
        public Dictionary<ItemKind, int> recycleList = new Dictionary<ItemKind, int>();
        /// <summary>
        /// This and recycleList are seeded in the constructor with 0 and false for every ItemKind.
        /// </summary>
        public Dictionary<ItemKind, bool> advancedEffectRange = new Dictionary<ItemKind, bool>();

        // カウンター用
        public Dictionary<AilmentType, bool> ailmentResistance = new Dictionary<AilmentType, bool>();
        /// <summary>
        /// Keyed by every StatusType from the constructor. A true entry makes
        /// SufferLimitedStatusEffect log the effect and drop it.
        /// </summary>
        public Dictionary<Status.StatusType, bool> limitedResistance = new Dictionary<Status.StatusType, bool>();

        // 状態異常リスト
        public List<StatusAilmentBase> ailmentList = new List<StatusAilmentBase>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CharacterBase(TileBase tile, Vector3 scale, GameObject prefab, Transform parent, Vector3 adjustPos = new Vector3()) : base(tile)
        {
            // Runs before any lookup on gameObject or transform below.
            Instantiate(prefab, scale, parent, adjustPos);
            // Creates mover and attack, which Attack, ChangeDamageScale and the subclasses rely
            // on.
            SetUpComponents();
            // Subscribes Dead to OnDead through EnableDead, so death handling is on by default.
            SetUpCallback();
            IsGhost = false;
            IsBoss = false;
            // Either component may be missing from the prefab. The handler below and ProgressTurn
            // check for null before use.
            ailmentIconController = gameObject.GetComponentInChildren<StatusIconController>();
            statusPresenter = gameObject.GetComponentInChildren<StatusPresenter>();
            animation = new PlayerAnimation(transform.GetComponentInChildren<Animator>(), transform.GetComponentInChildren<SpriteRenderer>());
            // Reading Status here goes through Component, which finds or adds the
            // CharacterComponent. After that, every Status change resyncs the animation speed and
            // the status display.
            Status.OnChange += () => {
                animation.ChangeSpeed(Status.ActionSpeed);

                // ステータスアイコンを更新する
                if (statusPresenter != null)
                {
                    statusPresenter.UpdateStatus(this);
                }
            };

            // リサイクル
            foreach (ItemKind item in Enum.GetValues(typeof(ItemKind)))
            {
                // Seeds every ItemKind so that later lookups by kind never miss a key.
                recycleList[item] = 0;
                advancedEffectRange[item] = false;
            }

            // カウンター
            foreach (AilmentType ailment in Enum.GetValues(typeof(AilmentType)))
            {
                // Every ailment starts unresisted, because SufferStatusAilment indexes this
                // dictionary directly.
                ailmentResistance[ailment] = false;
            }
            foreach (Status.StatusType limited in Enum.GetValues(typeof(Status.StatusType)))
            {
                limitedResistance[limited] = false;
            }

            // Passes this fully set-up instance to the component.
            EnableCharacter();

            // Effect templates are looked up by hierarchy path. SufferDamage clones the critical
            // or the normal one on each hit.
            damageNormal = GameObject.Find("EffectPool/DamageEffectNormal").GetComponent<EffectController>();
            damageCritical = GameObject.Find("EffectPool/DamageEffectCritical").GetComponent<EffectController>();
        }

        /// <summary>
        /// SufferDamage and ChangePosition return early while this is true.
        /// </summary>
        public bool IsDead { get; set; }
        /// <summary>
        /// Null only when Component is null. This property and every stat property below return 0
        /// in that case.
        /// </summary>
        public Status Status
        {
            get
            {
                if (Component == null)
                {
                    return null;
                }
                return Component.Status;
            }
        }

        public int MaxHp
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.MaxHp;
            }
        }
        public int Atk
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Atk;
            }
        }
        public int Def
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Def;
            }
        }
        public int Cri
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Cri;
            }
        }
        public int Hit
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Hit;
            }
        }
        public int Avo
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Avo;
            }
        }
        public float MoveSpeed
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.MoveSpeed;
            }
        }
        public float ActionSpeed
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.ActionSpeed;
            }
        }
        public float AttackRange
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.AttackRange;
            }
        }
        public int Eyesight
        {
            get
            {
                if (Status == null)
                {
                    return 0;
                }
                return Status.Eyesight;
            }
        }

        /// <summary>
        /// Set to false in the constructor. When a subclass raises it, CharacterName adds a prefix.
        /// </summary>
        public bool IsBoss { get; protected set; }
        /// <summary>
        /// Every assignment invokes OnChangeHP. A lethal hit therefore notifies listeners twice:
        /// once with the value below zero, then again after the clamp to 0.
        /// </summary>
        public int Hp
        {
            get
            {
                return hp;
            }
            protected set
            {
                hp = value;
                OnChangeHP();
            }
        }
        public List<string> RaceNames
        {
            get
            {
                return raceNames;
            }
        }

        public bool IsGhost { get; set; }

        /// <summary>
        /// Looks for a CharacterComponent on the object, adds one if none exists, and caches the
        /// result. Any exception in that process yields null, which in turn makes Status null.
        /// </summary>
        protected CharacterComponent Component
        {
            get
            {
                if (component == null)
                {
                    try
                    {
                        CharacterComponent comp = gameObject.GetComponent<CharacterComponent>();
                        if (comp == null)
                        {
                            // なければ付ける
                            comp = gameObject.AddComponent<CharacterComponent>();
                        }
                        component = comp;
                    }
                    catch (Exception ex)
                    {
                        return null;
                    }
                }
                return component;
            }
        }

        // 状態異常・ステータス変化
        #region 状態異常

        public void SufferLimitedStatusEffect(LimitedStatusEffect limited)
        {
            // A resisted effect is logged and never reaches Status.
            if (limitedResistance[limited.StatusType])
            {
                Utility.Logger.Instance.Info(string.Format(Const.LOG_CHARACTER_SUFFER_STATUS_EFFECT, limited.StatusType.StatusName()));
                return;
            }
            Status.SufferLimitedStatusEffect(limited);
        }

        /// <summary>
        /// No resistance check here, unlike SufferLimitedStatusEffect.
        /// </summary>
        public void SufferMultipleLimitedStatusEffect(MultipleLimitedStatusEffect limited)
        {
            Status.SufferMultipleLimitedStatusEffect(limited);
        }

        /// <summary>
        /// Per-turn tick. It advances the Status timers first, then every ailment, then removes the
        /// ailments that now report disabled.
        /// </summary>
        public void ProgressTurn()
        {
            if(Status == null)
            {
                return;
            }
            Status.ProgressTurn();
            ailmentList.ForEach(ailment =>
            {
                ailment.ProgressTurn();
            });
            // 有効化されなくなったやつを削除
            List<StatusAilmentBase> lst = ailmentList.Where(ail => { return ail.IsEnable == false; }).ToList();
            // Disabled ailments are collected into a separate list first, because removing items
            // from ailmentList inside its ForEach would break the iteration. Each one gets
            // OnRemove before removal, and the icons refresh after each removal.
            foreach (StatusAilmentBase remove in lst)
            {
                remove.OnRemove();
                ailmentList.Remove(remove);
                if(ailmentIconController != null)
                {
                    ailmentIconController.UpdateStatus(this);

                }
            }
        }
        #endregion

        /// <summary>
        /// Reused for every IsInWalkableTile call so that no TileBase is allocated per call. The
        /// (-1,-1) values are overwritten before each use.
        /// </summary>
        private TileBase walkableTileCache = new TileBase(-1,-1);
        public bool IsInWalkableTile()
        {
            walkableTileCache.x = x;
            walkableTileCache.y = y;
            return TileCache.Instance.IsWalkable(walkableTileCache);
        }

        /// <summary>
        /// キャラクターを攻撃できるか
        /// </summary>
        protected bool IsAttackTarget(CharacterBase character)
        {
            // A ghost attacker can target any character. Otherwise the target must stand on a tile
            // that TileCache reports as walkable.
            if (IsGhost || character.IsInWalkableTile())
            {
                return true;
            }
            return false;
        }

        protected void EnableCharacter()
        {
            Component.EnableCharacter(this);
        }

        #region セットアップ処理

        /// <summary>
        /// コンポーネント初期化処理
        /// </summary>
        protected void SetUpComponents()
        {
            mover = new Mover(this);
            attack = new AttackBase(this);
        }

        /// <summary>
        /// ステータス初期化処理
        /// </summary>
        public void LoadStatus(Status status)
        {
            // A null status is logged and ignored, so HP keeps its current value.
            if (status == null)
            {
                Debug.LogError("Status is null");
                return;
            }
            Status.Load(status);
            // HP is refilled to the newly loaded maximum on every load.
            Hp = Status.MaxHp;
        }

        /// <summary>
        /// コールバック設定
        /// </summary>
        protected void SetUpCallback()
        {
            EnableDead();
        }
        #endregion

        #region 回復・ダメージ

        public void Heal(int heal)
        {
            // HP is capped at MaxHp. For example, Hp 8 with MaxHp 10 and heal 5 gives 10. A
            // negative heal lowers Hp without the zero check that DecreaseHp performs.
            if (Hp + heal > MaxHp)
            {
                Hp = MaxHp;
                return;
            }
            Hp += heal;
        }

        /// <summary>
        /// ダメージの処理
        /// </summary>
        public void DecreaseHp(int damage)
        {
            // Has no IsDead check, no hit effect and no damage hooks. For example, Hp 3 with
            // damage 5 sets Hp to -2, then clamps it to 0 and fires the three death hooks.
            Hp -= damage;
            if (Hp <= 0)
            {
                Hp = 0;
                OnBeforeDead();
                OnDead();
                OnAfterDead();
            }
        }
        #endregion
        public void AddRace(string raceName)
        {
            // RaceNames is a plain list, so adding the same name twice keeps both entries.
            RaceNames.Add(raceName);
        }

        /// <summary>
        /// ステータスの強化
        /// </summary>
        public void ChangeStatusBonus(Status.StatusType type, Status.ChangeType changeType, int change)
        {
            Status.ChangeStatusBonus(type, changeType, change);
            // Current HP is clamped down but never raised. With Hp 30 and the max lowered to 25,
            // Hp becomes 25; raising the max leaves Hp at 30.
            if (type == Status.StatusType.MAX_HP)
            {
                // hpの変化処理
                Hp = Mathf.Min(Hp, MaxHp);
            }
        }

        #region 攻撃 被ダメージ処理

        /// <summary>
        /// ダメージ
        /// </summary>
        EffectController damageNormal;
        EffectController damageCritical;

        /// <summary>
        /// Steps run in order: hit animation and effect, pre-damage hooks, HP change, post-damage
        /// hooks, death check. With isCallback false the four damage hooks are skipped, but the
        /// death hooks still fire. The pre-hooks see the damage value but cannot change it, since
        /// damage is passed by value.
        /// </summary>
        public void SufferDamage(CharacterBase attacker, int damage, bool isCritical = false, bool isCallback = true)
        {
            if (IsDead)
            {
                return;
            }
            animation.Damage(nowDirection);
            // Spawned at this character and then detached, so it is not destroyed with the
            // character's object when a lethal hit runs Dead.
            EffectController effect = GameObject.Instantiate<EffectController>((isCritical) ? this.damageCritical : this.damageNormal, gameObject.transform, false);
            effect.transform.SetParent(null);

            effect.Play(null, Color.white);

            if (isCallback) OnBeforeDamage(attacker, damage);
            // The attacker is dereferenced here, so it must be non-null whenever isCallback is
            // true.
            if (isCallback) attacker.OnBeforeSufferDamage(this, damage);

            Hp -= damage;

            if (isCallback) attacker.OnAfterSufferDamage(this, damage);
            if (isCallback) OnAfterDamage(attacker, damage);

            if (Hp <= 0)
            {
                Hp = 0;
                OnBeforeDead();
                OnDead();
                OnAfterDead();
            }
        }

        public void SufferStatusAilment(StatusAilmentBase ailment)
        {
            // A resisted ailment is logged and never applied. Otherwise Effect runs once on entry,
            // and ProgressTurn later advances the ailment and removes it.
            if (ailmentResistance[ailment.AilmentType()])
            {
                Utility.Logger.Instance.Info(string.Format(Const.LOG_CHARACTER_SUFFER_STATUS_EFFECT, ailment.AilmentType().AilmentName()));
                return;
            }
            ailment.Effect();
            ailmentList.Add(ailment);
            if (ailmentIconController != null)
            {
                ailmentIconController.UpdateStatus(this);
            }

        }

        /// <summary>
        /// 攻撃の倍率を変更する命令
        /// </summary>
        public void ChangeDamageScale(float change)
        {
            // The change is additive. For example, two calls with 0.5 raise damageScale by 1.0.
            attack.damageScale += change;
        }
        #endregion

        public virtual void AttackAnimation()
        {

        }

        /// <summary>
        /// 攻撃する命令
        /// ダメージ計算を行う
        /// </summary>
        public virtual void Attack(CharacterBase target)
        {
            attack.Attack(target, OnBeforeAttack, OnAfterAttack);
        }

        #region スキル
        // スキル追加
        public void AddSkill(SkillBase skill)
        {
            // Enable runs before the skill is listed. Adding the same skill twice enables it twice
            // and lists it twice.
            skill.Enable(this);
            skillList.Add(skill);
        }

        public void RemoveSkill(SkillBase skill)
        {
            // OnRemoveSkill runs even if the skill is not in skillList; in that case List.Remove
            // does nothing.
            skill.OnRemoveSkill();
            skillList.Remove(skill);
        }
        #endregion
        #region 名前取得

        /// <summary>
        /// キャラクターの名前
        /// </summary>
        public string CharacterName
        {
            get
            {
                // Returns an empty string when there is no Status. Boss names get a fixed prefix.
                if (Status == null) return string.Empty;
                if (IsBoss)
                {
                    return "ボス" + Status.characterName;
                }
                else
                {
                    return Status.characterName;
                }
            }
        }
        #endregion

        #region 死亡処理
        public void EnableDead()
        {
            // Each call adds another subscription, so calling it twice makes Dead run twice per
            // death. Each DisableDead call removes one subscription.
            OnDead += Dead;
        }

        public void DisableDead()
        {
            OnDead -= Dead;
        }

        // エネミーだけ死亡時のイベントが変わるので
        abstract protected void Dead();
        /// <summary>
        /// Empty by default. Enemy overrides it with its own cleanup.
        /// </summary>
        public virtual void Kill()
        {

        }

        #endregion


        /// <summary>
        /// ダンジョンで盲目系状態異常受けたとき
        /// </summary>
        abstract public void SufferBlindAilment();

        #region 位置変更制御
        public void ChangePosition(int _x, int _y)
        {
            if(IsDead)
            {
                return;
            }
            x = _x;
            y = _y;
            // Places the object at the centre of its cell. With scale (1,1) and cell (3,2) the
            // position is (3.5, 2.5, 0) plus adjustPos.
            this.transform.position = new Vector3(x * scale.x + (scale.x / 2), y * scale.y + (scale.y / 2)) + adjustPos;
        }
        #endregion


    }
}

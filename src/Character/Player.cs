/*
 * The player character, built anew for each floor. The constructor finds the UI inventory and
 * header HP, hooks item pickup and the stair check onto the mover's end of move, and creates an HP
 * bar over the sprite. It ties HP changes to both displays, reloads skills from SettingPool, then
 * sets the level from the floor count and fills HP. Move chooses between digging, attacking and
 * walking. GoNextFloor heals, adds the new skill and writes the skill list back to SettingPool.
 * Dispose undoes the mover hooks and clears PlayerTurn's reference.
 */
using DG.Tweening;
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.GameComponent;
using Jalrebex.Input;
using Jalrebex.Item;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.Utility;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Jalrebex.Character
{
    /// <summary>
    /// プレイヤーを表すクラス
    /// </summary>
    public class Player : CharacterBase
    {
        /// <summary>
        /// インベントリ
        /// </summary>
        private Inventory inventory;

        /// <summary>
        /// ヘッダーに表示するHP
        /// </summary>
        private Hp hp;

        /// <summary>
        /// キャラクターの上に表示するHPバー
        /// </summary>
        private HpBar hpBar;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="tile">初期座標</param>
        /// <param name="playerprefab">プレイヤーのプレハブ</param>
        /// <param name="parent">親となるゲームオブジェクト</param>
        public Player(TileBase tile, GameObject playerprefab, Transform parent) : base(tile, Const.PLAYER_SIZE, playerprefab, parent, Const.PLAYER_ADJUST_POS)
        {
            // Both lookups go by scene path, so the instantiated UI canvas and its
            // Header/HpBarBackground child must already exist when a Player is built.
            inventory = GameObject.Find("Canvas/UICanvas(Clone)").GetComponentInChildren<Inventory>();
            hp = GameObject.Find("Canvas/UICanvas(Clone)/Header/HpBarBackground").GetComponent<Hp>();

            // 移動終了時にアイテム取得と階段探索を行う処理を追加
            mover.OnEndMove += GetItemToInventoryIfExist;
            // Both handlers run only when the mover raises OnEndMove, which for a tweened step is
            // after the tween completes. Pickup runs before the stair check because it was added
            // first.
            mover.OnEndMove += StairCheck;

            // All three flags are reset because a fresh Player is created per floor.
            IsStair = false;
            IsDead = false;
            IsClear = false;

            // HPバーを取得
            GameObject hpBarPrefab = SingletonMonoBehaviour<ResourceManager>.Instance.GetPrefabResource("EnemyHp", "Etc");
            // A new HP bar instance is created for every Player.
            GameObject hpBarObject = UnityEngine.Object.Instantiate(hpBarPrefab);
            // Parenting the bar to the player's object makes it follow the player and be destroyed
            // with it.
            hpBarObject.transform.SetParent(gameObject.transform);
            hpBar = hpBarObject.GetComponent<HpBar>();

            // 雑魚敗北モードなら非アクティブにし続ける
            if (!SingletonMonoBehaviour<SettingPool>.Instance.IsChallengeMode)
            {
                // Only here does the constructor enable the bar.
                hpBar.Enable(true);
            }

            // HPが変化した時に表示するHPバーも更新する
            OnChangeHP += () =>
            {
                // The header and the overhead bar always receive the same HP and max HP.
                hp.Set(Hp, MaxHp);
                hpBar.Set(Hp, MaxHp);
            };

            // Skills are loaded before the level and HP are set, so the HP fill below uses MaxHp
            // as it stands after loading.
            Load();

            // レベルは階を上がるごとに上がる (プレイヤーは階ごとに作り直される)
            Status.Level = SingletonMonoBehaviour<DungeonManager>.Instance.FloorCount;
            // The correction is the stored player level times the bonus percent, e.g. level 4 with
            // 5 gives 20.
            Status.SetCorrection(SingletonMonoBehaviour<SettingPool>.Instance.PlayerLevel * SingletonMonoBehaviour<SettingPool>.Instance.PlayerLevelBonusPercent);
            // HP starts full on every floor.
            Hp = Status.MaxHp;
            // The character name shown in logs comes from the account user name.
            Status.characterName = SingletonMonoBehaviour<AccountManager>.Instance.UserName;
        }

        // フロアに設置されている階段の上にプレイヤーが乗っているかどうか
        public bool IsStair { get; set; }

        // クリア判定
        public bool IsClear { get; set; }

        #region SetUp

        /// <summary>
        /// ロードするメソッド
        /// </summary>
        public void Load()
        {
            // Loading currently covers only skills.
            LoadSkill();
        }

        /// <summary>
        /// セーブするメソッド
        /// </summary>
        private void Save()
        {
            // Saving currently covers only skills, mirroring Load.
            SaveSkill();
        }

        /// <summary>
        /// 次の階に進む
        /// </summary>
        /// <param name="skill">取得したスキル</param>
        public void GoNextFloor(SkillBase skill)
        {
            // 現在のHpをMaxにして次の階に進む
            Hp = MaxHp;

            // スキル取得
            AddSkill(skill);

            // The level rises by one here, but the next floor's constructor sets Level again from
            // FloorCount.
            Status.Level += 1;

            // スキルをセーブしておく
            Save();
        }

        /// <summary>
        /// プレイヤーが所持しているスキルをロードする
        /// </summary>
        public void LoadSkill()
        {
            // 所持スキルリストを初期化
            skillList = new List<SkillBase>();

            // システムから引き継ぎ
            SingletonMonoBehaviour<SettingPool>.Instance.skillList.ForEach((skill) =>
            {
                // skillList was replaced just above, so each skill from SettingPool is added to an
                // empty list in stored order.
                AddSkill(skill);
            });
        }

        /// <summary>
        /// プレイヤーの所持しているスキルを保存する
        /// </summary>
        private void SaveSkill()
        {
            // システムに渡す
            SingletonMonoBehaviour<SettingPool>.Instance.skillList = skillList;
        }

        /// <summary>
        /// プレイヤーを削除する際に呼ばれるメソッド
        /// </summary>
        public override void Dispose()
        {
            // PlayerTurn's reference is cleared first, so turn logic stops reaching this instance.
            PlayerTurn.Instance.Player = null;
            // These handlers are detached because the mover is owned by the base class and may
            // outlive this call.
            mover.OnEndMove -= GetItemToInventoryIfExist;
            mover.OnEndMove -= StairCheck;

            // Base disposal runs last, after the Player-specific links are gone.
            base.Dispose();
        }
        #endregion

        #region Dig
        /// <summary>
        /// 壁を掘るときの処理
        /// </summary>
        public void DigAction()
        {
            // Move calls this only after this lookup has returned a non-null wall for the same
            // direction.
            TileBase tile = SimpleSingleton<CollisionDetection>.Instance.GetWallFromDirection(this, nowDirection);

            // The dungeon manager performs the actual dig on that tile.
            SingletonMonoBehaviour<DungeonManager>.Instance.Dig(tile);

            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.DIG);

            // Digging reuses the attack animation in the facing direction.
            animation.Attack(nowDirection);
        }
        #endregion

        #region Attack
        /// <summary>
        /// プレイヤーのアニメーションを駆動させるメソッド。アニメーションイベントから呼ばれる
        /// </summary>
        public override void AttackAnimation()
        {
            animation.Attack(nowDirection);
        }

        /// <summary>
        /// 攻撃する方向に敵が居たらその方向に攻撃をし、居なかったら全方位を探索して攻撃を行う
        /// </summary>
        public void AttackAction()
        {
            // 向いている方向に敵がいたら攻撃
            Enemy target = SimpleSingleton<CollisionDetection>.Instance.GetEnemyFromDirection(this, nowDirection);

            // An enemy straight ahead is attacked only if IsAttackTarget accepts it; otherwise the
            // search below takes over.
            if (target != null && IsAttackTarget(target))
            {
                Attack(target);
                // The swing animation plays in the current facing.
                animation.Attack(nowDirection);
                return;
            }

            // 向いている方向に敵がいないなら、四角い範囲から攻撃対象を探す
            Dictionary<Direction, Enemy> dic = SimpleSingleton<CollisionDetection>.Instance.GetArroundEnemies(this);

            // Directions are tried in enum declaration order and the first valid enemy wins, so
            // this order decides which neighbour is hit when several are present.
            foreach (Direction direction in Enum.GetValues(typeof(Direction)))
            {
                // The lookup expects the dictionary to hold an entry for every enum value, NONE
                // included.
                Enemy e = dic[direction];

                if (e != null && IsAttackTarget(e))
                {
                    Attack(e);
                    // The animation uses the found direction, and the facing is then overwritten
                    // so later actions face that enemy.
                    animation.Attack(direction);
                    // 攻撃方向を上書き
                    nowDirection = direction;
                    return;
                }
            }

            // 誰もいなかったら空振り
            animation.Attack(nowDirection);
        }

        /// <summary>
        /// 盲目状態異常を受けた時の処理 プレイヤーは何もしない
        /// </summary>
        public override void SufferBlindAilment()
        {
        }
        #endregion

        #region Dead
        /// <summary>
        /// プレイヤーが死んだときに呼ばれるメソッド
        /// </summary>
        protected override void Dead()
        {
            // The dungeon manager is notified before Dispose clears PlayerTurn's reference.
            SingletonMonoBehaviour<DungeonManager>.Instance.PlayerDead();
            // After Dispose this instance no longer reacts to mover events.
            Dispose();
        }
        #endregion

        #region Action

        /// <summary>
        /// プレイヤーがアイテムを使用するときに呼ばれるメソッド
        /// </summary>
        public void UseItem()
        {
            // Using an item only plays its animation here.
            animation.UseItem(nowDirection);
        }

        /// <summary>
        /// 足元にアイテムが落ちてたらアイテムをインベントリに格納する
        /// </summary>
        private void GetItemToInventoryIfExist()
        {
            // The lookup returns the item on the player's current tile, or null.
            Item.Item item = SimpleSingleton<CollisionDetection>.Instance.hitItem(this);
            if (item == null)
            {
                // With no item under the player, nothing is picked up.
                return;
            }
            // item.Get runs only when the inventory accepts the item; a refused item stays on the
            // floor.
            if (inventory.GetItem(item))
            {
                item.Get();
            }
        }

        /// <summary>
        /// 階段に乗っているか判定するメソッド
        /// </summary>
        private void StairCheck()
        {
            // The floor transition starts only when the player is on stairs and PlayerTurn reports
            // the enemy turn, i.e. after a move has handed over the turn.
            if (IsStair && PlayerTurn.Instance.IsEnemyTurn)
            {
                // The dungeon manager takes over reaching the stairs from here.
                SingletonMonoBehaviour<DungeonManager>.Instance.PlayerReachStair();
            }
        }
        #endregion

        #region Move

        /// <summary>
        /// 移動メソッド 移動、攻撃、掘る、の判定処理が入っている
        /// </summary>
        /// <param name="direction">移動方向</param>
        public void Move(Direction direction)
        {
            // NONE returns before the facing changes.
            if (direction == Direction.NONE) { return; }

            // The facing is updated even when the step ends as a dig or an attack, so those
            // actions use this direction.
            nowDirection = direction;

            // Checks are ordered: a wall comes first, then an enemy, then a plain move.
            TileBase wallTile = SimpleSingleton<CollisionDetection>.Instance.GetWallFromDirection(this, nowDirection);

            // 向いている方向に壁がありかつ幽体化状態でない場合は掘る
            if (wallTile != null && !IsGhost)
            {
                // A ghost never digs; it falls through to the enemy check and the move, where
                // Mover decides whether the ghost may enter the tile.
                DigAction();
                return;
            }

            // 向いている方向に敵がいたら攻撃を行う
            Enemy enemy = SimpleSingleton<CollisionDetection>.Instance.GetEnemyFromDirection(this, nowDirection);

            // AttackAction checks the facing direction again, then falls back to searching the
            // surrounding tiles.
            if (enemy != null)
            {
                AttackAction();
                return;
            }

            // 上記条件に当てはまらないなら移動を行う
            mover.Execute(nowDirection, Ease.Linear, Const.PLAYER_MOVE_SPEED);

            // The walk animation is started right after the tween, with the same direction.
            animation.Move(nowDirection);

            // プレイヤーが移動するときダンジョンマネージャーに通知して、敵が移動できる状態にする
            PlayerTurn.Instance.IsMove = true;
        }
        #endregion
    }
}

/*
 * Drives the level-up dialog that offers the dungeon's current prizes as a group of GachaBox
 * toggles. Start fills the boxes and sets the background effect spinning. GoNextFloor advances
 * with the prize of the box whose toggle is on. Cancel ends the player's turn and removes the
 * dialog without choosing a prize.
 */
using DG.Tweening;
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.Utility;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Input
{
    public class LevelUpDialog : MonoBehaviour
    {
        //「次の階に進む」ボタン
        [SerializeField]
        private Button nextFloorButton;

        //「キャンセル」ボタン
        [SerializeField]
        private Button cancelButton;

        //スキルボックス達をまとめるもの
        [SerializeField]
        private ToggleGroup toggleGroup;

        //体力エフェクト
        [SerializeField]
        private RectTransform characterEffect;

        /// <summary>
        /// Initialize runs here once; it is public so it can be run again to refill the boxes.
        /// </summary>
        void Start()
        {
            //初期化
            Initialize();

            //グルグルアニメーション
            characterEffect.DORotate(new Vector3(0, 0, 360), 8, RotateMode.FastBeyond360).SetRelative(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        }

        //初期設定
        public void Initialize()
        {
            //ガチャBOXを一つずつ処理
            GachaBox[] gachas = GetComponentsInChildren<GachaBox>();

            //ガチャBOXを0から順に格納
            var pirzeListNumber = 0;
            // Child GachaBoxes get prizes in hierarchy order: the first box gets PrizeList[0], the
            // second PrizeList[1], and so on. PrizeList needs at least as many entries as there
            // are boxes, or the indexing throws.
            foreach (GachaBox gachaBox in gachas)
            {
                //スキルリストから1つずつ格納
                GachaPrize prize = DungeonManager.Instance.PrizeList[pirzeListNumber];
                pirzeListNumber++;

                //ガチャボックスにスキルを追加
                gachaBox.AddSkilLotItem(prize);
            }
        }

        //「次の階に進む」ボタンを押した時に、選んだガチャBOXのスキルを持って次の階に進む処理
        public void GoNextFloor()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.NEXT_FLOOR);
            // First throws if no toggle is on, so this relies on the next-floor button staying
            // locked until a box has been chosen.
            var gachaBox = GetComponentsInChildren<GachaBox>().First(g => g.GetComponent<Toggle>().isOn);
            DungeonManager.Instance.GotoNextFloor(gachaBox.Prize);
        }

        //キャンセルボタンを押した時に呼ばれる排除処理
        public void Cancel()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_NEGATIVE);

            CollisionDetection cd = SimpleSingleton<CollisionDetection>.Instance;

            // Clears the player's stair flag, so declining the dialog leaves the player treated as
            // not on the stairs.
            cd.player.IsStair = false;

            PlayerTurn playerTurn = SingletonMonoBehaviour<PlayerTurn>.Instance;
            // Ends the turn at the normal move speed before the dialog is destroyed.
            playerTurn.EndPlayerTurn(Const.PLAYER_MOVE_SPEED);

            Destroy(gameObject);
        }
    }
}

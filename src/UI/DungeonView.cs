/*
 * Title-screen dungeon selector. Start creates one page per enabled dungeon inside a
 * ScrollRectSnap, restores the last selected page and hooks page changes to refresh the ranking
 * panel. Next and Prev step the page, and CheckButton disables the button at either end. Play
 * stores the chosen dungeon in SettingPool before fading into the Dungeon scene.
 */
using System.Linq;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Jalrebex.UI
{
    public class DungeonView : MonoBehaviour
    {
        [SerializeField]
        GameObject DungeonContentPrefab;

        [SerializeField]
        GameObject content;

        [SerializeField]
        public Button nextButton;

        [SerializeField]
        public Button prevButton;


        ScrollRectSnap scrollRectSnap;

        void Start()
        {
            this.scrollRectSnap = this.GetComponent<ScrollRectSnap>();
            // The page count equals the enabled dungeon count, so hIndex maps directly to an
            // EnableDungeons index.
            this.GetComponent<ScrollRectSnap>().horizontalPages = SingletonMonoBehaviour<SettingPool>.Instance.EnableDungeons.Count();

            // 全ダンジョンをViewで開けるように生成
            foreach (DungeonSetting setting in SingletonMonoBehaviour<SettingPool>.Instance.EnableDungeons)
            {
                GameObject dungeonContent = GameObject.Instantiate(this.DungeonContentPrefab, this.content.transform);
                // Forces a local scale of one, whatever scale the prefab carries.
                dungeonContent.transform.localScale = Vector3.one;

                dungeonContent.GetComponent<DungeonContent>().setting = setting;
            }

            this.scrollRectSnap.hIndex = SingletonMonoBehaviour<SettingPool>.Instance.SelectedDungeonIndex;
            // A horizontal page change refreshes both the ranking and the arrow buttons, while a
            // vertical change only refreshes the ranking.
            this.scrollRectSnap.OnChangeIndexHorizontal = new UnityAction(() =>
            {
                SingletonMonoBehaviour<TitleRankingContent>.Instance.SetInformation();
                this.CheckButton();
            });

            this.scrollRectSnap.OnChangeIndexVertical = new UnityAction(() =>
            {
                SingletonMonoBehaviour<TitleRankingContent>.Instance.SetInformation();
            });

            this.scrollRectSnap.forcePositionUpdate = true;
            this.CheckButton();
        }

        public void Next()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);
            // Bounds are kept by CheckButton, which disables Next on the last page and Prev on the
            // first.
            this.scrollRectSnap.hIndex++;
            this.scrollRectSnap.forcePositionUpdate = true;
            this.CheckButton();
        }

        public void Prev()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);
            this.scrollRectSnap.hIndex--;
            this.scrollRectSnap.forcePositionUpdate = true;
            this.CheckButton();
        }

        /// <summary>
        /// 表示中のダンジョンを選んでダンジョンシーンへ
        /// </summary>
        public void Play()
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.PLAY_START);
            SingletonMonoBehaviour<SettingPool>.Instance.SelectedDungeonIndex = this.scrollRectSnap.hIndex;
            // hIndex selects the dungeon setting by position, which matches because the page count
            // was taken from EnableDungeons.
            SingletonMonoBehaviour<SettingPool>.Instance.CurrentDungeonSetting = SingletonMonoBehaviour<SettingPool>.Instance.EnableDungeons[this.scrollRectSnap.hIndex];
            // The Dungeon scene is loaded from the fade-in callback.
            SingletonMonoBehaviour<Fader>.Instance.FadeIn(() => SceneManager.LoadScene("Dungeon"));
        }

        /// <summary>
        /// Viewの一番端のページの場合に操作するボタンを無効にする.
        /// </summary>
        public void CheckButton()
        {
            // Both buttons are enabled first, then each end disables one. With 3 pages, hIndex 2
            // disables Next, hIndex 0 disables Prev, and a single page disables both.
            this.nextButton.interactable = true;
            this.prevButton.interactable = true;

            if (this.scrollRectSnap.hIndex >= (this.scrollRectSnap.horizontalPages - 1))
            {
                this.nextButton.interactable = false;
            }
            if (this.scrollRectSnap.hIndex <= 0)
            {
                this.prevButton.interactable = false;
            }
        }
    }
}

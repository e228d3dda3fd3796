/*
 * Backs one selectable box in the level-up choice, holding a GachaPrize and showing its skill.
 * AddSkilLotItem stores the prize, picks its icon and prepares a rarity-tagged name. When the
 * box's Toggle turns on, ChangeToggle writes the description and that name into the shared UI and
 * unlocks the next-floor button. When the toggle turns off, it only hides the selection image.
 * AddSkilLotItem must therefore run before the toggle can be switched on.
 */
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Input
{
    /// <summary>
    /// Expects a Toggle on the same GameObject; ChangeToggle reads its isOn state.
    /// </summary>
    public class GachaBox : MonoBehaviour
    {
        //「次の階に進む」ボタン
        [SerializeField]
        private Button nextFloorButton;

        //スキル説明文
        [SerializeField]
        private Text skillInfoText;

        //トグルが選択された時に表示される画像
        [SerializeField]
        private Image choiseImage;

        //スキルのアイコン
        [SerializeField]
        private Image skillIcon;

        //スキルの名前
        [SerializeField]
        private Text skillName;

        //スキル説明文
        [SerializeField]
        private Text skillInfo;

        //スキル名を一時的に格納しておく変数
        private string skillNameTemp;

        //通常スキルのアイコン
        [SerializeField]
        private Sprite nIcon;

        //レアスキルのアイコン
        [SerializeField]
        private Sprite rIcon;

        //超レアスキルのアイコン
        [SerializeField]
        private Sprite srIcon;

        //ウルトラレアスキルのアイコン
        [SerializeField]
        private Sprite urIcon;

        //このボックスが保持しているスキルの中身
        public GachaPrize Prize { get; private set; }

        //スキルを追加する処理
        public void AddSkilLotItem(GachaPrize prize)
        {
            //スキルを保持
            Prize = prize;

            //スキルのレア度に応じて表示テキスト変更
            var rarity = string.Empty;
            // Turns the rarity into a bracketed tag for the name, for example SuperRare gives
            // "<SR>"; a rarity not listed leaves the tag empty.
            switch (prize.Rarity)
            {
                case SkillRarity.Normal:
                    rarity = "<N>";
                    break;
                case SkillRarity.Rare:
                    rarity = "<R>";
                    break;
                case SkillRarity.SuperRare:
                    rarity = "<SR>";
                    break;
                case SkillRarity.UltraRare:
                    rarity = "<<UR>>";
                    break;
            }

            // The skill's own icon wins; the per-rarity sprites below are used only when it has
            // none.
            var icon = prize.Skill.Icon;

            // If the rarity also matches no case, icon stays null and the image gets no sprite.
            if (icon == null)
            {
                switch (prize.Rarity)
                {
                    case SkillRarity.Normal:
                        icon = nIcon;
                        break;
                    case SkillRarity.Rare:
                        icon = rIcon;
                        break;
                    case SkillRarity.SuperRare:
                        icon = srIcon;
                        break;
                    case SkillRarity.UltraRare:
                        icon = urIcon;
                        break;
                }
            }

            // The icon is shown immediately, while the name is only kept until the box is chosen.
            skillIcon.sprite = icon;

            // For a Rare skill the stored text is "<R>" followed by a space and the skill name; it
            // is copied to skillName in ChangeToggle.
            this.skillNameTemp = string.Format("{0} {1}", rarity, prize.Skill.SkillName);
        }

        //「次の階に進む」ボタンを押せるようにする処理
        public void EnableNextFloorButton()
        {
            // Sets both interactable and enabled so the button both looks active and accepts
            // clicks.
            nextFloorButton.interactable = true;
            nextFloorButton.enabled = true;
            choiseImage.enabled = true;
        }

        //効果音を鳴らして説明を表示させる処理
        public void ChangeToggle()
        {
            // The sound plays on every toggle change, whether the box is being switched on or off.
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE);

            var toggle = GetComponent<Toggle>();

            // In a ToggleGroup, switching to another box turns this one off, so only the selected
            // box writes its text into the shared fields.
            if (toggle.isOn)
            {
                // Reads Prize, so it needs AddSkilLotItem to have run earlier.
                skillInfoText.text = Prize.Skill.Description;
                skillName.text = skillNameTemp;
                skillInfo.transform.localPosition = new Vector2(0, -10);
                EnableNextFloorButton();
                choiseImage.enabled = true;
            }
            else
            {
                choiseImage.enabled = false;
            }
        }
    }
}

/*
 * Drives the clear-result screen. Start fills in the dungeon name, the player rank and the rank-up
 * bonus for the current mode, shows a newly unlocked dungeon after a first clear, and then calls
 * Fader.FadeOut. ResultNext swaps the first result panel for the second, and ReturnHome passes a
 * delay of 3 to ReturnToHome.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Utility;

public class ResultWindow : MonoBehaviour
{
    [SerializeField]
    private RectTransform characterEffect;

    [SerializeField]
    private Text dungeonName;

    [SerializeField]
    private Text rank;

    [SerializeField]
    private Text rankUp;

    [SerializeField]
    private GameObject towerLevelupPrefab;

    [SerializeField]
    private GameObject towerOpenPrefab;

    [SerializeField]
    private Image towerIcon;

    [SerializeField]
    private Text towerName;

    [SerializeField]
    private GameObject resultWindow1;

    [SerializeField]
    private GameObject resultWindow2;

    private void Start()
    {
        characterEffect
            .DORotate(new Vector3(0, 0, 360), 8f, RotateMode.FastBeyond360)
            .SetRelative()
            .SetEase(Ease.Linear).SetLoops(-1);

        this.dungeonName.text = DungeonManager.Instance.CurrentDungeonSetting.DungeonName.DisplayName;

        this.rank.text = SettingPool.Instance.PlayerLevel.ToString();

        // The bonus text picks Challenge or Normal from SettingPool.IsChallengeMode, so only those
        // two modes can appear here.
        if (SettingPool.Instance.IsChallengeMode)
        {
            this.rankUp.text = "ランク+" + SettingPool.Instance.CurrentDungeonSetting.LevelUpBonusPercent(DungeonMode.Challenge);
        }
        else
        {
            this.rankUp.text = "ランク+" + SettingPool.Instance.CurrentDungeonSetting.LevelUpBonusPercent(DungeonMode.Normal);
        }

        if (DungeonManager.Instance.isFirstClear)
        {
            // A first clear is not enough on its own: the unlock panel appears only when
            // enableDungeonCount differs from the current EnableDungeons count, and the newly
            // opened dungeon is taken to be the last list entry.
            if (DungeonManager.Instance.enableDungeonCount != SettingPool.Instance.EnableDungeons.Count)
            {
                var setting = SettingPool.Instance.EnableDungeons[SettingPool.Instance.EnableDungeons.Count - 1];
                this.towerOpenPrefab.SetActive(true);

                // The level-up panel moves to local y -210 only when the unlock panel is also
                // shown.
                this.towerLevelupPrefab.transform.localPosition = new Vector2(0, -210);

                this.towerIcon.sprite = setting.DungeonIcon(SettingPool.Instance.DungeonMode);
                this.towerName.text = setting.DisplayName + "が";
            }
        }

        // The fade callback is empty, so nothing here waits for the fade to finish.
        Fader.Instance.FadeOut(() =>
        {
        });
    }

    public void ReturnHome()
    {
        SoundManager.Instance.PlaySe(SeType.BUTTON_POSITIVE);
        DungeonManager.Instance.ReturnToHome(3f);
    }

    public void ResultNext()
    {
        SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
        // This only hides one panel and shows the other, so calling it again leaves them as they
        // are.
        this.resultWindow1.gameObject.SetActive(false);
        this.resultWindow2.gameObject.SetActive(true);
    }
}

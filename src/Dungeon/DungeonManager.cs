/*
 * Runs one dungeon visit as a scene singleton. Awake builds floor 1, and Start plays music, draws
 * the prize list and runs the floor intro. Stairs either clear the run or open a level-up dialog,
 * whose choice reaches GotoNextFloor: it raises FloorCount, switches music at boss transitions and
 * regenerates the floor. A first death offers one revival through a rewarded ad, and later exits
 * return to the SelectDungeon scene. FloorCount is the state every floor-setting lookup reads, so
 * it changes before each regeneration.
 */
using DG.Tweening;
using Jalrebex.Character;
using Jalrebex.Character.AI;
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Item;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.UI;
using Jalrebex.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Logger = Jalrebex.Utility.Logger;
using UnityRandom = UnityEngine.Random;

namespace Jalrebex.Dungeon {

  public class DungeonManager : SingletonMonoBehaviour<DungeonManager> {
    [SerializeField]
    private LevelUpDialog levelUpDialogPrefab;
    [SerializeField]
    private YesNoDialog yesNoDialogPrefab;
    [SerializeField]
    private HierarchyDialog hierarchyDialog;
    [SerializeField]
    private GameObject root;
    [SerializeField]
    private LevelUpDialog levelUpDialog;
    [SerializeField]
    private GameObject stairsPrefab;
    [SerializeField]
    private GameObject playerPrefab;
    [SerializeField]
    private GameObject continuePrefab;
    [SerializeField]
    private GameObject resultPrefab;
    /// <summary>
    /// Save data for the current dungeon and mode; only CurrentRound is read from it here.
    /// </summary>
    private DungeonData data;
    public bool isFirstClear = false;
    public int enableDungeonCount = 0;
    /// <summary>
    /// Static, so it outlives this instance. Revival sets it; each visit (Awake) and EndGame clear it,
    /// so a death after a revival in the same visit skips the continue dialog and ends the game.
    /// </summary>
    private static bool isRevival = false;

    public DungeonManager() {
    }

    private List<DungeonGenerateSetting> GenerateSettings => CurrentDungeonSetting.GenerateSettings;
    public DungeonSetting CurrentDungeonSetting => SingletonMonoBehaviour<SettingPool>.Instance.CurrentDungeonSetting;
    public LevelUpDialog LevelUpDialog => levelUpDialog;
    public int FloorCount { get; private set; }
    public List<GachaPrize> PrizeList { get; set; }
    private DungeonGenerator Generator { get; set; }
    public GameObject Root => root;
    private Logger Logger => SingletonMonoBehaviour<Logger>.Instance;

    public DungeonMode DungeonMode => SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode;
    public int CurrentRound => data.CurrentRound;

    protected override void Awake() {
      base.Awake();

      // The map root is looked up by name, replacing any value assigned in the Inspector.
      root = GameObject.Find("MapRoot");

      // FloorCount must be 1 before the generator is built and Generate runs, because
      // GetCurrentFloorSetting resolves the floor setting from it.
      FloorCount = 1;
      isRevival = false;
      Generator = new DungeonGenerator(CurrentDungeonSetting.GetMapTipSetting(SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode), root, stairsPrefab, playerPrefab);
      data = new DungeonData(CurrentDungeonSetting.FileName, this.DungeonMode);
      //スキルリストをからにしておく
      SingletonMonoBehaviour<SettingPool>.Instance.skillList = new List<SkillBase>();
      SingletonMonoBehaviour<SettingPool>.Instance.ClearLotBox();

      PlayerPrefs.Save();

      Generator.Generate(GetCurrentFloorSetting());
      // The path cache is static: paths of the last visit's map must not be reused.
      Astar.Clear();
    }

    private void Start() {
      SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.DUNGEON);
      var text = GameObject.Find("RoundCountText").GetComponent<Text>();
      text.text = CurrentRound.ToString() + "周目";
      // PrizeList is drawn here and again after every regeneration, using the boss flag of the
      // floor just built.
      PrizeList = SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Draw(Const.GACHA_NUM, IsBossFloor());
      StartCoroutine(Fade());
    }

    public void RegenerateFloorByTimeLeap() {
      StartCoroutine(DelayFadeIn());
    }

    /// <summary>
    /// Waits four seconds, then rebuilds the same floor (FloorCount is unchanged) while keeping the
    /// log, and replays the floor intro.
    /// </summary>
    private IEnumerator DelayFadeIn() {
      yield return new WaitForSeconds(4.0f);
      SingletonMonoBehaviour<Fader>.Instance.FadeIn(()=> {
        ReGenerateFloor(false);
        StartCoroutine(Fade());
      });
    }

    public void Dig(TileBase wall) {
      // A separate MapGenerator with the current floor's tiles and settings is built just to carve
      // the given wall.
      MapGenerator mapGenerator = new MapGenerator(CurrentDungeonSetting.GetMapTipSetting(SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode), GetCurrentFloorSetting(), Root);
      mapGenerator.Dig(wall);
    }

    /// <summary>
    /// フロア作り直し
    /// </summary>
    public void ReGenerateFloor(bool logClear = true) {

      // The old floor is disposed first, and the label is written before Generate so it shows the
      // new count. The next-floor and time-leap paths pass logClear false; revival passes true.
      SimpleSingleton<CollisionDetection>.Instance.DisposeAll();
      if(logClear) {
        Logger.Clear();
      }
      GameObject.Find("FloorCountText").GetComponent<Text>().text = FloorCount.ToString() + "F";
      Generator.Generate(GetCurrentFloorSetting());
      //経路探索用のキャッシュをクリア
      Astar.Clear();
      // Inventory entries are all re-enabled, and a fresh PrizeList is drawn for the floor just
      // built.
      SingletonMonoBehaviour<Inventory>.Instance.EnableAll();
      PrizeList = SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Draw(Const.GACHA_NUM, IsBossFloor());
    }

    public void PlayerReachStair() {
      // On the final floor the stairs end the run. Otherwise a level-up dialog is placed under
      // Canvas and kept in levelUpDialog, so LevelUpCancel or GotoNextFloor can destroy it.
      if(IsLastFloor()) {
        DungeonClear();
      } else {
        var canvas = GameObject.Find("Canvas").transform;
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.BUTTON_CHANGE, -1);
        levelUpDialog = Instantiate(levelUpDialogPrefab, canvas, false);
      }
    }

    public void LevelUpCancel() {
      Destroy(levelUpDialog.gameObject);
      // Cancelling clears the player's IsStair flag and ends the turn, so the player stays on this
      // floor.
      SimpleSingleton<CollisionDetection>.Instance.player.IsStair = false;
      PlayerTurn.Instance.EndPlayerTurn(Const.PLAYER_MOVE_SPEED);
    }

    public void GotoNextFloor(GachaPrize prize) {
      SingletonMonoBehaviour<Fader>.Instance.FadeIn(() => {
        //プレイヤーの行動を進行させる
        PlayerTurn.Instance.GoToNextFloor();
        Destroy(levelUpDialog.gameObject);

        // The chosen prize's skill goes to the player, and the prize is picked from the
        // SettingPool lot box before the floor changes.
        SimpleSingleton<CollisionDetection>.Instance.player.GoNextFloor(prize.Skill);
        Logger.Info(string.Format(Const.LOG_SKILL_GET, prize.Skill.SkillName));
        SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Pick(prize);

        FloorCount++;//こっちのが先にあると、isBossFloorが正確にアウトプットされる（isBossは現在のフロア数を見ているため）
        // Compares the previous floor's boss flag with the new floor's, so music changes only on a
        // transition. Example: with floors 1–4 normal and 5 a boss floor, going from 4 to 5
        // compares false with true and starts BOSS. Going from 5 to 6 switches back to DUNGEON,
        // and going from 2 to 3 leaves the music alone.
        if(this.GetFloorSetting(FloorCount-1).IsBossFloor != IsBossFloor()) {
          if(this.IsBossFloor()) {
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.BOSS);
          } else {
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.DUNGEON);
          }
        }
        ReGenerateFloor(false);
        StartCoroutine(Fade());
      });
    }

    private IEnumerator Fade() {
      // Shows a floor-number dialog for FloorCount and lets it fade in for 1.5 seconds. Then the
      // screen fade-out runs, followed by the dialog's own fade-out and its destruction.
      var dialog = Instantiate(hierarchyDialog);
      dialog.GoNextFloor(FloorCount);
      PlayerTurn.Instance.GoToNextFloor();
      dialog.FadeIn(() => {
      });
      yield return new WaitForSeconds(1.5f);
      SingletonMonoBehaviour<Fader>.Instance.FadeOut(() => dialog.FadeOut(()=> {
        Destroy(dialog.gameObject);
        if(IsBossFloor()) {
          var bossFloorText = GameObject.Find("BossFloorText");
          bossFloorText.GetComponent<Image>().enabled = true;

          // BossFloorText starts at its current x, eases to the center over one second, then eases
          // to the mirrored x over another second. For example, x = -600 runs from -600 through 0
          // to 600. Afterwards it is hidden and moved back to the start, so the next boss floor
          // repeats the same path.
          var center = new Vector2(0.0f, 0.0f);
          var left = new Vector2(bossFloorText.transform.localPosition.x, 0.0f);
          var right = new Vector2(-bossFloorText.gameObject.transform.localPosition.x, 0.0f);

          bossFloorText.transform.localPosition = left;

          bossFloorText.transform.DOLocalMove(left, 0.0f).OnComplete(() => {
            bossFloorText.transform.DOLocalMove(center, 1.0f).SetEase(Ease.OutQuint).OnComplete(() => {
              bossFloorText.transform.DOLocalMove(right, 1.0f).SetEase(Ease.InQuint).OnComplete(() => {
                bossFloorText.GetComponent<Image>().enabled = false;
                //ポジションを戻しておく
                bossFloorText.transform.localPosition = left;
              });
            });
          });

        } else {
          Destroy(dialog.gameObject);
        }
      }));
    }

    public void PlayerDead() {
      //プレイヤー死亡
      var player = SimpleSingleton<CollisionDetection>.Instance.player;
      // IsDead is set at once; the game-over music and the revival choice wait three seconds.
      player.IsDead = true;
      SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_PLAYER_DEAD, player.CharacterName));

      StartCoroutine(DelayAction(3.0f, ()=>{//死んだ余韻的なものを待つ
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.GAME_OVER);
        // A first death shows the continue dialog. If a revival was already used, the game ends
        // two seconds later.
        if(!isRevival) {
          //ここが最初の死亡
          var canvas = GameObject.Find("Canvas").transform;
          Instantiate(continuePrefab, canvas, false);
        } else {
          //ここが二回目の死亡
          StartCoroutine(DelayAction(2.0f, ()=> EndGame()));//ゲームもどる
        }
      }));
    }

    public void Revival(GameObject dialog) {
      // The flag is set before the ad is shown, so the next death cannot revive again.
      isRevival = true;
      Destroy(dialog.gameObject);
      ShowRewardedAd();
    }

    public void OpenEndCheckDialog() {
      var canvas = GameObject.Find("Canvas").transform;
      var dialog = Instantiate(yesNoDialogPrefab, canvas, false);
      dialog.Initialize("本当に撤退しますか？", ()=> {
        EndGame();
      }, () => {
        Destroy(dialog.gameObject);
      });
    }

    public void EndGame() {
      SingletonMonoBehaviour<EnemyTurnSequencer>.Instance.Enable = false;
      isRevival = false;
      ReturnToHome();
    }

    public void ShowRewardedAd() {
      // If no ad is ready, the revival still happens: the current floor is rebuilt, which creates
      // a new Player, the music matches the floor and the intro plays.
      if(Advertisement.IsReady("rewardedVideo")) {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
      } else {
        ReGenerateFloor(true);
        if(IsBossFloor()) {
          SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.BOSS);
        } else {
          SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.DUNGEON);
        }
        StartCoroutine(Fade());
      }
    }

    private void HandleShowResult(ShowResult result) {
      // Finished and Skipped both revive the same way after a screen fade-in; only Failed ends the
      // run.
      switch(result) {
        case ShowResult.Finished:
          SingletonMonoBehaviour<Fader>.Instance.FadeIn(() => {
            ReGenerateFloor(true);
            if(IsBossFloor()) {
              SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.BOSS);
            } else {
              SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.DUNGEON);
            }
            StartCoroutine(Fade());
          });
          break;
        case ShowResult.Skipped:
          SingletonMonoBehaviour<Fader>.Instance.FadeIn(() => {

            ReGenerateFloor(true);
            if(IsBossFloor()) {
              SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.BOSS);
            } else {
              SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.DUNGEON);
            }
            StartCoroutine(Fade());
          });
          break;
        case ShowResult.Failed:
          Debug.LogError("The ad failed to be shown.");
          EndGame();
          break;
      }
    }

    /// <summary>
    /// Fades the screen in, then loads the SelectDungeon scene and fades out again.
    /// </summary>
    public void ReturnToHome(float delay = 3.0f) {
      SingletonMonoBehaviour<Fader>.Instance.FadeIn(() => {
        SceneManager.LoadScene("SelectDungeon");
        SingletonMonoBehaviour<Fader>.Instance.FadeOut(() => { });
      });
    }

    /// <summary>
    /// Runs action once after waitTime seconds, using a coroutine on this object, so it does not
    /// run if this object is destroyed or deactivated first.
    /// </summary>
    public void DelayMethod(float waitTime, UnityAction action) {
      StartCoroutine(DelayAction(waitTime, action));

    }

    private IEnumerator DelayAction(float waitTime, UnityAction action) {
      yield return new WaitForSeconds(waitTime);
      action.Invoke();
    }

    private void DungeonClear() {
      SimpleSingleton<CollisionDetection>.Instance.player.IsClear = true;
      SingletonMonoBehaviour<SoundManager>.Instance.PlayBgm(BgmType.CLEAR);
      SingletonMonoBehaviour<Logger>.Instance.Info(Const.LOG_DUNGEON_CLEAR);
      // Enemy turns are switched off, so nothing acts while the clear sequence plays.
      SingletonMonoBehaviour<EnemyTurnSequencer>.Instance.Enable = false;

      // Both the first-clear check and the enabled dungeon count are read before UpdateClearResult
      // records this clear, so they hold the values from before it.
      if(!new DungeonData(CurrentDungeonSetting.FileName, DungeonMode).IsCleared) {
        isFirstClear = true;
      }
      enableDungeonCount = SingletonMonoBehaviour<SettingPool>.Instance.EnableDungeons.Count;
      SimpleSingleton<DungeonDataManager>.Instance.UpdateClearResult(CurrentDungeonSetting.FileName, DungeonMode);


      // After three seconds the screen fades in, the map root is hidden and the result screen is
      // placed under Canvas.
      StartCoroutine(DelayAction(3.0f, () => {
        SingletonMonoBehaviour<Fader>.Instance.FadeIn(()=> {
          root.SetActive(false);
          var canvas = GameObject.Find("Canvas").transform;
          Instantiate(resultPrefab, canvas, false);
        });
      }));
    }

    private bool IsLastFloor() {
      // The run ends at the EndFloor of the last setting. For example, settings ending at 5 and 10
      // make floor 10 the last floor.
      var endFloor = GenerateSettings.Last().EndFloor;
      return this.FloorCount == endFloor;
    }

    /// <summary>
    /// 今のフロアはボスフロアか
    /// </summary>
    /// <returns></returns>
    public bool IsBossFloor() {
      return this.GetCurrentFloorSetting().IsBossFloor;
    }

    /// <summary>
    /// 到達している現在のフロアに適応されるマップ生成設定を取得する
    /// </summary>
    /// <returns></returns>
    public DungeonGenerateSetting GetCurrentFloorSetting() {
      return GetFloorSetting(this.FloorCount);
    }

    /// <summary>
    /// フロア数を指定して、そのフロアに適応されるマップ生成設定を取得する
    /// </summary>
    /// <param name="floorCount"></param>
    /// <returns></returns> 
    public DungeonGenerateSetting GetFloorSetting(int floorCount) {
      // The first setting whose range holds the floor wins; if none does, the first setting is
      // used. For example, floor 12 against ranges 1–5 and 6–10 gets the 1–5 setting. An empty
      // list makes First throw.
      var res = GenerateSettings.FirstOrDefault(st => st.InFloorRange(floorCount));
      if(res == null) {
        res = GenerateSettings.First();//なかったら最初のダンジョン設定何にする
      }
      return res;
    }
  }
}

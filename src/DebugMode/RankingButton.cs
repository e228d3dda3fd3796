/*
 * Opens and closes the debug ranking window, building one RankingView per enabled dungeon when it
 * opens and destroying those views when it closes.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.DebugMode
{
    public class RankingButton : MonoBehaviour
    {
        [SerializeField]
        GameObject ranking;

        [SerializeField]
        Transform viewRoot;

        [SerializeField]
        GameObject viewPrefab;

        public void ToggleRankingWindow()
        {
            if (this.ranking.activeSelf)
            {
                this.ranking.SetActive(false);
                for (var i = 0; i < this.viewRoot.childCount; i++)
                {
                    // Destroy is deferred to the end of the frame, so childCount and the child
                    // indices stay stable while this loop runs.
                    Destroy(this.viewRoot.GetChild(i).gameObject);
                }
            }
            else
            {
                this.ranking.SetActive(true);
                // The last sibling draws on top of the other UI under the same parent.
                this.ranking.transform.SetAsLastSibling();
            var list = SingletonMonoBehaviour<SettingPool>.Instance.EnableDungeons;
                foreach (var  dungeonSetting in list)
                {
                    var view = Instantiate(this.viewPrefab);
                    // Passing false keeps the prefab's local layout instead of preserving its
                    // world position.
                    view.transform.SetParent(this.viewRoot, false);
                    var rankingView = view.GetComponentInChildren<RankingView>();
                    // The view fills from the cache at once, so if no download has completed yet
                    // the cache is empty and the view stays blank.
                    rankingView.Async(dungeonSetting.FileName, SingletonMonoBehaviour<SettingPool>.Instance.DungeonMode);
                }
            }
        }
    }
}

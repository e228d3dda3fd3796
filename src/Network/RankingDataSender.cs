/*
 * Turns a DungeonData snapshot plus the current account into a leaderboard record, saves it
 * asynchronously through NCMB, and hands the saved object to the caller's callback.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using NCMB;
using UnityEngine.Events;

namespace Jalrebex.Network
{
    public class RankingDataSender
    {
        //送信用データ
        private DungeonData data;

        public RankingDataSender(DungeonData data)
        {
            this.data = data;
        }

        public void Send(UnityAction<NCMBObject> callback)
        {
            NCMBObject ncmbObject = NCMBFactory.BuildDungeonResult();

            // Copying the stored ObjectId makes the save update that record rather than add a new
            // one.
            if(this.data.ObjectId != string.Empty)
            {
                ncmbObject.ObjectId = this.data.ObjectId;
            }

            ncmbObject["DungeonName"] = data.DungeonName;
            ncmbObject["ClearedRound"] = data.CurrentRound;
            ncmbObject["DungeonMode"] = data.DungeonMode.ToString();
            ncmbObject["AccountId"] = AccountManager.Instance.AccountId;
            ncmbObject["UserName"] = AccountManager.Instance.UserName;

            ncmbObject.SaveAsync((NCMBException error) =>
            {
                if (error != null) {
                    if (error.ErrorCode == "E404001")
                    {
                        // The store no longer holds the saved id, so it is dropped first: the
                        // rebuilt object is then saved as a new record, and the callback fires once
                        // that save succeeds.
                        this.data.ObjectId = string.Empty;
                        this.Send(callback);
                    } else
                    {
                        // On this path the callback is never called.
                        NetworkErrorHandler.Instance.Handle();
                        return;
                    }
                } else {
                    callback(ncmbObject);
                }
            });
        }
    }
}

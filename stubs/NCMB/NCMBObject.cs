// Stand-in for the NCMB backend client: objects kept in a local JSON store (see NCMBStore).
using System.Collections.Generic;
using UnityEngine;

namespace NCMB
{
    public class NCMBException : System.Exception
    {
        public string ErrorCode { get; }

        public NCMBException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }

    /// <summary>
    /// 1クラス(テーブル)の1件
    /// </summary>
    public class NCMBObject
    {
        internal readonly string className;
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public string ObjectId { get; set; }

        public NCMBObject(string className)
        {
            this.className = className;
        }

        public object this[string key]
        {
            get { return fields[key]; }
            set { fields[key] = value; }
        }

        /// <summary>
        /// ObjectIdがなければ新しいIDで追加、あればそのIDの行を更新する。結果は次のフレームで返す
        /// </summary>
        public void SaveAsync(NCMBCallback callback)
        {
            NCMBException error = null;
            try
            {
                var rows = NCMBStore.Load(className);
                var isNew = string.IsNullOrEmpty(ObjectId);
                var row = isNew ? null : rows.Find(r => r.TryGetValue("objectId", out var id) && ObjectId.Equals(id));
                if (!isNew && row == null)
                {
                    throw new NCMBException("E404001", "No data available.");
                }
                if (isNew)
                {
                    ObjectId = System.Guid.NewGuid().ToString("N").Substring(0, 16);
                    row = new Dictionary<string, object> { ["objectId"] = ObjectId };
                    rows.Add(row);
                }
                // This stub writes no createDate or updateDate into the row, unlike the NCMB
                // service, which sets createDate on creation and updateDate on each save.
                foreach (var pair in fields)
                {
                    row[pair.Key] = pair.Value;
                }
                NCMBStore.Write(className, rows);
            }
            catch (NCMBException e)
            {
                error = e;
            }
            EngineHost.Post(() => callback?.Invoke(error));
        }
    }
}

// Stand-in for the NCMB backend client's query: equality filters and one sort key over the local store.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NCMB
{
    public class NCMBQuery<T> where T : NCMBObject
    {
        private readonly string className;
        private readonly Dictionary<string, object> equals = new Dictionary<string, object>();
        private string orderKey;

        public NCMBQuery(string className)
        {
            this.className = className;
        }

        public NCMBQuery<T> WhereEqualTo(string key, object value)
        {
            equals[key] = NCMBStore.Normalize(value);
            return this;
        }

        public NCMBQuery<T> OrderByAscending(string key)
        {
            orderKey = key;
            return this;
        }

        /// <summary>
        /// 条件に合う行を探し、次のフレームで返す
        /// </summary>
        public void FindAsync(NCMBQueryCallback<T> callback)
        {
            List<T> found = null;
            NCMBException error = null;
            try
            {
                var rows = NCMBStore.Load(className)
                    .Where(r => equals.All(e => r.TryGetValue(e.Key, out var v) && Equals(v, e.Value)));
                if (orderKey != null)
                {
                    rows = rows.OrderBy(r => r.TryGetValue(orderKey, out var v) ? v : null, NCMBStore.ValueComparer);
                }
                // This stub returns every matching row, unlike the NCMB service, which returns at
                // most 100 unless a limit is set.
                found = rows.Select(r =>
                {
                    var obj = new NCMBObject(className) { ObjectId = r.TryGetValue("objectId", out var id) ? id as string : null };
                    foreach (var pair in r.Where(p => p.Key != "objectId")) obj[pair.Key] = pair.Value;
                    return (T)obj;
                }).ToList();
            }
            catch (NCMBException e)
            {
                error = e;
            }
            EngineHost.Post(() => callback(found, error));
        }
    }
}

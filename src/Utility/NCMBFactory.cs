/*
 * Builds NCMB objects: a new record for the DungeonResult class, or a query on the RankingNode
 * class, with a new instance on each call.
 */
using NCMB;

namespace Jalrebex.Utility
{
	public class NCMBFactory
	{
		public static NCMBObject BuildDungeonResult()
		{
			const string tableName = "DungeonResult";
			return new NCMBObject(tableName);
		}
		
		public static NCMBQuery<NCMBObject> BuildRankingQuery()
		{
			var tableName = "RankingNode";
			return new NCMBQuery<NCMBObject>(tableName);
		}
	}
}

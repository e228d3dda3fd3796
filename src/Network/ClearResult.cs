/*
 * Declares a class with only an empty constructor and no state.
 */
using NCMB;
using Jalrebex.Dungeon;
using Jalrebex.Utility;

namespace Jalrebex.Network 
{
    public class ClearResult
    {
        #region methods

        public ClearResult()
        {
        }

        #endregion methods
    }
}

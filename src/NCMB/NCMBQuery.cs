using System.Collections.Generic;
using NCMB.Internal;

namespace NCMB{
    //コールバック定義
    /// <summary>
    /// 検索が完了した時に呼び出されるコールバック
    /// </summary>
    public delegate void NCMBCountCallback (int count, NCMBException error);
    /// <summary>
    /// 検索が完了した時に呼び出されるコールバック
    /// </summary>
    public delegate void NCMBQueryCallback<T> (List<T> objects, NCMBException error);
}//end of namespace NCMB

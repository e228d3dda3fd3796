using NCMB.Internal;
namespace NCMB{
    //コールバック定義
    /// <summary>
    /// データストアのオブジェクトを取得した時に呼び出されるコールバック
    /// </summary>
    public delegate void NCMBGetCallback<T> (T obj, NCMBException error);
}

using NCMB.Internal;

namespace NCMB
{
    //コールバック定義
    /// <summary>
    /// クラス操作処理が完了した時に呼び出されるコールバック
    /// </summary>
    public delegate void NCMBCallback (NCMBException error);
}//end of [namespace:NCMB]

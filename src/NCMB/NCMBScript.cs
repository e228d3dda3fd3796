using NCMB.Internal;

namespace NCMB{
    //コールバック定義
    /// <summary>
    /// クラウドコードの実行が完了した時に
    /// 呼び出されるコールバック
    /// </summary>
    public delegate void NCMBExecuteScriptCallback (byte[] data, NCMBException error);
}

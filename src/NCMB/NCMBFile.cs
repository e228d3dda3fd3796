using NCMB.Internal;
namespace NCMB{
    //コールバック定義
    /// <summary>
    /// ファイル情報の取得処理が完了した時に呼び出されるコールバック
    /// </summary>
    public delegate void NCMBGetFileCallback (byte[] data, NCMBException error);
}//end of namespace NCMB

/*
 * Callbacks for a server response: the status code, text or raw bytes, and any error.
 */
namespace NCMB {
	//サーバ通信を実行した時に呼び出されるコールバック
	internal delegate void HttpClientCallback (int statusCode, string responseData, NCMBException e);
	internal delegate void HttpClientFileDataCallback (int statusCode, byte[] responseData, NCMBException e);
}

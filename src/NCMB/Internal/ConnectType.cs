/*
 * Lists the HTTP verbs a backend request can be sent with.
 */
namespace NCMB.Internal {
	internal enum ConnectType {
		GET,
		POST,
		PUT,
		DELETE
	};
}

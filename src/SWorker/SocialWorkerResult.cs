/*
 * Result values for SWorker operations: success, not available, or error.
 */
namespace SWorker {
	public enum SocialWorkerResult
	{
		Success,
		NotAvailable,
		Error
	}
}

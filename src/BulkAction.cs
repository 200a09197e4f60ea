namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// The operation WorkerThread.BulkUserAction performs on each selected member.
	/// </summary>
	public enum BulkAction
	{
		None,
		EmailAccess,
		ProvisionOffer,
		DeprovisionOffer
	}
}

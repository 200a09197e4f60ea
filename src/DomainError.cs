namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// The ErrorEnum names of the service faults the client tells apart. ExceptionDetail.IsError
	/// matches a fault to these by name.
	/// </summary>
	public enum DomainError
	{
		ManagedMemberExists,
		ManagedMemberNotExists,
		NotPermittedForDomain,
		InvalidOffer = 3020
	}
}

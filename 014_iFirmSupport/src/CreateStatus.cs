using System.Runtime.InteropServices;

/// <summary>
/// Provides the status of an iFirm create request.
/// </summary>
[Guid("DCFABE92-7125-48DE-A3E8-0BF828139A4D")]
[ComVisible(true)]
public enum CreateStatus
{
	/// <summary>
	/// The create was successful
	/// </summary>
	Successful,
	/// <summary>
	/// The create failed as the entity already exists.
	/// </summary>
	AlreadyExists,
	/// <summary>
	/// The create failed with an error.
	/// </summary>
	Error
}

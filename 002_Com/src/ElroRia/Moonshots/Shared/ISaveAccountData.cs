namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A save store whose keys belong to the logged-in account, run as a system.
	/// </summary>
	public interface ISaveAccountData : ISave, ISystem
	{
	}
}

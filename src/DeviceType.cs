namespace Mars.Common
{
	/// <summary>
	/// The device the application drives; Unknown leaves it out of the product name.
	/// </summary>
	public enum DeviceType
	{
		Unknown
	}
}

namespace Mars.Common
{
	/// <summary>
	/// The product edition; its name is added to the product name, except for Designer.
	/// </summary>
	public enum ProductType
	{
		Designer,
		Capture,
		ID
	}
}

using System;

namespace NCrunch.Framework
{
	/// <summary>
	/// Base class for attributes that declare resources used by a test.
	/// </summary>
	public abstract class ResourceUsageAttribute : Attribute
	{
		private readonly string[] resourceNames;

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceUsageAttribute"/> class.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		public ResourceUsageAttribute(params string[] resourceName)
		{
			// Stores the array itself rather than a copy; an attribute with no arguments yields an
			// empty array, not null.
			resourceNames = resourceName;
		}

		/// <summary>
		/// Gets the resources.
		/// </summary>
		/// <value>The resources.</value>
		public string[] ResourceNames => resourceNames;
	}

	/// <summary>
	/// Specifies that the test has exclusive usage of a certain resource. Good examples of resources are
	/// http ports, certain registry key sets, database names etc.
	/// </summary>
	public class ExclusivelyUsesAttribute : ResourceUsageAttribute
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExclusivelyUsesAttribute"/> class.
		/// </summary>
		/// <param name="resourceName">Name of the resource.</param>
		public ExclusivelyUsesAttribute(params string[] resourceName) : base(resourceName)
		{ }
	}
}

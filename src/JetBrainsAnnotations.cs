namespace JetBrains.Annotations
{
	#region ReSharper annotations

	/// <summary>
	/// Indicates that the value of the marked element could be <c>null</c> sometimes,
	/// so the check for <c>null</c> is necessary before its usage
	/// </summary>
	/// <example><code>
	/// [CanBeNull] public object Test() { return null; }
	/// public void UseTest() {
	///   var p = Test();
	///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
	/// }
	/// </code></example>
	[System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property |
		System.AttributeTargets.Field | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)
	]
	public sealed class CanBeNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the value of the marked element could never be <c>null</c>
	/// </summary>
	/// <example><code>
	/// [NotNull] public object Foo() {
	///   return null; // Warning: Possible 'null' assignment
	/// }
	/// </code></example>
	[System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property |
		System.AttributeTargets.Field | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)
	]
	public sealed class NotNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the marked method builds string by format pattern and (optional) arguments.
	/// Parameter, which contains format string, should be given in constructor. The format string
	/// should be in <see cref="string.Format(System.IFormatProvider,string,object[])"/>-like form
	/// </summary> 
	/// <example><code>
	/// [StringFormatMethod("message")]
	/// public void ShowError(string message, params object[] args) { /* do something */ }
	/// 
	/// public void Test() {
	///   ShowError("Failed: {0}"); // Warning: Non-existing argument in format string
	/// }
	/// </code></example>
	[System.AttributeUsage(
		System.AttributeTargets.Constructor | System.AttributeTargets.Method,
		AllowMultiple = false, Inherited = true)]
	public sealed class StringFormatMethodAttribute : System.Attribute
	{
		/// <summary>
		/// Names the parameter that holds the format string; it must match that parameter's name
		/// exactly.
		/// </summary>
		public StringFormatMethodAttribute(string formatParameterName)
			=> FormatParameterName = formatParameterName;

		public string FormatParameterName { get; }
	}

	/// <summary>
	/// Indicates that the function argument should be a string literal that matches
	/// one of the parameters of the caller function.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class InvokerParameterNameAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the marked method is an assertion method.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class AssertionMethodAttribute : System.Attribute { }

	/// <summary>
	/// Indicates the condition parameter of an assertion method and the value that halts execution.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
	public sealed class AssertionConditionAttribute : System.Attribute
	{
		/// <summary>
		/// Records which value of the condition argument stops the assertion method.
		/// </summary>
		public AssertionConditionAttribute(AssertionConditionType conditionType) => ConditionType = conditionType;

		public AssertionConditionType ConditionType { get; }
	}

	/// <summary>
	/// Indicates that marked element should be localized or not
	/// </summary>
	/// <example><code>
	/// [Localizable(true)]
	/// public class Foo {
	///   private string str = "my string"; // Warning: Localizable string
	/// }
	/// </code></example>
	[System.AttributeUsage(System.AttributeTargets.All, Inherited = true)]
	public sealed class LocalizableAttribute : System.Attribute
	{
		public LocalizableAttribute(bool isLocalizable) => IsLocalizable = isLocalizable;

		public bool IsLocalizable { get; }

		/// <summary>
		/// Two instances are equal when their flags match.
		/// </summary>
		public override bool Equals(object obj) => obj is LocalizableAttribute lAttr && lAttr.IsLocalizable == IsLocalizable;

		public override int GetHashCode() => base.GetHashCode();
	}

	/// <summary>
	/// Indicates that the marked method terminates the program.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class TerminatesProgramAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that marked element should not use equality operator
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
	public sealed class CannotApplyEqualityOperatorAttribute : System.Attribute { }

	/// <summary>
	/// When applied to an attribute type, indicates that the types marked with that attribute
	/// must derive from the given base types.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	[BaseTypeRequired(typeof(System.Attribute))]
	public sealed class BaseTypeRequiredAttribute : System.Attribute
	{
		/// <summary>
		/// Lists the base types that classes marked with the decorated attribute must derive from.
		/// </summary>
		public BaseTypeRequiredAttribute([NotNull] params System.Type[] baseTypes) => BaseTypes = baseTypes;
		/// <summary>
		/// Holds the array given to the constructor, exposed read-only.
		/// </summary>
		[NotNull] public System.Collections.Generic.IEnumerable<System.Type> BaseTypes { get; }
	}

	/// <summary>
	/// Indicates that the marked symbol is used implicitly, e.g. via reflection
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public class UsedImplicitlyAttribute : System.Attribute
	{
		/// <summary>
		/// Type declaration is used
		/// </summary>
		public UsedImplicitlyAttribute() : this(ImplicitUseFlags.Access) { }
		/// <param name="flags">Usage Flags.</param>
		public UsedImplicitlyAttribute([UsedImplicitly] ImplicitUseFlags flags) => Flags = flags;
		/// <summary>
		/// The setter is private; the value can only be given through the constructor.
		/// </summary>
		[UsedImplicitly] public ImplicitUseFlags Flags { get; private set; }
	}

	/// <summary>
	/// Indicates that symbols marked with the attribute this is applied to are used implicitly
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class MeansImplicitUseAttribute : System.Attribute
	{
		/// <summary>
		/// Both constructors are marked as used implicitly, so analysis does not report them as
		/// unused.
		/// </summary>
		[UsedImplicitly]
		public MeansImplicitUseAttribute() : this(ImplicitUseFlags.Access) { }
		[UsedImplicitly]
		public MeansImplicitUseAttribute([UsedImplicitly] ImplicitUseFlags flags) => Flags = flags;
		[UsedImplicitly]
		public ImplicitUseFlags Flags { get; private set; }
	}

	/// <summary>
	/// How a symbol marked as used implicitly is used.
	/// </summary>
	[System.Flags]
	public enum ImplicitUseFlags
	{
		/// <summary>
		/// Only the symbol itself is read or called.
		/// </summary>
		Access = 1
	}

	/// <summary>
	/// The value of an assertion's condition that halts execution.
	/// </summary>
	public enum AssertionConditionType
	{
		IS_TRUE,
		IS_FALSE,
		IS_NULL,
		IS_NOT_NULL
	}

	#endregion
}

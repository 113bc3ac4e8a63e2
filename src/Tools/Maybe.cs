#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace Mars.Common.Tools
{
	/// <summary>
	/// Represents either a value or nothing.
	/// </summary>
	/// <typeparam name="T">Value type</typeparam>
	public struct Maybe<T>: IEnumerable<T>, IEquatable<Maybe<T>>
	{
		/// <summary>
		/// Represents nothing.
		/// </summary>
		public static readonly Maybe<T> Nothing = default(Maybe<T>);

		/// <summary>
		/// Stays default(T) when HasValue is false, so Equals and GetHashCode can compare it
		/// directly without checking HasValue first.
		/// </summary>
		private readonly T value;

		/// <summary>
		/// Creates a Maybe instance with a value.
		/// </summary>
		/// <param name="value">Value</param>
		public Maybe(T value)
		{
			// HasValue is true even when value is null; only ToMaybe maps null to Nothing.
			HasValue = true;
			this.value = value;
		}

		/// <summary>
		/// Returns true if this instance has a value.
		/// </summary>
		public bool HasValue { get; }

		/// <summary>
		/// Returns true if this instance has no value.
		/// </summary>
		public bool IsNothing { get { return !HasValue; } }

		/// <summary>
		/// Returns the value, if present, otherwise raises an exception.
		/// </summary>
		public T Value {
			get {
				if (!HasValue)
					throw new InvalidOperationException("Optional object must have a value.");
				return value;
			}
		}

		#region IEnumerable<T> Members

		/// <summary>
		/// Creates an enumerator for this item as a sequence.
		/// </summary>
		/// <returns>An enumerator for this item as a sequence</returns>
		public IEnumerator<T> GetEnumerator()
		{
			// Copies the struct, because an iterator in a struct cannot capture this.
			var dirty = this;
			if (dirty.HasValue)
				yield return dirty.value;
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region Equals

		/// <summary>
		/// Indicates whether this instance and a specified object are equal.
		/// </summary>
		/// <param name="obj">Another object to compare to.</param>
		/// <returns>
		/// true if <paramref name="obj" /> and this instance are the same
		/// type and represent the same value; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			// A boxed Maybe of a different T never equals this one, even when both are empty.
			return GetType() != obj.GetType() ? false : Equals((Maybe<T>) obj);
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object
		/// of the same type.
		/// </summary>
		/// <param name="other">An object to compare with this object.</param>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other" />
		/// parameter; otherwise, false.
		/// </returns>
		public bool Equals(Maybe<T> other)
		{
			// Two empty instances are equal because both hold default(T).
			return HasValue.Equals(other.HasValue)
				&& EqualityComparer<T>.Default.Equals(value, other.value);
		}

		/// <summary>
		/// Test for equality.
		/// </summary>
		public static bool operator ==(Maybe<T> instance1, Maybe<T> instance2)
		{
			return instance1.Equals(instance2);
		}

		/// <summary>
		/// Test for inequality.
		/// </summary>
		public static bool operator !=(Maybe<T> instance1, Maybe<T> instance2)
		{
			return !instance1.Equals(instance2);
		}

		#endregion

		#region GetHashCode

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>A hash code for the current object.</returns>
		public override int GetHashCode()
		{
			// typeof(T) is mixed in so empty Maybes of different T tend to hash apart.
			return HasValue.GetHashCode()
				^ EqualityComparer<T>.Default.GetHashCode(value)
				^ typeof(T).GetHashCode();
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns the value in angle brackets, or &lt;Nothing&gt;.
		/// </summary>
		/// <returns>
		/// The string representation of this instance.
		/// </returns>
		public override string ToString()
		{
			return HasValue ? "<" + value + ">" : "<Nothing>";
		}

		#endregion

		#region Operators

		/// <summary>
		/// Implicitly converts a value to a Maybe of that value.
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns></returns>
		public static implicit operator Maybe<T>(T value)
		{
			// Goes through ToMaybe, so converting null or a Nothing gives an empty Maybe rather
			// than a Maybe holding null.
			return value.ToMaybe();
		}

		/// <summary>
		/// Implicitly converts nothing to a Maybe of a value type.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static implicit operator Maybe<T>(Nothing value)
		{
			return Nothing;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Invokes an applicator if this instance has a value.
		/// </summary>
		/// <param name="applicator">Applicator to invoke if this instance has a value.</param>
		/// <returns>This instance</returns>
		public Maybe<T> Do(Action<T> applicator)
		{
			if (HasValue)
				applicator(value);
			return this;
		}

		/// <summary>
		/// Binds a Maybe to a bind function.
		/// Bind :: (a -&gt; Maybe b) -&gt; Maybe a -&gt; Maybe b
		/// </summary>
		/// <typeparam name="R">Return value type</typeparam>
		/// <param name="bind">Bind function</param>
		/// <returns></returns>
		public Maybe<R> Bind<R>(Func<T, Maybe<R>> bind)
		{
			// An empty instance gives an empty Maybe<R> without calling bind.
			return Match(bind, Maybe.Nothing);
		}

		/// <summary>
		/// Maps a non-Maybe function to a Maybe function.
		/// Simpler version of Bind
		/// Map :: (a -&gt; b) -&gt; Maybe a -&gt; Maybe b
		/// </summary>
		/// <typeparam name="R">Return value type</typeparam>
		/// <param name="map">Function that accepts a value and returns a value</param>
		/// <returns></returns>
		public Maybe<R> Map<R>(Func<T, R> map)
		{
			// A map result of null becomes Nothing, because ToMaybe drops null.
			return Bind((v) => map(v).ToMaybe());
		}

		/// <summary>
		/// Matches the value with whether one is present.  If there is a value, the SomeFunc
		/// is invoked.  If there is not a value, it is as if Map was called with a function
		/// that always returns nothing.
		/// matchMaybe :: Maybe a -&gt; r -&gt; (a -&gt; r) -&gt; r
		/// commonly known by its Scala name, 'fold'
		/// </summary>
		/// <param name="Some">Invoked if the instance has a value</param>
		/// <param name="Nothing">If there is no value, returns Nothing</param>
		/// <returns></returns>
		public R Match<R>(Func<R> Some, Func<R> Nothing)
		{
			if (Some == null) throw new ArgumentNullException("Some");
			if (Nothing == null) throw new ArgumentNullException("Nothing");
			if (HasValue == false) return Nothing();
			return Some();
		}

		/// <summary>
		/// Matches the value with whether one is present.  If there is a value, the SomeFunc
		/// is invoked.  If there is not a value, it is as if Map was called with a function
		/// that always returns nothing.
		/// matchMaybe :: Maybe a -&gt; (a -&gt; r) -&gt; (() -&gt; r) -&gt; r
		/// </summary>
		/// <param name="Some">Invoked if the instance has a value</param>
		/// <param name="Nothing">If there is no value, returns Nothing</param>
		/// <returns></returns>
		public R Match<R>(Func<T, R> Some, Func<R> Nothing)
		{
			if (Some == null) throw new ArgumentNullException("Some");
			if (Nothing == null) throw new ArgumentNullException("Nothing");
			if (HasValue == false) return Nothing();
			return Some(Value);
		}

		/// <summary>
		/// Matches the value with whether one is present.  If there is a value, the SomeFunc
		/// is invoked.  If there is not a value, it is as if Map was called with a function
		/// that always returns nothing.
		/// matchMaybe :: Maybe a -&gt; r -&gt; (a -&gt; r) -&gt; r
		/// </summary>
		/// <param name="Some">Invoked if the instance has a value</param>
		/// <param name="Nothing">If there is no value, returns this value</param>
		/// <returns></returns>
		public R Match<R>(Func<R> Some, R Nothing)
		{
			if (Some == null) throw new ArgumentNullException("Some");
			// When R is a value type this check never fires, so a default value such as 0 or false
			// is an accepted fallback.
			if (Nothing == null) throw new ArgumentNullException("Nothing");
			if (HasValue == false) return Nothing;
			return Some();
		}

		/// <summary>
		/// Matches the value with whether one is present. If there is a value, the SomeFunc
		/// is invoked. If there is not a value, it is as if Map was called with a function
		/// that always returns nothing.
		/// matchMaybe :: Maybe a -&gt; r -&gt; (a -&gt; r) -&gt; r
		/// </summary>
		/// <param name="Some">Invoked if the instance has a value</param>
		/// <param name="Nothing">If there is no value, returns this value</param>
		/// <returns></returns>
		public R Match<R>(Func<T, R> Some, R Nothing)
		{
			if (Some == null) throw new ArgumentNullException("Some");
			if (Nothing == null) throw new ArgumentNullException("Nothing");
			if (HasValue == false) return Nothing;
			return Some(Value);
		}

		/// <summary>
		/// If a value is present, returns it - otherwise returns the
		/// supplied default value.
		/// fromMaybe :: a -&gt; Maybe a -&gt; a
		/// </summary>
		/// <param name="defaultValue">The default value to supply</param>
		/// <returns></returns>
		public T WithDefault(T defaultValue)
		{
			// Reads Value only after HasValue is checked, so it never throws.
			return HasValue ? Value : defaultValue;
		}

		#endregion
	}

	/// <summary>
	/// Container of extension methods supporting the use of various CLR primitives
	/// as Maybe values.
	/// </summary>
	public static class MaybeExtensions
	{
		/// <summary>
		/// Converts the specified value to a Maybe that possesses that value.
		/// </summary>
		/// <typeparam name="T">Value type</typeparam>
		/// <param name="value">value</param>
		/// <returns></returns>
		public static Maybe<T> ToMaybe<T>(this T value)
		{
			// Both null and a Nothing marker give Maybe<T>.Nothing. For a value type T the null
			// check is always true.
			return value != null
				&& !(value is Nothing)
				? Maybe.From(value)
				: Maybe<T>.Nothing;
		}
	}
}

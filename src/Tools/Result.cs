/*
 * Result<T> carries either a value or an exception, and IsOk tells which one is set. Implicit
 * conversions let a method return a T or an Exception directly. Enumeration yields the value once
 * when the result is Ok and nothing otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Mars.Common.Tools
{
	public static class Result
	{
		public static Result<T> Ok<T>(T ok)
		{
			return new Result<T>(ok);
		}

		public static Result<T> Error<T>(Exception error)
		{
			return new Result<T>(error);
		}
	}

	/// <summary>
	/// default(Result&lt;T&gt;) has IsOk false and Error null, so IsError is true even though no
	/// exception is stored.
	/// </summary>
	public struct Result<T>: IEnumerable<T>
	{
		public readonly Exception Error;
		public readonly T Ok;
		public readonly bool IsOk;

		public bool IsError { get { return !IsOk; } }

		public Result(T ok)
		{
			Error = null;
			Ok = ok;
			IsOk = true;
		}

		public Result(Exception error)
		{
			Error = error;
			Ok = default(T);
			IsOk = false;
		}

		#region IEnumerable
		public IEnumerator<T> GetEnumerator()
		{
			if (IsOk)
				yield return Ok;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		public static implicit operator Result<T>(T ok)
		{
			return Result.Ok(ok);
		}

		public static implicit operator Result<T>(Exception error)
		{
			return Result.Error<T>(error);
		}
	}
}

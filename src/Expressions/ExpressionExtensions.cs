/*
 * Pulls the member access out of lambdas such as () => obj.Prop or x => x.Prop, and builds a name
 * for a lambda body through ExpressionNameVisitor.
 */
using System;
using System.Linq.Expressions;

namespace Mars.Common.Expressions
{
	public static class ExpressionExtensions
	{
		/// <summary>
		/// Accepts a member body directly, or a member under one unary node, such as the Convert
		/// added when a value type is returned as object. For a method call under a unary node it
		/// returns the call's target if that target is a member access; for example, x =&gt;
		/// x.Name.GetHashCode() typed as returning object gives x.Name. Any other shape, or a null
		/// expression, gives null.
		/// </summary>
		public static MemberExpression GetMemberExpression<T>(this Expression<Func<T>> expression)
		{
			if (expression == null)
			{
				return null;
			}

			if (!(expression.Body is MemberExpression))
			{
				if (expression.Body is UnaryExpression){
					Expression operand = (expression.Body as UnaryExpression).Operand;
					if (!(operand is MemberExpression))
					{
						if (operand is MethodCallExpression)
						{
							return (operand as MethodCallExpression).Object as MemberExpression;
						}
					}
					else{
						return (MemberExpression)operand;
					}
				}
					
				return null;
			}

			return (expression.Body as MemberExpression);
		}
    
		/// <summary>
		/// Follows the same rules as the parameterless overload.
		/// </summary>
		public static MemberExpression GetMemberExpression<T,TValue>(this Expression<Func<T, TValue>> expression)
		{
			if (expression == null)
			{
				return null;
			}

			if (!(expression.Body is MemberExpression))
			{
				if (expression.Body is UnaryExpression){
					Expression operand = (expression.Body as UnaryExpression).Operand;
					if (!(operand is MemberExpression))
					{
						if (operand is MethodCallExpression)
						{
							return (operand as MethodCallExpression).Object as MemberExpression;
						}
					}
					else{
						return (MemberExpression)operand;
					}
				}
											
				return null;
			}

			return (expression.Body as MemberExpression);
		}
		
		/// <summary>
		/// expression must not be null, because its Body is read directly.
		/// </summary>
		public static string GetNameFor<T, TValue>(this Expression<Func<T, TValue>> expression)
		{
			var visitor = new ExpressionNameVisitor();
			return visitor.Visit(expression.Body);
		}
	}
}

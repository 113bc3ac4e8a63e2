using System.Linq.Expressions;

namespace Mars.Common.Expressions
{
	/// <summary>
	/// Gives the member path a lambda body reads: "Text" for c => c.Text, "A.B" for s => s.A.B.
	/// </summary>
	public class ExpressionNameVisitor
	{
		public string Visit(Expression expression)
		{
			switch (expression)
			{
				case MemberExpression member:
					var owner = Visit(member.Expression);
					return owner == null ? member.Member.Name : owner + "." + member.Member.Name;
				case UnaryExpression conversion:
					return Visit(conversion.Operand);
				default:
					return null;
			}
		}
	}
}

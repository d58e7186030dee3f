using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a switch statement.
	/// </summary>
	public interface ISwitchStatement : IStatement
	{
		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		IExpression Expression { get; set; }

		/// <summary>
		/// Gets a collection of switch cases.
		/// </summary>
		ICollection<ISwitchCase> Cases { get; }
	}
}

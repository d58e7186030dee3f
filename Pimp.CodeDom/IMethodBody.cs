using System.Collections.Generic;

namespace Pimp.CodeDom
{
	/// <summary>
	/// Represents a method body.
	/// </summary>
	public interface IMethodBody : IBlockStatement, IStatement
	{
		/// <summary>
		/// Gets a collection of instructions.
		/// </summary>
		ICollection<IInstruction> Instructions { get; }

		/// <summary>
		/// Gets a collection of exception handlers.
		/// </summary>
		ICollection<IExceptionHandler> ExceptionHandlers { get; }

		/// <summary>
		/// Gets a collection of local variables.
		/// </summary>
		ICollection<IVariableDeclaration> LocalVariables { get; }

		/// <summary>
		/// Gets or sets a value indicating whether local variables should be initialized.
		/// </summary>
		bool InitializeLocalVariables { get; set; }

		/// <summary>
		/// Gets or sets the maximum stack size.
		/// </summary>
		int MaxStack { get; set; }
	}
}

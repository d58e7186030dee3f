/*
 * Method body model with a low-level view (instructions, exception handlers and a maximum stack
 * depth) and a high-level view (statements). It also holds local variables and a flag for
 * initializing them. All four lists are created empty in the constructor. Their properties return
 * the same list objects, so callers edit them in place and nothing is copied on read.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class MethodBody : IMethodBody
    {
        private List<IExceptionHandler> _exceptionHandlers;
        private List<IInstruction> _instructions;
        private List<IVariableDeclaration> _localVariables;
        private List<IStatement> _statements;

        public MethodBody()
        {
            _exceptionHandlers = new List<IExceptionHandler>();
            _instructions = new List<IInstruction>();
            _localVariables = new List<IVariableDeclaration>();
            _statements = new List<IStatement>();
        }

        public ICollection<IExceptionHandler> ExceptionHandlers
        {
            get 
            {
                return _exceptionHandlers;
            }
        }

        public bool InitializeLocalVariables
        {
            get;
            set;
        }

        public ICollection<IInstruction> Instructions
        {
            get 
            {
                return _instructions;
            }
        }

        public ICollection<IVariableDeclaration> LocalVariables
        {
            get 
            {
                return _localVariables;
            }
        }

        /// <summary>
        /// Stored as given, since nothing here derives it from Instructions.
        /// </summary>
        public int MaxStack
        {
            get;
            set;
        }

        public ICollection<IStatement> Statements
        {
            get 
            {
                return _statements;
            }
        }
    }
}

using System;
using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// This is the base class for pre-processor state. Language implementors override the runtime component via subclasses.
    /// </summary>
    public class PreprocessorState
    {
        /// <summary>
        /// Once frozen, WritePreamble rejects further changes so the state can be shared across
        /// threads.
        /// </summary>
        public bool IsFrozen { get; private set; }

        #region source scanning / parsing, transform and tree preprocessing methods
        public virtual IToken TransformToken(IToken token)
        {
            return token;
        }
        public virtual CommonTree TransformTree(CommonTree tree)
        {
            return tree;
        }
        #endregion

        #region state protection methods, for ensuring mutated state cannot be used
        protected void ReadPreamble()
        { }
        protected void WritePreamble()
        {
            if (IsFrozen)
                throw new System.InvalidOperationException();
        }
        /// <summary>
        /// Make this preprocessor's state available to other threads
        /// </summary>
        protected void Freeze()
        {
            // Freezing twice is a no-op; the core step runs once.
            if (IsFrozen) return;            
            // The result of FreezeCore is not checked; IsFrozen is set even if it returns false.
            FreezeCore(false);
            IsFrozen = true;
        }
        /// <returns>true if the object is frozen, false if its not. exception if additional freezing fails in checking mode.</returns>
        protected virtual bool FreezeCore(bool isChecking)
        {
            return true;
        }
        #endregion

        #region required cloning methods
        /// <summary>
        /// Always creates the base class, not a subclass, so Clone and GetAsFrozen return a plain
        /// PreprocessorState.
        /// </summary>
        protected PreprocessorState CreateInstance()
        { return new PreprocessorState(); }
        protected virtual void CreateInstanceCore()
        {
        }
        public PreprocessorState Clone()
        {
            PreprocessorState result = CreateInstance();
            // The copy is made first, then filled from this instance through CloneCore.
            result.CloneCore(this);
            return result;
        }
        protected virtual void CloneCore(PreprocessorState sourceState)
        {
        }
        public PreprocessorState GetAsFrozen()
        {
            // A frozen instance cannot change, so it is returned as is rather than copied.
            if (IsFrozen) return this;
            PreprocessorState result = CreateInstance();
            // GetAsFrozenCore is handed the source to copy from, then the copy is frozen.
            result.GetAsFrozenCore(this);
            result.Freeze();
            return result;
        }
        protected virtual void GetAsFrozenCore(PreprocessorState sourceState)
        {
        }
        #endregion
    }
}

namespace Pimp.CodeDom
{
    public partial class FieldReference
    {
        /// <summary>
        /// Throws unless overridden; FieldDeclaration returns itself.
        /// </summary>
        public virtual IFieldDeclaration Resolve()
        {
            throw new System.NotImplementedException();
        }
    }
}

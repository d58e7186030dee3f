namespace Pimp.CodeDom
{
    public partial class EventReference
    {
        /// <summary>
        /// Throws unless overridden; EventDeclaration returns itself.
        /// </summary>
        public virtual IEventDeclaration Resolve()
        {
            throw new System.NotImplementedException();
        }
    }
}

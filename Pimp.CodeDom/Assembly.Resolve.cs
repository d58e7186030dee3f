namespace Pimp.CodeDom
{
    public partial class Assembly
    {
        /// <summary>
        /// An assembly is its own declaration.
        /// </summary>
        public override IAssembly Resolve()
        {
            return this;
        }

        public string Status { get; set; }
    }
}

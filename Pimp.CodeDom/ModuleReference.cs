/*
 * Identifies a module by Name only. Module derives from this class and overrides Resolve to return
 * itself.
 */
using System;

namespace Pimp.CodeDom
{
    public class ModuleReference : IModuleReference
    {
        public virtual IModule Resolve()
        {
            throw new System.NotImplementedException();
        }

         public IModule Context
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }


        public string Name { get; set; }
    }
}

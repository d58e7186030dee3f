/*
 * Presents a reflection ParameterInfo as a read-only IParameterDeclaration. The type is wrapped on
 * each read through DotNetTypeDeclaration.FromType, and the attribute wrappers are cached after
 * first use. Setters that have a body throw NotSupportedException, and Resolve returns the
 * instance itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    public class DotNetParameterDeclaration : IParameterDeclaration
    {
        private ParameterInfo _parameter;
        /// <summary>
        /// Filled on the first read of Attributes; null until then.
        /// </summary>
        private ICustomAttribute[] _attributes;

        public DotNetParameterDeclaration(ParameterInfo parameter)
        {
            this._parameter = parameter;
        }

        #region IParameterDeclaration Members

        public IType ParameterType
        {
            get
            {
                // For ref and out parameters, reflection reports the by-ref form of the type, and
                // that is what gets wrapped.
                return DotNetTypeDeclaration.FromType(this._parameter.ParameterType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IParameterReference Members

        public IParameterDeclaration Resolve()
        {
            return this;
        }

        #endregion

        #region INamable Members

        public string Name
        {
            get
            {
                return this._parameter.Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            get
            {
                // Built once from attributes declared directly on the parameter, then returned as
                // the same array on every later read.
                if (this._attributes == null)
                {
                    this._attributes = (from attr in this._parameter.GetCustomAttributes(false)
                                        select new DotNetCustomAttribute(attr)).ToArray();
                }
                return this._attributes;
            }
        }

        #endregion
    }
}

/*
 * An ordered list of code-model wrappers exposed through the EnvDTE CodeElements interface. It
 * remembers the DTE and the parent object that owns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using EnvDTE;
using EnvDTE80;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.SimpleModel
{
    public class SimpleCodeElementCollection : Collection<CodeElement>, CodeElements
    {
        private DTE _dte;
        private object _parent;

        public SimpleCodeElementCollection(DTE dte, object parent)
        {
            _dte = dte;
            _parent = parent;
        }

        /// <summary>
        /// Collection&lt;T&gt; wraps the given list rather than copying it. A fixed-size list such
        /// as an array therefore makes Add throw.
        /// </summary>
        public SimpleCodeElementCollection(DTE dte, object parent, IList<CodeElement> list)
            : base(list)
        {
            _dte = dte;
            _parent = parent;
        }

        #region CodeElements Members

        public bool CreateUniqueID(string Prefix, ref string NewName)
        {
            throw new NotImplementedException();
        }

        public DTE DTE
        {
            get { return _dte; }
        }

        /// <summary>
        /// Hides the generic enumerator so that the non-generic IEnumerator declared by
        /// CodeElements is returned.
        /// </summary>
        public new IEnumerator GetEnumerator()
        {
            return base.GetEnumerator();
        }

        public CodeElement Item(object index)
        {
            // Indices are one-based, as in EnvDTE collections, so Item(1) returns base[0].
            return base[(int)index - 1];
        }

        public object Parent
        {
            get { return _parent; }
        }

        public void Reserved1(object Element)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

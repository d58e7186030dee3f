/*
 * Exposes a UcProvider as a project's CodeDom provider and keeps its reference list matching the
 * project's references. An added reference is appended to the current provider, while a changed or
 * removed reference replaces the provider with a new one built from every reference the project
 * still lists.
 */
using System;

using VSLangProj;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;

using VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeDom;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    internal partial class VSMDUcProvider : IVSMDCodeDomProvider, IDisposable
    {
        private UcProvider _provider;
        private VSProject _vsproject;

        private void ReferencesEvents_ReferenceAdded(Reference pReference)
        {
            _provider.AddReference(pReference.Path);
        }

        private void ReferencesEvents_ReferenceChanged(Reference pReference)
        {
            ReferencesEvents_ReferenceRemoved(pReference);
        }

        /// <summary>
        /// A null References collection leaves the new provider with no references, and any caller
        /// still holding the old provider keeps its old list.
        /// </summary>
        private void ReferencesEvents_ReferenceRemoved(Reference pReference)
        {
            _provider = new UcProvider();

            if(_vsproject.References != null)
            foreach (Reference reference in _vsproject.References)
            {
                _provider.AddReference(reference.Path);
            }
        }

        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only marks the object as disposed; any later call returns at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;

            Disposed = true;
        }

        object IVSMDCodeDomProvider.CodeDomProvider
        {
            get { return _provider; }
        }
    }
}

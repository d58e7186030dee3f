/*
 * Builds the provider around a VSProject: it stores the project, runs the reference-removal
 * handler once with a null argument, then attaches handlers for added, removed and changed
 * references where the project exposes those events.
 */
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeDom;
using VSLangProj;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    internal partial class VSMDUcProvider
    {
        /// <summary>
        /// Starts the provider with the project's references and follows their changes.
        /// </summary>
        public VSMDUcProvider(VSProject project)
        {
            _vsproject = project;
            ReferencesEvents_ReferenceRemoved(null);

            // Without Events or ReferencesEvents no handler is attached, so reference changes
            // after construction go unseen.
            if (project.Events != null && project.Events.ReferencesEvents != null)
            {
                project.Events.ReferencesEvents.ReferenceAdded += ReferencesEvents_ReferenceAdded;
                project.Events.ReferencesEvents.ReferenceRemoved += ReferencesEvents_ReferenceRemoved;
                project.Events.ReferencesEvents.ReferenceChanged += ReferencesEvents_ReferenceChanged;
            }
        }
    }
}

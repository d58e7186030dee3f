/*
 * Project tree node for a file in a UcProjectNode. It builds its automation object lazily and
 * restricts operations on items whose Include contains a wildcard: those can only be deleted from
 * storage, and Copy and Cut are hidden for them. ServiceCreator exposes a callback that answers
 * only EnvDTE.ProjectItem requests, returning the automation object.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Package.Automation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    [ComVisible(true)]
    [Guid("34661966-AF75-452e-8218-BB869C42AACF")]
    public class UcFileNode : FileNode
    {
        /// <summary>
        /// Created on first request in GetAutomationObject and reused afterwards.
        /// </summary>
        private Automation.OAUcFileItem _automationObject;

        internal UcFileNode(ProjectNode root, ProjectElement element)
            : base(root, element)
        {
        }

        public new UcProjectNode ProjectManager
        {
            get { return (UcProjectNode) base.ProjectManager; }
        }

        internal Func<Type, object> ServiceCreator
        {
            get { return CreateServices; }
        }

        public override object GetAutomationObject()
        {
            if (_automationObject == null)
            {
                _automationObject = new Automation.OAUcFileItem(ProjectManager.GetAutomationObject() as OAProject, this);
            }
            return _automationObject;
        }

        /// <summary>
        /// A missing element, item or Include counts as no wildcard; an Include such as
        /// "Classes\*.uc" counts as one.
        /// </summary>
        private static bool HasWildcard(ProjectElement item)
        {
            return item != null && item.Item != null && item.Item.Include != null && item.Item.Include.Contains("*");
        }

        protected override bool CanDeleteItem(__VSDELETEITEMOPERATION deleteOperation)
        {
            if (HasWildcard(ItemNode))
            {
                // For a wildcard item, remove-from-project is refused and only deletion from
                // storage is allowed.
                return deleteOperation == __VSDELETEITEMOPERATION.DELITEMOP_DeleteFromStorage;
            }
            return base.CanDeleteItem(deleteOperation);
        }

        protected override int QueryStatusOnNode(Guid cmdGroup, UInt32 cmd, IntPtr pCmdText, ref QueryStatusResult result)
        {
            // copy or cut
            if (cmdGroup == VsMenus.guidStandardCommandSet2K)
            {
                switch (cmd)
                {
                    case (uint)VSConstants.VSStd2KCmdID.COPY: // eg. Edit.Copy
                    case (uint)VSConstants.VSStd2KCmdID.CUTLINE: // eg. Edit.Cut
                        if (HasWildcard(ItemNode))
                        {
                            // Returning here skips the base query, so the base cannot re-enable
                            // the command for a wildcard item.
                            result |= QueryStatusResult.INVISIBLE;
                            return VSConstants.S_OK;
                        }
                        break;
                }
            }
            return base.QueryStatusOnNode(cmdGroup, cmd, pCmdText, ref result);
        }

        /// <summary>
        /// Any service type other than EnvDTE.ProjectItem yields null.
        /// </summary>
        private object CreateServices(Type serviceType)
        {
            object service = null;
            if (serviceType == typeof(EnvDTE.ProjectItem))
            {
                service = GetAutomationObject();
            }
            return service;
        }
    }
}

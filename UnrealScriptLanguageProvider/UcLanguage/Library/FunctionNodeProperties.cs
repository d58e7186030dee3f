/*
 * Describes a library member node that wraps a cached method to the property browser. It adds
 * read-only rows to the inherited File and FullName rows: method kind, return type and modifier
 * flags. Each getter reads through CachedElement on every access, so the grid always shows the
 * node's current cached method rather than a copy taken at construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{

    [ComVisible(true)]
    public class FunctionNodeProperties : MemberNodeProperties
    {
        public FunctionNodeProperties(UcLibraryMemberNode node)
            : base(node)
        {
        }

        /// <summary>
        /// Maps the cached method's icon index to a label, so Event gives "Event". Any index other
        /// than Event, Delegate or Function gives an empty row instead of an error.
        /// </summary>
        public String MethodType
        {
            get
            {
                switch (CachedElement.MethodType)
                {
		            case IconImageIndex.Event:
			            return "Event";
		            case IconImageIndex.Delegate:
			            return "Delegate";
		            case IconImageIndex.Function:
			            return "Function";
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// This and the flag properties below are public, so TypeDescriptor lists each of them as a
        /// grid row; each one passes through the same-named value on the cached method.
        /// </summary>
        public bool IsFinal
        {
            get
            {
                return CachedElement.IsFinal;
            }
        }

        public bool IsStatic
        {
            get
            {
                return CachedElement.IsStatic;
            }
        }

        public bool IsNative
        {
            get
            {
                return CachedElement.IsNative;
            }
        }

        public bool IsSimulated
        {
            get
            {
                return CachedElement.IsSimulated;
            }
        }

        public bool IsServer
        {
            get
            {
                return CachedElement.IsServer;
            }
        }

        public bool IsClient
        {
            get
            {
                return CachedElement.IsClient;
            }
        }

        public bool IsReliable
        {
            get
            {
                return CachedElement.IsReliable;
            }
        }

        public bool IsExec
        {
            get
            {
                return CachedElement.IsExec;
            }
        }

        public bool IsLatent
        {
            get
            {
                return CachedElement.IsLatent;
            }
        }

        /// <summary>
        /// Shows the cached return type as text, as the cached method supplies it, with no
        /// formatting here.
        /// </summary>
        public String ReturnType
        {
            get
            {
                return CachedElement.ReturnTypeText;
            }
        }

        /// <summary>
        /// Browsable(false) keeps this helper out of the grid. The direct cast throws
        /// InvalidCastException if the node's cached element is not a UcCachedMethod, so only
        /// method nodes should get this properties object.
        /// </summary>
        [Browsable(false)]
        internal UcCachedMethod CachedElement
        {
            get
            {
                return (UcCachedMethod)Node.CachedElement;
            }
        }
    }

}

/*
 * Keeps AntlrMethods' method collection and three constructors, overriding only TypePrefixed.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System.Collections.Generic;
    using Antlr.VisualStudio.Package;

	public class UcMethods : AntlrMethods
	{
		public UcMethods () : base()
		{
		}
		
		public UcMethods (params IMethod[] methods) : base(methods)
		{
		}
		
		public UcMethods (IEnumerable<IMethod> methods) : base(methods)
		{
		}
		
		/// <summary>
		/// True for every instance, whatever methods were passed in.
		/// </summary>
		public override bool TypePrefixed
		{
		    get
		    {
		        return true;
		    }
		}
	}
}

using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Language.CallHierarchy;
using Microsoft.VisualStudio.Language.Intellisense;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CallHierarchy
{
	/// <summary>
	/// Exported through MEF: makes the call-hierarchy item of a cached UnrealScript method, with the
	/// method glyph of its access, for the call-hierarchy window to show and search.
	/// </summary>
	[Export]
	internal sealed class UcCallHierarchyProvider
	{
		[Import]
		internal IGlyphService GlyphService { get; set; }

		public ICallHierarchyMemberItem CreateMemberItem(UcLanguageService languageService, Cache.UcCachedMethod method)
		{
			StandardGlyphItem item;
			switch (method.Flags & Cache.UcCachedMember.MemberFlags.AccessMask)
			{
			case Cache.UcCachedMember.MemberFlags.Protected:
				item = StandardGlyphItem.GlyphItemProtected;
				break;
			case Cache.UcCachedMember.MemberFlags.Private:
				item = StandardGlyphItem.GlyphItemPrivate;
				break;
			default:
				item = StandardGlyphItem.GlyphItemPublic;
				break;
			}
			return new MemberItem(languageService, method, GlyphService.GetGlyph(StandardGlyphGroup.GlyphGroupMethod, item));
		}
	}
}

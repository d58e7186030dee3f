/*
 * Represents a function parameter from the cache. DropDownText renders the parameter as modifier
 * keywords, then type, then name; UcFunction joins these texts into its signatures. GetReferences
 * uses the same token scan as UcLocal: it walks the enclosing function's tokens in the open
 * buffer. It keeps only the matches that resolve to a UcParameter with this entry's UniqueId.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
	public class UcParameter: UcVar
	{
		internal UcParameter(UcCachedVar element) : base(element)
		{
		}

		public override string DataTipText
		{
			get
			{
				// The tooltip reuses the dropdown text, so modifier flags and type also appear in
				// it.
				var result = ("(Parameter) " + DropDownText);
				var desc = CachedElement.Description;
				if (desc != null)
					result = string.Format("{0}\n{1}", result, desc);
				return result;
			}
		}

		public override string DropDownText
		{
			get
			{
				// Modifiers are added in a fixed order: optional, out, coerce, const. Each one is
				// added only when its whole flag bit is set.
				string paramFlags = "";
				if ((CachedElement.Flags & UcCachedMember.MemberFlags.Optional) == UcCachedMember.MemberFlags.Optional)
					paramFlags += "optional ";
				if ((CachedElement.Flags & UcCachedMember.MemberFlags.Out) == UcCachedMember.MemberFlags.Out)
					paramFlags += "out ";
				if ((CachedElement.Flags & UcCachedMember.MemberFlags.Coerce) == UcCachedMember.MemberFlags.Coerce)
					paramFlags += "coerce ";
				if ((CachedElement.Flags & UcCachedMember.MemberFlags.Const) == UcCachedMember.MemberFlags.Const)
					paramFlags += "const ";
				// Example: Optional and Out set, type "int", name "Count" gives "optional out int
				// Count"; with no flags it is "int Count".
				return string.Format("{0}{1} {2}", paramFlags, CachedVar.ReturnTypeText, CachedElement.Name);
			}
		}

		/// <summary>
		/// Without a language service or an open UcSource for the file, this returns the base
		/// result, which is empty.
		/// </summary>
		public override IEnumerable<IReference> GetReferences()
		{
			var languageService = VSServices.GetGlobalService<UcLanguageService>();
			if(languageService != null)
			{
				var parent = CachedVar.Parent as UcCachedMethod;
				var functionSpan = parent.Location;
				var fileName = Location.DefinitionLocation.FileName;
				var source = languageService.GetSource(fileName) as UcSource;
				if(source !=  null)
				{
					var result = new List<IReference>();
					var functionTextSpan = functionSpan.Span;
					// The walk starts at the first position of the parent method's cached
					// location.
					var walker = new TokenInfoWalker(source, functionTextSpan.iStartLine, functionTextSpan.iStartIndex);
					while(walker.Line <= functionTextSpan.iEndLine || walker.Line == functionTextSpan.iEndLine && walker.CurrentSpan.iStartIndex <= functionTextSpan.iEndLine)
					{
						if (!walker.IsValid) break;
						// A case-insensitive text match comes first, so only candidate tokens pay
						// for parsing and evaluation.
						if(walker.CurrentText != null && walker.CurrentText.Equals(DisplayText, System.StringComparison.OrdinalIgnoreCase))
						{
							var line = walker.CurrentSpan.iStartLine;
							var col = walker.CurrentSpan.iStartIndex;
							var expr = source.GetExpression(line, col + 1, true);
							// The token is resolved as if for Go To Definition; only a UcParameter
							// result is considered.
							var param = expr?.Evaluate2(line, col, ParseReason.Goto).OfType<UcParameter>().FirstOrDefault();
							// The UniqueId check rejects same-named tokens that resolve to a
							// parameter of another function.
							if (param != null && param.CachedElement.UniqueId == CachedElement.UniqueId)
							{
								// Only the declaring occurrence keeps the parameter glyph; every
								// other use shows the Reference glyph.
								var glyph = IconImageIndex.Reference;
								if (Location.DefinitionLocation.ContainsInclusive(line, col))
								{
									glyph = Glyph;
								}
								var reference = new AntlrReference(new CodeSpan
								{
									FileName = fileName,
									Seek = new TextSpan
									{
										iStartLine = line,
										iStartIndex = col,
										iEndLine = line,
										iEndIndex = col,
									},
									Span = new TextSpan
									{
										iStartLine = line,
										iStartIndex = col,
										iEndLine = line,
										iEndIndex = col + InsertText.Length
									}
								}, source.GetLine(line), true) {Glyph = glyph};
								result.Add(reference);
							}
						}
						walker.MoveNext();
					}
					// The results are sorted by location, so uses are listed in file order.
					return result.OrderBy(r => r.Location);
				}
			}
			return base.GetReferences();
		}
	}
}

/*
 * Represents a local variable from the cache. Its tooltip shows a "(local variable)" prefix, the
 * type and the name. GetReferences walks the tokens of the enclosing function in its open buffer.
 * Each token whose text matches is resolved again, and it is kept only if it denotes this same
 * cached local.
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
	public class UcLocal : UcVar
	{
		internal UcLocal(UcCachedVar element) : base(element)
		{
		}

		public override string DataTipText
		{
			get
			{
				// Example: a local of type "int" named "Count" gives "(local variable) int Count",
				// plus the description on a new line when present.
				var result = string.Format("(local variable) {0} {1}", CachedVar.ReturnTypeText, CachedElement.Name);
				var desc = CachedElement.Description;
				if (desc != null)
					result = string.Format("{0}\n{1}", result, desc);
				return result;
			}
		}

		/// <summary>
		/// Without a language service or an open UcSource for the file, this falls back to the base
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
					// The scan starts at the first position of the enclosing method's cached
					// location.
					var walker = new TokenInfoWalker(source, functionTextSpan.iStartLine, functionTextSpan.iStartIndex);
					while(walker.Line <= functionTextSpan.iEndLine || walker.Line == functionTextSpan.iEndLine && walker.CurrentSpan.iStartIndex <= functionTextSpan.iEndLine)
					{
						// Stops as soon as the walker runs out of tokens, whatever the loop
						// condition says.
						if (!walker.IsValid) break;
						// A cheap case-insensitive text match filters tokens before the costlier
						// expression evaluation.
						if(walker.CurrentText != null && walker.CurrentText.Equals(DisplayText, System.StringComparison.OrdinalIgnoreCase))
						{
							var line = walker.CurrentSpan.iStartLine;
							var col = walker.CurrentSpan.iStartIndex;
							// The expression is looked up one column into the token, while
							// Evaluate2 gets the token's start column.
							var expr = source.GetExpression(line, col + 1, true);
							var local = expr?.Evaluate2(line, col, ParseReason.Goto).OfType<UcLocal>().FirstOrDefault();
							// Comparing UniqueId drops tokens with the same name that resolve to a
							// different declaration.
							if (local != null && local.CachedElement.UniqueId == CachedElement.UniqueId)
							{
								var glyph = IconImageIndex.Reference;
								// The occurrence inside the local's own definition keeps the local
								// glyph; every other use gets the Reference glyph.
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
					// The results are sorted by location, so uses appear in file order.
					return result.OrderBy(r => r.Location);
				}
			}
			return base.GetReferences();
		}
	}
}

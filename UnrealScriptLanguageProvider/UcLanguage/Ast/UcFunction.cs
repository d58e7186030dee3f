/*
 * Wraps one cached method record as an editor-facing declaration, building tooltip, dropdown and
 * glyph values from the cached name, return type and parameters. Parameters and locals are wrapped
 * again as new UcParameter and UcLocal objects on every enumeration. GetScopedDeclarations builds
 * the completion list for a caret inside the function. It holds parameters, locals merged with
 * those tracked in the open source buffer, self and super nodes and keywords when IntelliSense
 * options allow, then the owning type's own scoped declarations. GetReferences asks the library
 * for every use of the cached method and turns each use into a span as long as the function name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using System.Text;
using Pimp.VisualStudio.Utility;
using SourceExtensions = Pimp.VisualStudio.Utility.SourceExtensions;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
	public class UcFunction : UcMember, IDeclaration, IDeclarationProvider, IScopedDeclarationProvider
	{
		#region Members
		/// <summary>
		/// The cached method that every property reads from; it is set once by the constructor,
		/// which rejects null.
		/// </summary>
		private UcCachedMethod _cachedElement;

		#endregion

		#region Constructors

		internal UcFunction(UcCachedMethod cachedElement)
		{
			if (cachedElement == null)
				throw new ArgumentNullException("cachedElement");
			_cachedElement = cachedElement;
		}

		#endregion

		#region Properties

		internal override UcCachedMember CachedElement
		{
			get { return _cachedElement; }
		}

		public override IconImageIndex Access
		{
			get
			{
				return CachedElement.MemberAccess;
			}
		}

		/// <summary>
		/// Each enumeration builds fresh wrappers; a cached parameter that is not a UcCachedVar
		/// reaches the UcParameter constructor as null through the as-cast.
		/// </summary>
		public IEnumerable<UcParameter> Parameters
		{
			get
			{
				return _cachedElement.Parameters
					.Select(param =>
					        new UcParameter(param as UcCachedVar));
			}
		}

		IEnumerable<UcLocal> Locals
		{
			get {return _cachedElement.Locals.Select(local => new UcLocal(local as UcCachedVar));}
		}

		public UcType ReturnType
		{
			get {return UcType.FromCache(_cachedElement.ReturnType);}
		}

		public override CodeElementLocation Location
		{
			get { return new CodeElementLocation{DefinitionLocation = CachedElement.Location}; }
		}

		public override string DataTipText
		{
			get
			{
				var returnType = _cachedElement.ReturnTypeText;
				
				var paramsNames = Parameters
					.Select(param=> param.DropDownText).ToArray();
				// Example: return type "bool" and parameters "int A" and "out float B" give "bool
				// Name(int A,out float B)"; Trim removes the leading space when the return type
				// text is empty.
				string result = string.Format("{0} {1}({2})", returnType, CachedElement.UniqueName, string.Join(",", paramsNames)).Trim();
				var desc = CachedElement.Description;
				// The description goes on its own line, and only when the cache has one.
				if (desc != null)
					result = string.Format("{0}\n{1}", result, desc);
				return result;
			}
		}

		/// <summary>
		/// Uses the short Name and a ", " separator, unlike the tooltip, which uses UniqueName and
		/// a bare comma.
		/// </summary>
		public override string DropDownText
		{
			get
			{
				var text = new StringBuilder();
				text.Append(CachedElement.Name);
				text.Append('(');
				var paramsTexts =
					Parameters.Select(param => param.DropDownText).ToArray();
				text.Append(string.Join(", ", paramsTexts));
				text.Append(')');
				return text.ToString();
			}
		}

		public override IconImageIndex Glyph
		{
			// The icon index is the sum of the method-type and access values, so those enum values
			// must be laid out so that the sum is a valid IconImageIndex entry.
			get { return (IconImageIndex) ((int) _cachedElement.MethodType + (int)CachedElement.MemberAccess); }
		}

		public override string InsertText
		{
			get { return CachedElement.Name; }
		}

		public override UcType Parent
		{
			get {return UcType.FromCache(_cachedElement.Parent);}
		}

		public bool IsEvent
		{
			get
			{
				var m = CachedElement as UcCachedMethod;
				// The Event bit must be set in Flags for this to be true; other flags do not
				// matter.
				return m != null && (m.Flags & UcCachedMember.MemberFlags.Event) == UcCachedMember.MemberFlags.Event;
			}
		}

		public bool IsDelegate
		{
			get
			{
				var m = CachedElement as UcCachedMethod;
				return m != null && (m.Flags & UcCachedMember.MemberFlags.Delegate) == UcCachedMember.MemberFlags.Delegate;
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// Only the call operator "()" yields a declaration: the return type, so member completion
		/// works on a call result. A return type the cache cannot map, or any other operator,
		/// yields nothing.
		/// </summary>
		public override IEnumerable<IDeclaration> GetDeclarations(string op)
		{
			switch (op)
			{
				case "()":
					var type = UcType.FromCache(_cachedElement.ReturnType);
					return type == null ? EmptyDeclarations : new IDeclaration[] { type };
				default:
					return EmptyDeclarations;
			}
		}

		#endregion

		#region IScopedDeclarationProvider Members

		/// <summary>
		/// Builds the completion list for a caret at (line, col) inside this function, with its own
		/// names ahead of those of the owning type.
		/// </summary>
		public IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
		{
			var owner = UcType.FromCache(_cachedElement.Parent);
			// Outer names come from the owning type at the same position; with no owner, only
			// function-level names are returned.
			var contextVars = owner != null ? owner.GetScopedDeclarations(line, col) : EmptyDeclarations;

			//Get locals (for proper scoping inside function)
			UnrealScriptLanguageProviderPackage package = UnrealScriptLanguageProviderPackage.Instance;
			UcLanguageService language = VSServices.GetGlobalService<UcLanguageService>();

			var funcloc = Location != null ? Location.DefinitionLocation : null;
			// The open buffer is looked up only when both the language service and the definition
			// location are known; otherwise only the cached locals are used.
			UcSource source = language != null && funcloc != null ?
				language.GetSource(funcloc.FileName) as UcSource : null;

		    //When we're currently editing a unsaved function, we'll retrieve the local variables from our
			//tracked elements.
			IEnumerable<IDeclaration> localVariables = this.Locals;
			// The Union lists the buffer's tracked locals first and drops any cached local whose
			// display text matches one of them ignoring case, so an edited but unsaved local hides
			// its stale cached copy.
			if (source != null)
			{
                //Recall the updated position of this function within the source file
			    var span = funcloc.Span;
				// When several recorded function spans contain the line, the last one wins. Only
				// the start and end lines of span are replaced; the cached columns are kept.
				var funcSpan = source.FunctionSpans.LastOrDefault(map => map._startLine <= line && map._endLine >= line);
				if (funcSpan != null)
				{
					span.iStartLine = funcSpan._startLine;
					span.iEndLine = funcSpan._endLine;
				}

                //Create a textspan with some points in it. One from 0 to where we're currently editing.
                //It will be modified by the element tracker to up to where we start looking
				var visibleSpan = new TextSpan{iStartLine = line, iStartIndex = col, iEndLine = line, iEndIndex = col};

				//Retrieve visible locals and prepend them to the local variables in this function
				localVariables = source.UpdatedElementTracker.GetVisibleLocals(span, visibleSpan).Union(localVariables, CaseInsensitiveDisplayTextComparer.Default);

			}
			
			// Keywords are added only when one of the two IntelliSense options is on and the
			// language service exists.
			var keywords = package != null && package.IntelliSenseOptions != null && (package.IntelliSenseOptions.ShowCompletionAfterTypedChar ||
				package.IntelliSenseOptions.KeywordsInCompletionLists) &&
				language != null
				? language.Keywords.FunctionKeywordDeclarations.Keywords
				: Enumerable.Empty<IDeclaration>();

			// Capacity 2 fits the self node and the super node.
			List<IDeclaration> scopes = new List<IDeclaration>(2);
			if (package != null && package.IntelliSenseOptions != null && (package.IntelliSenseOptions.ShowCompletionAfterTypedChar ||
							 package.IntelliSenseOptions.KeywordsInCompletionLists))
			{
				// Self and super nodes use the same option check as keywords; a factory that
				// returns null is skipped.
				var scopeSelf = UcScopeKeywordNode.CreateSelfNode(_cachedElement);
				if (scopeSelf != null)
					scopes.Add(scopeSelf);

				var scopeSuper = UcScopeKeywordNode.CreateSuperNode(_cachedElement);
				if (scopeSuper != null)
					scopes.Add(scopeSuper);
			}

			// Order is parameters, locals, self/super, keywords, then the owner's declarations; no
			// names are merged here, so a parameter sorts ahead of a same-named outer member.
			return Parameters.Cast<IDeclaration>().Concat(localVariables)
				.Concat(scopes)
					.Concat(keywords).Concat(contextVars);
		}

		#endregion

		#region IReferenceProvider Members

		public override IEnumerable<IReference> GetReferences()
		{
			// The declaration location is preferred; when neither location is known, the base
			// implementation returns no references.
			var funcLoc = Location.DeclarationLocation ?? Location.DefinitionLocation;

			//If we don't know where we're defined at, return early
			if (funcLoc == null)
				return base.GetReferences();
			// Each use gets a zero-width Seek at its position and a Span as wide as the function
			// name. A use that falls inside the function's own location keeps the function glyph;
			// all others show the Reference glyph.
			return ((UcLibrary)VSServices.GetGlobalService<UcLanguageService>().LibraryManager.Library).FindAllReferences(CachedElement).Select(
				r =>
				new
				{
					r,
					span = new CodeSpan
					{
						FileName = r.FileName,
						Seek = new TextSpan
						{
							iStartLine = r.Line,
							iStartIndex = r.Column,
							iEndLine = r.Line,
							iEndIndex = r.Column
						},
						Span = new TextSpan
						      	{
						      		iStartLine = r.Line,
						      		iStartIndex = r.Column,
						      		iEndLine = r.Line,
						      		iEndIndex = r.Column + InsertText.Length
						      	}
					}
				})
				.Select(a => new AntlrReference(a.span, true) {Glyph = funcLoc.ContainsInclusive(a.r.Line, a.r.Column) ? Glyph : IconImageIndex.Reference}).Cast<IReference>().ToArray();
		}
		
		/// <summary>
		/// Treats declarations as equal when their DisplayText matches ordinally ignoring case, so
		/// "Count" and "count" collide. The hash uses the same comparer to stay consistent with
		/// Equals.
		/// </summary>
		sealed class CaseInsensitiveDisplayTextComparer : EqualityComparer<IDeclaration>
		{
			private static readonly CaseInsensitiveDisplayTextComparer _default = new CaseInsensitiveDisplayTextComparer();

			public static CaseInsensitiveDisplayTextComparer Default
			{
				get { return _default; }
			}

			#region Overrides of EqualityComparer<string>

			public override bool Equals(IDeclaration x, IDeclaration y)
			{
				return StringComparer.OrdinalIgnoreCase.Equals(x.DisplayText, y.DisplayText);
			}

			public override int GetHashCode(IDeclaration obj)
			{
				return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.DisplayText);
			}

			#endregion
		}
		#endregion
	}
}

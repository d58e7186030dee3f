using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using VsCmdStd97Id = Microsoft.VisualStudio.VSConstants.VSStd97CmdID;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	/// <summary>
	/// An element held in the declaration cache; UniqueName and UniqueId identify it apart from its
	/// short Name, which may repeat.
	/// </summary>
	public interface ICachedElement
	{
		/// <summary>
		/// Name is the short identifier that FindMember compares against.
		/// </summary>
		string Name { get; }
		int UniqueId { get; }
		string UniqueName { get; }
		/// <summary>
		/// Filename names the file the element was declared in, used with line and column
		/// positions.
		/// </summary>
		string Filename { get; }

		/// <summary>
		/// Attempts to find a sub member. For a class this would attempt to find any external constants, enums, structs
		/// etc defined inside the class. Note that this method does not search inheritance hierarchies.
		/// </summary>
		/// <param name="memberName">Name of the item to find.</param>
		/// <param name="comparisonType">Type of the comparison performed.</param>
		ICachedElement FindMember(string memberName, StringComparison comparisonType);

		/// <summary>
		/// Determines whether the specified line and column contains the element.
		/// </summary>
		/// <param name="line">The line.</param>
		/// <param name="col">The col.</param>
		/// <returns>
		/// 	<c>true</c> if the specified line and column contains the element; otherwise, <c>false</c>.
		/// </returns>
		bool ContainsLocation(int line, int col);

		/// <summary>
		/// Returns the location of the specified type.
		/// </summary>
		/// <param name="cmd">Specifies the type of location to retrieve.</param>
		/// <returns>The location</returns>
		TextSpan GetLocation(VsCmdStd97Id cmd);
	}
}

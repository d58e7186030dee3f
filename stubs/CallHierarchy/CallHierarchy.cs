// Stand-in for the call-hierarchy contract of Visual Studio (namespace
// Microsoft.VisualStudio.Language.CallHierarchy), a Visual Studio assembly that no package serves.
// Only what the project's items implement and call: the member item the call-hierarchy window shows
// and searches, the name items a search returns with their call sites, the search callback, scope
// and categories. Compiled into the main assembly (UnrealScriptLanguageProvider).
using System.Collections.Generic;
using System.Windows.Media;

namespace Microsoft.VisualStudio.Language.CallHierarchy
{
    /// <summary>Where a search looks.</summary>
    public enum CallHierarchySearchScope
    {
        EntireSolution,
        CurrentProject,
        CurrentDocument,
    }

    /// <summary>A kind of search an item offers, such as its callers; Name is what StartSearch is given.</summary>
    public sealed class CallHierarchySearchCategory
    {
        public CallHierarchySearchCategory(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; private set; }

        public string DisplayName { get; private set; }
    }

    /// <summary>One place in a file that a result stands for, such as a call site.</summary>
    public interface ICallHierarchyItemDetails
    {
        string File { get; }
        int StartLine { get; }
        int StartColumn { get; }
        void NavigateTo();
    }

    /// <summary>A search result: a named item with the places it was found at.</summary>
    public interface ICallHierarchyNameItem
    {
        string Name { get; }
        string SortText { get; }
        ImageSource DisplayGlyph { get; }
        IEnumerable<ICallHierarchyItemDetails> Details { get; }
    }

    /// <summary>A member shown in the call-hierarchy window, whose callers and callees can be searched.</summary>
    public interface ICallHierarchyMemberItem
    {
        string MemberName { get; }
        string ContainingTypeName { get; }
        string ContainingNamespaceName { get; }
        string NameSeparator { get; }
        string SortText { get; }
        ImageSource DisplayGlyph { get; }
        IEnumerable<ICallHierarchyItemDetails> Details { get; }
        IEnumerable<CallHierarchySearchCategory> SupportedSearchCategories { get; }
        bool SupportsFindReferences { get; }
        bool SupportsNavigateTo { get; }
        bool Valid { get; }
        void FindReferences();
        void ItemSelected();
        void NavigateTo();
        void StartSearch(string categoryName, CallHierarchySearchScope searchScope, ICallHierarchySearchCallback callback);
        void CancelSearch(string categoryName);
        void SuspendSearch(string categoryName);
        void ResumeSearch(string categoryName);
    }

    /// <summary>Receives the results of a search.</summary>
    public interface ICallHierarchySearchCallback
    {
        void AddResult(ICallHierarchyNameItem item);
        void SearchSucceeded();
        void SearchFailed(string message);
    }
}

/*
 * String names for the classification types that UnrealScript highlighting applies: doc comment
 * text, valid and invalid doc commands, user-defined types in general and by kind, and
 * preprocessor directives.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Contains all the classifier names.
    /// </summary>
    public static class ClassificationTypeNames
    {
        public const string DocComment = "DocComment";
        public const string DocCommand = "DocCommand";
        public const string DocCommandInvalid = "DocCommandInvalid";
        /// <summary>
        /// Each kind-specific user-type name below is this base value with the kind appended, such
        /// as UcUserTypesClass.
        /// </summary>
        public const string UnrealScriptUserType = "UcUserTypes";
        public const string UnrealScriptUserTypeClass = "UcUserTypesClass";
        public const string UnrealScriptUserTypeState = "UcUserTypesState";
        public const string UnrealScriptUserTypeStruct = "UcUserTypesStruct";
        public const string UnrealScriptUserTypeEnum = "UcUserTypesEnum";
        public const string UnrealScriptUserTypeInterface = "UcUserTypesInterface";
        public const string UnrealScriptPreprocessorDirective = "UcPpMacro";
    }
}

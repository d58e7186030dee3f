/*
 * Registers editor classification types through MEF, with a display format for each. Each private
 * field only carries export attributes that name a type and its base: DocComment derives from the
 * built-in comment type, DocCommand from DocComment and DocCommandInvalid from DocCommand, while
 * UcUserTypes and UcPpMacro derive from identifier and the five UcUserTypes* types derive from
 * UcUserTypes. Each nested format class is tied to one type by matching ClassificationTypeNames
 * and Name strings, so renaming a type means changing the field attributes and the format
 * attributes together.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Media;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Utilities;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
	public static class ClassificationTypes
	{
		/// <summary>
		/// Basing this on the editor's built-in comment classification means any setting its format
		/// leaves unset comes from the comment formatting.
		/// </summary>
		[Export]
		[Name("DocComment")]
		[BaseDefinition("comment")]
		private static readonly ClassificationTypeDefinition DocComment;

		/// <summary>
		/// DocCommand's format sets its own foreground, so only properties it leaves unset, such as
		/// font weight, come from DocComment.
		/// </summary>
		[Export]
		[Name("DocCommand")]
		[BaseDefinition("DocComment")]
		private static readonly ClassificationTypeDefinition DocCommand;

		[Export]
		[Name("DocCommandInvalid")]
		[BaseDefinition("DocCommand")]
		private static readonly ClassificationTypeDefinition DocCommandInvalid;

		/// <summary>
		/// Parent of the five UcUserTypes* types below; their format classes set no colour, so they
		/// show this type's formatting until the user changes them.
		/// </summary>
		[Export]
		[Name("UcUserTypes")]
		[BaseDefinition("identifier")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserType;

		/// <summary>
		/// The Class, State, Struct, Enum and Interface subtypes let the user colour each kind
		/// separately in Fonts and Colors, while starting from one shared look.
		/// </summary>
		[Export]
		[Name("UcUserTypesClass")]
		[BaseDefinition("UcUserTypes")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserTypeClass;

		[Export]
		[Name("UcUserTypesState")]
		[BaseDefinition("UcUserTypes")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserTypeState;

		[Export]
		[Name("UcUserTypesStruct")]
		[BaseDefinition("UcUserTypes")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserTypeStruct;

		[Export]
		[Name("UcUserTypesEnum")]
		[BaseDefinition("UcUserTypes")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserTypeEnum;

		[Export]
		[Name("UcUserTypesInterface")]
		[BaseDefinition("UcUserTypes")]
		private static readonly ClassificationTypeDefinition UnrealScriptUserTypeInterface;

		/// <summary>
		/// Lookups go by the Name string UcPpMacro, not by the field name.
		/// </summary>
		[Export]
		[Name("UcPpMacro")]
		[BaseDefinition("identifier")]
		private static readonly ClassificationTypeDefinition UnrealScriptPreprocessorDirective;

		#region DocComment Definition
		/// <summary>
		/// Defines an editor format for the DocComment type with a teal foreground.
		/// </summary>
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "DocComment")]
		[Name("DocComment")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class DocCommentFormatDefinition : ClassificationFormatDefinition
		{
			/// <summary>
			/// The editor creates this class when it composes the formats; the values set here are
			/// defaults that the user can override.
			/// </summary>
			public DocCommentFormatDefinition()
			{
				this.ForegroundColor = Colors.Teal;
				this.DisplayName = "UnrealScript Documentation Comment"; //<-- Name this to display in Tools->Options->Environment->Fonts and Colors"
			}
		}
		#endregion
		#region DocCommand Definition
		/// <summary>
		/// Defines an editor format for the DocCommand type with a dark gray foreground.
		/// </summary>
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "DocCommand")]
		[Name("DocCommand")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class DocCommandFormatDefinition : ClassificationFormatDefinition
		{
			public DocCommandFormatDefinition()
			{
				this.ForegroundColor = Colors.DarkGray;
				this.DisplayName = "UnrealScript Doxygen Command"; //<-- Name this to display in Tools->Options->Environment->Fonts and Colors"
			}
		}
		#endregion
		#region DocCommandInvalid Definition
		/// <summary>
		/// As with the other formats, the order places it after the editor's formal-language
		/// priority and before High, so these colours win over the language defaults but yield to
		/// high-priority formats; UserVisible lists it in Fonts and Colors.
		/// </summary>
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "DocCommandInvalid")]
		[Name("DocCommandInvalid")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class DocCommandInvalidFormatDefinition : ClassificationFormatDefinition
		{
			public DocCommandInvalidFormatDefinition()
			{
				// Only this format sets IsBold, which sets invalid commands apart from valid ones
				// that share the inherited settings.
				this.ForegroundColor = Colors.Maroon;
				this.IsBold = true;
				this.DisplayName = "UnrealScript Doxygen Command (Invalid)";
			}
		}
		#endregion

		#region UnrealScriptUserType Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypes")]
		[Name("UcUserTypes")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeFormatDefinition : ClassificationFormatDefinition
		{
			public UnrealScriptUserTypeFormatDefinition()
			{
				// The only explicit colour among the user-type formats; the subtype formats below
				// inherit it through their base type.
				this.ForegroundColor = Color.FromRgb(43, 145, 175);
				this.DisplayName = "UnrealScript User Types";
			}
		}
		#endregion
		#region UnrealScriptUserTypeClass Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypesClass")]
		[Name("UcUserTypesClass")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeClassFormatDefinition : ClassificationFormatDefinition
		{
			/// <summary>
			/// Sets only a display name, with no colour or font, so it follows UcUserTypes.
			/// </summary>
			public UnrealScriptUserTypeClassFormatDefinition()
			{
				this.DisplayName = "UnrealScript User Types (Class)";
			}
		}
		#endregion
		#region UnrealScriptUserTypeState Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypesState")]
		[Name("UcUserTypesState")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeStateFormatDefinition : ClassificationFormatDefinition
		{
			public UnrealScriptUserTypeStateFormatDefinition()
			{
				this.DisplayName = "UnrealScript User Types (State)";
			}
		}
		#endregion
		#region UnrealScriptUserTypeStruct Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypesStruct")]
		[Name("UcUserTypesStruct")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeStructFormatDefinition : ClassificationFormatDefinition
		{
			public UnrealScriptUserTypeStructFormatDefinition()
			{
				this.DisplayName = "UnrealScript User Types (Struct)";
			}
		}
		#endregion
		#region UnrealScriptUserTypeEnum Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypesEnum")]
		[Name("UcUserTypesEnum")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeEnumFormatDefinition : ClassificationFormatDefinition
		{
			public UnrealScriptUserTypeEnumFormatDefinition()
			{
				this.DisplayName = "UnrealScript User Types (Enum)";
			}
		}
		#endregion
		#region UnrealScriptUserTypeInterface Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcUserTypesInterface")]
		[Name("UcUserTypesInterface")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptUserTypeInterfaceFormatDefinition : ClassificationFormatDefinition
		{
			public UnrealScriptUserTypeInterfaceFormatDefinition()
			{
				this.DisplayName = "UnrealScript User Types (Interface)";
			}
		}
		#endregion
		#region UnrealScriptPreprocessorDirective Definition
		[Export(typeof(EditorFormatDefinition))]
		[ClassificationType(ClassificationTypeNames = "UcPpMacro")]
		[Name("UcPpMacro")]
		[Order(After = "Formal Language Priority", Before = Priority.High)]
		[UserVisible(true)]
		internal sealed class UnrealScriptPreprocessorDirectiveFormatDefinition : ClassificationFormatDefinition
		{
			/// <summary>
			/// Like the subtypes it sets only a display name, but its base is identifier rather
			/// than UcUserTypes, so it takes the identifier formatting.
			/// </summary>
			public UnrealScriptPreprocessorDirectiveFormatDefinition()
			{
				this.DisplayName = "UnrealScript Preprocessor Macro";
			}
		}
		#endregion
	}
}

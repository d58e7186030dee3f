namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Pimp.CodeDom;
    using Pimp.CodeDom.Analysis;

    /// <summary>
    /// Renders expression nodes as UnrealScript text; constructs the script has no form for are
    /// written as the "&lt;badexp&gt;" placeholder instead of being dropped.
    /// </summary>
    public class UnrealScriptExpressionWriter : ExpressionHandler
    {
        public UnrealScriptExpressionWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }

        private UnrealScriptLanguageWriter Writer { get; set; }
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }

        protected override void HandleNullExpression()
        {
            Formatter.Write("<nullexp>");
        }
        protected override void OnAddressDereferenceExpression(IAddressDereferenceExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnAddressOfExpression(IAddressOfExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnAddressOutExpression(IAddressOutExpression expression)
        {
            Writer.WriteExpression(expression.Expression);
        }
        protected override void OnAddressReferenceExpression(IAddressReferenceExpression expression)
        {
            Writer.WriteExpression(expression.Expression);
        }
        protected override void OnAnonymousMethodExpression(IAnonymousMethodExpression expression)
        {
            Formatter.Write("<badexp>"); // Unreal Script doesn't support anonymous methods
        }
        protected override void OnArgumentListExpression(IArgumentListExpression expression)
        {
            Formatter.Write("<badexp>");
        }
        protected override void OnArgumentReferenceExpression(IArgumentReferenceExpression expression)
        {
            Formatter.WriteReference(expression.Parameter.Name, string.Empty, expression.Parameter);
        }
        protected override void OnArrayIndexerExpression(IArrayIndexerExpression expression)
        {
            // Copied to a list so indices can be read by position; an empty Indices collection
            // would fail at children[0].
            IList<IExpression> children = expression.Indices.ToArray();

            Writer.WriteExpression(expression.Target);

            Formatter.Write("[");

            Writer.WriteExpression(children[0]);

            // UnrealScript indexes with one subscript, so extra indices are still written
            // comma-separated but flagged with a comment.
            if (children.Count > 1)
            {
                Formatter.WriteComment("/* TOO MANY INDICES */");
                for (int i = 1; i < expression.Indices.Count; i++)
                {
                    Formatter.Write(",");
                    Writer.WriteExpression(children[i]);
                }
            }

            Formatter.Write("]");
        }
        protected override void OnBaseReferenceExpression(IBaseReferenceExpression expression)
        {
            Formatter.WriteKeyword("super");
        }
        protected override void OnFieldReferenceExpression(IFieldReferenceExpression expression)
        {
            // A field read through a type name, not an instance, needs the class literal syntax,
            // e.g. class'Foo'.static.Bar.
            var writeTarget = expression.Target as ITypeReferenceExpression;

            if (writeTarget != null)
            {
	            // The "<DefaultObject>" pseudo-field maps to the class default object, written
	            // class'Foo'.default.
	            if(expression.Field.Name == "<DefaultObject>")
	            {
					Formatter.Write(string.Format("class'{0}'.default", writeTarget.Type.Name));
					return;
	            }
	            
				Formatter.Write(string.Format("class'{0}'.static.{1}", writeTarget.Type.Name, expression.Field.Name));
                return;
            }
            
            Writer.WriteExpression(expression.Target);
            Formatter.Write(".");
            Formatter.Write(expression.Field.Name);
        }
        protected override void OnGenericDefaultExpression(IGenericDefaultExpression expression)
        {
            Formatter.Write("<badexp>"); // ALL objects and primitives default to 0, so this is pointless
        }
        protected override void OnLambdaExpression(ILambdaExpression expression)
        {
            Formatter.Write("<badexp>"); // Not supported by unrealscript
        }
        /// <summary>
        /// The script has no ?? operator, so a ?? b becomes ( (a != none) ?a:b); the condition
        /// expression is written twice.
        /// </summary>
        protected override void OnNullCoalescingExpression(INullCoalescingExpression expression)
        {
            Formatter.Write("( (");
            Writer.WriteExpression(expression.Condition);
            Formatter.Write(" != none) ?");
            Writer.WriteExpression(expression.Condition);
            Formatter.Write(":");
            Writer.WriteExpression(expression.Expression);
            Formatter.Write(")");
        }
        /// <summary>
        /// UnrealScript spells the current instance "self" and the base class "super".
        /// </summary>
        protected override void OnThisReferenceExpression(IThisReferenceExpression expression)
        {
            Formatter.WriteKeyword("self");
        }
    }
}

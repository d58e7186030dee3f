/*
 * Checks the Pimp.CodeDom model and the UnrealScript writer built on it. Helper factories assemble
 * expression and statement trees. Render passes them to a writer obtained from
 * UnrealScriptLanguage together with an options object, and the text collected in a BasicFormatter
 * is compared with expected UnrealScript. Other tests cover the IsResolved analysis, constant
 * folding through unary operators, lowering of lock statements into Monitor calls, type
 * declarations read by reflection, assembly loading with its events, the back-links that model
 * collections keep, and how an assembly reference gets its public key token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pimp.CodeDom;
using Pimp.CodeDom.Analysis;
using Pimp.CodeDom.Analysis.Extensions;
using Pimp.CodeDom.Helpers;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel;
using Xunit;

namespace UnrealScript.Tests {
    public class CodeDomTests {
        // The host's side of ILanguage.GetWriter: options by name.
        class Options : ILanguageWriterConfiguration {
            readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public Options(params string[] on) {
                foreach (string name in on)
                    _values[name] = "true";
            }
            public string this[string name] => _values.TryGetValue(name, out string value) ? value : null;
            public IVisibilityConfiguration Visibility => null;
        }

        static TypeReference Type(string ns, string name) => new TypeReference { Namespace = ns, Name = name };
        /// <summary>
        /// System.Int32 is the type the writer renders as the UnrealScript keyword int.
        /// </summary>
        static TypeReference Int => Type("System", "Int32");
        static LiteralExpression Lit(object value) => new LiteralExpression(value);
        /// <summary>
        /// Statements are appended in argument order. With no arguments the block is empty, which
        /// the foreach test renders as a bare pair of braces.
        /// </summary>
        static BlockStatement Block(params IStatement[] statements) {
            var block = new BlockStatement();
            foreach (var s in statements)
                block.Statements.Add(s);
            return block;
        }
        static ExpressionStatement Assign(IExpression target, IExpression value) => new ExpressionStatement(new AssignExpression(target, value));
        static VariableReferenceExpression Ref(IVariableDeclaration v) => new VariableReferenceExpression(v);
        static ArgumentReferenceExpression Arg(IParameterReference p) => new ArgumentReferenceExpression { Parameter = p };
        /// <summary>
        /// Calls a method on this. The writer leaves out the self target, so Call("Log", ...) is
        /// written as Log(...).
        /// </summary>
        static MethodInvokeExpression Call(string name, params IExpression[] args) =>
            new MethodInvokeExpression(new MethodReferenceExpression(new ThisReferenceExpression(), new MethodReference { Name = name }), args);

        /// <summary>
        /// The write action runs against a fresh formatter. CRLF is turned into LF so the expected
        /// strings can use \n on any platform.
        /// </summary>
        static string Render(Action<ILanguageWriter> write, ILanguageWriterConfiguration options) {
            var formatter = new BasicFormatter();
            write(new UnrealScriptLanguage().GetWriter(formatter, options));
            return formatter.ToString().Replace("\r\n", "\n");
        }
        /// <summary>
        /// Expressions are rendered with null options, as are the statement and single-field
        /// renders below.
        /// </summary>
        static string Expr(IExpression e) => Render(w => w.WriteExpression(e), null);

        // class Counter extends Actor; var int Count; function int Add(int A, int B) { ... }
        static TypeDeclaration Counter() {
            // Only the base type's name follows extends. Its namespace Engine appears instead as a
            // uses line in the namespace test.
            var type = new TypeDeclaration { Name = "Counter", Namespace = "Game", BaseType = Type("Engine", "Actor") };
            var count = new FieldDeclaration { Name = "Count", FieldType = Int };
            type.Fields.Add(count);

            var a = new ParameterDeclaration { Name = "A", ParameterType = Int };
            var b = new ParameterDeclaration { Name = "B", ParameterType = Int };
            var sum = new VariableDeclaration { Name = "Sum", VariableType = Int };
            var i = new VariableDeclaration { Name = "I", VariableType = Int };
            var body = new MethodBody();
            body.LocalVariables.Add(sum);
            body.LocalVariables.Add(i);
            // A field reached through this, which the writer prints as self.Count.
            var countRef = new FieldReferenceExpression { Field = count, Target = new ThisReferenceExpression() };
            body.Statements.Add(Assign(Ref(sum), new BinaryExpression(Arg(a), BinaryOperator.Add, Arg(b))));
            body.Statements.Add(new ConditionStatement {
                Condition = new BinaryExpression(Ref(sum), BinaryOperator.GreaterThan, Lit(10)),
                Then = Block(Assign(Ref(sum), Lit(10))),
                Else = Block(new ExpressionStatement(new UnaryExpression(countRef, UnaryOperator.PostIncrement))),
            });
            // Initializer and increment are whole statements, yet the expected for header prints
            // them inline without their semicolons.
            body.Statements.Add(new ForStatement {
                Initializer = Assign(Ref(i), Lit(0)),
                Condition = new BinaryExpression(Ref(i), BinaryOperator.LessThan, Lit(3)),
                Increment = new ExpressionStatement(new UnaryExpression(Ref(i), UnaryOperator.PostIncrement)),
                Body = Block(Assign(Ref(sum), new BinaryExpression(new BinaryExpression(Ref(sum), BinaryOperator.Multiply, Lit(2)), BinaryOperator.Subtract, Ref(i)))),
            });
            // BooleanNot over an equality is written with parentheses around its operand, as !(Sum
            // == 0).
            body.Statements.Add(new WhileStatement(new UnaryExpression(new BinaryExpression(Ref(sum), BinaryOperator.ValueEquality, Lit(0)), UnaryOperator.BooleanNot),
                Assign(Ref(sum), new BinaryExpression(Ref(sum), BinaryOperator.ShiftRight, Lit(1)))));
            var switchStatement = new SwitchStatement { Expression = Ref(sum) };
            switchStatement.Cases.Add(new ConditionCase { Condition = Lit(1), Body = Block(new BreakStatement()) });
            // Add with a string literal operand becomes UnrealScript's $ concatenation.
            switchStatement.Cases.Add(new DefaultCase { Body = Block(new ExpressionStatement(Call("Log", new BinaryExpression(Lit("Sum: "), BinaryOperator.Add, Ref(sum))))) });
            body.Statements.Add(switchStatement);
            body.Statements.Add(new MethodReturnStatement(Ref(sum)));

            var add = new MethodDeclaration { Name = "Add", ReturnType = new MethodReturnType { Type = Int }, Body = body };
            add.Parameters.Add(a);
            add.Parameters.Add(b);
            type.Methods.Add(add);
            return type;
        }

        [Fact]
        public void ModelIsRenderedAsUnrealScript() {
            // Both switches are needed. Without them the class header and the function come out
            // without bodies, as WriterOptionsShapeTheOutput shows.
            string text = Render(w => w.WriteTypeDeclaration(Counter()),
                new Options(UnrealScriptLanguageWriter.ShowTypeDeclarationBody, UnrealScriptLanguageWriter.ShowMethodDeclarationBody));

            // Locals are declared with local at the top of the body and followed by one blank
            // line. Every branch and loop body gets its own braces, even when it holds a single
            // statement.
            Assert.Equal(string.Join("\n",
                "class Counter extends Actor;",
                "",
                "var int Count;",
                "",
                "function int Add(int A, int B)",
                "{",
                "    local int Sum;",
                "    local int I;",
                "",
                "    Sum = A + B;",
                "    if (Sum > 10)",
                "    {",
                "        Sum = 10;",
                "    }",
                "    else",
                "    {",
                "        self.Count++;",
                "    }",
                "    for (I = 0; I < 3; I++)",
                "    {",
                "        Sum = (Sum * 2) - I;",
                "    }",
                "    while (!(Sum == 0))",
                "    {",
                "        Sum = Sum >> 1;",
                "    }",
                "    switch (Sum)",
                "    {",
                "        case 1:",
                "            break;",
                "        default:",
                "            Log(\"Sum: \" $ Sum);",
                "    }",
                "    return Sum;",
                "}",
                ""), text);
        }

        [Fact]
        public void WriterOptionsShapeTheOutput() {
            var type = Counter();
            // Documentation is printed only when ShowDocumentation is on.
            type.Documentation = "Counts.";
            type.Fields.Add(new FieldDeclaration { Name = "Alpha", FieldType = Type("System", "String"), Visibility = FieldVisibility.Private });
            // A literal field with an initializer is written as a const, and the float 2.5f is
            // written as 2.5.
            type.Fields.Add(new FieldDeclaration { Name = "Max", Literal = true, Initializer = Lit(2.5f) });

            // No options: the header alone, and a function without its body.
            Assert.Equal("class Counter extends Actor;\n", Render(w => w.WriteTypeDeclaration(type), new Options()));
            Assert.Equal("function int Add(int A, int B);\n", Render(w => w.WriteMethodDeclaration(type.Methods.First()), new Options()));

            string sorted = Render(w => w.WriteTypeDeclaration(type), new Options(UnrealScriptLanguageWriter.ShowTypeDeclarationBody,
                UnrealScriptLanguageWriter.SortAlphabetically, UnrealScriptLanguageWriter.ShowDocumentation));
            Assert.StartsWith("/** Counts. */\nclass Counter extends Actor;\n\nvar private string Alpha;\nvar int Count;\nconst Max = 2.5;\n\nfunction int Add", sorted);

            var ns = new Namespace { Name = "Game" };
            ns.Types.Add(type);
            // A namespace is written as comments: its name, then a uses line for Engine, the
            // namespace of the Actor base that its type extends.
            Assert.Equal("// namespace Game\n// uses Engine\n", Render(w => w.WriteNamespace(ns), new Options(UnrealScriptLanguageWriter.ShowNamespaceImports)));
        }

        [Fact]
        public void OperatorsAndExpressionsUseUnrealScriptSyntax() {
            var x = new VariableDeclaration { Name = "X" };
            // Every member of BinaryOperator must produce some text after the left operand and a
            // space, so no operator may throw or be left out.
            foreach (BinaryOperator op in Enum.GetValues(typeof(BinaryOperator)))
                Assert.StartsWith("X ", Expr(new BinaryExpression(Ref(x), op, Lit(1))));
            Assert.Equal("X >>> 1", Expr(new BinaryExpression(Ref(x), BinaryOperator.LogicalShiftRight, Lit(1))));
            // A null literal is written as none.
            Assert.Equal("X != none", Expr(new BinaryExpression(Ref(x), BinaryOperator.IdentityInequality, Lit(null))));
            // The quote inside the string is escaped with a backslash, and both additions become $
            // because a string is involved. The left nested addition is parenthesized, and the
            // double 1.0 keeps its .0.
            Assert.Equal("(\"a\\\"b\" $ X) $ 1.0", Expr(new BinaryExpression(new BinaryExpression(Lit("a\"b"), BinaryOperator.Add, Ref(x)), BinaryOperator.Add, Lit(1.0))));
            Assert.Equal("++X", Expr(new UnaryExpression(Ref(x), UnaryOperator.PreIncrement)));
            Assert.Equal("X--", Expr(new UnaryExpression(Ref(x), UnaryOperator.PostDecrement)));
            // Negate over a compound operand wraps that operand in parentheses.
            Assert.Equal("-(X + 1)", Expr(new UnaryExpression(new BinaryExpression(Ref(x), BinaryOperator.Add, Lit(1)), UnaryOperator.Negate)));

            var pawn = Type("Engine", "Pawn");
            // A checked cast is written as UnrealScript's call on the class name. A can-cast test
            // is that same call compared with none.
            Assert.Equal("Pawn(X)", Expr(new TryCastExpression { Expression = Ref(x), TargetType = pawn }));
            Assert.Equal("(Pawn(X) != none)", Expr(new CanCastExpression { Expression = Ref(x), TargetType = pawn }));
            // Object creation names the class with a class literal.
            Assert.Equal("new class'Pawn'", Expr(new ObjectCreateExpression { Type = pawn }));
            // A call through a type reference goes through class'Pawn'.static, and a bool literal
            // is written as true.
            Assert.Equal("class'Pawn'.static.Spawn(true)",
                Expr(new MethodInvokeExpression(new MethodReferenceExpression(new TypeReferenceExpression(pawn), new MethodReference { Name = "Spawn" }), Lit(true))));
            // A base reference is written as super.
            Assert.Equal("super.Tick(X)", Expr(new MethodInvokeExpression(new MethodReferenceExpression(new BaseReferenceExpression(), new MethodReference { Name = "Tick" }), Ref(x))));
            // The declaration comes out as var array<int> A;, so the second space-separated token
            // is the type.
            Assert.Equal("array<int>", Render(w => w.WriteFieldDeclaration(new FieldDeclaration { Name = "A", FieldType = new ArrayType { ElementType = Int } }), null).Split(' ')[1]);
            // SizeOf has no UnrealScript form and is marked <badexp>.
            Assert.Equal("<badexp>", Expr(new SizeOfExpression { Type = Int }));
        }

        [Fact]
        public void StatementsWithoutAForwardFormAreRewrittenOrMarked() {
            var p = new VariableDeclaration { Name = "P" };
            string text = Render(w => {
                // A do-while becomes do … until with its condition negated, because until stops
                // once its condition is true.
                w.WriteStatement(new DoStatement(Assign(Ref(p), Lit(null)), new BinaryExpression(Ref(p), BinaryOperator.IdentityInequality, Lit(null))));
                // The iterator call gets the loop variable as an extra last argument, and TypeOf
                // becomes a class literal.
                w.WriteStatement(new ForEachStatement { Expression = Call("AllActors", new TypeOfExpression { Type = Type("Engine", "Pawn") }), Variable = p, Body = Block() });
                // Throw has no UnrealScript form and is marked <badstmt>.
                w.WriteStatement(new ThrowExceptionStatement { Expression = Lit("x") });
            }, null);
            Assert.Equal(string.Join("\n",
                "do", "{", "    P = none;", "}", "until (!(P != none));",
                "foreach AllActors(class'Pawn', P)", "{", "}",
                "<badstmt>", ""), text);
        }

        [Fact]
        public void IsResolvedTellsDeclarationsFromBareReferences() {
            var field = new FieldDeclaration { Name = "F" };
            var declared = new TypeDeclaration { Name = "T" };
            // A field reference counts as resolved only when it points at a declaration, not at a
            // bare FieldReference.
            Assert.True(new FieldReferenceExpression { Field = field, Target = new ThisReferenceExpression() }.IsResolved());
            Assert.False(new FieldReferenceExpression { Field = new FieldReference { Name = "F" } }.IsResolved());

            // Object creation, casts and variable declarations: resolved only when what they name is declared.
            Assert.True(new ObjectCreateExpression { Type = declared, Constructor = new MethodDeclaration() }.IsResolved());
            // The type is declared but the constructor is only a reference, so the creation is
            // unresolved.
            Assert.False(new ObjectCreateExpression { Type = declared, Constructor = new MethodReference() }.IsResolved());
            // The cast's target is a TypeReference rather than a declaration, so the cast counts
            // as unresolved.
            Assert.False(new CastExpression { Expression = Lit(1), TargetType = Type("System", "Int32") }.IsResolved());
            Assert.True(new VariableDeclarationExpression { Variable = new VariableDeclaration { VariableType = declared } }.IsResolved());

            // A statement tree, and a query whose join has no into.
            var analyzer = new IsResolvedAnalyzer();
            // A call to a method known only by name makes the whole block unresolved, while a
            // block that returns a literal is resolved.
            Assert.False(analyzer.AnalyzeStatement(Block(new ExpressionStatement(Call("F")))));
            Assert.True(analyzer.AnalyzeStatement(Block(new MethodReturnStatement(Lit(1)))));
            var range = new VariableDeclaration { VariableType = declared };
            var body = new QueryBody { Operation = new SelectOperation { Expression = Ref(range) } };
            // The join clause has no Into variable, so the result depends on the range variable's
            // type and the literal parts.
            body.Clauses.Add(new JoinClause { Variable = range, In = Lit(1), On = Lit(1), Equality = Lit(1) });
            Assert.True(new QueryExpression { From = new FromClause { Variable = range, Expression = Lit(1) }, Body = body }.IsResolved());
            // Changing the shared range variable's type to a bare reference flips the same query
            // body to unresolved.
            range.VariableType = Type("Game", "T");
            Assert.False(new QueryExpression { From = new FromClause { Variable = range, Expression = Lit(1) }, Body = body }.IsResolved());

            // Member declarations are resolved when the code they hold is.
            var handler = new IsResolvedAnalyzer().MemberHandler;
            // A method with an empty body holds nothing unresolved.
            Assert.True(handler.HandleMember(new MethodDeclaration { Body = new MethodBody() }));
            // A field is unresolved when its initializer refers to a bare field reference.
            Assert.False(handler.HandleMember(new FieldDeclaration { Initializer = new FieldReferenceExpression { Field = new FieldReference() } }));
            // A bare method reference is itself unresolved.
            Assert.False(handler.HandleMember(new MethodReference()));
        }

        [Fact]
        public void ConstantsFoldThroughUnaryOperators() {
            Assert.Equal(7, new LiteralExpression(7).EvaluateAsConstant().Value);
            // Negating an int gives an int, -5.
            Assert.Equal(-5, new UnaryExpression(Lit(5), UnaryOperator.Negate).EvaluateAsConstant().Value);
            // Negating the uint 3 gives the long -3, because C#'s unary minus widens uint to long.
            Assert.Equal(-3L, new UnaryExpression(Lit(3u), UnaryOperator.Negate).EvaluateAsConstant().Value);
            Assert.Equal(false, new UnaryExpression(Lit(true), UnaryOperator.BooleanNot).EvaluateAsConstant().Value);
            // Plus on the byte 6 widens it to int, so BitwiseNot yields the int ~6, which is -7.
            Assert.Equal(~6, new UnaryExpression(new UnaryExpression(Lit((byte)6), UnaryOperator.Plus), UnaryOperator.BitwiseNot).EvaluateAsConstant().Value);
            // Folding returns null rather than a value when the operator does not apply to the
            // operand, for increments, which write to their operand, and when the operand is not
            // constant.
            Assert.Null(new UnaryExpression(Lit("s"), UnaryOperator.Negate).EvaluateAsConstant());
            Assert.Null(new UnaryExpression(Lit(1), UnaryOperator.PreIncrement).EvaluateAsConstant());
            Assert.Null(new UnaryExpression(Ref(new VariableDeclaration()), UnaryOperator.Negate).EvaluateAsConstant());
        }

        [Fact]
        public void LockIsLoweredToMonitorCallsOnATemporary() {
            var target = Lit("gate");
            var inner = Block(new BreakStatement());
            // The lock statement is replaced by a block. Other statements pass through unchanged,
            // as checked at the end.
            var lowered = (IBlockStatement)new LowerLockStatementHandler().HandleStatement(new LockStatement { Expression = target, Body = inner });

            var statements = lowered.Statements.ToArray();
            Assert.Equal(3, statements.Length);
            var store = (IAssignExpression)((IExpressionStatement)statements[0]).Expression;
            // The locked expression is stored into a temporary declared in the first statement, so
            // it is evaluated only once.
            Assert.Same(target, store.Expression);
            var temp = ((IVariableDeclarationExpression)store.Target).Variable;

            // Checks that a statement is a call to Monitor.<name> whose single argument is the
            // temporary.
            void AssertMonitor(IStatement statement, string name) {
                var call = (IMethodInvokeExpression)((IExpressionStatement)statement).Expression;
                var method = (IMethodReferenceExpression)call.Method;
                Assert.Equal(name, method.Method.Name);
                Assert.Equal("Monitor", ((ITypeReferenceExpression)method.Target).Type.Name);
                Assert.Same(temp, ((IVariableReferenceExpression)call.Arguments.Single()).Variable);
            }
            AssertMonitor(statements[1], "Enter");
            var tryFinally = (ITryCatchFinallyStatement)statements[2];
            // The original body is placed in the try as the same instance. Monitor.Exit runs in
            // finally, so the lock is released even when the body leaves early.
            Assert.Same(inner, tryFinally.Try);
            AssertMonitor(tryFinally.Finally.Statements.Single(), "Exit");

            var other = new BreakStatement();
            // A statement that is not a lock comes back as the very same object.
            Assert.Same(other, new LowerLockStatementHandler().HandleStatement(other));
        }

        /// <summary>
        /// Holds one member of each kind that reflection must map: a const, a static field, a
        /// private field, a property, a field-like event, an attributed method, and public and
        /// private nested classes.
        /// </summary>
        public class Sample {
            public const int Limit = 3;
            public static string Shared;
            private int _count;
            public int Count { get => _count; set => _count = value; }
            public event EventHandler Changed;
            [Obsolete]
            public void Run() => Changed?.Invoke(this, EventArgs.Empty);
            public class Open { }
            private class Hidden { }
        }

        [Fact]
        public void DotNetHelpersPresentAReflectedType() {
            // FromType caches its result, so asking again for the same runtime type returns the
            // same declaration.
            var type = DotNetTypeDeclaration.FromType(typeof(Sample));
            Assert.Same(type, DotNetTypeDeclaration.FromType(typeof(Sample)));
            // The event Changed is also listed among the fields, along with the property's own
            // field _count. Ordinal order puts the underscore after capital letters.
            Assert.Equal(new[] { "Changed", "Limit", "Shared", "_count" }, type.Fields.Select(f => f.Name).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Contains(type.Methods, m => m.Name == "Run");
            Assert.Equal(new[] { "Count" }, type.Properties.Select(p => p.Name));
            // Private nested types are included.
            Assert.Equal(new[] { "Hidden", "Open" }, type.NestedTypes.Select(t => t.Name).OrderBy(n => n));

            var limit = type.Fields.Single(f => f.Name == "Limit");
            // A const is reported as both literal and static, with its value given as a literal
            // initializer.
            Assert.True(limit.Literal && limit.Static);
            Assert.Equal(3, ((ILiteralExpression)limit.Initializer).Value);
            Assert.Equal(FieldVisibility.Private, type.Fields.Single(f => f.Name == "_count").Visibility);
            Assert.Same(type, limit.DeclaringType);

            var changed = type.Events.Single();
            // The event has no invoke method.
            Assert.Null(changed.InvokeMethod);
            Assert.Equal("Changed", changed.Name);

            var run = type.Methods.Single(m => m.Name == "Run");
            // A void method's return type is named Void.
            Assert.Equal("Void", ((ITypeReference)run.ReturnType.Type).Name);
            // The attribute is described by its constructor, whose declaring type is
            // ObsoleteAttribute.
            Assert.Equal("ObsoleteAttribute", ((ITypeReference)run.Attributes.Single().Constructor.DeclaringType).Name);

            Assert.Equal("Object", type.BaseType.Name);
            // Sample's base is Object, whose own base is null, which ends the chain.
            Assert.Null(((ITypeDeclaration)type.BaseType).BaseType);

            // With documentation off, the writer doesn't ask the reflected type for it, which it can't give.
            Assert.Equal("class Sample;\n", Render(w => w.WriteTypeDeclaration(type), new Options()));
            // With method bodies off, its methods are written as declarations without asking for a body.
            Assert.Contains("\nfunction Run();\n", Render(w => w.WriteTypeDeclaration(type), new Options(UnrealScriptLanguageWriter.ShowTypeDeclarationBody)));
        }

        [Fact]
        public void AssemblyManagersLoadRaiseEventsAndKeepBackLinks() {
            // The file of the Pimp.CodeDom assembly itself is the one loaded.
            string path = typeof(IExpression).Assembly.Location;
            var manager = new AssemblyManager();
            int loaded = 0, unloaded = 0;
            manager.AssemblyLoaded += (s, e) => loaded++;
            manager.AssemblyUnloaded += (s, e) => unloaded++;

            // Loading raises AssemblyLoaded once and sets the assembly's back-link to the manager.
            IAssembly assembly = manager.LoadFile(path);
            Assert.Equal(1, loaded);
            Assert.Same(manager, assembly.AssemblyManager);
            Assert.Equal("Pimp.CodeDom", assembly.Name);
            // Its single module lists the library's own types.
            Assert.Contains(assembly.Modules.Single().Types, t => t.Name == "BasicFormatter" && t.Namespace == "Pimp.CodeDom");
            // The shared DotNetAssemblyManager instance also lists an assembly from that location.
            Assert.Contains(DotNetAssemblyManager.Instance.Assemblies, a => a.Location == path);

            manager.Unload(assembly);
            // A second unload of the same assembly raises no second event.
            manager.Unload(assembly);
            Assert.Equal(1, unloaded);
            // Unloading clears the back-link.
            Assert.Null(assembly.AssemblyManager);

            // Model collections keep their back-links in step.
            var model = new Assembly { Name = "Game" };
            var module = new Module { Name = "Game.u" };
            // Adding to a model collection sets the item's owner and removing the item clears it.
            // Clear does the same for every item.
            model.Modules.Add(module);
            Assert.Same(model, module.Assembly);
            model.Modules.Remove(module);
            Assert.Null(module.Assembly);
            var type = new TypeDeclaration();
            var field = new FieldDeclaration();
            type.Fields.Add(field);
            Assert.Same(type, field.DeclaringType);
            type.Fields.Clear();
            Assert.Null(field.DeclaringType);
        }

        [Fact]
        public void AssemblyReferenceTokenComesFromTheKey() {
            var name = typeof(object).Assembly.GetName();
            var reference = new AssemblyReference { Name = name.Name, PublicKey = name.GetPublicKey() };
            // With only the public key set, the token is derived from that key and matches the
            // token .NET reports for the same assembly.
            Assert.Equal(name.GetPublicKeyToken(), reference.PublicKeyToken);
            // Names compare without regard to case, and with no version on either side the
            // references are equal, even though only one of them has a key.
            Assert.Equal(0, reference.CompareTo(new AssemblyReference { Name = name.Name.ToUpperInvariant() }));
            // A version on one side makes references with the same name compare unequal.
            Assert.NotEqual(0, reference.CompareTo(new AssemblyReference { Name = name.Name, Version = new Version(1, 0) }));
        }
    }
}

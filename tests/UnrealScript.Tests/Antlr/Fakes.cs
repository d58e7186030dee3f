/*
 * Fakes Visual Studio COM interfaces for tests with remoting proxies. A Fake is a RealProxy whose
 * transparent proxy casts to any interface, and every call on it arrives in Invoke. Invoke runs
 * the handler registered under the method's name and sends back its result, with the argument
 * array as the out values. Services hands out one cached Fake per interface type, so a test can
 * reach the same fake the code under test got. TextBuffer wires the handlers of an IVsTextLines
 * fake and an IVsTextView fake to a list of lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace UnrealScript.Tests.Antlr
{
    /// <summary>
    /// Stands in for Visual Studio objects: casts to any interface, answers a call through the
    /// handler of its method name, and otherwise returns S_OK with empty out values.
    /// </summary>
    class Fake : RealProxy, IRemotingTypeInfo
    {
        /// <summary>
        /// Handlers are keyed by method name only, so overloads share one handler; a handler gets
        /// the whole argument array in parameter order and writes out values into its slots.
        /// </summary>
        public readonly Dictionary<string, Func<object[], object>> Handlers = new Dictionary<string, Func<object[], object>>();

        public Fake(Type type) : base(type) { }

        public static T Of<T>(Fake fake) where T : class { return (T)fake.GetTransparentProxy(); }

        public string TypeName { get; set; }

        /// <summary>
        /// This returns true for any interface and false for a class, so casting the proxy to a
        /// class type fails.
        /// </summary>
        public bool CanCastTo(Type fromType, object o) { return fromType.IsInterface; }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var args = call.Args;
            var parameters = call.MethodBase.GetParameters();
            // A by-ref value-type argument that arrives null is set to its default (0 for an int
            // out parameter), so it has a value to carry back when no handler writes it.
            for (int i = 0; i < args.Length; i++)
            {
                var type = parameters[i].ParameterType;
                if (type.IsByRef && args[i] == null && type.GetElementType().IsValueType)
                    args[i] = Activator.CreateInstance(type.GetElementType());
            }
            Func<object[], object> handler;
            object result = Handlers.TryGetValue(call.MethodName, out handler) ? handler(args) : null;
            var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            // A void result is dropped, and a null value-type result becomes its default, so an
            // unhandled method returning an int HRESULT gives 0, which is S_OK.
            if (returnType == typeof(void))
                result = null;
            else if (result == null && returnType.IsValueType)
                result = Activator.CreateInstance(returnType);
            // Passing args back makes the values a handler stored in out and ref slots reach the
            // caller.
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }

    class TestPackage : Microsoft.VisualStudio.Shell.Package
    {
    }

    /// <summary>
    /// The services of a test: each is a fake, made on first request; a class type gets none.
    /// </summary>
    class Services : IServiceProvider
    {
        public readonly Dictionary<Type, Fake> Fakes = new Dictionary<Type, Fake>();

        public object GetService(Type serviceType)
        {
            // A new TestPackage is made on each request, not cached.
            if (serviceType == typeof(Microsoft.VisualStudio.Shell.Package))
                return new TestPackage();
            if (!serviceType.IsInterface)
                return null;
            Fake fake;
            // A fake is made once per interface type, so a test can add handlers through Fakes
            // before or after the code under test asks for the service.
            if (!Fakes.TryGetValue(serviceType, out fake))
                Fakes[serviceType] = fake = new Fake(serviceType);
            return fake.GetTransparentProxy();
        }
    }

    /// <summary>
    /// A text buffer over a list of lines, with a view on it.
    /// </summary>
    class TextBuffer
    {
        public readonly List<string> Lines;
        public readonly Fake BufferFake = new Fake(typeof(IVsTextLines));
        public readonly Fake ViewFake = new Fake(typeof(IVsTextView));

        public TextBuffer(string text)
        {
            // The text is split on '\n' only, so "a\nb\n" gives three lines with the last one
            // empty, and any '\r' stays in its line.
            Lines = new List<string>(text.Split('\n'));
            var h = BufferFake.Handlers;
            // Each handler writes its out values by parameter position: GetLengthOfLine takes the
            // line in a[0] and returns the length through a[1].
            h["GetLineCount"] = a => { a[0] = Lines.Count; return VSConstants.S_OK; };
            h["GetLengthOfLine"] = a => { a[1] = Lines[(int)a[0]].Length; return VSConstants.S_OK; };
            h["GetLastLineIndex"] = a => { a[0] = Lines.Count - 1; a[1] = Lines[Lines.Count - 1].Length; return VSConstants.S_OK; };
            h["GetLineText"] = a => { a[4] = GetText((int)a[0], (int)a[1], (int)a[2], (int)a[3]); return VSConstants.S_OK; };
            // One character is counted per line break, so lines "ab" and "c" give 4.
            h["GetSize"] = a => { a[0] = string.Join("\n", Lines).Length; return VSConstants.S_OK; };
            var connectionPoint = new Fake(typeof(Microsoft.VisualStudio.OLE.Interop.IConnectionPoint));
            // Advise hands back cookie 1.
            connectionPoint.Handlers["Advise"] = a => { a[1] = 1u; return VSConstants.S_OK; };
            h["FindConnectionPoint"] = a => { a[1] = connectionPoint.GetTransparentProxy(); return VSConstants.S_OK; };
            ViewFake.Handlers["GetBuffer"] = a => { a[0] = Buffer; return VSConstants.S_OK; };
        }

        public IVsTextLines Buffer { get { return Fake.Of<IVsTextLines>(BufferFake); } }

        public IVsTextView View { get { return Fake.Of<IVsTextView>(ViewFake); } }

        /// <summary>
        /// The end index is exclusive, and lines between start and end are joined by '\n': lines
        /// "abc" and "de" with (0, 1, 1, 1) give "bc\nd".
        /// </summary>
        string GetText(int startLine, int startIndex, int endLine, int endIndex)
        {
            if (startLine == endLine)
                return Lines[startLine].Substring(startIndex, endIndex - startIndex);
            var parts = new List<string> { Lines[startLine].Substring(startIndex) };
            for (int i = startLine + 1; i < endLine; i++)
                parts.Add(Lines[i]);
            parts.Add(Lines[endLine].Substring(0, endIndex));
            return string.Join("\n", parts);
        }
    }
}

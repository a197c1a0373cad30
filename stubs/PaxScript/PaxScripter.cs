// Stand-in for the script engine paxScript.NET (PaxScripter, RunMode and its error list), in which
// Printer runs the C# of a ticket's {SCRIPT} block. The modules' code is compiled by Mono's C#
// compiler service (Mono.CSharp.Evaluator); registered types bring their assembly and namespace,
// and registered instances are static fields the code reaches by their names.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using Mono.CSharp;

namespace PaxScript.Net
{
    public enum RunMode
    {
        Run
    }

    /// <summary>A compile error: the line of its module, the message and that line's text.</summary>
    public class ScriptError
    {
        public ScriptError(int lineNumber, string message, string line)
        {
            LineNumber = lineNumber;
            Message = message;
            Line = line;
        }

        public int LineNumber { get; private set; }
        public string Message { get; private set; }
        public string Line { get; private set; }
    }

    public class PaxScripter : IDisposable
    {
        private readonly List<Type> types = new List<Type>();
        private readonly List<string> moduleNames = new List<string>();
        private readonly Dictionary<string, StringBuilder> modules = new Dictionary<string, StringBuilder>();
        private readonly Dictionary<string, object> instances = new Dictionary<string, object>();
        private readonly List<ScriptError> errors = new List<ScriptError>();
        private Evaluator evaluator;
        /// <summary>The compiler has the core library from the start and takes each other assembly once.</summary>
        private readonly HashSet<Assembly> referenced = new HashSet<Assembly> { typeof(object).Assembly };

        public List<ScriptError> Error_List
        {
            get { return errors; }
        }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        public void RegisterType(Type type)
        {
            types.Add(type);
        }

        public void AddModule(string name)
        {
            moduleNames.Add(name);
            modules.Add(name, new StringBuilder());
        }

        public void AddCode(string module, string text)
        {
            modules[module].Append(text);
        }

        public void RegisterInstance(string name, object instance)
        {
            instances[name] = instance;
        }

        /// <summary>
        /// Compiles the modules at the first call, then calls the method named "Class.Method" on
        /// target (null for a static method). With compile errors it returns null and Error_List
        /// holds them; an exception of the method is thrown as it is.
        /// </summary>
        public object Invoke(RunMode mode, object target, string method, object[] args)
        {
            if (evaluator == null && !Compile())
                return null;

            int dot = method.LastIndexOf('.');
            Type type = (Type)evaluator.Evaluate(string.Format("typeof({0});", method.Substring(0, dot)));
            try
            {
                return type.InvokeMember(method.Substring(dot + 1), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance, null, target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        private bool Compile()
        {
            ErrorList report = new ErrorList(errors);
            evaluator = new Evaluator(new CompilerContext(new CompilerSettings(), report));

            foreach (Type type in types)
            {
                Reference(type);
                evaluator.Run(string.Format("using {0};", type.Namespace));
            }

            StringBuilder holder = new StringBuilder("public static class ScriptInstances {");
            foreach (KeyValuePair<string, object> instance in instances)
            {
                Type type = instance.Value == null ? typeof(object) : instance.Value.GetType();
                while (!type.IsVisible)
                    type = type.BaseType;
                Reference(type);
                holder.AppendFormat(" public static {0} {1};", TypeName(type), instance.Key);
            }
            evaluator.Run(holder.Append(" }").ToString());
            Type holderType = (Type)evaluator.Evaluate("typeof(ScriptInstances);");
            foreach (KeyValuePair<string, object> instance in instances)
                holderType.GetField(instance.Key).SetValue(null, instance.Value);
            evaluator.Run("using static ScriptInstances;");

            foreach (string name in moduleNames)
            {
                report.Source = modules[name].ToString();
                if (!evaluator.Run(report.Source) && errors.Count == 0)
                    errors.Add(new ScriptError(0, "Unexpected end of module " + name, string.Empty));
            }
            return errors.Count == 0;
        }

        private void Reference(Type type)
        {
            if (!referenced.Contains(type.Assembly))
                evaluator.ReferenceAssembly(type.Assembly);
            referenced.Add(type.Assembly);
            foreach (Type argument in type.GetGenericArguments())
                Reference(argument);
        }

        /// <summary>The type as C# writes it: global::System.Collections.Generic.List&lt;global::System.String&gt;.</summary>
        private static string TypeName(Type type)
        {
            string name = "global::" + (type.IsGenericType ? type.GetGenericTypeDefinition() : type).FullName.Replace('+', '.');
            if (!type.IsGenericType)
                return name;
            return string.Format("{0}<{1}>", name.Substring(0, name.IndexOf('`')), string.Join(", ", Array.ConvertAll(type.GetGenericArguments(), TypeName)));
        }

        public void Dispose()
        {
            evaluator = null;
        }

        /// <summary>Takes the compiler's errors into the error list, with the text of their line.</summary>
        private class ErrorList : ReportPrinter
        {
            private readonly List<ScriptError> errors;

            public ErrorList(List<ScriptError> errors)
            {
                this.errors = errors;
            }

            public string Source { get; set; }

            public override void Print(AbstractMessage msg, bool showFullPath)
            {
                base.Print(msg, showFullPath);
                if (msg.IsWarning)
                    return;
                string[] lines = (Source ?? string.Empty).Split('\n');
                int row = msg.Location.Row;
                errors.Add(new ScriptError(row, msg.Text, row > 0 && row <= lines.Length ? lines[row - 1].TrimEnd('\r') : string.Empty));
            }
        }
    }
}

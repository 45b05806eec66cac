// Stand-in for the UnityScript runtime evaluator; not UnityScript. Evaluates C# through Roslyn scripting.
using System;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;

namespace UnityScript
{
    public class UnityScriptCompiler
    {
    }
}

namespace UnityScript.Scripting
{
    public interface IEvaluationDomainProvider
    {
        EvaluationDomain GetEvaluationDomain();
        string[] GetImports();
        Assembly[] GetAssemblyReferences();
    }

    // Keeps the script state, so later evaluations see what earlier ones declared.
    public class EvaluationDomain
    {
        internal ScriptState<object> State;
    }

    public class EvaluationContext
    {
        public readonly IEvaluationDomainProvider ScriptContainer;

        public EvaluationContext()
        {
        }

        public EvaluationContext(IEvaluationDomainProvider container)
        {
            ScriptContainer = container;
        }
    }

    public static class Evaluator
    {
        // Compilation errors throw Roslyn's CompilationErrorException to the caller.
        public static object Eval(EvaluationContext context, string code)
        {
            IEvaluationDomainProvider provider = context.ScriptContainer;
            Assembly[] refs = provider.GetAssemblyReferences();
            string[] imports = provider.GetImports()
                .Where(ns => refs.Any(a => a.GetTypes().Any(t => t.Namespace == ns))).ToArray();
            ScriptOptions options = ScriptOptions.Default.AddReferences(refs).AddImports(imports);
            EvaluationDomain domain = provider.GetEvaluationDomain();
            domain.State = domain.State == null
                ? CSharpScript.RunAsync(code, options, provider, provider.GetType()).GetAwaiter().GetResult()
                : domain.State.ContinueWithAsync(code, options).GetAwaiter().GetResult();
            return domain.State.ReturnValue;
        }
    }
}

/*
 * Compiles C# source with Roslyn into a DLL under a temporary folder, then weaves that file the
 * way a test run needs. Weave compiles first and runs the Eco weaver on the file. Through the
 * after-execute callback it then runs the PropertyChanged weaver on the same module, using the Eco
 * weaver's type system. Get and Set read and write public properties of the woven objects by
 * reflection, because test code has no compile-time types for them.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Eco.Core.Controller;
using Eco.Shared.View;
using Fody;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;
using EcoWeaver = Eco.Fody.ModuleWeaver;
using HookWeaver = PropertyChanged.Fody.ModuleWeaver;

// One test loads a second assembly named Eco.Core; Mono's loader can crash when another test loads types meanwhile.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eco.Fody.Tests
{
    /// <summary>
    /// Compiles a small assembly and runs the weaver on it the way Fody does: Eco first, then the
    /// PropertyChanged stand-in on the same module.
    /// </summary>
    internal static class Weaving
    {
        /// <summary>
        /// Set once, when the class is first used; the Guid keeps the output of separate test runs
        /// apart.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "eco-fody-tests", Guid.NewGuid().ToString("N"));
        private static int count;

        public static string Compile(string source, string assemblyName = null)
        {
            // Without a given name, Interlocked.Increment yields Target1, Target2 and so on, so
            // each compilation gets its own folder and file.
            assemblyName = assemblyName ?? "Target" + Interlocked.Increment(ref count);
            // The compilation references only the assemblies that hold these five types, so the
            // source can use only types found there.
            var references = new[] { typeof(object), typeof(Enumerable), typeof(Stack), typeof(SyncFlags), typeof(CachedAttribute) }
                .Select(t => MetadataReference.CreateFromFile(t.Assembly.Location));
            var compilation = CSharpCompilation.Create(assemblyName, new[] { CSharpSyntaxTree.ParseText(source) }, references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
            var folder = Path.Combine(Folder, assemblyName);
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, assemblyName + ".dll");
            var emitted = compilation.Emit(path);
            // A failed emit stops the test and shows every diagnostic on its own line.
            Assert.True(emitted.Success, string.Join("\n", emitted.Diagnostics));
            return path;
        }

        public static TestResult Weave(string source, string config = "<Eco/>", string assemblyName = null)
        {
            var weaver = new EcoWeaver { Config = XElement.Parse(config) };
            // PE verification is off. The callback runs only after the Eco weaver has finished, so
            // the second weaver works on the already changed module.
            return weaver.ExecuteTestRun(Compile(source, assemblyName), runPeVerify: false, afterExecuteCallback: module =>
                new HookWeaver { ModuleDefinition = module, TypeSystem = weaver.TypeSystem }.Execute());
        }

        public static object Get(object target, string property)
        {
            // Type.GetProperty returns null for an unknown name, so a misspelt property ends in a
            // NullReferenceException here and in Set.
            return target.GetType().GetProperty(property).GetValue(target);
        }

        public static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property).SetValue(target, value);
        }
    }
}

using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace AssemblyCSharp.Tests
{
    // Runs a static method of a test class in a program of its own: the game, the engine's stand-in
    // and this assembly are loaded again in a new load context, so the run starts with fresh
    // singletons, as the player does, and leaves the other tests' singletons as they were.
    public static class Isolated
    {
        private static readonly string[] Own = { "Assembly-CSharp", "UnityEngine", "Plugins", "Assembly-CSharp.Tests" };

        private class Context : AssemblyLoadContext
        {
            public Context() : base(true)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                return Array.IndexOf(Own, name.Name) < 0 ? null
                    : LoadFromAssemblyPath(System.IO.Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
            }
        }

        public static void Run(Type type, string method)
        {
            Context context = new Context();
            try
            {
                Assembly tests = context.LoadFromAssemblyName(type.Assembly.GetName());
                tests.GetType(type.FullName).GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                context.Unload();
            }
        }
    }
}

// Stands in for the Unity engine: what the engine's runtime sets up before any script runs. The
// working directory is the project folder (here the program's folder, which holds Resources/ and
// the editor's Assets/ paths the scripts read), and the code pages that Unity's Mono runtime
// carries (EUC-KR, 51949) are available to Encoding.GetEncoding.
using System;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    internal static class Runtime
    {
        [ModuleInitializer]
        internal static void Initialize()
        {
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }
    }
}

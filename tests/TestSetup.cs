using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The settings tests share one settings file, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BRALABEX.Tests
{
    internal static class TestSetup
    {
        // Points the program's data folder (under the local application data) at a fresh folder,
        // so the tests neither read nor change the machine's own settings and logs.
        [ModuleInitializer]
        internal static void UseFreshDataFolder()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BRALABEX.Tests", Guid.NewGuid().ToString())).FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }
    }
}

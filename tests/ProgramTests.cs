/*
 * Runs the program end to end through its entry point in an empty temporary folder with console
 * output captured, then checks which file appears there and what bytes it holds. Run swaps the
 * process-wide working folder and console writer, and restores both afterwards.
 */
using System;
using System.IO;
using BarCodeLibrary;
using Xunit;

namespace BarCodeLibrary.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Expected bytes when no codes are given, and also after an argument fails to parse.
        /// </summary>
        private static readonly byte[] DefaultCodes = { 0x1B, 0x70, 0x00, 0x3C, 0xFF, 0x0A };

        // Starts the program through its own entry point in a fresh folder; returns that folder and what it printed.
        private static (string dir, string output) Run(params string[] args)
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            var cwd = Directory.GetCurrentDirectory();
            var stdout = Console.Out;
            var output = new StringWriter();
            // Relative ports such as LPT1 then resolve inside the fresh folder.
            Directory.SetCurrentDirectory(dir);
            Console.SetOut(output);
            try
            {
                // Wrapping args in object[] passes it as the single string[] parameter instead of
                // spreading it.
                typeof(ZebraDesigner).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restored in finally so a throwing entry point cannot leave later tests writing
                // into the temp folder or the StringWriter.
                Console.SetOut(stdout);
                Directory.SetCurrentDirectory(cwd);
            }
            return (dir, output.ToString());
        }

        [Fact]
        public void NoArgumentWritesDefaultCodesToLpt1()
        {
            var (dir, _) = Run();
            Assert.Equal(DefaultCodes, File.ReadAllBytes(Path.Combine(dir, "LPT1")));
        }

        [Fact]
        public void JsonArgumentReplacesPortAndCodes()
        {
            // Each Esc string is a decimal byte, so 27, 112, 1, 25 and 250 become 0x1B, 0x70,
            // 0x01, 0x19 and 0xFA, followed by the same 0x0A as the defaults.
            var (dir, _) = Run("{\"Port\":\"drawer.bin\",\"Esc\":[\"27\",\"112\",\"1\",\"25\",\"250\"]}");
            Assert.Equal(new byte[] { 0x1B, 0x70, 0x01, 0x19, 0xFA, 0x0A }, File.ReadAllBytes(Path.Combine(dir, "drawer.bin")));
            Assert.False(File.Exists(Path.Combine(dir, "LPT1")));
        }

        [Fact]
        public void BadArgumentPrintsErrorAndWritesDefaultCodes()
        {
            var (dir, output) = Run("not json");
            Assert.Contains("args error ...", output);
            Assert.Equal(DefaultCodes, File.ReadAllBytes(Path.Combine(dir, "LPT1")));

            // The port is taken before the codes fail to parse, and stays.
            (dir, output) = Run("{\"Port\":\"drawer.bin\",\"Esc\":[\"27\",\"p\"]}");
            Assert.Contains("args error ...", output);
            Assert.Equal(DefaultCodes, File.ReadAllBytes(Path.Combine(dir, "drawer.bin")));
        }

        [Fact]
        public void PortThatCannotBeOpenedIsReportedAndNothingWritten()
        {
            var (dir, output) = Run("{\"Port\":\"missing/drawer.bin\"}");
            Assert.Contains("missing/drawer.bin not opened ..", output);
            // An empty folder shows that neither the named file nor LPT1 was created.
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
    }
}

/*
 * Runs Program.Main end to end by feeding console lines: a menu choice, then an input path and an
 * output path. Choice "1" packs a text file into a binary file, which IOHelper can read back as
 * letter frequencies. Choice "2" unpacks that binary file into text. Each test works in its own
 * temporary folder, which Dispose deletes.
 */
using Arithmetic.Shared;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Arithmetic.Tests
{
    // Program reads its answers from Console.In, so every test that drives it stays in this one class.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the GUID-named folder keeps files from
        /// different tests apart.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose() => Directory.Delete(folder, true);

        private string InFolder(string name) => Path.Combine(folder, name);

        private static void Run(params string[] answers)
        {
            // The trailing newline gives the last answer a complete line to read.
            Console.SetIn(new StringReader(string.Join("\n", answers) + "\n"));
            Program.Main(new string[0]);
        }

        [Fact]
        public void Pack_WritesTheLetterFrequencies()
        {
            File.WriteAllText(InFolder("text.txt"), "abca\nйй");

            Run("1", InFolder("text.txt"), InFolder("packed.bin"));

            var packed = IOHelper.ReadFractionFromFile(InFolder("packed.bin"));
            // Each entry is a key followed by its count: a twice, b and c once, the newline once
            // and й twice.
            Assert.Equal("a2 b1 c1 \n1 й2", string.Join(" ", packed.freq.Select(pair => $"{pair.Key}{pair.Value}")));
        }

        [Theory]
        [InlineData("Hello, мир!\r\nВторая строка, line two.\nЁж\n")]
        [InlineData("aaaa")]
        [InlineData("Смайл 😀 and 🙂\n")]
        public void Unpack_GivesBackThePackedTextByteForByte(string text)
        {
            File.WriteAllText(InFolder("text.txt"), text);

            Run("1", InFolder("text.txt"), InFolder("packed.bin"));
            Run("2", InFolder("packed.bin"), InFolder("unpacked.txt"));

            // Comparing bytes rather than strings means the encoding, the \r\n line endings and
            // the emoji surrogate pairs must all come back unchanged.
            Assert.Equal(File.ReadAllBytes(InFolder("text.txt")), File.ReadAllBytes(InFolder("unpacked.txt")));
        }

        [Fact]
        public void ErrorPaths_ThrowTheExceptionsOfTheCode()
        {
            File.WriteAllText(InFolder("empty.txt"), "");
            File.WriteAllText(InFolder("text.txt"), "ab");
            Run("1", InFolder("text.txt"), InFolder("packed.bin"));

            // A menu choice other than 1 or 2 is expected to raise ArgumentException.
            Assert.Throws<ArgumentException>(() => Run("3"));
            Assert.Throws<InvalidOperationException>(() => Run("1", InFolder("empty.txt"), InFolder("empty.bin")));
            Assert.Throws<FileNotFoundException>(() => Run("1", InFolder("missing.txt"), InFolder("missing.bin")));
            Assert.Throws<FileNotFoundException>(() => Run("2", InFolder("missing.bin"), InFolder("missing.txt")));
            // Unpacking onto an existing file is expected to throw, and the next assertion checks
            // that text.txt still holds "ab".
            Assert.Throws<FileNotFoundException>(() => Run("2", InFolder("packed.bin"), InFolder("text.txt")));
            Assert.Equal("ab", File.ReadAllText(InFolder("text.txt")));
        }
    }
}

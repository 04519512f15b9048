/*
 * Builds a fresh file tree beside the test binaries, runs Program.FindAllDir on it and checks the
 * index.txt it writes. A second run on a sibling folder above the base directory checks that
 * listed paths are relative to that base, starting with "../".
 */
using System;
using System.IO;
using Xunit;

namespace IndexExport.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void FindAllDirWritesIndexOfFilesUnderFolder()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "indexdata");
            // Clearing leftovers from earlier runs keeps stale files out of the index.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "a.bin"), "abc");
            File.WriteAllText(Path.Combine(folder, "sub", "b.bin"), "hello");
            // The expected output lists only the .bin files, so the .exe and .txt files must be
            // skipped.
            File.WriteAllText(Path.Combine(folder, "sub", "c.exe"), "exe");
            File.WriteAllText(Path.Combine(folder, "d.txt"), "txt");

            Program.FindAllDir(folder);

            string[] lines = File.ReadAllLines(Path.Combine(folder, "index.txt"));
            // Sorting keeps the check independent of enumeration order.
            Array.Sort(lines, StringComparer.Ordinal);
            // Each line holds the path with forward slashes, one hash value twice, then the
            // content length: 3 for "abc" and 5 for "hello".
            Assert.Equal(new[]
            {
                "indexdata/a.bin\t900150983cd24fb0d6963f7d28e17f72\t900150983cd24fb0d6963f7d28e17f72\t3",
                "indexdata/sub/b.bin\t5d41402abc4b2a76b9719d911017c592\t5d41402abc4b2a76b9719d911017c592\t5",
            }, lines);

            string outside = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "indexoutside"));
            Directory.CreateDirectory(outside);
            File.WriteAllText(Path.Combine(outside, "a.bin"), "abc");
            Program.FindAllDir(outside);
            Assert.Equal(new[] { "../indexoutside/a.bin\t900150983cd24fb0d6963f7d28e17f72\t900150983cd24fb0d6963f7d28e17f72\t3" },
                File.ReadAllLines(Path.Combine(outside, "index.txt")));
        }
    }
}

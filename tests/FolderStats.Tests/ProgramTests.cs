/*
 * Each test runs the foldersize assembly's entry point in-process with command-line arguments,
 * captures its console output and compares it with an exact expected string. MakeTree builds a
 * fresh temporary tree with known file sizes, so the size and count totals can be checked.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    static string Run(params string[] args)
    {
        var output = new StringWriter();
        var previous = Console.Out;
        // Console.Out is restored in finally, so an entry point that throws does not leave later
        // tests writing into this buffer.
        Console.SetOut(output);
        try { Assembly.Load("foldersize").EntryPoint!.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(previous); }
        return output.ToString().TrimEnd();
    }

    // root/a.txt (3 bytes), root/sub/b.txt (5), root/sub/deep/c.txt (7)
    static string MakeTree()
    {
        var root = Directory.CreateTempSubdirectory("folderstats").FullName;
        Directory.CreateDirectory(Path.Combine(root, "sub", "deep"));
        File.WriteAllText(Path.Combine(root, "a.txt"), "abc");
        File.WriteAllText(Path.Combine(root, "sub", "b.txt"), "abcde");
        File.WriteAllText(Path.Combine(root, "sub", "deep", "c.txt"), "abcdefg");
        return root;
    }

    [Fact]
    public void DirectoryCountsEveryDepth()
    {
        // 3+5+7 gives size 15; sub and deep make two folders, with the root itself not counted.
        Assert.Equal("size=15;numfiles=3;numfolders=2;;;", Run("--directory", MakeTree()));
    }

    [Fact]
    public void FilelistPrintsOneRecordPerEntryInOrder()
    {
        var root = MakeTree();
        var list = Path.GetTempFileName();
        var sub = Path.Combine(root, "sub");
        // Entries are separated by \x03. Records come out in list order: sub gives 5+7=12 with one
        // folder (deep), the missing path gives null;;; and root gives the full totals.
        File.WriteAllText(list, sub + "\x03" + Path.Combine(root, "missing") + "\x03" + root + "\x03");
        Assert.Equal("size=12;numfiles=2;numfolders=1;;;null;;;size=15;numfiles=3;numfolders=2;;;null;;;",
            Run("--filelist", list));
    }

    [Fact]
    public void BadArgumentsPrintUsageOrNull()
    {
        Assert.Equal("Usage: foldersize.exe --mode \"path\"", Run("--directory"));
        // With two arguments but an unknown mode, the output is the null record rather than the
        // usage line.
        Assert.Equal("null;;;", Run("--x", "y"));
    }
}

using System.IO;
using CALNORIX;
using Xunit;

public class F_FilesTests
{
    [Fact]
    public void F1_FileToolToLua_writes_reads_moves_and_removes_files()
    {
        string dir = Path.Combine(Path.GetTempPath(), "f1-" + Path.GetRandomFileName());
        string file = Path.Combine(dir, "a", "data.bin");
        FileToolToLua.WriteFile(file, new byte[] { 1, 2, 3 });
        Assert.True(FileToolToLua.IsExitFile(file));
        Assert.Equal(new byte[] { 1, 2, 3 }, FileToolToLua.ReadFile(file));

        string copy = Path.Combine(dir, "b", "copy.bin");
        FileToolToLua.MoveFile(file, copy);
        Assert.Equal(new byte[] { 1, 2, 3 }, FileToolToLua.ReadFile(copy));

        FileToolToLua.RemoveFile(file);
        Assert.False(FileToolToLua.IsExitFile(file));
        Assert.Null(FileToolToLua.ReadFile(file));

        FileToolToLua.DeleteFloder(dir);
        Assert.False(Directory.Exists(dir));
    }
}

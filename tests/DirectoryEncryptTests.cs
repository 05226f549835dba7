/*
 * Checks that encrypting a temp directory and then decrypting it restores both a top-level file
 * and an empty file in a subdirectory.
 */
using System.Collections.Generic;
using System.IO;
using EncryptFile.Utils;
using Xunit;

public class DirectoryEncryptTests
{
    [Fact]
    public void EncryptThenDecryptRestoresEveryFile()
    {
        string dir = Directory.CreateTempSubdirectory().FullName, top = dir + "/a", sub = dir + "/s/b";
        Directory.CreateDirectory(dir + "/s");
        File.WriteAllText(top, "secret");
        File.WriteAllText(sub, "");
        var calls = new List<int>();
        DirectoryEncrypt.EncryptDirectory(dir, "pw", (m, v) => calls.Add(m * 10 + v), (m, v) => calls.Add(0));
        // Each file first logs a 0 from the second callback, then max*10+value from the first: 21
        // and 22 are max 2 with value 1, then value 2.
        Assert.Equal(new[] { 0, 21, 0, 22 }, calls);
        Assert.NotEqual("secret", File.ReadAllText(top));
        DirectoryEncrypt.DecryptDirectory(dir, "pw", (m, v) => { }, (m, v) => { });
        Assert.Equal("secret", File.ReadAllText(top));
        Assert.Equal("", File.ReadAllText(sub));
    }
}

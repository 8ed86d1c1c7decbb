using System.Collections.Generic;
using System.IO;
using Xunit;

public class PatchTests
{
    [Fact]
    public void DiffMD5ListsChangedAndAddedFilesOnly()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "new.md5"), "a.bytes 111\nb.bytes 222\nc.bytes 333\n");
        File.WriteAllText(Path.Combine(dir, "old.md5"), "a.bytes 111\nb.bytes 999\nd.bytes 444\n");
        Dictionary<string, string> diff = PatchUtil.getDiffMD5(PatchUtil.getFullMD5(Path.Combine(dir, "new.md5")),
            PatchUtil.getFullMD5(Path.Combine(dir, "old.md5")));
        Assert.Equal(new Dictionary<string, string> { { "b.bytes", "222" }, { "c.bytes", "333" } }, diff);
        Assert.Empty(PatchUtil.getFullMD5(Path.Combine(dir, "missing.md5")));
    }
}

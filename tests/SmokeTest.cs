using Xunit;

public class SmokeTest
{
    [Fact]
    public void TitleSceneStarts()
    {
        string output = Play.Run("", "show");
        Assert.Contains("[scene] TitleScene", output);
    }
}

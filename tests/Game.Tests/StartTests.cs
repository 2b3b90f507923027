using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheLoginScreen()
    {
        string output = GameRun.Play("assets/scenario.json", "frames 60\ndump");
        Assert.Contains("LoginView", output);
    }
}

using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartLoadsTheTownAndTypesTutorialOne()
	{
		using (Game game = new Game())
		{
			game.Do("wait 5");
			string screen = game.Screen;
			Assert.Contains("/Canvas/HelperGUI/dialog1/text: Hello", screen);
			Assert.Contains("[button] /Canvas/TitleGUI/start", screen);
			game.Do("click /Canvas/TitleGUI/start", "wait 1");
			Assert.DoesNotContain("/Canvas/TitleGUI/start", game.Screen);
		}
	}
}

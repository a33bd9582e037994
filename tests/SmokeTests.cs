using Xunit;
namespace Game.Tests
{
    public class SmokeTests : Play
    {
        [Fact]
        public void RaceHudRisesWithGasHeld()
        {
            Do("tap Garage", "wait 5", "tap Play", "wait 5", "hold Gas", "wait 3");
            Assert.Equal("main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(int.Parse(TextOf("Speed")) > 30);
        }
    }
}

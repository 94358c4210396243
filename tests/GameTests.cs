/*
 * Plays the example game with no screen, starting from Play.StartGame. Play.Do feeds it drops,
 * clicks, keys and axis values, and PlayerLoop.Run advances game time. The tests then check the
 * current state, the time scale, and the coins, lives, plant stage and panels that the game shows.
 * Some tests read a private field by reflection, or destroy an object part way through a run, to
 * check values and cases that the screen does not show.
 */
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameTests
    {
        [Fact]
        public void DropsSpawnWithinTheSpawnerAndVanishAfterFiveSeconds()
        {
            Play.StartGame();
            // The drop found here spawned within the first second. At 4 seconds it is still live,
            // and by 7 seconds it is gone, which brackets a life of five seconds.
            PlayerLoop.Run(1f);

            GameObject drop = PlayerLoop.Objects.First(o => o.name.EndsWith("(Clone)") && o.GetComponent<Collider2D>() != null);
            Assert.Contains(drop.name, new[] { "good(Clone)", "big(Clone)", "bad(Clone)" });
            // Drops spread across the spawner's width, here from -8 to 8.
            Assert.InRange(drop.transform.position.x, -8f, 8f);
            PlayerLoop.Run(3f);
            Assert.True(drop && drop.GetComponent<Collider2D>().enabled);
            PlayerLoop.Run(3f);
            Assert.False(drop);
        }

        [Fact]
        public void MoreCoinsGiveLongerGapsBetweenDrops()
        {
            Play.StartGame();
            CoinSystem.Instance.SumCoin(15);
            PlayerLoop.Run(0.8f);

            // Nothing on screen shows the spawn gap, so _spawnTime is read by reflection. With 15
            // coins it is expected to be the range 0.6 to 1.0 seconds; the boxed Vector2 is
            // compared field by field.
            object gap = typeof(DropsSpawn).GetField("_spawnTime", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(Play.Object("Spawner").GetComponent<DropsSpawn>());
            Assert.Equal(new Vector2(0.6f, 1.0f), gap);
        }

        [Fact]
        public void CatchingDropsAndSpaceChangeCoinsAndLives()
        {
            Play.StartGame();
            Play.Drop("good");
            Play.Drop("big");

            // A good drop and a big drop give 11 coins together. Space then adds one coin and
            // takes one of the three lives.
            Play.Do("catch good");
            Play.Do("catch big");
            Assert.True(Play.Says("coins 11"));
            Play.Do("key Space");
            Assert.True(Play.Says("coins 12"));
            Assert.True(Play.Says("lives 2"));
        }

        [Fact]
        public void NoLivesLeftIsGameOverWhereRestartPlaysAgainAndQuitLeaves()
        {
            Play.StartGame();
            Play.Drop("bad");
            // A bad drop costs one life. Taking the last two reaches GameOverState with time
            // stopped at scale 0.
            Play.Do("catch bad");
            Assert.True(Play.Says("lives 2"));
            LifeSystem.Instance.RestLife(2);
            Assert.Equal("GameOverState", Play.State);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Play.Says("panels GameOver"));
            Assert.True(Play.Says("lives 0"));

            // Restart brings play back at full speed with three lives.
            Play.Do("click Restart");
            PlayerLoop.Run(1.5f);
            Assert.Equal("GameState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("panels HUD"));
            Assert.True(Play.Says("lives 3"));

            // All three lives are lost again before Quit. This checks that Quit also restores a
            // time scale of 1 on its way back to the menu.
            LifeSystem.Instance.RestLife(3);
            Play.Do("click Quit");
            PlayerLoop.Run(1.5f);
            Assert.Equal("MenuState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("panels Intro"));
        }

        [Fact]
        public void PlantGrowsAStageAfterATransitionPastThirtyAndSixtyCoins()
        {
            Play.StartGame();
            Assert.True(Play.Says("plant 1/3"));

            // 31 coins is past thirty, so play slows to a scale of 0.05 under the Transition
            // panel. 3.5 seconds later the plant shows stage 2 of 3.
            CoinSystem.Instance.SumCoin(31);
            Assert.Equal("TransitionState", Play.State);
            Assert.Equal(0.05f, Time.timeScale);
            Assert.True(Play.Says("panels Transition"));
            PlayerLoop.Run(3.5f);
            Assert.Equal("GameState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("plant 2/3"));

            // Thirty more coins make 61, past sixty, which brings stage 3.
            CoinSystem.Instance.SumCoin(30);
            Assert.Equal("TransitionState", Play.State);
            PlayerLoop.Run(3.5f);
            Assert.Equal("GameState", Play.State);
            Assert.True(Play.Says("plant 3/3"));
        }

        [Fact]
        public void ATransitionLeftMidwayStaysLeftAndOneWithoutItsObjectStillEndsInPlay()
        {
            Play.StartGame();
            CoinSystem.Instance.SumCoin(31);
            // Escape during the transition pauses the game. The transition's time does not bring
            // play back, so the game is still paused 3.5 seconds later.
            Play.Do("key Escape");
            PlayerLoop.Run(3.5f);
            Assert.Equal("PauseState", Play.State);
            Assert.True(Play.Says("panels Pause"));

            Play.Do("click Continue");
            // With the Transition object destroyed, the next transition must still end in
            // GameState at full speed.
            UnityEngine.Object.Destroy(Play.Object("States/Game/Transition"));
            CoinSystem.Instance.SumCoin(30);
            PlayerLoop.Run(3.5f);
            Assert.Equal("GameState", Play.State);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void AJumpPastSixtyFromTheFirstStageShowsTheLastWithoutATransition()
        {
            Play.StartGame();

            // 62 coins from the first stage pass both thresholds at once, so the last stage shows
            // straight away and no TransitionState comes between.
            CoinSystem.Instance.SumCoin(62);

            Assert.Equal("GameState", Play.State);
            Assert.True(Play.Says("plant 3/3"));
        }

        [Fact]
        public void PauseButtonEscapeContinueAndQuit()
        {
            Play.StartGame();

            // Pause slows time to 0.05 rather than stopping it, and Escape switches between pause
            // and play.
            Play.Do("click Pause");
            Assert.Equal("PauseState", Play.State);
            Assert.Equal(0.05f, Time.timeScale);
            Assert.True(Play.Says("panels Pause"));
            Play.Do("key Escape");
            Assert.Equal("GameState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("panels HUD"));
            Play.Do("key Escape");
            Assert.Equal("PauseState", Play.State);
            Play.Do("click Continue");
            Assert.Equal("GameState", Play.State);

            Play.Do("click Pause");
            // Quit from pause reaches MainMenu after 1.5 seconds of play, with the time scale back
            // at 1.
            Play.Do("click Quit");
            PlayerLoop.Run(1.5f);
            Assert.Equal("MenuState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("scene MainMenu"));
        }

        [Fact]
        public void RestartFromPauseReloadsTheGameAndRefusesASecondChange()
        {
            Play.StartGame();
            CoinSystem.Instance.SumCoin(5);
            Play.Do("click Pause");

            // A second Restart while the first reload is pending is refused, with a message
            // written to the console. After the reload the coins are back to 0.
            Play.Do("click Restart");
            Assert.Contains("Main scene is already changing", Play.Console(() => Play.Do("click Restart")));
            PlayerLoop.Run(1.5f);

            Assert.Equal("GameState", Play.State);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Play.Says("coins 0"));
        }

        [Fact]
        public void AxisMovesAndTurnsThePlayer()
        {
            Play.StartGame();

            // An axis value of 1 gives a speed of 5.00 to the right. When the axis goes back to 0
            // the player keeps facing left, so the facing follows the last motion.
            Play.Do("axis 1");
            PlayerLoop.Run(1f);
            Assert.True(Play.Says("player vx 5.00, facing right, Moving on"));
            Play.Do("axis -1");
            PlayerLoop.Run(0.1f);
            Assert.Contains("facing left, Moving on", Host.Status());
            Play.Do("axis 0");
            PlayerLoop.Run(0.1f);
            Assert.True(Play.Says("player vx 0.00, facing left, Moving off"));
        }

        [Fact]
        public void PointerDownOnAButtonPlaysItsSound()
        {
            Play.Start();

            // Pressing a button writes that button's sound line to the console.
            Assert.Contains("Sound: Credits plays", Play.Console(() => Play.Do("click Credits")));
        }

        [Fact]
        public void TransitionVideoRemovesItsParentAfterItsLength()
        {
            Play.StartGame();
            // The video parent still exists at 1.2 seconds and is gone by 2.4, so the length the
            // host gives the clip falls in between.
            GameObject parent = Play.Object("TransitionVideoParent");

            PlayerLoop.Run(1.2f);
            Assert.True(parent);
            PlayerLoop.Run(1.2f);
            Assert.False(parent);
        }

        [Fact]
        public void EscapeIsTheBackButtonOnAndroidOnly()
        {
            // On the desktop player, Escape in the menu leaves the loop running. On Android,
            // Escape goes back from Credits to the menu. Pressed in the menu, it quits through
            // Application.Quit, which stops the player loop.
            Play.Start();
            Play.Do("key Escape");
            Assert.True(PlayerLoop.Running);

            Play.Start(android: true);
            Play.Do("click Credits");
            Play.Do("key Escape");
            PlayerLoop.Run(1.5f);
            Assert.Equal("MenuState", Play.State);
            Assert.True(Play.Says("panels Intro"));
            Play.Do("key Escape");
            Assert.False(PlayerLoop.Running);
        }
    }
}

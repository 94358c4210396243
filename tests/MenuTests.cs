/*
 * Checks the main menu end to end. Each test boots a fresh player with Play.Start, clicks buttons
 * through Play.Do and advances time with PlayerLoop.Run. It then reads the navigation state,
 * scene, shown panels and console. The tests share one process-wide player, so they run one at a
 * time.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartEntersTheMenuWithOneManagerAndTheIntroShown()
        {
            // The opposite values are set first, so the last three asserts show that Start itself
            // frees the cursor and keeps the screen awake.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;

            Play.Start();

            Assert.IsType<MenuState>(NavigationStateMachine.Instance.State);
            Assert.Equal((int)Scenes.Index.MainMenu, SceneChangerManager.Instance.MainScene.buildIndex);
            Assert.Equal(1, Play.Count<NavigationStateMachine>());
            Assert.Equal(1, Play.Count<SceneChangerManager>());
            Assert.True(Play.Shown("Intro"));
            Assert.Equal(CursorLockMode.None, Cursor.lockState);
            Assert.True(Cursor.visible);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        }

        [Fact]
        public void PlayShowsTheLoadingPanelThenTheGame()
        {
            Play.Start();

            Play.Do("click Play");
            Assert.True(Play.Shown("Loading"));
            Assert.False(Play.Shown("Intro"));
            // After 2.5 seconds the menu is still the scene; the further 3.5 seconds (6 in all)
            // let the Game scene load.
            PlayerLoop.Run(2.5f);
            Assert.Equal(Scenes.Index.MainMenu, Play.Scene);
            PlayerLoop.Run(3.5f);

            Assert.Equal(Scenes.Index.Game, Play.Scene);
            Assert.Equal("GameState", Play.State);
            Assert.True(Play.Shown("HUD"));
        }

        [Fact]
        public void CreditsThenBackReturnsToTheIntro()
        {
            Play.Start();

            Play.Do("click Credits");
            Assert.True(Play.Shown("Credits"));
            Assert.False(Play.Shown("Intro"));
            Play.Do("click Back");
            PlayerLoop.Run(1.5f);

            Assert.Equal("MenuState", Play.State);
            Assert.True(Play.Shown("Intro"));
            Assert.False(Play.Shown("Credits"));
            // Host.Execute is called directly because Play.Do fails on any refusal; here the
            // refusal is the expected result.
            Assert.Equal("No button Back is shown.", Host.Execute("click Back"));
        }

        [Fact]
        public void ExitQuitsTheApplication()
        {
            Play.Start();

            // The click runs inside Play.Console so its console output is captured.
            string console = Play.Console(() => Play.Do("click Exit"));

            Assert.Contains("Application.Quit", console);
            Assert.False(PlayerLoop.Running);
        }
    }
}

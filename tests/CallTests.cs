/*
 * Drives the game's public calls with no screen, through the Play helper and the player loop, and
 * then checks the navigation state machine's state, the loaded scenes and what the game shows,
 * such as its open panels. Each test first calls Play.Start, so it begins in the MainMenu scene.
 * PlayerLoop.Run then advances game time, so that queued scene loads, timed waits and state
 * endings are due before the asserts run. Static hooks are undone in a finally block, so that no
 * test leaks into the next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The public calls with no screen, on the managers that the example's MainMenu scene makes.
    /// </summary>
    public class CallTests
    {
        [Fact]
        public void OptionsShowsItsPanelAndEndReturnsToTheMenu()
        {
            Play.Start();

            States.SetState(States.Index.Menu_Options);
            Assert.IsType<OptionsState>(NavigationStateMachine.Instance.State);
            Assert.True(Play.Says("panels Options"));
            // End does not return to the menu at once. Running the loop for 1.5 seconds of game
            // time lets the return finish before the state is checked.
            NavigationStateMachine.Instance.State.End();
            PlayerLoop.Run(1.5f);

            Assert.IsType<MenuState>(NavigationStateMachine.Instance.State);
            Assert.True(Play.Says("panels Intro"));
        }

        [Fact]
        public void ChargeAdditiveScenesReplacesThemOneAtATimeAndRefusesACallWhileRunning()
        {
            Play.Start();
            SceneChangerManager manager = SceneChangerManager.Instance;

            // The second call comes while the first load is still running, so it is refused. Its
            // task is therefore already complete, and the Game scene never joins the list.
            Task first = manager.ChargeAdditiveScenes(Scenes.Index.Loading);
            Assert.True(manager.ChargeAdditiveScenes(Scenes.Index.Game).IsCompleted);
            // After 0.3 seconds the Loading scene is the second loaded scene, and MainMenu stays
            // at index 0.
            PlayerLoop.Run(0.3f);
            Assert.True(first.IsCompleted);
            Assert.Equal(2, SceneManager.sceneCount);
            Assert.Equal((int)Scenes.Index.Loading, SceneManager.GetSceneAt(1).buildIndex);

            // After the list of two Loading scenes, the loop counts three scenes, the manager
            // tracks two additive ones, and the main scene is still MainMenu.
            Task list = manager.ChargeAdditiveScenes(new List<Scenes.Index> { Scenes.Index.Loading, Scenes.Index.Loading });
            PlayerLoop.Run(0.5f);
            Assert.True(list.IsCompleted);
            Assert.Equal(3, SceneManager.sceneCount);
            Assert.Equal(2, manager.AdditiveScenes.Count);
            Assert.Equal(Scenes.Index.MainMenu, Play.Scene);
        }

        [Fact]
        public void LoadSceneAndStateLoadsThenSetsTheStateAndDropsASecondCall()
        {
            Play.Start();
            NavigationStateMachine machine = NavigationStateMachine.Instance;

            // The second call arrives while the first load is pending, so it is dropped. The state
            // stays MenuState until the load finishes in a later frame; then the Game state passed
            // with the load takes over.
            machine.LoadSceneAndState((int)Scenes.Index.Game, States.GetState(States.Index.Game_Game));
            machine.LoadSceneAndState((int)Scenes.Index.Loading, new NullState(machine));
            Assert.IsType<MenuState>(machine.State);
            PlayerLoop.Run(0.3f);

            Assert.Equal(Scenes.Index.Game, Play.Scene);
            Assert.IsType<GameState>(machine.State);
            Assert.True(Play.Says("panels HUD"));
        }

        [Fact]
        public void SetPrevStateSwitchesBackAndStateChangedTellsEachNewState()
        {
            Play.Start();
            NavigationStateMachine machine = NavigationStateMachine.Instance;
            State menu = machine.State;
            List<State> told = new List<State>();
            // StateChanged is static, so the listener is removed in finally. Otherwise it would
            // keep hearing other tests even when an assert here fails.
            StateMachine.OnStateChanged listener = told.Add;
            StateMachine.StateChanged += listener;
            try
            {
                States.SetState(States.Index.Menu_Credits);
                State credits = machine.State;
                machine.SetPrevState();

                Assert.Same(menu, machine.State);
                Assert.Same(credits, machine.PrevState);
                // Both switches, forward to Credits and back to the menu, are reported, and in
                // that order.
                Assert.Equal(new[] { credits, menu }, told);
            }
            finally
            {
                StateMachine.StateChanged -= listener;
            }
        }

        [Fact]
        public void GetStateBuildsEachStateWithoutSwitching()
        {
            Play.Start();
            State current = NavigationStateMachine.Instance.State;
            // Each index builds its own state type. The State index and an out-of-range value such
            // as 99 both fall back to the plain State.
            Dictionary<States.Index, Type> expected = new Dictionary<States.Index, Type>
            {
                { States.Index.Menu_MainMenu, typeof(MenuState) },
                { States.Index.Menu_Credits, typeof(CreditsState) },
                { States.Index.Menu_Options, typeof(OptionsState) },
                { States.Index.Menu_Loading, typeof(LoadingState) },
                { States.Index.Game_Game, typeof(GameState) },
                { States.Index.Game_Pause, typeof(PauseState) },
                { States.Index.Game_GameOver, typeof(GameOverState) },
                { States.Index.Game_Transition, typeof(TransitionState) },
                { States.Index.State, typeof(State) },
                { (States.Index)99, typeof(State) },
            };

            foreach (KeyValuePair<States.Index, Type> pair in expected)
            {
                Assert.Equal(pair.Value, States.GetState(pair.Key).GetType());
            }
            // GetState only builds a state: the machine still holds the same current object as
            // before.
            Assert.Same(current, NavigationStateMachine.Instance.State);
        }

        [Fact]
        public void ScenesMapEverySpellingAndAnUnknownOneToNull()
        {
            // The first spelling in each list is the name that GetIndexName gives back. "Credits"
            // has no scene of its own and maps to Null.
            Dictionary<Scenes.Index, string[]> spellings = new Dictionary<Scenes.Index, string[]>
            {
                { Scenes.Index.MainMenu, new[] { "MainMenu", "Menu", "Intro", "mainmenu", "menu", "intro", "mainMenu", "Mainmenu" } },
                { Scenes.Index.Game, new[] { "Game", "game", "GAME" } },
                { Scenes.Index.Loading, new[] { "Loading", "loading", "Load", "load", "Cargar", "cargar", "Cargando", "cargando" } },
                { Scenes.Index.Null, new[] { "Null", "Credits" } },
            };

            foreach (KeyValuePair<Scenes.Index, string[]> pair in spellings)
            {
                Assert.All(pair.Value, name => Assert.Equal(pair.Key, Scenes.GetIndex(name)));
                Assert.Equal(pair.Value[0], Scenes.GetIndexName(pair.Key));
            }
            // An index with no name, 7 here, also comes back as "Null".
            Assert.Equal("Null", Scenes.GetIndexName((Scenes.Index)7));
        }

        [Fact]
        public void NullStateEndOfItsOwnStaysButEndWithANextStateSwitches()
        {
            Play.Start();
            NavigationStateMachine machine = NavigationStateMachine.Instance;
            NullState none = new NullState(machine);
            machine.SetState(none);

            // End with no next state leaves the NullState in place. End with a next state switches
            // to that state, and the panels then show Intro and Credits together.
            none.End();
            Assert.Same(none, machine.State);
            none.End(new CreditsState(machine));
            Assert.IsType<CreditsState>(machine.State);
            Assert.True(Play.Says("panels Intro,Credits"));
        }

        [Fact]
        public void DropsBaseHidesOnContactAndIsRemovedHalfASecondLater()
        {
            Play.Start();
            GameObject drop = new GameObject("drop");
            drop.AddComponent<SpriteRenderer>();
            drop.AddComponent<BoxCollider2D>();
            drop.AddComponent<DropsBase>();

            // On contact the drop hides its renderer and turns off its collider at once.
            drop.SendMessage("OnTriggerEnter2D", null);
            Assert.False(drop.GetComponent<Renderer>().enabled);
            Assert.False(drop.GetComponent<Collider2D>().enabled);
            // The drop still exists at 0.3 seconds and is gone by 0.7, so it is removed in
            // between, at the half second the test name gives.
            PlayerLoop.Run(0.3f);
            Assert.True(drop);
            PlayerLoop.Run(0.4f);
            Assert.False(drop);
        }
    }
}

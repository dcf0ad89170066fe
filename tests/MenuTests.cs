using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Pulsar;
using Xunit;

/// <summary>The start and the menus, driven through the ScreenManager with the controller stand-in.</summary>
[Collection("Game")]
public class MenuTests
{
    readonly GameFixture fixture;
    readonly ScreenManager manager;

    public MenuTests(GameFixture fixture)
    {
        this.fixture = fixture;
        manager = fixture.ScreenManager;
        Guide.IsTrialMode = true;
    }

    [Fact]
    public void StartShowsTheSplashThenPressStartWhichLoadsSavedDataAndOpensTheMainMenu()
    {
        // These are the fixture's first screens, in the order they were added.
        Assert.Equal(new[] { typeof(BackgroundScreen), typeof(PressStartScreen), typeof(LogoSplashScreen) }, fixture.InitialScreens);
        // Saving 0.4 and then setting 1 shows when saved data is loaded back: the value stays 1
        // through 350 frames of splash and is 0.4 after 100 more.
        Options.musicVolume = 0.4f;
        Pulsar.Game.storage.StartSaveData();
        Options.musicVolume = 1;

        // The stack is rebuilt by hand so that the start sequence runs again from the splash.
        foreach (GameScreen screen in manager.GetScreens())
            manager.RemoveScreen(screen);
        PressStartScreen pressStart = new PressStartScreen();
        manager.AddScreen(new BackgroundScreen());
        manager.AddScreen(pressStart);
        manager.AddScreen(new LogoSplashScreen());

        Drive.Frames(manager, 350);
        Assert.IsType<LogoSplashScreen>(Drive.Top(manager));
        Assert.Equal(1, Options.musicVolume);
        Drive.Frames(manager, 100);
        Assert.Equal(0.4f, Options.musicVolume);

        // After 5000 frames the splash is gone and press start is the active top screen.
        Drive.Frames(manager, 5000);
        Assert.Same(pressStart, Drive.Top(manager));
        Assert.True(pressStart.IsActive);

        Drive.Press(manager, Keys.P);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));

        // A press seen just before another player is chosen is not new on every later frame.
        int playerID = Pulsar.Game.playerID;
        // The earlier Z is read while no player is chosen. Player 2 then holds nothing, so
        // MenuSelect must not report a fresh press.
        InputState input = new InputState();
        Pulsar.Game.playerID = -1;
        VirtualController.Update(new KeyboardState(Keys.Z));
        input.Update();
        Pulsar.Game.playerID = 2;
        VirtualController.Update(new KeyboardState());
        input.Update();
        // playerID is restored before the assertion so that later tests keep the fixture's player.
        Pulsar.Game.playerID = playerID;
        Assert.False(input.MenuSelect);
    }

    [Fact]
    public void MainMenuSelectionWrapsAndExitAsksFirst()
    {
        Drive.Show(manager, new MainMenuScreen());
        // Six moves down come back round to the first entry, so Z opens track select.
        for (int i = 0; i < 6; i++)
            Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Assert.IsType<TrackSelectScreen>(Drive.Top(manager));

        Drive.Show(manager, new MainMenuScreen());
        // T from the first entry wraps to the last entry, exit, which first opens a confirmation
        // box.
        Drive.Press(manager, Keys.T);
        Drive.Press(manager, Keys.Z);
        Assert.IsType<MessageBoxScreen>(Drive.Top(manager));
        // X declines the exit and returns to the main menu once the box has closed.
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));

        // The framework's private _shouldExit flag shows whether Exit was requested without
        // stopping the shared game.
        FieldInfo shouldExit = typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
        // The selection is still on exit: the first Z only opens the box, and the second confirms
        // it and sets the flag.
        Drive.Press(manager, Keys.Z);
        Assert.False((bool)shouldExit.GetValue(fixture.Game));
        Drive.Press(manager, Keys.Z);
        Assert.True((bool)shouldExit.GetValue(fixture.Game));
        // Reset so the shared game keeps running for the other tests.
        shouldExit.SetValue(fixture.Game, false);
    }

    [Fact]
    public void OptionsVolumeStepsWrapsAndIsSavedOnLeaving()
    {
        Options.musicVolume = 0.9f;
        OptionsMenuScreen options = new OptionsMenuScreen();
        Drive.Show(manager, new MainMenuScreen(), options);
        MenuEntry entry = (MenuEntry)typeof(OptionsMenuScreen).GetField("musicVolumeMenuEntry", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(options);

        // From 0.9, Z on the volume entry steps up to 1; pressed again at 1, it wraps to 0.
        Drive.Press(manager, Keys.Z);
        Assert.Equal(1, Options.musicVolume, 3);
        Drive.Press(manager, Keys.Z);
        Assert.Equal(0, Options.musicVolume);
        // H steps up by a tenth. From 0.1, two F presses go to 0 and then wrap to 1.
        Drive.Press(manager, Keys.H);
        Assert.Equal(0.1f, Options.musicVolume, 3);
        Drive.Press(manager, Keys.F);
        Drive.Press(manager, Keys.F);
        Assert.Equal(1, Options.musicVolume);

        // Stepping down from 100 shows every tenth, reaches silence, then wraps to 100.
        foreach (int shown in new[] { 90, 80, 70, 60, 50, 40, 30, 20, 10, 0, 100, 90, 80 })
        {
            Drive.Press(manager, Keys.F);
            Assert.Equal("Music Volume: " + shown, entry.Text);
            Assert.Equal(shown / 100f, Options.musicVolume, 3);
        }

        // Leaving saves the volume. Loading after setting 0.5 brings back 0.8, the last value
        // shown.
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));
        Options.musicVolume = 0.5f;
        Pulsar.Game.storage.StartLoadData();
        Assert.Equal(0.8f, Options.musicVolume, 3);
    }

    [Fact]
    public void CreditsControlsAndPurchaseEachReturnToTheMainMenu()
    {
        Drive.Show(manager, new MainMenuScreen(), new CreditsMenuScreen());
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));

        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Assert.IsType<ControlsScreen>(Drive.Top(manager));
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));

        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Assert.IsType<CannotPurchaseScreen>(Drive.Top(manager));
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));

        // The description screen answers the B of the chosen player's pad only.
        Options.playerID = 1;
        Drive.Show(manager, new MainMenuScreen(), new DescriptionScreen());
        Drive.Press(manager, Keys.X);
        // The first X arrives while player 1 is chosen and must be ignored; with player 0 chosen,
        // the next X closes the screen.
        Options.playerID = 0;
        Assert.IsType<DescriptionScreen>(Drive.Top(manager));
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));
    }

    [Fact]
    public void SoundSetStepsAndWrapsBothWays()
    {
        Options.selectedTrack = 1;
        Drive.Show(manager, new MainMenuScreen(), new TrackSelectScreen());

        // G moves to the set entry and H raises it from 1 to 2.
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.H);
        Assert.Equal(2, Options.selectedTrack);
        // Two F presses go from 2 to 1 and then wrap below 1 to 7.
        Drive.Press(manager, Keys.F);
        Drive.Press(manager, Keys.F);
        Assert.Equal(7, Options.selectedTrack);
        // Z on the same entry steps up and wraps 7 back to 1, and the level is expected to follow
        // the set.
        Drive.Press(manager, Keys.Z);
        Assert.Equal(1, Options.selectedTrack);
        Assert.Equal(1, Options.level);

        // Two more moves down and Z lead back to the main menu.
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Drive.Frames(manager, 1500);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));
    }
}

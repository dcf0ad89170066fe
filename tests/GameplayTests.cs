using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;
using Pulsar;
using Xunit;

/// <summary>A sound set played through GameplayScreen, edited with the controller stand-in.</summary>
[Collection("Game")]
public class GameplayTests
{
    readonly ScreenManager manager;
    GameplayScreen game;

    public GameplayTests(GameFixture fixture)
    {
        manager = fixture.ScreenManager;
        // xUnit builds an instance per test, so these resets run before each one. IsTrialMode can
        // be set here only because the stub exposes its setter to this assembly.
        Guide.IsTrialMode = true;
        GameplayScreen.trialTimerActivated = false;
        GameplayScreen.paused = false;
        InputHandler.justFinishedPause = false;
    }

    void Play(int track)
    {
        Options.selectedTrack = track;
        Options.AssignLevelBasedOnSelectedTrack();
        // Show gives both menus 2.5 s to transition on, and A picks the selected track. The next 3
        // s let the gameplay screen load and come on top; otherwise Assert.IsType fails.
        Drive.Show(manager, new MainMenuScreen(), new TrackSelectScreen());
        Drive.Press(manager, Keys.Z);
        Drive.Frames(manager, 3000);
        game = Assert.IsType<GameplayScreen>(Drive.Top(manager));
    }

    /// <summary>
    /// seqs holds one sequence per row and pnotes one note per step.
    /// </summary>
    static float Energy(int step, int row) => GameplayScreen.seqs[row].pnotes[step].energy;

    /// <summary>
    /// Keeps the keys down for the whole time, then releases them for one 50 ms frame so the next
    /// press is new. With 0 ms it only releases.
    /// </summary>
    static void Hold(ScreenManager manager, double milliseconds, params Keys[] keys)
    {
        VirtualController.Update(new KeyboardState(keys));
        Drive.Frames(manager, milliseconds);
        VirtualController.Update(new KeyboardState());
        Drive.Frames(manager, 50);
    }

    /// <summary>
    /// GetField gives null for a name that does not match, and then the GetValue call throws.
    /// </summary>
    T Field<T>(string name) => (T)typeof(GameplayScreen).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);

    [Fact]
    public void PlayLoadsTheSoundSetAndLoopsItsRowsAtItsTempo()
    {
        Play(2);
        Assert.Equal(124, MusicTimer.bpm);
        // Sound set 2's first 16 cue names fill the 16 rows in order.
        Assert.Equal(new Scene_2().GetCueNames().Take(16), GameplayScreen.seqs.Select(s => s.cueName));
        Assert.All(GameplayScreen.seqs, s => Assert.True(s.playingLooping));
        Assert.NotNull(Pulsar.Game.audioManager.soundBank.GetCue("melodic_4"));

        // Outside the loop builder there is no cursor to hide after ten idle seconds.
        Options.playMode = PlayMode.feedback;
        try
        {
            Play(1);
            // Only a run without an exception is checked here: eleven 1 s frames pass the ten idle
            // seconds.
            Drive.Frames(manager, 11000, 1000);
        }
        finally
        {
            // Options is static, so the play mode is put back even if the run throws.
            Options.playMode = PlayMode.loopBuilder;
        }
    }

    [Fact]
    public void ThePadAddsPaintsModulatesAndClearsNotes()
    {
        Play(1);
        Drive.Press(manager, Keys.Z);
        // The cursor starts at step 16, row 8. Step 16 is note 0 of the row's second 16-step list.
        Assert.Equal(100, Energy(16, 8));
        Assert.True(GameplayScreen.seqs[8].sequenceList[1].note[0]);

        Drive.Press(manager, Keys.H);
        Drive.Press(manager, Keys.Z);
        // The right stick, held down for 300 ms, lowers the new note's energy without reaching 10.
        Hold(manager, 300, Keys.K);
        Assert.InRange(Energy(17, 8), 10, 99);
        Assert.Equal(Energy(17, 8) / 100, GameplayScreen.seqs[8].pnotes[17].volume);

        Drive.Press(manager, Keys.X);
        Assert.Equal(0, Energy(17, 8));

        // A held while the left stick pushes right paints each cell the cursor crosses.
        Hold(manager, 800, Keys.Z, Keys.D);
        Assert.True(Energy(19, 8) > 0 && Energy(20, 8) > 0);

        Drive.Press(manager, Keys.Q);
        // The left trigger clears all 32 steps of the cursor's row.
        Assert.All(Enumerable.Range(0, 32), step => Assert.Equal(0, Energy(step, 8)));
        Assert.False(GameplayScreen.seqs[8].sequenceList[1].note[0]);

        // A held while the D-pad steps left paints every cell entered; B held while it steps back clears them.
        int x = Field<int[]>("cursorCell")[0];
        foreach ((Keys button, Keys step, float energy) in new[] { (Keys.Z, Keys.F, 100f), (Keys.X, Keys.H, 0f) })
        {
            VirtualController.Update(new KeyboardState(button));
            Drive.Frames(manager, 50);
            // Between steps only the button stays down, so each D-pad step is a fresh press. Three
            // steps left, then three back, cover cells x - 3 to x.
            for (int i = 0; i < 3; i++)
            {
                VirtualController.Update(new KeyboardState(button, step));
                Drive.Frames(manager, 50);
                VirtualController.Update(new KeyboardState(button));
                Drive.Frames(manager, 50);
            }
            Hold(manager, 0);
            Assert.All(Enumerable.Range(x - 3, 4), cell => Assert.Equal(energy, Energy(cell, 8)));
        }
    }

    [Fact]
    public void AnAreaMarkedWithXIsRepeatedWithYAndClearedWithB()
    {
        Play(1);
        game.AddNoteAtCursorCell();
        game.SelectCellDown();
        game.AddNoteAtCursorCell();
        GameplayScreen.seqs[9].pnotes[16].energy = 40;
        game.SelectCellUp();

        // X held while the D-pad goes right, then down, marks the 2 by 2 area from step 16, row 8
        // to step 17, row 9.
        VirtualController.Update(new KeyboardState(Keys.C));
        Drive.Frames(manager, 50);
        VirtualController.Update(new KeyboardState(Keys.C, Keys.H));
        Drive.Frames(manager, 50);
        VirtualController.Update(new KeyboardState(Keys.C, Keys.G));
        Drive.Frames(manager, 50);
        VirtualController.Update(new KeyboardState());
        Drive.Frames(manager, 50);
        Assert.True(game.isAreaDefined);

        // Y copies the area to steps 18 and 19 with its energies (40 stays 40). B then clears the
        // copy and not the original, so the marked area moved onto the copy.
        Drive.Press(manager, Keys.V);
        Assert.Equal(100, Energy(18, 8));
        Assert.Equal(40, Energy(18, 9));
        Assert.Equal(0, Energy(19, 8));

        Drive.Press(manager, Keys.X);
        Assert.False(game.isAreaDefined);
        Assert.Equal(0, Energy(18, 8) + Energy(18, 9));
        Assert.Equal(100, Energy(16, 8));
    }

    [Fact]
    public void TheCursorCellFollowsTheGridAcrossTheBlockGaps()
    {
        Play(1);
        (Vector2 pos, int step, int row)[] cells =
        {
            (new Vector2(154, 115), 0, 0),
            (new Vector2(154 + 30 * 5 + 10, 115 + 28 * 4 + 8 + 10), 5, 4),
            (new Vector2(154 + 30 * 31 + 10, 115 + 28 * 15 + 24 + 10), 31, 15),
        };
        // Row 4 sits 8 pixels and row 15 sits 24 pixels below the plain 28-pixel spacing. Columns
        // have no gaps, so step 31, row 15 is at (154 + 930 + 10, 115 + 420 + 24 + 10) = (1094,
        // 569), and the 10 keeps each point inside its cell.
        foreach (var cell in cells)
        {
            game.cursor.pos = cell.pos;
            Drive.Frames(manager, 50);
            game.AddNoteAtCursorCell();
            Assert.Equal(100, Energy(cell.step, cell.row));
        }
        // Step 5, row 4 keeps its note, so only the part around the last cursor cell is cleared.
        game.ClearSection();
        Assert.Equal(0, Energy(31, 15));
        Assert.Equal(100, Energy(5, 4));
    }

    [Fact]
    public void BelowTheGridALoopStartsWithAAndStopsWithB()
    {
        Play(1);
        // From row 8, nine D-pad downs pass row 15 into the loop controls below the grid, where A
        // adds no note.
        for (int i = 0; i < 9; i++)
            Drive.Press(manager, Keys.G);
        Sequence[] loops = Field<Sequence[]>("loops");

        Drive.Press(manager, Keys.Z);
        Assert.True(loops[1].playingLooping);
        Assert.Equal(0, Energy(16, 15));
        Drive.Press(manager, Keys.X);
        Assert.False(loops[1].playingLooping);
    }

    [Fact]
    public void ANoteAboutToPlayPulses()
    {
        Play(1);
        game.AddNoteAtCursorCell();
        KSprite pulse = Field<KSprite[,]>("playingNotes")[16, 8];
        Assert.False(pulse.visible);

        // Counter 15 of bar 0 comes just before step 16, so the note there shows its sprite one
        // sixteenth ahead.
        MusicTimer.startOf16Note = true;
        MusicTimer.bar = 0;
        MusicTimer.note16Counter = 15;
        GameplayScreen.seqs[8].Update(Pulsar.Game.audioManager);
        Assert.True(pulse.visible);
    }

    [Fact]
    public void PauseMutesResumesAndGoesBackToTheMainMenu()
    {
        Play(1);
        Drive.Press(manager, Keys.P);
        Assert.IsType<PauseMenuScreen>(Drive.Top(manager));
        Assert.True(GameplayScreen.paused);
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 1000);
        Assert.Same(game, Drive.Top(manager));
        Assert.False(GameplayScreen.paused);

        // Back, four D-pad downs and A reach the main menu, and by then the audio engine is null.
        Drive.Press(manager, Keys.Back);
        for (int i = 0; i < 4; i++)
            Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Drive.Frames(manager, 3000);
        Assert.IsType<MainMenuScreen>(Drive.Top(manager));
        Assert.Null(Pulsar.Game.audioManager.audioEngine);
    }

    [Fact]
    public void TheTrialMutesSoundSetsTwoToSevenAfterAMinute()
    {
        Play(1);
        // Counted from Play, set 1 stays free past 60 s in trial mode. Set 3 trips the timer
        // between 57 and 59 s.
        Drive.Frames(manager, 61000, 1000);
        Assert.False(GameplayScreen.trialTimerActivated);

        Play(3);
        Drive.Frames(manager, 57000, 1000);
        Assert.False(GameplayScreen.trialTimerActivated);
        Drive.Frames(manager, 2000, 1000);
        Assert.True(GameplayScreen.trialTimerActivated);

        Drive.Press(manager, Keys.C);
        Assert.IsType<CannotPurchaseScreen>(Drive.Top(manager));
    }

    [Fact]
    public void TheMusicTimerCountsSixteenthsAndBars()
    {
        // At 120 bpm a sixteenth lasts 125 ms and a bar 2000 ms, and the first update starts both.
        MusicTimer timer = new MusicTimer();
        timer.Initialize(120);
        timer.Update(10, 10);
        Assert.True(MusicTimer.startOfBar && MusicTimer.startOf16Note);

        int sixteenths = 0;
        // The 10 ms steps up to 1970 ms cross fifteen sixteenth boundaries (125 to 1875 ms) and no
        // bar. The call at 1990 ms begins bar 1 and resets the counter.
        for (double t = 20; t < 1980; t += 10)
        {
            timer.Update(10, (float)t);
            Assert.False(MusicTimer.startOfBar);
            if (MusicTimer.startOf16Note)
                sixteenths++;
        }
        Assert.Equal(15, sixteenths);
        Assert.Equal(15, MusicTimer.note16Counter);

        timer.Update(10, 1990);
        Assert.True(MusicTimer.startOfBar);
        Assert.Equal(1, MusicTimer.bar);
        Assert.Equal(0, MusicTimer.note16Counter);
    }
}

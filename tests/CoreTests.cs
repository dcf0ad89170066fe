/*
 * Tests the screen manager's transitions, the save and load of grooves and options through the
 * storage folder, and how a note's energy sets its volume, all on the shared game fixture.
 * Drive.Frames steps time in 50 ms frames, so each timing check counts whole frames against the
 * test screen's 200 ms transitions. The storage tests change the static Pulsar.Game.noteData and
 * Options, which other tests in the collection also see.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Pulsar;
using Xunit;

[Collection("Game")]
public class CoreTests
{
    readonly GameFixture fixture;

    public CoreTests(GameFixture fixture) { this.fixture = fixture; }

    class TestScreen : GameScreen
    {
        public TestScreen(bool popup)
        {
            IsPopup = popup;
            TransitionOnTime = TimeSpan.FromMilliseconds(200);
            TransitionOffTime = TimeSpan.FromMilliseconds(200);
        }
    }

    [Fact]
    public void ScreensTransitionOnAreCoveredAndAreRemovedAfterExiting()
    {
        ScreenManager manager = new ScreenManager(fixture.Game);
        TestScreen below = new TestScreen(false);
        manager.AddScreen(below);

        // Two frames (t = 0 and 50) cover 100 of the 200 ms, so alpha is near half of 255. Three
        // more frames reach 250 ms and finish the transition.
        Drive.Frames(manager, 100);
        Assert.Equal(ScreenState.TransitionOn, below.ScreenState);
        Assert.InRange(below.TransitionAlpha, 100, 155);
        Drive.Frames(manager, 150);
        Assert.Equal(ScreenState.Active, below.ScreenState);
        Assert.Equal(255, below.TransitionAlpha);

        TestScreen popup = new TestScreen(true);
        manager.AddScreen(popup);
        Drive.Frames(manager, 300);
        Assert.Equal(ScreenState.Active, below.ScreenState);
        // A popup leaves the screen below Active but takes its input, so IsActive is false. Only
        // the non-popup cover hides it.
        Assert.False(below.IsActive);

        TestScreen cover = new TestScreen(false);
        manager.AddScreen(cover);
        Drive.Frames(manager, 300);
        Assert.Equal(ScreenState.Hidden, below.ScreenState);

        cover.ExitScreen();
        popup.ExitScreen();
        // After 100 ms the cover is still transitioning off. By 300 ms both exiting screens are
        // gone, and the last screen needs a further transition before it is active again.
        Drive.Frames(manager, 100);
        Assert.Contains(cover, manager.GetScreens());
        Drive.Frames(manager, 200);
        Assert.Equal(new GameScreen[] { below }, manager.GetScreens());
        Drive.Frames(manager, 300);
        Assert.True(below.IsActive);
    }

    [Fact]
    public void AGrooveSavedThroughStorageComesBackWithTheOptions()
    {
        // Marks scene 3's slot 5 and one note energy, so the loaded data can be told apart from a
        // fresh GameNoteData.
        SceneSaveSlotData slot = Pulsar.Game.noteData.SceneNoteData[3].SaveSlotNoteData[5];
        slot.hasSavedData = true;
        slot.GrooveNoteData[0] = new GrooveNoteData();
        slot.GrooveNoteData[0].sequenceNoteData[2] = new PSeqNoteData();
        slot.GrooveNoteData[0].sequenceNoteData[2].noteEnergyData[7] = 42;
        Options.musicVolume = 0.3f;
        Pulsar.Game.storage.StartSaveData();

        // A fresh GameNoteData and a changed volume make sure the values checked below come from
        // the save file.
        Pulsar.Game.noteData = new GameNoteData();
        Options.musicVolume = 1;
        Pulsar.Game.storage.StartLoadData();

        // Read again because loading replaced the data. DeleteGroove then clears this same loaded
        // slot in place.
        slot = Pulsar.Game.noteData.SceneNoteData[3].SaveSlotNoteData[5];
        Assert.True(slot.hasSavedData);
        Assert.Equal(42, slot.GrooveNoteData[0].sequenceNoteData[2].noteEnergyData[7]);
        Assert.False(Pulsar.Game.noteData.SceneNoteData[3].SaveSlotNoteData[4].hasSavedData);
        Assert.Equal(0.3f, Options.musicVolume);

        Pulsar.Game.storage.DeleteGroove(3, 5);
        Assert.False(slot.hasSavedData);
        Assert.Null(slot.GrooveNoteData[0].sequenceNoteData[2]);
    }

    [Fact]
    public void LoadingWithNoSaveFileLeavesTheDefaults()
    {
        // With no save file, loading must keep the same GameNoteData instance and the volume set
        // here.
        foreach (string file in Directory.GetFiles(GameFixture.StoragePath, "*", SearchOption.AllDirectories))
            File.Delete(file);
        GameNoteData defaults = Pulsar.Game.noteData;
        Options.musicVolume = 0.7f;

        Pulsar.Game.storage.StartLoadData();

        Assert.Same(defaults, Pulsar.Game.noteData);
        Assert.Equal(0.7f, Options.musicVolume);
    }

    [Fact]
    public void NoteEnergyFadesEachBarAndFollowsTheStickWithinItsBounds()
    {
        PNote note = new PNote();
        // Before Initialize, modulation does nothing and energy stays 0.
        note.ModulateEnergy(1);
        Assert.Equal(0, note.energy);

        note.Initialize();
        Assert.Equal(100, note.energy);
        Assert.Equal(1, note.volume);

        // Energy is capped at 100 and floored at minEnergy, and volume follows as energy / 100, so
        // 100 gives 1.
        note.ModulateEnergy(1);
        Assert.Equal(100, note.energy);
        note.ModulateEnergy(-1);
        Assert.True(note.energy < 100);
        Assert.Equal(note.energy / 100, note.volume);
        for (int i = 0; i < 200; i++)
            note.ModulateEnergy(-1);
        Assert.Equal(note.minEnergy, note.energy);

        note.Initialize();
        // Each Update takes off energyLossPerBar, and twenty-one updates bring a fresh note to 0.
        // Clear zeroes energy and volume at once.
        note.Update();
        Assert.Equal(100 - note.energyLossPerBar, note.energy);
        Assert.Equal(note.energy / 100, note.volume);
        for (int i = 0; i < 20; i++)
            note.Update();
        Assert.Equal(0, note.energy);

        note.Initialize();
        note.Clear();
        Assert.Equal(0, note.energy);
        Assert.Equal(0, note.volume);
    }
}

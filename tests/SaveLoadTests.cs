using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Pulsar;
using Xunit;

/// <summary>Save Beat and Load Beat from the pause menu, with the storage stand-in's folder.</summary>
[Collection("Game")]
public class SaveLoadTests
{
    readonly ScreenManager manager;
    GameplayScreen game;

    public SaveLoadTests(GameFixture fixture)
    {
        manager = fixture.ScreenManager;
        Guide.IsTrialMode = true;
        InputHandler.justFinishedPause = false;
        Pulsar.Game.storage.DeleteGroove(1, 0);
        Pulsar.Game.storage.DeleteGroove(1, 1);
        Options.selectedTrack = 1;
        Options.AssignLevelBasedOnSelectedTrack();
        game = new GameplayScreen();
        Drive.Show(manager, game);
        game.ClearAll();
        game.AddNoteAtCursorCell();
        // The energy is set on seqs[8].pnotes[16], the cell the assertions read back.
        GameplayScreen.seqs[8].pnotes[16].energy = 60;
    }

    /// <summary>
    /// Slot data for index 1 of SceneNoteData, the set chosen in the constructor.
    /// </summary>
    static SceneSaveSlotData Slot(int slot) => Pulsar.Game.noteData.SceneNoteData[1].SaveSlotNoteData[slot];

    /// <summary>
    /// Text of the first XML file found anywhere under the storage folder.
    /// </summary>
    static string SavedFile() => File.ReadAllText(Directory.GetFiles(GameFixture.StoragePath, "*.xml", SearchOption.AllDirectories)[0]);

    [Fact]
    public void SaveBeatWritesTheGridToASlotAskingBeforeOverwritingAndDeletesWithX()
    {
        manager.AddScreen(new SaveGrooveScreen());
        Drive.Frames(manager, 50);
        // Slot 0 is empty, so Z saves at once without a prompt.
        Drive.Press(manager, Keys.Z);
        Assert.IsType<SavingGrooveMsgScrn>(Drive.Top(manager));
        Assert.True(Slot(0).hasSavedData);
        Assert.Equal(60, Slot(0).GrooveNoteData[0].sequenceNoteData[8].noteEnergyData[16]);
        Assert.Contains("<float>60</float>", SavedFile());

        Drive.Frames(manager, 3000);
        GameplayScreen.seqs[8].pnotes[16].energy = 30;
        manager.AddScreen(new SaveGrooveScreen());
        Drive.Frames(manager, 50);
        // Slot 0 now holds data, so Z asks before overwriting it.
        Drive.Press(manager, Keys.Z);
        Assert.IsType<MessageBoxScreen>(Drive.Top(manager));
        // The prompt's buttons are its own: the D-pad leaves the slot, and a held B closes only the prompt.
        Drive.Press(manager, Keys.G);
        VirtualController.Update(new KeyboardState(Keys.X));
        Drive.Frames(manager, 300);
        VirtualController.Update(new KeyboardState());
        Drive.Frames(manager, 50);
        Assert.IsType<SaveGrooveScreen>(Drive.Top(manager));
        Drive.Press(manager, Keys.Z);
        Assert.IsType<MessageBoxScreen>(Drive.Top(manager));
        // Nothing is written until the prompt is confirmed: 60 stays until the second Z, then 30
        // is saved, and slot 1 stays empty.
        Assert.Equal(60, Slot(0).GrooveNoteData[0].sequenceNoteData[8].noteEnergyData[16]);
        Drive.Press(manager, Keys.Z);
        Assert.Equal(30, Slot(0).GrooveNoteData[0].sequenceNoteData[8].noteEnergyData[16]);
        Assert.False(Slot(1).hasSavedData);

        Drive.Frames(manager, 3000);
        manager.AddScreen(new SaveGrooveScreen());
        Drive.Frames(manager, 50);
        // C clears slot 0 in memory at once while the file still holds 30. Leaving with X writes
        // the deletion to the file.
        Drive.Press(manager, Keys.C);
        Assert.False(Slot(0).hasSavedData);
        Assert.Contains("<float>30</float>", SavedFile());
        Drive.Press(manager, Keys.X);
        Assert.DoesNotContain("<float>30</float>", SavedFile());
        Assert.Same(game, Drive.Top(manager));
    }

    [Fact]
    public void LoadBeatPutsASavedBeatOnTheGridAndAnEmptySlotLoadsNothing()
    {
        manager.AddScreen(new SaveGrooveScreen());
        Drive.Frames(manager, 50);
        // One move down saves into slot 1, and ClearAll then sets the grid's energy back to 0.
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Drive.Frames(manager, 3000);
        game.ClearAll();

        manager.AddScreen(new LoadGrooveScreen(game));
        // Slot 0 is empty: Z leaves the load screen open and nothing is loaded.
        Drive.Press(manager, Keys.Z);
        Assert.IsType<LoadGrooveScreen>(Drive.Top(manager));
        Assert.Equal(0, GameplayScreen.seqs[8].pnotes[16].energy);

        // Loading slot 1 brings back energy 60 and turns the saved step of the sequence on.
        Drive.Press(manager, Keys.G);
        Drive.Press(manager, Keys.Z);
        Assert.IsType<LoadingGrooveMsgScrn>(Drive.Top(manager));
        Assert.Equal(60, GameplayScreen.seqs[8].pnotes[16].energy);
        Assert.True(GameplayScreen.seqs[8].sequenceList[1].note[0]);

        Drive.Frames(manager, 3000);
        manager.AddScreen(new LoadGrooveScreen(game));
        // X leaves the load screen without loading and returns to gameplay.
        Drive.Press(manager, Keys.X);
        Drive.Frames(manager, 100);
        Assert.Same(game, Drive.Top(manager));
    }
}

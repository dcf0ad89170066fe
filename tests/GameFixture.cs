using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Pulsar;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One Pulsar game for the whole run (MonoGame allows one per process), started for one frame
/// with its storage in a temporary folder.
/// </summary>
public class GameFixture : IDisposable
{
    public static readonly string StoragePath = Path.Combine(Path.GetTempPath(), "pulsar-tests-" + Guid.NewGuid());
    public Pulsar.Game Game;
    public Type[] InitialScreens;

    public GameFixture()
    {
        Environment.SetEnvironmentVariable("STORAGE_DEVICE_PATH", StoragePath);
        Game = new Pulsar.Game();
        Game.RunOneFrame();
        InitialScreens = ScreenManager.GetScreens().Select(s => s.GetType()).ToArray();
    }

    public ScreenManager ScreenManager => Game.Components.OfType<ScreenManager>().Single();

    public void Dispose()
    {
        if (Directory.Exists(StoragePath))
            Directory.Delete(StoragePath, true);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }

public static class Drive
{
    /// <summary>Updates and draws the screen manager for the given milliseconds in frames of the given length.</summary>
    public static void Frames(ScreenManager manager, double milliseconds, double frame = 50)
    {
        for (double t = 0; t < milliseconds; t += frame)
        {
            GameTime time = new GameTime(TimeSpan.FromMilliseconds(t), TimeSpan.FromMilliseconds(frame));
            manager.Update(time);
            manager.Draw(time);
        }
    }

    /// <summary>Holds the controller stand-in's keys for one frame, then lets go for one.</summary>
    public static void Press(ScreenManager manager, params Keys[] keys)
    {
        VirtualController.Update(new KeyboardState(keys));
        Frames(manager, 50);
        VirtualController.Update(new KeyboardState());
        Frames(manager, 50);
    }

    public static GameScreen Top(ScreenManager manager) => manager.GetScreens().Last();

    /// <summary>Empties the manager, adds the screens and lets them transition on.</summary>
    public static void Show(ScreenManager manager, params GameScreen[] screens)
    {
        foreach (GameScreen screen in manager.GetScreens())
            manager.RemoveScreen(screen);
        foreach (GameScreen screen in screens)
            manager.AddScreen(screen);
        Frames(manager, 2500);
    }
}

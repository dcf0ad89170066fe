/*
 * Exercises the library's music, menu, colour, fade, animation and rendering classes directly on
 * the fixture's graphics device, without going through screens. Private state is read back through
 * the reflective Field helper. Music timing is forced by writing MusicTimer's static step flags
 * through Step rather than by running a clock. MusicTimer and MInstrumentRecorder are static and
 * shared across tests, so each test that records first resets the recorder through RecordedOrgan
 * or MInstrumentRecorder.Initialize. The shared "Game" collection keeps these tests from running
 * in parallel with the other fixture suites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;
using Xunit;

/// <summary>The library's own jobs, through its classes alone.</summary>
[Collection("Game")]
public class LibraryTests
{
    readonly GraphicsDevice device;

    public LibraryTests(GameFixture fixture)
    {
        device = fixture.Game.GraphicsDevice;
    }

    /// <summary>
    /// Reads a non-public field by name. A Type argument reads a static field of that type, because
    /// GetValue ignores the target for statics; any other object reads the field on its own runtime
    /// type. Private fields declared on a base type are not found this way. A misspelt name makes
    /// GetField return null, so the call throws.
    /// </summary>
    static T Field<T>(object o, string name) =>
        (T)(o as System.Type ?? o.GetType()).GetField(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).GetValue(o);

    /// <summary>Hands every texture name the same small texture.</summary>
    class Textures : ContentManager
    {
        readonly GraphicsDevice device;
        public Textures(GraphicsDevice device) : base(new GameServiceContainer()) { this.device = device; }
        /// <summary>
        /// Ignores the name and returns a new blank 8 by 8 texture on each call, so Texture2D loads
        /// need no content files. A request for any other type fails the cast.
        /// </summary>
        public override T Load<T>(string name) => (T)(object)new Texture2D(device, 8, 8);
    }

    /// <summary>
    /// Exposes posX from MNoteBuffer as Step, so the test can watch the play position move.
    /// </summary>
    class StepBuffer : MNoteBuffer
    {
        public StepBuffer() : base(2, 4, null) { }
        public int Step => posX;
    }

    /// <summary>
    /// Fakes the start of a sixteenth by writing MusicTimer's static flags directly. Pass barStart
    /// true only for the first sixteenth of a bar. The flags are static, so they stay as set here
    /// for whatever reads them next.
    /// </summary>
    static void Step(int sixteenth, bool barStart)
    {
        MusicTimer.startOf16Note = true;
        MusicTimer.startOfBar = barStart;
        MusicTimer.note16Counter = sixteenth;
    }

    /// <summary>Loads sound set 1 and registers its organ, the only instrument, with a fresh recorder.</summary>
    static MInstrument RecordedOrgan(AudioManager audio)
    {
        audio.Initialize(120, "Content/Audio/Level_1/", "PulsarAudio_level_1");
        MInstrument organ = new MInstrument(audio, 5, "organ");
        // Initialize runs before AddToRecordingList, so the organ is the only entry in the list
        // and callers can read back exactly one MIRecording.
        MInstrumentRecorder.Initialize();
        organ.AddToRecordingList();
        return organ;
    }

    [Fact]
    public void APadNotePlaysOnTheTimerWithAPulseAndIsRecordedForPlayback()
    {
        AudioManager audio = new AudioManager();
        MInstrument organ = RecordedOrgan(audio);
        SceneGraph sceneGraph = new SceneGraph(Pulsar.Game.renderer);
        Texture2D note = new Texture2D(device, 8, 8), pulse = new Texture2D(device, 8, 8), cursor = new Texture2D(device, 8, 8);
        // The note and pulse textures are separate objects so that Cell can tell a cell's note
        // sprite from its pulse sprite. The cursor texture is passed for both of the last two
        // arguments.
        MII_gridSequencer grid = new MII_gridSequencer("grid", 1, 5, new Rectangle(0, 0, 384, 120), sceneGraph, note, pulse, cursor, cursor);
        MPart part = new MPart("part", organ, grid, new MIIA_looper("looper", 1, 5));
        // A at step 3 of the top row, note 4: organ_4
        part.ProcessInput(0, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.A), new GamePadState(), new Vector2(72, 0));
        // Single throws if no sprite or more than one sprite matches, so every lookup also checks
        // that the grid made exactly one sprite with that texture at that spot.
        KSprite Cell(Texture2D t, Vector2 at) => sceneGraph.sceneItems.OfType<KSprite>().Single(s => s.textures.diffuse == t && s.pos == at);
        Assert.True(Cell(note, new Vector2(72, 0)).visible);

        MusicTimer timer = new MusicTimer();
        timer.Initialize(120);
        double barTime = 0;
        bool pulsed = false;
        void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                // MusicTimer.startOfBar is read before timer.Update, so it is the previous frame's
                // flag. Bar time restarts at zero after a bar start and otherwise grows by one 60
                // fps frame, about 16.7 ms.
                barTime = MusicTimer.startOfBar ? 0 : barTime + 1000 / 60.0;
                // The timer is updated first, then the part, then the recorder, so the part and
                // the recorder both act on this frame's step flags.
                timer.Update(1000 / 60.0, (float)barTime);
                part.Update();
                MInstrumentRecorder.Update();
                // The pulse sprite sits at (44, -26), offset from the note's cell. pulsed latches
                // true if any frame shows it.
                pulsed |= Cell(pulse, new Vector2(72 - 28, -26)).visible;
            }
        }
        MInstrumentRecorder.startRecording();
        // Sixty frames of 1000/60 ms make one second of music time.
        Frames(60);
        MInstrumentRecorder.stopRecording();
        Assert.True(pulsed);
        MIRecording recording = Field<List<MIRecording>>(typeof(MInstrumentRecorder), "recordings").Single();
        MNote played = Assert.Single(Field<MNote[]>(recording, "noteArray"));
        // The take stores the note as note 4 in bar 0 at sixteenth 3, so its bars are counted from
        // the start of recording.
        Assert.Equal((4, 0, 3), (played.noteNum, played.bar, played.sixteenth));

        // Playback starts one bar after the current one, so it begins on a fresh bar.
        MInstrumentRecorder.startPlayback(MusicTimer.bar + 1);
        Frames(70);
        // After 70 frames the single note is still pending; after 60 more the recording has played
        // it out.
        Assert.False(Field<bool>(recording, "noMoreNotes"));
        Frames(60);
        Assert.True(Field<bool>(recording, "noMoreNotes"));

        // The left shoulder clears the grid: the note is gone and a new take over a bar records nothing.
        part.ProcessInput(0, new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.LeftShoulder), new GamePadState(), new Vector2(72, 0));
        Assert.False(Cell(note, new Vector2(72, 0)).visible);
        MInstrumentRecorder.startRecording();
        Frames(130);
        MInstrumentRecorder.stopRecording();
        // The recorder keeps the same MIRecording object, so reading noteArray again shows the
        // second take, which is empty.
        Assert.Empty(Field<MNote[]>(recording, "noteArray"));
    }

    [Fact]
    public void TheNoteBufferStepsSixteenthsAcrossItsBarsAndWrapsTheOffset()
    {
        // Expected positions: a bar start gives 16, sixteenth 5 in that bar gives 21, and a frame
        // that is not a sixteenth start leaves the position at 21.
        StepBuffer buffer = new StepBuffer();
        Step(0, true);
        buffer.Update();
        Assert.Equal(16, buffer.Step);
        Step(5, false);
        buffer.Update();
        Assert.Equal(21, buffer.Step);
        // The counter moves to 6, but startOf16Note is false, so Update must not advance.
        MusicTimer.startOf16Note = false;
        MusicTimer.note16Counter = 6;
        buffer.Update();
        Assert.Equal(21, buffer.Step);
        // With noteOffset 3, the next bar start lands on 29 instead of a multiple of 16, so the
        // offset shifts the position and the result wraps within the buffer.
        buffer.noteOffset = 3;
        Step(0, true);
        buffer.Update();
        Assert.Equal(29, buffer.Step);
    }

    [Fact]
    public void RecordingsKeepBarsFromTheirStartAndReplayFromTheGivenBar()
    {
        // Adding the same instrument twice gives indices 0 and 1: the list does not merge
        // duplicates, and Initialize empties it first.
        MInstrumentRecorder.Initialize();
        MInstrument instrument = new MInstrument(new AudioManager(), 4);
        Assert.Equal(0, MInstrumentRecorder.AddInstrumentToRecordingList(instrument));
        Assert.Equal(1, MInstrumentRecorder.AddInstrumentToRecordingList(instrument));

        // A note made at bar 13, in a take that starts at bar 10, is stored as bar 3, relative to
        // the take's start.
        MIRecording recording = new MIRecording(instrument) { startingBar = 10 };
        MNote note = new MNote(2, 13, 5, 0);
        recording.AddNote(note);
        Assert.Equal(3, note.bar);
        recording.EndRecording();
        // Playback is moved to bar 20, so the note's relative bar 3 falls due at bar 23. At bar 22
        // nothing plays and nextNote stays 0. At bar 23, on sixteenth 5, the note plays, nextNote
        // becomes 1, and because it was the last note noMoreNotes is set.
        recording.startingBar = 20;
        MusicTimer.bar = 22;
        Step(5, false);
        recording.UpdatePlayback();
        Assert.Equal(0, Field<int>(recording, "nextNote"));
        MusicTimer.bar = 23;
        recording.UpdatePlayback();
        Assert.Equal(1, Field<int>(recording, "nextNote"));
        Assert.True(Field<bool>(recording, "noMoreNotes"));
        // A second take after the first played out starts from its own first note.
        recording.AddNote(new MNote(3, 20, 2, 0));
        recording.EndRecording();
        Assert.Equal(0, Field<int>(recording, "nextNote"));
        Assert.False(Field<bool>(recording, "noMoreNotes"));
        // InitializeRecording also leaves the playback index on the first note.
        recording.InitializeRecording();
        Assert.Equal(0, Field<int>(recording, "nextNote"));
    }

    [Fact]
    public void ThePieMenuTakesItsSliceFromTheStickOutsideTheDeadZone()
    {
        UIPieMenu pie = new UIPieMenu(new SceneGraph(Pulsar.Game.renderer), new Textures(device), "pie");
        // Stick coordinates have positive Y up. Going counter-clockwise from straight up, the
        // eight directions map to slices 0 to 7 in order. The diagonals are not normalized.
        Vector2[] around = { new(0, 1), new(-1, 1), new(-1, 0), new(-1, -1), new(0, -1), new(1, -1), new(1, 0), new(1, 1) };
        Assert.Equal(Enumerable.Range(0, 8), around.Select(pie.SliceFromVector));
        // A push of length 0.25 (0.2 and 0.15 make a 3-4-5 triangle) and the centre both fall
        // inside the dead zone and return -1.
        Assert.Equal(-1, pie.SliceFromVector(new Vector2(0.2f, -0.15f)));
        Assert.Equal(-1, pie.SliceFromVector(Vector2.Zero));
    }

    [Fact]
    public void HuesTurnRoundTheColourWheelAndProductsClampToFull()
    {
        // Pure red gets hue 360 rather than 0, lightness 0.5 and saturation 1, in that order in
        // the vector.
        Vector3 red = KColorMath.RGBtoHLS(Color.Red);
        Assert.Equal(new Vector3(360, 0.5f, 1), red);
        // Turning red's hue by +120 gives green, and by -120 gives blue.
        Assert.Equal(new Color(0, 255, 0), KColorMath.HLStoRGB(KColorMath.ModifyHue(red, 120)));
        Assert.Equal(new Color(0, 0, 255), KColorMath.HLStoRGB(KColorMath.ModifyHue(red, -120)));
        // 350 + 20 passes 360 and wraps to 10.
        Assert.Equal(10, KColorMath.ModifyHue(new Vector3(350, 0.5f, 1), 20).X);
        // Multiplication works per channel on the 0 to 255 scale, so magenta times yellow keeps
        // only red.
        Assert.Equal(new Color(255, 0, 0, 255), KColorMath.ColorMultiply(new Color(255, 0, 255, 255), new Color(255, 255, 0, 255)));
        // 100 times 4 is 400 in every channel, alpha included, and each channel clamps to 255.
        Assert.Equal(new Color(255, 255, 255, 255), KColorMath.ColorMultiply(new Color(100, 100, 100, 100), 4f));

        // Every category's button colours are its base colour scaled, the last rows too.
        SoundCategoryConstants.PopulateColorArrayWithBaseColors();
        // Row 16 is checked: column 2 must equal column 0 scaled by 0.8.
        Assert.Equal(KColorMath.ColorMultiply(SoundCategoryConstants.colorsTint[16, 0], 0.8f), SoundCategoryConstants.colorsTint[16, 2]);
    }

    [Fact]
    public void PercentChanceNeverPassesAtZeroAndAlwaysAtAHundred()
    {
        // Two thousand draws each: 0 must never succeed and 100 must always succeed.
        Assert.DoesNotContain(true, Enumerable.Range(0, 2000).Select(_ => RandomNumber.PercentChance(0)));
        Assert.DoesNotContain(false, Enumerable.Range(0, 2000).Select(_ => RandomNumber.PercentChance(100)));
    }

    [Fact]
    public void FadesCountWholeFramesStartFromTheTintAndAFadeInUndoesACancelledFadeOut()
    {
        SceneGraph sceneGraph = new SceneGraph(Pulsar.Game.renderer);
        // Only elapsed game time is set, so each Update advances a fade by exactly the given
        // number of milliseconds.
        GameTime Frame(double milliseconds) => new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));

        KSprite sprite = new KSprite(sceneGraph, 1);
        // Halfway through a one second fade out, alpha is about half of 255 (127.5), allowed
        // anywhere from 120 to 135.
        sprite.FadeOut(1000);
        sprite.Update(Frame(500));
        Assert.InRange(sprite.tint.A, 120, 135);
        // After the cancel, a fade from 0 to 1 over 2000 ms is 1500 ms along, three quarters of
        // 255, about 191.
        sprite.CancelFade();
        sprite.Fade(0, 1, 2000);
        sprite.Update(Frame(1500));
        Assert.InRange(sprite.tint.A, 185, 195);
        // A further 600 ms passes the end of the fade: alpha holds at a full 255 and the sprite
        // stays visible.
        sprite.Update(Frame(600));
        Assert.Equal(255, sprite.tint.A);
        Assert.True(sprite.visible);

        KModel model = new KModel(sceneGraph, 1);
        // A fade in started over an unfinished fade out takes over. Two 600 ms frames pass its
        // 1000 ms, and the model ends fully opaque and visible.
        model.FadeOut(1000);
        model.Fade(0, 1, 1000);
        model.Update(Frame(600));
        model.Update(Frame(600));
        Assert.Equal(1, model.alpha);
        Assert.True(model.visible);
    }

    [Fact]
    public void AnOptionListEntryGetsItsOwnTextureBackAfterItsPulse()
    {
        Texture2D normal = new Texture2D(device, 8, 8), selected = new Texture2D(device, 8, 8), inactive = new Texture2D(device, 8, 8), hiLited = new Texture2D(device, 8, 8);
        UIOptionList list = new UIOptionList(new SceneGraph(Pulsar.Game.renderer), 12, Vector2.Zero, new Vector2(0, 40), Vector2.Zero, 2, normal, selected, inactive, hiLited);
        // Entry 0 is active and entry 1 is inactive.
        list.GetActiveEntryData(new[] { true, false });
        KSprite[] entries = Field<KSprite[]>(list, "entrySprites");
        // Each entry is paired with the texture it must return to after the highlight: normal for
        // the active entry, inactive for the other.
        foreach ((int entry, Texture2D texture) in new[] { (0, normal), (1, inactive) })
        {
            list.curEntryID = entry;
            list.PulseHiLiteCurEntry();
            Assert.Same(hiLited, entries[entry].textures.diffuse);
            // One 300 ms update is expected to end the pulse.
            list.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(300)));
            Assert.Same(texture, entries[entry].textures.diffuse);
        }
    }

    [Fact]
    public void AnAnimationStartsAndWrapsAtItsPlayLimit()
    {
        // Texture2DA is looked up by name and driven by reflection, so its members are reached
        // only through these strings.
        Type type = typeof(KSprite).Assembly.GetType("PolychromeLib.Texture2DA");
        object sheet = Activator.CreateInstance(type, new Texture2D(device, 40, 30), 4, 3);
        (int, int) Cell() => (Field<int>(sheet, "_cx"), Field<int>(sheet, "_cy"));
        // Frames 6 to 8 of a 4 by 3 sheet are columns 2 to 4 of the second row.
        type.GetMethod("SetPlayLimit").Invoke(sheet, new object[] { 6, 8 });
        // Frames count from 1: row one holds frames 1 to 4 and row two frames 5 to 8, so frame 6
        // is column 2, row 2. SetPlayLimit moves straight to the first frame of the limit.
        Assert.Equal((2, 2), Cell());
        type.GetMethod("Play").Invoke(sheet, null);
        type.GetMethod("Play").Invoke(sheet, null);
        // Two Play calls reach frame 8 at (4, 2). A third wraps back to frame 6 instead of going
        // on to row three.
        Assert.Equal((4, 2), Cell());
        type.GetMethod("Play").Invoke(sheet, null);
        Assert.Equal((2, 2), Cell());
    }

    [Fact]
    public void ThePostEffectDrawsTheBackdropAndTheCameraDrawsFadedParticlesAndSkipsBareSprites()
    {
        Renderer renderer = new Renderer(device);
        SceneGraph sceneGraph = new SceneGraph(renderer);
        Color Pixel(int x, int y)
        {
            Color[] pixel = new Color[1];
            device.GetBackBufferData(new Rectangle(x, y, 1, 1), pixel, 0, 1);
            return pixel[0];
        }

        // With post processing on, the assigned effect draws the backdrop. Its green diffuse
        // colour shows as lime at the centre of the 1280 by 720 projection.
        renderer.usePostProcessing = true;
        renderer.AssignPostEffect(new BasicEffect(device) { DiffuseColor = new Vector3(0, 1, 0), Projection = Matrix.CreateOrthographicOffCenter(0, 1280, 720, 0, 0, 1) });
        renderer.Update(new GameTime());
        device.Clear(Color.Black);
        sceneGraph.Draw();
        Assert.Equal(Color.Lime, Pixel(640, 360));

        renderer.usePostProcessing = false;
        // The camera path draws a sprite with no texture, which must be skipped, and two
        // particles. The one at (300, 300) must still light its pixel after 4 seconds; the one at
        // (600, 300) must leave it black.
        renderer.Camera2DInitialize(new kCamera2d(Vector2.Zero));
        renderer.useCamera2D = true;
        new KSprite(sceneGraph, 1);
        PsOneSpot_1 particles = new PsOneSpot_1(sceneGraph, 2);
        particles.Initialize();
        particles.texture = new Texture2D(device, 8, 8);
        // The texture is filled white so that a lit particle shows in the red channel.
        particles.texture.SetData(Enumerable.Repeat(Color.White, 64).ToArray());
        particles.AddParticle(new Vector2(300, 300), 1);
        particles.AddParticle(new Vector2(600, 300), 0);
        particles.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(4)));
        renderer.Update(new GameTime());
        device.Clear(Color.Black);
        sceneGraph.Draw();
        Assert.True(Pixel(300, 300).R > 100);
        Assert.Equal(Color.Black, Pixel(600, 300));

        // With the camera matrices the scene is drawn once: an additive sprite adds its colour once.
        renderer.useCamera2D = false;
        // The sprite sits on layer 4 at (900, 500). The pixel at (902, 502) lies inside its 8 by 8
        // texture.
        KSprite glow = new KSprite(sceneGraph, 4) { pos = new Vector2(900, 500) };
        glow.textures.diffuse = new Texture2D(device, 8, 8);
        glow.textures.diffuse.SetData(Enumerable.Repeat(new Color(100, 0, 0), 64).ToArray());
        renderer.Update(new GameTime());
        device.Clear(Color.Black);
        sceneGraph.Draw(Matrix.Identity, Matrix.Identity);
        // On a black clear, a red of 100 shows the colour was added once; a second pass would give
        // 200.
        Assert.Equal(100, Pixel(902, 502).R);
    }

    [Fact]
    public void BarBuffersPlayTheirOwnBarsVolumeAndAQueuedCueSequenceStartsOnTheBar()
    {
        AudioManager audio = new AudioManager();
        MInstrument organ = RecordedOrgan(audio);
        MIRecording recording = Field<List<MIRecording>>(typeof(MInstrumentRecorder), "recordings").Single();
        // Bar 1's note plays at bar 1's volume: on its first step, or two steps early in bar 0.
        foreach ((int offset, int step) in new[] { (0, 0), (-2, 14) })
        {
            // Each pass builds a fresh MIAI with the given offset and routes its notes to the
            // recorded organ.
            MIAI ai = new MIAI("bars", 2, 2, offset, true);
            ai.AssignInstrument(organ);
            ai.AddNoteToBuffer(new Vector2(1, 0));
            ai.ModulateNoteVolume(new Vector2(1, 0), -6);
            MInstrumentRecorder.startRecording();
            Step(step, offset == 0);
            ai.Update();
            MInstrumentRecorder.stopRecording();
            // Each pass reads the recorder's one recording, which startRecording refills, and
            // checks that the -6 volume set on bar 1 came through.
            Assert.Equal(-6, Field<MNote[]>(recording, "noteArray").Single().volume);
        }

        // Switches to the example instrument set so that the cue named pad exists.
        audio.Initialize(120, "Content/Audio/Instrument/", "Example_instrument");
        Sound sequence = new Sound(audio, "pad", 8, 4);
        sequence.PlayQueued();
        // The queued sound waits for a bar start. This step's Update is expected to start cue
        // pad_0.
        Step(0, true);
        sequence.Update();
        Assert.Equal("pad_0", Field<List<Microsoft.Xna.Framework.Audio.Cue>>(sequence, "cuesPlaying").Single().Name);
    }
}

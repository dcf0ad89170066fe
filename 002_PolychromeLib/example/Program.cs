// A small game on the library alone: the visualizer's particles behind five instrument parts played
// at the cursor, a recorder, queued sounds, a window with a button, a pie menu, wandering agents
// leading particle emitters, the 2D camera, post-processing and a model with 3D particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PolychromeLib;

/// <summary>
/// Each frame Update reads player one's pad, steers the cursor or the pie menu, feeds the parts and
/// the recorder, then updates the visual systems; Draw layers the visualizer, the scene graph and
/// the 3D sparks.
/// </summary>
class Example : Game
{
    GraphicsDeviceManager graphics;
    Renderer renderer;
    SceneGraph sceneGraph;
    AudioManager audio = new AudioManager();
    Visualizer visualizer;
    Cursor cursor;
    List<MPart> parts = new List<MPart>();
    Sound chime, pad;
    UIButton button;
    UIPieMenu pie;
    kCamera2d camera = new kCamera2d(Vector2.Zero);
    KModel cube;
    /// <summary>
    /// The ring buffer keeps one slot empty, so at most 199 of these 200 particles are live at
    /// once.
    /// </summary>
    ParticleSystem sparks = new ParticleSystem(200);
    ParticleEmitter sparkEmitter;
    Matrix view = Matrix.CreateLookAt(new Vector3(0, 0, 10), Vector3.Zero, Vector3.Up);
    /// <summary>
    /// The aspect ratio matches the 1280 by 720 back buffer set in the constructor.
    /// </summary>
    Matrix projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, 1280f / 720f, 1, 100);
    /// <summary>
    /// Last frame's pad state, stored at the end of Update, for the fresh press checks.
    /// </summary>
    GamePadState pre;
    double barTime;

    static void Main()
    {
        using (Example game = new Example())
            game.Run();
    }

    Example()
    {
        graphics = new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 1280, PreferredBackBufferHeight = 720 };
        Content.RootDirectory = "Content";
        // As a game component, it is updated by base.Update each frame.
        Components.Add(new GamerServicesComponent(this));
    }

    Texture2D Tex(string name)
    {
        return Content.Load<Texture2D>("Textures/" + name);
    }

    protected override void LoadContent()
    {
        renderer = new Renderer(GraphicsDevice);
        renderer.Camera2DInitialize(camera);
        sceneGraph = new SceneGraph(renderer);
        audio.Initialize(120, "Content/Audio/Instrument/", "Example_instrument");
        visualizer = new Visualizer(sceneGraph, audio, Content, GraphicsDevice);
        MInstrumentRecorder.Initialize();

        MII_gridSequencer grid = new MII_gridSequencer("grid", 1, 8, new Rectangle(40, 40, 384, 192), sceneGraph,
            Tex("UI/note"), Tex("UI/pulse"), Tex("UI/cellCursor"), Tex("UI/note"));
        grid.AssignBkSprite(Panel("gridPanel"), new Vector2(-6, -6));
        Part(grid, new MIIA_looper("grid", 1, 8));
        MII_gridBarSequencer bars = new MII_gridBarSequencer("bars", 4, 8, new Rectangle(480, 40, 240, 240), sceneGraph,
            Tex("UI/note"), Tex("UI/pulse"), Tex("UI/cellCursor"), Tex("UI/note"));
        bars.AssignBkSprite(Panel("barPanel"), new Vector2(-6, -6));
        Part(bars, new MIIA_looper("bars", 4, 8, 0, true));
        // Only the field's instrument is put on the recording list here.
        Part(new MII_field("field", sceneGraph, 8, new Rectangle(792, 52, 100, 240), Tex("UI/fieldPanel"), Tex("UI/note")),
            new MIIA_playOnce("field")).AddToRecordingList();
        Part(new MII_cluster("cluster", sceneGraph, Tex("UI/cluster"), new Vector2(960, 40)), new MIIA_playOnceRandom("cluster"));
        Part(new MII_loopToggle("toggle", sceneGraph, new Rectangle(962, 222, 120, 60), Tex("UI/toggle")),
            new MIIA_simpleLooper("toggle", "loop", audio));

        chime = new Sound(audio, "chime");
        pad = new Sound(audio, "pad", 8, 4);

        UIWindow window = new UIWindow(sceneGraph);
        window.background.textures.diffuse = Tex("UI/window");
        window.SetPos(new Vector2(40, 320));
        button = new UIButton(sceneGraph, window, new Vector2(20, 50), Tex("UI/button"));
        pie = new UIPieMenu(sceneGraph, Content, "Textures/UI/pie");

        Lead(new PsOneSpot_1(sceneGraph, 2), new AgentWanders(), 2, "flare_2").color = Color.LightGreen;
        ParticleSystem2D brush = Lead(new PsAccent_1(sceneGraph, 12), new BrushTip(), 60, "sparkle_1");
        brush.color = Color.HotPink;
        brush.maxLifetime = 1;

        // The code-built cube spans -1 to 1, so a scale of 0.7 makes it 1.4 units across.
        cube = new KModel(sceneGraph, 6) { model = Cube(), position = new Vector3(4.5f, -2, 0), scale = new Vector3(0.7f) };
        sparkEmitter = new ParticleEmitter(sparks, 30, cube.position);

        // Made last, so that the cursor is drawn over the other items of its layer.
        cursor = new Cursor(sceneGraph, new Vector2(640, 360), new Rectangle(0, 0, 1280, 720), Tex("UI/cursor"));
        cursor.sprite.origin = cursor.origin;
    }

    KSprite Panel(string name)
    {
        KSprite panel = new KSprite(sceneGraph, 3);
        panel.textures.diffuse = Tex("UI/" + name);
        return panel;
    }

    MInstrument Part(MIInterface ui, MIAI ai)
    {
        // Each part gets its own instrument; the instrument is returned so a caller can add it to
        // the recording list.
        MInstrument instrument = new MInstrument(audio, 8, "bell");
        parts.Add(new MPart("part", instrument, ui, ai));
        ui.PlayerStartedUsing();
        return instrument;
    }

    ParticleSystem2D Lead(ParticleSystem2D system, Agent agent, float perSecond, string texture)
    {
        // Initialize runs before the texture and emitter are set; the emitter starts at the
        // agent's position and carries the agent.
        system.Initialize();
        system.texture = Tex("Particles/" + texture);
        system.active = true;
        system.emitter = new ParticleEmitter2D(system, perSecond, agent.pos) { agent = agent };
        return system;
    }

    /// <summary>A cube built in code, as the content pipeline here cannot import a model file.</summary>
    Model Cube()
    {
        List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
        List<short> indices = new List<short>();
        foreach (Vector3 n in new[] { Vector3.UnitX, -Vector3.UnitX, Vector3.UnitY, -Vector3.UnitY, Vector3.UnitZ, -Vector3.UnitZ })
        {
            // a is n with its components rotated, a unit axis at right angles to it, and b
            // completes the trio; for n = UnitX, a = (0,0,1) and b = (0,-1,0), giving corners such
            // as (1,-1,1).
            Vector3 a = new Vector3(n.Y, n.Z, n.X), b = Vector3.Cross(n, a);
            // Indices are added before the face's vertices, so vertices.Count is the first of its
            // four; the two triangles 0,1,2 and 0,2,3 make the square.
            foreach (int i in new[] { 0, 1, 2, 0, 2, 3 })
                indices.Add((short)(vertices.Count + i));
            foreach (Vector3 corner in new[] { a + b, a - b, -a - b, -a + b })
                vertices.Add(new VertexPositionNormalTexture(n + corner, n, Vector2.Zero));
        }
        // Six faces of four vertices and six indices give 24 vertices, 36 indices and 12
        // triangles.
        ModelMeshPart part = new ModelMeshPart
        {
            VertexBuffer = new VertexBuffer(GraphicsDevice, typeof(VertexPositionNormalTexture), 24, BufferUsage.None),
            IndexBuffer = new IndexBuffer(GraphicsDevice, IndexElementSize.SixteenBits, 36, BufferUsage.None),
            NumVertices = 24,
            PrimitiveCount = 12
        };
        part.VertexBuffer.SetData(vertices.ToArray());
        part.IndexBuffer.SetData(indices.ToArray());
        ModelMesh mesh = new ModelMesh(GraphicsDevice, new List<ModelMeshPart> { part });
        part.Effect = new BasicEffect(GraphicsDevice) { DiffuseColor = Color.Orange.ToVector3() };
        return new Model(GraphicsDevice, new List<ModelBone>(), new List<ModelMesh> { mesh });
    }

    protected override void Update(GameTime gameTime)
    {
        base.Update(gameTime);
        GamePadState cur = GamePad.GetState(PlayerIndex.One);
        if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            Exit();

        // The music timer takes the frame time and the time since the bar began.
        double frame = gameTime.ElapsedGameTime.TotalMilliseconds;
        // startOfBar is read before this frame's musicTimer.Update, and barTime restarts at 0 on
        // that frame.
        barTime = MusicTimer.startOfBar ? 0 : barTime + frame;
        audio.musicTimer.Update(frame, (float)barTime);

        // Left trigger holds the pie menu open at the cursor; the left stick picks its slice.
        bool pieOpen = cur.Triggers.Left > 0;
        // The pie is hidden whenever the trigger is fully released.
        pie.SetVisibility(pieOpen);
        if (pieOpen)
        {
            // A negative slice leaves the current selection.
            int slice = pie.SliceFromVector(cur.ThumbSticks.Left);
            if (slice >= 0)
                pie.SelectSlice(slice);
            if (GPad.APressed(cur, pre))
                pie.OnAPress();
        }
        else
        {
            // The cursor moves only with the pie closed, and the pie follows it, so the pie opens
            // where the cursor stood.
            cursor.UpdateInput(cur);
            pie.SetPos(cursor.pos);
        }
        pie.Update();
        cursor.sprite.pos = cursor.pos;

        foreach (MPart part in parts)
        {
            part.Update();
            // Parts keep updating while the pie is open but take no input, so A picks a slice
            // without playing a note.
            if (!pieOpen)
                part.ProcessInput(0, cur, pre, cursor.pos);
        }
        // A still accents the visualizer at the cursor when the pie is open.
        if (GPad.APressed(cur, pre))
        {
            visualizer.Accent(Color.White);
            visualizer.AccentSecondary(Color.Yellow, cursor.pos);
        }
        // The right stick's Y shifts the hue on every frame it is off centre, passing the stick
        // value itself.
        if (cur.ThumbSticks.Right.Y != 0)
            visualizer.HueShift(cur.ThumbSticks.Right.Y);

        if (GPad.XPressed(cur, pre))
        {
            if (MInstrumentRecorder.recordingOn)
                MInstrumentRecorder.stopRecording();
            else
                MInstrumentRecorder.startRecording();
        }
        // Playback starts from the bar after the current one.
        if (GPad.YPressed(cur, pre))
            MInstrumentRecorder.startPlayback(MusicTimer.bar + 1);
        MInstrumentRecorder.Update();

        if (GPad.DpadUpPressed(cur, pre))
            chime.PlayQueued();
        if (GPad.DpadDwnPressed(cur, pre))
            pad.PlayQueued();

        // Off the button, or with A released, the state becomes Highlighted or Normal, even from
        // StickyPressed; over it with A held, it becomes Pressed unless already StickyPressed.
        bool over = button.boundingRect.Contains(cursor.pos);
        if (!over || cur.Buttons.A == ButtonState.Released)
            button.state = over ? KButtonState.Highlighted : KButtonState.Normal;
        else if (button.state != KButtonState.StickyPressed)
            button.state = KButtonState.Pressed;

        if (cur.Buttons.Start == ButtonState.Pressed && pre.Buttons.Start == ButtonState.Released)
            renderer.usePostProcessing = !renderer.usePostProcessing;
        if (cur.Buttons.Back == ButtonState.Pressed && pre.Buttons.Back == ButtonState.Released)
            renderer.useCamera2D = !renderer.useCamera2D;
        // These are held checks, not fresh presses: the camera slides 8 units each frame.
        if (cur.DPad.Left == ButtonState.Pressed)
            camera.position.X -= 8;
        if (cur.DPad.Right == ButtonState.Pressed)
            camera.position.X += 8;

        visualizer.Update(frame);
        sceneGraph.Update(gameTime);
        cube.rotation += new Vector3(0.01f, 0.02f, 0);
        float t = (float)gameTime.TotalGameTime.TotalSeconds * 2;
        // The emitter circles the cube at radius 1.6 and 2 radians a second, one turn about every
        // 3.1 seconds.
        sparkEmitter.Update(gameTime, cube.position + new Vector3((float)System.Math.Cos(t), (float)System.Math.Sin(t), 0) * 1.6f);
        // Sparks retire after particleDuration, 2 seconds by default, counted on the same game
        // time.
        sparks.Update(gameTime);
        audio.Update(frame);
        renderer.Update(gameTime);
        // Stored last, so every fresh press check this frame compared against the previous frame.
        pre = cur;
    }

    protected override void Draw(GameTime gameTime)
    {
        // The visualizer is drawn first, behind the scene graph; the 3D sparks come after it.
        visualizer.Draw();
        sceneGraph.Draw(projection, view);
        sparks.Draw(GraphicsDevice, view, projection);
        base.Draw(gameTime);
    }
}

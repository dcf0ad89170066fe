/*
 * Runs one level of a 32-column by 16-row step sequencer. LoadContent loads the level's audio and
 * scene data, builds one PSeq per row and a sprite for every cell, and starts a stopwatch that
 * Update restarts at each bar. Each active Update passes frame time and time-into-bar to the music
 * timer, updates every sequence and loop, and drives sprite fades from the timer's bar and
 * sixteenth-note flags. HandleInput reads the gamepad and runs an InputHandler built with this
 * screen; the public note, cursor and area methods keep each row's sequence and its activeNotes
 * sprites in step. In trial mode, after a time limit the music is muted and a purchase reminder
 * fades in.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using PolychromeLib;
using Pulsar;




namespace Pulsar
{
    public class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Static, so the ContentManager outlives any one screen instance; LoadContent creates it
        /// only while it is still null.
        /// </summary>
        public static ContentManager content;
        private SpriteFont gameFont;
        private Renderer renderer;
        /// <summary>
        /// Static and replaced by each new GameplayScreen; every KSprite and the Cursor built here
        /// are given it, and Update and Draw pass through it.
        /// </summary>
        public static SceneGraph sceneGraph;

        private GameNoteData savedData;
  
        /// <summary>
        /// Read from player one on each HandleInput pass and copied into previousGamePadState at
        /// the end of that pass.
        /// </summary>
        public GamePadState currentState;
        public GamePadState previousGamePadState;
        private InputHandler inputHandler;

        /// <summary>
        /// Milliseconds of the last frame, set at the top of each active Update and fed to the
        /// music timer, the area timer and the audio manager.
        /// </summary>
        public  double timeLastFrame;
        /// <summary>
        /// Restarted at every bar start, so its elapsed milliseconds give the time into the current
        /// bar.
        /// </summary>
        private Stopwatch watchTimer;
        /// <summary>
        /// Length in milliseconds of the bar that just ended, captured just before the stopwatch is
        /// reset.
        /// </summary>
        private float stopWatchBarTime;

        private AudioManager audioManager;

        /// <summary>
        /// Static flag set once the trial limit passes; Update uses it to restore the music volume
        /// when trial mode ends.
        /// </summary>
        public static bool trialTimerActivated = false;
        /// <summary>
        /// Opacity of the purchase reminder; after the limit it grows by 0.02 per frame until it is
        /// at least 0.95, so starting from 0.2 it takes about 38 frames to reach 0.96.
        /// </summary>
        private float purchaseAlpha = 0.2f;
        private Texture2D purchaseReminder;
        private SpriteBatch purchaseSpriteBatch;
        /// <summary>
        /// Milliseconds of play accumulated in trial mode, compared with trialTimeLimit (60000 ms).
        /// </summary>
        private double trialTimer;
        private double trialTimeLimit = 60000;
        private bool trialVolumeLowered = false;

        private bool drawDebug = false;

        public static bool paused = false;

        /// <summary>
        /// Replaced in LoadAudio by the level's scene data: one cue name and one duration per grid
        /// row. A row whose cue name is null gets a sequence that is not started.
        /// </summary>
        private string[] cueNames = new string[16];
        private int[] dur = new int[16];
        /// <summary>
        /// Three loop sequences, one for each loop bar below the grid, also replaced from the scene
        /// data in LoadAudio.
        /// </summary>
        private Sequence[] loops = new Sequence[3];

        /// <summary>
        /// One sequence per grid row, indexed by row; each one's pnotes are indexed by grid column,
        /// 0 to 31.
        /// </summary>
        public static PSeq[] seqs = new PSeq[16];
        /// <summary>
        /// Indexed [column, row]. A visible sprite marks a placed note, and its tint alpha shows
        /// that note's energy.
        /// </summary>
        private KSprite[,] activeNotes = new KSprite[32, 16];
        /// <summary>
        /// Top-left of cell (0, 0) and the pixel step between cells. Each block of four rows sits 8
        /// more pixels down, so column 2, row 5 is at (154 + 60, 115 + 140 + 8) = (214, 263).
        /// </summary>
        private Vector2 gridOrg = new Vector2(154, 115);
        private Vector2 gridSpacing = new Vector2(30, 28);

        /// <summary>
        /// Pulse sprites over each cell, offset (-32, -30) from the note sprite. They fade in when
        /// a note plays and fade out on a later sixteenth.
        /// </summary>
        private KSprite[,] playingNotes = new KSprite[32, 16];
        private Vector2 playingNotesOffset = new Vector2(-32, -30);
        /// <summary>
        /// Fade-in and fade-out lengths of the pulse sprites, in milliseconds.
        /// </summary>
        private float pulseFadeInDur = 80;
        private float pulseFadeOutDur = 350;
        
        private KSprite[] loopBars = new KSprite[3];
        /// <summary>
        /// Index of the loop bar under the cursor, or -1 while the cursor is in the grid. In
        /// loop-builder mode, UpdateCursorSpritePos recomputes it from the cursor position every
        /// frame.
        /// </summary>
        private int curLoop = -1;
        /// <summary>
        /// Vertical pixel step between loop bars, also used to move the cursor one bar at a time.
        /// </summary>
        private float loopSpacing = 18;

        private int newNoteBar;
        private int newNotePos;

        public double sceneFadeInTimerDelay = 1;         // delay before the bkground fades in after screen has loaded          //

        private KSprite bkGround;
        private KSprite UI_bk;
        /// <summary>
        /// One-shot guards, so the background fade and the UI fade each start only once.
        /// </summary>
        private bool initialFadeStarted;
        private bool UIFadeStarted;

        private KSprite loopCursorSprite;
        public Cursor cursor;
        private KSprite cursorSprite;
        /// <summary>
        /// [column, row] of the cell under the cursor. preCursorCell keeps the previous frame's
        /// copy so that a change of cell can be detected.
        /// </summary>
        private int[] cursorCell = new int[2];
        private int[] preCursorCell = new int[2];
        /// <summary>
        /// Milliseconds without cursor input; above cursorTimeTillFadeOut (10000) the cursor sprite
        /// is hidden.
        /// </summary>
        private int cursorTimeSinceInput;
        private int cursorTimeTillFadeOut = 10000;
        /// <summary>
        /// Reset just before the input handler runs in HandleInput and read right after it.
        /// </summary>
        public bool cursorInputThisUpdate;
        

        // Note Mods  //
        private bool addingNotesMode;
        /// <summary>
        /// While either mode is on, each move into a new cell in UpdateCursorSpritePos adds or
        /// clears a note there, so a held button paints or erases along the cursor's path.
        /// </summary>
        private bool clearingNotesMode;

        // Area Mods  //
        public bool isAreaDefined;
        /// <summary>
        /// While defining, areaX and areaY hold the anchor cell and the Temp fields hold the
        /// normalized rectangle drawn as a preview; FinishDefiningArea writes the normalized
        /// rectangle into areaX, areaY, areaWidth and areaHeight.
        /// </summary>
        public bool areaDefinitionInProgress;
        private int areaX;
        private int areaY;
        private int areaWidth;
        private int areaHeight;
        private int areaXTemp;
        private int areaYTemp;
        private int areaWidthTemp;
        private int areaHeightTemp;
        private Texture2D areaOverlay;
        /// <summary>
        /// Shared by both area draw methods; only its position and size change.
        /// </summary>
        private Rectangle areaOverlayRectangle = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// Milliseconds since the area was last started, finished or repeated; Update drops the
        /// defined area once this passes areaTimeLimit (10000).
        /// </summary>
        private double areaTimer;                            
        private double areaTimeLimit = 10000;
        
       

        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            // Takes the shared renderer, audio manager and saved note data from Game and makes a
            // fresh scene graph; nothing is loaded until LoadContent.
            renderer = Game.renderer;
            sceneGraph = new SceneGraph(renderer);

            audioManager = Game.audioManager;
            savedData = Game.noteData;

            inputHandler = new InputHandler(this);
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            gameFont = content.Load<SpriteFont>("Fonts/gamefont");
           
            // LoadAudio must run first: it fills cueNames and dur, which the loop below passes to
            // each PSeq.
            LoadAudio();
            LoadUI(); 
            
            // Every row gets a PSeq, but only rows whose cue name is not null start looping now.
            for (int i = 0; i < 16; i++)
            {
                seqs[i] = new PSeq(cueNames[i], dur[i], i, this);

                if (cueNames[i] != null)
                    seqs[i].PlayLooping();
            }

            areaOverlay = content.Load<Texture2D>("Textures/UI/UI_areaOverlay");

            // Resetting elapsed time keeps the loading time out of the first frame's
            // ElapsedGameTime, which the music and area timers add up.
            ScreenManager.Game.ResetElapsedTime();
            watchTimer = new Stopwatch();
            watchTimer.Start();
            
        }

        private void LoadAudio()
        {
            // Each level initializes the audio manager with its own number, folder and name; only
            // level 1 passes the extra true argument. A level outside 1 to 7 matches no case here
            // or in the switch below.
            switch (Options.level)
            {
                case 1:
                //=======================// 
                    audioManager.Initialize(100, "Content/Audio/Level_1/", "PulsarAudio_level_1", true);     
                    break;

                case 2:
                //=======================//
                    audioManager.Initialize(124, "Content/Audio/Level_2/", "PulsarAudio_level_2");
                    break;

                case 3:
                //=======================//
                    audioManager.Initialize(124, "Content/Audio/Level_3/", "PulsarAudio_level_3");
                    break;

                case 4:
                //=======================//
                    audioManager.Initialize(94, "Content/Audio/Level_4/", "PulsarAudio_level_4");
                    break;

                case 5:
                //=======================//
                    audioManager.Initialize(112, "Content/Audio/Level_5/", "PulsarAudio_level_5");
                    break;

                case 6:
                //=======================//
                    audioManager.Initialize(108, "Content/Audio/Level_6/", "PulsarAudio_level_6");
                    break;

                case 7:
                //=======================//
                    audioManager.Initialize(108, "Content/Audio/Level_7/", "PulsarAudio_level_7");
                    break;
            }

            // Applied after Initialize, so the level starts at the player's chosen music volume.
            Game.audioManager.SetMusicVolume(Options.musicVolume);

            // The level's scene object supplies the cue names, loop sequences and note durations,
            // replacing the arrays created with the fields.
            switch (Options.level)
            {
                case 1:
                    Scene_1 scene_1      = new Scene_1();
                    cueNames             = scene_1.GetCueNames();
                    loops                = scene_1.GetLoops();
                    dur                  = scene_1.GetNoteDurations();
                    break;
                    
                case 2:
                    Scene_2 scene_2 = new Scene_2();
                    cueNames = scene_2.GetCueNames();
                    loops = scene_2.GetLoops();
                    dur = scene_2.GetNoteDurations();
                    break;

                case 3:
                    Scene_3 scene_3 = new Scene_3();
                    cueNames = scene_3.GetCueNames();
                    loops = scene_3.GetLoops();
                    dur = scene_3.GetNoteDurations();
                    break;

                case 4:
                    Scene_4 scene_4 = new Scene_4();
                    cueNames = scene_4.GetCueNames();
                    loops = scene_4.GetLoops();
                    dur = scene_4.GetNoteDurations();
                    break;

                case 5:
                    Scene_5 scene_5 = new Scene_5();
                    cueNames = scene_5.GetCueNames();
                    loops = scene_5.GetLoops();
                    dur = scene_5.GetNoteDurations();
                    break;

                case 6:
                    Scene_6 scene_6 = new Scene_6();
                    cueNames = scene_6.GetCueNames();
                    loops = scene_6.GetLoops();
                    dur = scene_6.GetNoteDurations();
                    break;

                case 7:
                    Scene_7 scene_7 = new Scene_7();
                    cueNames = scene_7.GetCueNames();
                    loops = scene_7.GetLoops();
                    dur = scene_7.GetNoteDurations();
                    break;
            }
        }

        private void LoadUI()
        {
            

            // Every sprite starts hidden. Update fades the background in on its first active
            // frame, and the grid, loop bars and cursor once the first bar has passed.
            bkGround = new KSprite(sceneGraph, 0);
            bkGround.pos = Vector2.Zero;
            bkGround.visible = false;
          
            UI_bk = new KSprite(sceneGraph, 1);
            UI_bk.textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_grid");
            UI_bk.pos = Vector2.Zero;
            UI_bk.visible = false;

            // Bars stack down from Y 590 in steps of loopSpacing, at 590, 608 and 626; the loop
            // cursor starts 1 pixel above and left of the first bar.
            for (int l = 0; l < loopBars.Length; l++)
            {
                loopBars[l] = new KSprite(sceneGraph, 1);
                loopBars[l].textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_loopBar");
                loopBars[l].pos = new Vector2(153, 590);
                loopBars[l].pos.Y += l * loopSpacing;
                loopBars[l].visible = false;
            }

            loopCursorSprite = new KSprite(sceneGraph, 6);
            loopCursorSprite.textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_loopBarCursor");
            loopCursorSprite.visible = false;
            loopCursorSprite.pos = new Vector2(152, 589);

            // Levels 6 and 7 use the same background and tint.
            switch (Options.level)
            {
                case 1:
                    bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_jelly_2");
                    UI_bk.tint = new Color(0.8f, 1, 0.8f);
                break;

            case 2:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_alien_1");
                UI_bk.tint = new Color(0.7f, 0.7f, 1);
                break;

                case 3:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_hair_1");
                UI_bk.tint = new Color(1, 0.7f, 1);
                break;

                case 4:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_dreamy_1");
                UI_bk.tint = new Color(0.8f, 1, 0.8f);
                break;

                case 5:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_metal");
                UI_bk.tint = new Color(0.7f, 1, 0.9f);
                break;

                case 6:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_metalWaves_2");
                UI_bk.tint = new Color(0.8f, 0.8f, 1f);
                break;

                case 7:
                bkGround.textures.diffuse = content.Load<Texture2D>("Textures/Background/bk_metalWaves_2");
                UI_bk.tint = new Color(0.8f, 0.8f, 1f);
                break;
            }

            // Every cell gets its own sprite with the same texture, placed at gridOrg plus the
            // column and row steps.
            for (int i = 0; i < 32; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    activeNotes[i, j] = new KSprite(sceneGraph, 2);
                    activeNotes[i, j].textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_activeNote");
                    activeNotes[i, j].visible = false;


                    activeNotes[i, j].pos = new Vector2(gridOrg.X + gridSpacing.X * i, gridOrg.Y + gridSpacing.Y * j);

                    // The three checks add 8 pixels for each group of four rows passed: rows 0–3
                    // get 0, rows 4–7 get 8, rows 8–11 get 16 and rows 12–15 get 24.
                    if (j > 3) activeNotes[i, j].pos.Y += 8f;
                    if (j > 7) activeNotes[i, j].pos.Y += 8f;
                    if (j > 11) activeNotes[i, j].pos.Y += 8f;
                }

            }

            for (int i = 0; i < 32; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    playingNotes[i, j] = new KSprite(sceneGraph, 4);
                    playingNotes[i, j].textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_playingNote");
                    playingNotes[i, j].visible = false;

                    // Same layout as the note sprites, shifted by playingNotesOffset.
                    playingNotes[i, j].pos = new Vector2(gridOrg.X + playingNotesOffset.X + gridSpacing.X * i, gridOrg.Y + playingNotesOffset.Y + gridSpacing.Y * j);

                    if (j > 3) playingNotes[i, j].pos.Y += 8f;
                    if (j > 7) playingNotes[i, j].pos.Y += 8f;
                    if (j > 11) playingNotes[i, j].pos.Y += 8f;
                }
            }


         

            // Only loop-builder mode creates the cursor and its grid sprite, so cursor and
            // cursorSprite stay null in other modes.
            if (Options.playMode == PlayMode.loopBuilder)
            {
                cursor = new Cursor(sceneGraph, new Vector2(640, 380), new Rectangle(154, 115, 950, 510), content.Load<Texture2D>("Textures/blank"));
                cursor.maxSpeed = 8f;

                cursorSprite = new KSprite(sceneGraph, 6);
                cursorSprite.textures.diffuse = content.Load<Texture2D>("Textures/UI/UI_gridCursor");
                cursorSprite.visible = false;
                // A fade from zero to zero keeps the sprite transparent until Update fades it in
                // after the first bar.
                cursorSprite.Fade(0, 0, 100);
            }

            // The sprite batch and reminder texture exist only in trial mode, matching the
            // trial-mode check in Draw.
            if (Guide.IsTrialMode)
            {
                purchaseSpriteBatch = new SpriteBatch(Game.graphics.GraphicsDevice);
                purchaseReminder = content.Load<Texture2D>("Textures/purchaseReminder");
            }

        }



        #region gutted unloading resources stuff

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Unloads everything the shared static ContentManager has loaded, not only this
            // screen's assets.
            content.Unload();
        }

        

        public void PlayerDisconnect(int playerID)
        {
        }

        

        // Displays the marketplace if the player is permitted to purchase content
        public void PurchaseAttempt(int ID)
        {
            // The ID is cast directly to a PlayerIndex, so 0 selects PlayerIndex.One.
            PlayerIndex thisIndex = (PlayerIndex)ID;
            if (Gamer.SignedInGamers[thisIndex] != null)
            {
                // Gamer is signed in, but can he shop? 
                if (Gamer.SignedInGamers[thisIndex].Privileges.AllowPurchaseContent == true)
                {
                    // I'm a player so I can buy content
                    Guide.ShowMarketplace(thisIndex);
                }
                else
                {
                    // I'm not allowed to buy
                    ScreenManager.AddScreen(new CannotPurchaseScreen());
                }
            }
            else
            {
                // I'm not signed in.  Which means I should not be able to buy content!
                ScreenManager.AddScreen(new CannotPurchaseScreen());
            }
        }

 

        #endregion
     

        #region visual helper methods

        public void HideNoteSprite(int x, int y)
        {
            activeNotes[x, y].visible = false;
        }

        public void StartNoteSpritePulse(int x, int y)
        {
            // Shown and faded from 0 to 1 over pulseFadeInDur (80 ms); CheckForPulseFadeouts fades
            // it out later.
            playingNotes[x, y].visible = true;
            playingNotes[x, y].Fade(0f, 1f, pulseFadeInDur);
        }

        public void FadeOutSpritePulse(int x, int y)
        {
            playingNotes[x, y].FadeOut(pulseFadeOutDur);
        }

        public void StartAddingNotes()
        {
            // Y 581 is where the input methods switch from the grid to the loop bars below it.
            // Below that line, the button turns on the current loop instead of adding a note.
            if (cursor.pos.Y < 581) // If the cursor is in the grid...
            {
                AddNoteAtCursorCell();
                addingNotesMode = true;
            }
            else
            {
                TurnOnLoop();
            }
        }

        private void TurnOnLoop()
        {
            // A curLoop of -1 means the cursor is in the grid, so there is no loop to change.
            if (curLoop != -1)
            {
                // Alpha 155 marks a playing loop bar, and 70 a stopped one.
                loopBars[curLoop].tint.A = 155;
                loops[curLoop].PlayLooping();
            }
        }

        private void TurnOffLoop()
        {
            if (curLoop != -1)
            {
                loopBars[curLoop].tint.A = 70;
                // Stopping clears the playingLooping flag on the sequence.
                loops[curLoop].playingLooping = false;
            }
        }

        public void StopAddingNotes()
        {
            addingNotesMode = false;
        }

        public void StartClearingNotes()
        {
            if (cursor.pos.Y < 581) // If the cursor is in the grid...
            {
                ClearNoteAtCursorCell();
                clearingNotesMode = true;
            }
            else
            {
                TurnOffLoop();
            }
        }

        public void StopClearingNotes()
        {
            clearingNotesMode = false;
        }

        #endregion

        #region note helper methods

        public void AddNoteAtCursorCell()
        {
            AddNoteToCell(cursorCell);
        }

        private void AddNoteToCell(int[] cell)
        {
            // Columns 0–15 call AddNote with 0 and the column unchanged; columns 16–31 call it
            // with 1 and the column minus 16. For example, cell (20, 3) calls seqs[3].AddNote(1,
            // 4).
            if (cell[0] < 16)
            {
     
                seqs[cell[1]].AddNote(0, cell[0]);
            }
            else
            {

                seqs[cell[1]].AddNote(1, cell[0] - 16);
            }

            // Shown at full alpha; at the next bar start, Update sets the alpha from the note's
            // energy.
            activeNotes[cell[0], cell[1]].visible = true;
            activeNotes[cell[0], cell[1]].tint.A = 255;
        }

        /// <summary>
        /// returns the cell nearest the position
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private int[] GridCellNearLocation(Vector2 pos)
        {
            // Removes the 8-pixel gaps between row groups, then divides by the cell step with a
            // small bias. For example, a cursor centred on cell (2, 5) is at (224, 273); 273
            // passes the first two checks and becomes 257, so cellY = (257 - 115 + 5) / 28 = 5 and
            // cellX = (224 - 154 + 4) / 30 = 2.
            if (pos.Y > 125 + 0) pos.Y -= 8;
            if (pos.Y > 125 + 118) pos.Y -= 8;
            if (pos.Y > 125 + 237) pos.Y -= 8;

            int cellX = (int)((pos.X - gridOrg.X + 4) / gridSpacing.X);
            int cellY = (int)((pos.Y - gridOrg.Y + 5) / gridSpacing.Y);

            // A position near the bottom edge can compute row 16, which is clamped to row 15.
            if (cellY == 16) cellY = 15;

            return new int[2] { cellX, cellY };
        }

        public void ApplySavedGrooveData(GrooveNoteData noteData)
        {
            // Clears every cell first, so the grid shows only the saved groove.
            ClearAll();

            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 32; j++)
                {
                    // Saved data is indexed by row and then column, while a cell is [column, row],
                    // hence { j, i }. The energy is copied after AddNoteToCell, so the note ends
                    // with its saved energy.
                    if (noteData.sequenceNoteData[i].noteEnergyData[j] > 0)          // if there'a a note there
                    {
                        int[] cell = new int[2] { j, i };
                        AddNoteToCell(cell);  

                        seqs[i].pnotes[j].energy = noteData.sequenceNoteData[i].noteEnergyData[j];         // pass the saved data to the note
                    }
                }

            }
        }
        #endregion

        #region clear methods



        public void ClearNoteAtCursorCell()
        {
            ClearNoteAtCell(cursorCell);
        }

        private void ClearNoteAtCell(int[] cell)
        {
            // Splits the column the same way AddNoteToCell does: 0 with the column for 0–15, or 1
            // with the column minus 16 for 16–31.
            if (cell[0] < 16)
            {
                seqs[cell[1]].ClearNote(0, cell[0]);
            }
            else
            {
                seqs[cell[1]].ClearNote(1, cell[0] - 16);
            }

            activeNotes[cell[0], cell[1]].visible = false;
            activeNotes[cell[0], cell[1]].tint.A = 0;
        }

        public void ClearSection()
        {
            int ystart = 0;
            int yend = 0;

            // Picks the four-row block that holds the cursor row and clears it across all 32
            // columns; for example, row 9 clears rows 8 to 11.
            if (cursorCell[1] < 4)
            {
                yend = 3;
            }

            if (cursorCell[1] > 3 && cursorCell[1] < 8)
            {
                ystart = 4;
                yend = 7;
            }

            if (cursorCell[1] > 7 && cursorCell[1] < 12)
            {
                ystart = 8;
                yend = 11;
            }

            if (cursorCell[1] > 11)
            {
                ystart = 12;
                yend = 15;
            }

            for (int i = 0; i < 32; i++)
            {
                for (int j = ystart; j <= yend; j++)
                {
                    int[] cell = new int[2] { i, j };
                    ClearNoteAtCell(cell);
                }
            }
        }

        public void ClearArea()
        {
            // The ends are exclusive. Every cell of the defined rectangle is cleared, then the
            // definition is dropped.
            int xend = areaX + areaWidth;
            int yend = areaY + areaHeight;

            for (int i = areaX; i < xend; i++)
            {
                for (int j = areaY; j < yend; j++)
                {
                    if (i < 32 && j < 32)
                    {
                        int[] cell = new int[2] { i, j };
                        ClearNoteAtCell(cell);
                    }
                }
            }

            isAreaDefined = false;
        }

        public void ClearAll()
        {
            // Clears all 32 × 16 cells, clearing each sequence's notes and hiding every note
            // sprite at zero alpha.
            for (int i = 0; i < 32; i++)
            {
                for (int j = 0; j < 16; j++)
                {

                    int[] cell = new int[2] { i, j };
                    ClearNoteAtCell(cell);
                }
            }
        }

        #endregion

        #region area methods

        public void StartDefiningArea()
        {
            // Both the anchor and the temporary corner start at the cursor cell. The temporary
            // width and height keep their old values until UpdateAreaDefinitionInProgress runs on
            // the next HandleInput.
            areaX = cursorCell[0];
            areaY = cursorCell[1];
            areaXTemp = cursorCell[0];
            areaYTemp = cursorCell[1];

            areaDefinitionInProgress = true;
            areaTimer = 0;
        }

        public void FinishDefiningArea()
        {
            // Turns the anchor and the cursor cell into a top-left corner and an inclusive size.
            // For example, anchor (5, 2) and cursor (3, 6) give areaX 3, width 3, areaY 2 and
            // height 5.
            if (areaX <= cursorCell[0])
            {
                areaWidth = cursorCell[0] - areaX + 1;
            }
            else
            {
                int temp = areaX;
                areaX = cursorCell[0];
                areaWidth = temp - areaX + 1;
            }

            if (areaY <= cursorCell[1])
            {
                areaHeight = cursorCell[1] - areaY + 1;
            }
            else
            {
                int temp = areaY;
                areaY = cursorCell[1];
                areaHeight = temp - areaY + 1;
            }


            isAreaDefined = true;
            areaDefinitionInProgress = false;
            areaTimer = 0;

        }

        public void UnDefineArea()
        {
            // Only clears the flag; the rectangle values stay until the next definition overwrites
            // them.
            isAreaDefined = false;
        }

        public void RepeatArea()
        {
            // Copies each placed note in the area one area-width to the right, with its energy and
            // volume, then moves the area onto the copy so repeated calls tile the pattern. For
            // example, areaX 0 with width 4 copies columns 0–3 into 4–7, then areaX becomes 4.
            if (isAreaDefined)
            {
                for (int i = areaX; i < areaX + areaWidth; i++)
                {
                    for (int j = areaY; j < areaY + areaHeight; j++)
                    {
                        if (i >= 0 && i < 32 && j >= 0 && j < 16)
                        {
                            if (activeNotes[i, j].visible)
                            {
                                // A copy whose target column would pass 31 is skipped.
                                if (i + areaWidth < 32)
                                {
                                    int[] cell = new int[2] { i + areaWidth, j };
                                    AddNoteToCell(cell);
                                    seqs[j].pnotes[i + areaWidth].energy = seqs[j].pnotes[i].energy;                       // copy the memory pool note
                                    seqs[j].pnotes[i + areaWidth].volume = seqs[j].pnotes[i].volume;
                                }
                            }
                        }
                    }
                }

                // The area moves only while its new left edge stays inside the grid; otherwise it
                // is undefined. For example, areaX 28 with width 4 gives 32, so the area is
                // dropped.
                if (areaX + areaWidth < 32)
                {
                    areaX += areaWidth;
                    areaTimer = 0;                                                          // restart the area timer
                }
                else
                {
                    isAreaDefined = false;
                }
            }
        }
        #endregion

        private void CheckForPulseFadeouts()
        {
            for (int i = 0; i < 16; i++)             // cycle through insts
            {
                int column;
                // Even bars map the sixteenth counter to columns 0–15 and odd bars to 16–31, so
                // two bars cover all 32 columns; bar 3 with counter 5 gives column 21. Each
                // visible pulse in that column then starts fading out.
                if (MusicTimer.bar % 2 == 0)
                {
                    column = MusicTimer.note16Counter;
                }
                else
                {
                    column = MusicTimer.note16Counter + 16;
                }

                if (playingNotes[column, i].visible)
                {
                    FadeOutSpritePulse(column, i);
                }
            }

        }
        #region note modulation methods

        public void ModulateNoteVolume(float input)
        {
            // Passes the input to the note's ModulateEnergy, then sets the sprite alpha to the new
            // energy times 2.25 plus 0.3; energy 100 shows as 225.
            seqs[cursorCell[1]].pnotes[cursorCell[0]].ModulateEnergy(input);

            activeNotes[cursorCell[0], cursorCell[1]].tint.A = (byte)(seqs[cursorCell[1]].pnotes[cursorCell[0]].energy * 2.25f + 0.3f);
        }

        #endregion
        #region cursor modulation methods
        public void SelectCellUp()
        {
            // In the grid, the cursor moves up one row and recentres; in the loop area, it moves
            // up one loop bar.
            if (curLoop == -1)
            {
                if (cursorCell[1] > 0)
                {
                    cursorCell[1]--;
                    CenterCursorInGridCell();
                }
            }
            else
            {
                if (curLoop == 0)
                {
                    // From loop 0 at Y 594, the cursor rises by loopSpacing to 576, which is above
                    // the grid boundary. curLoop then becomes -1, a value MoveCursorToLoopPosition
                    // does not move.
                    cursor.pos.Y -= loopSpacing;
                }
                curLoop--;
                MoveCursorToLoopPosition();

            }

            cursorTimeSinceInput = 0;
        }

        public void SelectCellRight()
        {
            // Stops at the last column, 31.
            if (cursorCell[0] < 31)
            {
                cursorCell[0]++;
                CenterCursorInGridCell();
            }

            cursorTimeSinceInput = 0;
        }

        public void SelectCellDown()
        {
            if (curLoop == -1)
            {
                if (cursorCell[1] < 15)
                {
                    cursorCell[1]++;
                    CenterCursorInGridCell();
                }
                else
                {
                    // From the bottom row, moving down enters the loop area at loop 0 without
                    // changing cursorCell.
                    if (cursorCell[1] == 15)            // Jump the cursor to the loop region
                    {
                        curLoop = 0;
                        MoveCursorToLoopPosition();
                    }
                }
            }
            else
            {
                if (curLoop < 3)
                {
                    curLoop++;
                }

                MoveCursorToLoopPosition();
            }

            cursorTimeSinceInput = 0;
        }

        public void SelectCellLeft()
        {
            if (cursorCell[0] > 0)
            {
                cursorCell[0]--;
                CenterCursorInGridCell();
            }

            cursorTimeSinceInput = 0;
        }

        private void CenterCursorInGridCell()
        {
            // Places the cursor 10 pixels right of and below the cell's note sprite, a point
            // GridCellNearLocation maps back to the same cell.
            cursor.pos = activeNotes[cursorCell[0], cursorCell[1]].pos;
            cursor.pos.X += 10;
            cursor.pos.Y += 10;
        }

        private void MoveCursorToLoopPosition()
        {
            // Each Y is 4 pixels below a loop bar's top (590, 608, 626), inside the range
            // UpdateCursorSpritePos uses to pick that loop.
            if (curLoop == 0) cursor.pos.Y = 594;
            if (curLoop == 1) cursor.pos.Y = 612;
            if (curLoop == 2) cursor.pos.Y = 630;
        }
        #endregion

        // This is called to move the cursor in response to the joystick movement.

        public void Nudge(Vector2 input)
        {
            // In the grid, the stick direction is sorted into eight sectors numbered clockwise
            // from up, and the cursor steps one cell. Diagonals change each axis only where it is
            // still in bounds, then recentre.
            if (cursor.pos.Y < 581)         // If the cursor is in the grid...
            {
                switch (KMath.Direction8FromVector(input))
                {
                    case 0:                 //Up
                        if (cursorCell[1] > 0)
                        {
                            cursorCell[1]--;
                            CenterCursorInGridCell();
                        }
                        break;

                    case 1:                 //UpRight
                        if (cursorCell[1] > 0)
                        {
                            cursorCell[1]--;
                        }
                        if (cursorCell[0] < 31) cursorCell[0]++;
                        CenterCursorInGridCell();
                        break;

                    case 2:                 //Right
                        if (cursorCell[0] < 31)
                        {
                            cursorCell[0]++;
                            CenterCursorInGridCell();               
                        }
                        break;

                    case 3:                 //DownRight
                        if (cursorCell[0] < 31) cursorCell[0]++;
                        if (cursorCell[1] < 15) cursorCell[1]++;

                        CenterCursorInGridCell();
                        break;

                    case 4:                 //Down
                        if (cursorCell[1] < 15)
                        {
                            cursorCell[1]++;
                            CenterCursorInGridCell();
                        }
                        else
                        {
                            if (cursorCell[1] == 15)        // Jump to the loop region
                            {
                                // On the bottom row, moving down pushes the cursor 18 pixels
                                // without changing the cell. A row-15 cursor at Y 569 ends at 587,
                                // past the 580 line, so the next UpdateCursorSpritePos treats it
                                // as loop 0.
                                cursor.pos.Y += loopSpacing;
                            }
                        }
                        break;

                    case 5:                 //DownLeft
                        if (cursorCell[1] < 15)
                        {
                            cursorCell[1]++;
                        }
                        else
                        {
                            if (cursorCell[1] == 15)            // Jump to loop region
                            {
                                cursor.pos.Y += loopSpacing;
                            }
                        }
                        if (cursorCell[0] > 0) cursorCell[0]--;
                        CenterCursorInGridCell();
                        break;

                    case 6:                 //Left
                        if (cursorCell[0] > 0)
                        {
                            cursorCell[0]--;
                            CenterCursorInGridCell();
                        }
                        break;

                    case 7:                 //UpLeft
                        if (cursorCell[0] > 0) cursorCell[0]--;
                        if (cursorCell[1] > 0) cursorCell[1]--;
                        CenterCursorInGridCell();
                        break;
                }
            }
            else                             // Cursor is in the loop area...
            {
                // Positive stick Y means up. Each step moves one loopSpacing, so from 587 an up
                // step lands at 569, back in the grid.
                if (input.Y > 0)        //Up
                {
                    cursor.pos.Y -= loopSpacing;
                    if (curLoop == 3)
                    {
                        cursor.pos.Y -= 5;
                    }
                    curLoop--;
                }

                if (input.Y < 0)        //Down
                {
                    if (curLoop != 3)
                    {
                        cursor.pos.Y += loopSpacing;
                        curLoop++;
                    }
                }
            }

            // A nudge is cursor input too, so a cursor hidden after idling shows again.
            cursorTimeSinceInput = 0;
        }

        #region update logic
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // While the screen is inactive, all timing, sequencing and animation stop; only the
            // renderer still updates.
            if (IsActive == true)
            {
                // At each bar start, the stopwatch's time is kept as the bar length and the
                // stopwatch restarts. The music timer therefore receives the time since the bar
                // began along with the frame time.
                if (MusicTimer.startOfBar)
                {
                    stopWatchBarTime = watchTimer.ElapsedMilliseconds;
                    watchTimer.Stop();
                    watchTimer.Reset();
                    watchTimer.Start();
                }
               
                timeLastFrame = gameTime.ElapsedGameTime.TotalMilliseconds;
                audioManager.musicTimer.Update(timeLastFrame, watchTimer.ElapsedMilliseconds);

                if (Guide.IsTrialMode)
                {
                    UpdateTrialMode(gameTime);
                }

                // Once trial mode has ended after the limit was reached, the player's music volume
                // is restored and both trial flags are cleared.
                if(trialTimerActivated && !Guide.IsTrialMode)
                {
                    Game.audioManager.SetMusicVolume(Options.musicVolume);
                    trialVolumeLowered = false;
                    trialTimerActivated = false;
                }

                // The area timer runs on every active frame, even while a definition is in
                // progress; past 10000 ms it clears only isAreaDefined.
                areaTimer += timeLastFrame;
                if (areaTimer > areaTimeLimit)                  // reset the area definition
                {
                    UnDefineArea();
                }

                // The background fades in over 1500 ms, starting on the first active frame.
                if (!initialFadeStarted)
                {
                    bkGround.visible = true;
                    bkGround.Fade(0, 1, 1500);
                    initialFadeStarted = true;
                }

                // The grid, loop bars and cursor appear only once the music timer reports a bar
                // above 0; the loop bars fade only to 0.25 alpha.
                if (!UIFadeStarted && MusicTimer.bar > 0)
                {
                    UI_bk.visible = true;
                    UI_bk.Fade(0, 1, 2000);
                    UIFadeStarted = true;

                    if (Options.playMode == PlayMode.loopBuilder)
                    {
                        cursorSprite.visible = true;
                        cursorSprite.Fade(0, 1, 2000);
                    }

                    for (int i = 0; i < loopBars.Length; i++)
                    {
                        loopBars[i].visible = true;
                        loopBars[i].Fade(0, 0.25f, 2000);
                    }
                }

                // This time is counted only on frames without cursor input. After 10 s of idle
                // time, whichever cursor sprite is in use is hidden; only the loop builder has a
                // cursor.
                if (!cursorInputThisUpdate)
                {
                    cursorTimeSinceInput += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                }

                // The sprite that is hidden depends on which side of the 580 line the cursor is
                // on.
                if (cursorTimeSinceInput > cursorTimeTillFadeOut && Options.playMode == PlayMode.loopBuilder)
                {
                    if (cursor.pos.Y < 580)
                    {
                        cursorSprite.visible = false;
                    }
                    else
                    {
                        loopCursorSprite.visible = false;
                    }
                }

                // Every row sequence and every loop is updated each frame with the audio manager.
                for (int i = 0; i < seqs.Length; i++)
                {
                    seqs[i].Update(audioManager);
                }

                for (int i = 0; i < loops.Length; i++)
                {
                    loops[i].Update(audioManager);
                }


                // At each bar start, each placed note's sprite alpha is set to its energy times
                // 2.55; energy 50 gives 127. Notes with zero energy keep their current alpha.
                if (MusicTimer.startOfBar)                  // Fade note on the beat
                {
                    for (int j = 0; j < 16; j++)            // Cycle through instruments
                    {
                        for (int i = 0; i < 32; i++)
                        {
                            if (seqs[j].pnotes[i].energy > 0f)
                            {
                                activeNotes[i, j].tint.A = (byte)(seqs[j].pnotes[i].energy * 2.55f);
                            }
                        }
                    }
                }

                if (MusicTimer.startOf16Note)
                {
                    CheckForPulseFadeouts();
                }

                

                // Update the scenegraph animations/etc.
                sceneGraph.Update(gameTime);

                // Runs after the scene graph update. It maps the cursor to a cell, paints or
                // erases on a change of cell, and places the cursor sprites.
                if (Options.playMode == PlayMode.loopBuilder) UpdateCursorSpritePos();

                audioManager.Update(timeLastFrame);
            }

            renderer.Update(gameTime);
        }

        private void UpdateTrialMode(GameTime gameTime)
        {
            // Track 1 is exempt from the trial limit. On other tracks, the music is muted once
            // after 60000 ms and the reminder fades in.
            if (Guide.IsTrialMode && Options.selectedTrack != 1)
            {
                trialTimer += gameTime.ElapsedGameTime.TotalMilliseconds;

                if (trialTimer > trialTimeLimit)
                {
                    trialTimerActivated = true;

                    if (!trialVolumeLowered)
                    {
                        Game.audioManager.SetMusicVolume(0);
                        trialVolumeLowered = true;
                    }
                }

                if (trialTimer > trialTimeLimit && purchaseAlpha < 0.95f)
                {
                    purchaseAlpha += 0.02f;
                }
            }
            
        }
        #endregion
        #region input

        // Handle gamepad input


        public override void HandleInput(InputState input)
        {


            if (input == null)
                throw new ArgumentNullException("input");

            // Pausing pushes a PauseMenuScreen and skips all other input this frame.
            if (input.PauseGame)
            {
                // ^^ Pulls information from both keyboard and gamepad
                ScreenManager.AddScreen(new PauseMenuScreen(this));
            }
            else
            {
                // Handle GamePad input
                currentState = GamePad.GetState(PlayerIndex.One);

                // Cleared before inputHandler.Update, so the check below sees only input from this
                // pass. When the flag is set, the idle time restarts and the sprite for the
                // cursor's side becomes visible again.
                cursorInputThisUpdate = false;

                // handle cursor in inputHandler
                inputHandler.Update();

                if (cursorInputThisUpdate)
                {
                    cursorTimeSinceInput = 0;
                    if (cursor.pos.Y < 581) cursorSprite.visible = true; else loopCursorSprite.visible = true;
                }

                // While an area is being marked, its preview rectangle follows the cursor cell on
                // each input pass.
                if (areaDefinitionInProgress)
                {
                    UpdateAreaDefinitionInProgress();
                }
                previousGamePadState = currentState;
            }
        }
        #endregion
        #region cell update stuff

        private void UpdateCursorSpritePos()
        {
            if (cursor.pos.Y < 580)                         // If the cursor's in the grid...
            {
                // Mapped from the cursor position on every frame, so stick movement and D-pad
                // moves both end in the same cell lookup.
                cursorCell = GridCellNearLocation(cursor.pos);

                if (preCursorCell[0] != cursorCell[0] || preCursorCell[1] != cursorCell[1])                       // If the cursor has changed 'gridcells'...
                {
                    if (addingNotesMode) AddNoteAtCursorCell();

                    if (clearingNotesMode) ClearNoteAtCursorCell();
                }
                // A copy, since the D-pad and nudge moves change cursorCell in place.
                preCursorCell = (int[])cursorCell.Clone();


                // The grid sprite sits 2 pixels up and left of the cell, with the same 8-pixel
                // group gaps as the note sprites.
                cursorSprite.pos.X = gridOrg.X - 2 + cursorCell[0] * gridSpacing.X;
                cursorSprite.pos.Y = gridOrg.Y - 2 + cursorCell[1] * gridSpacing.Y;

                if (cursorCell[1] > 3) cursorSprite.pos.Y += 8f;
                if (cursorCell[1] > 7) cursorSprite.pos.Y += 8f;
                if (cursorCell[1] > 11) cursorSprite.pos.Y += 8f;

                // While the cursor is in the grid, curLoop is -1 and the loop cursor is hidden;
                // the grid sprite stays visible only until the idle limit.
                curLoop = -1;
                loopCursorSprite.visible = false;
                cursorSprite.visible = cursorTimeSinceInput <= cursorTimeTillFadeOut;
            }
            else                                        // The cursor is in the loop area...
            {
                cursorSprite.visible = false;
                // The loop comes from Y: up to 598 is loop 0, up to 616 is loop 1, and beyond that
                // is loop 2. For example, Y 612 gives loop 1.
                curLoop = 0;

                if (cursor.pos.Y > 580 + loopSpacing)
                {
                    curLoop = 1;
                }

                if (cursor.pos.Y > 580 + loopSpacing * 2)
                {
                    curLoop = 2;
                }
                
                loopCursorSprite.visible = cursorTimeSinceInput <= cursorTimeTillFadeOut;
                // The loop cursor is drawn 1 pixel above its bar.
                loopCursorSprite.pos.Y = loopBars[curLoop].pos.Y - 1;
            }
        }

        #endregion
        #region area processing

        private void UpdateAreaDefinitionInProgress()
        {
            // Same normalization as FinishDefiningArea, but into the Temp fields, so the anchor in
            // areaX and areaY is kept while the cursor moves.
            if (areaX <= cursorCell[0])
            {
                areaXTemp = areaX;
                areaWidthTemp = cursorCell[0] - areaX + 1;
            }
            else
            {
                int temp = areaX;
                areaXTemp = cursorCell[0];
                areaWidthTemp = temp - areaXTemp + 1;
            }

            if (areaY <= cursorCell[1])
            {
                areaYTemp = areaY;
                areaHeightTemp = cursorCell[1] - areaY + 1;
            }
            else
            {
                int temp = areaY;
                areaYTemp = cursorCell[1];
                areaHeightTemp = temp - areaYTemp + 1;
            }
        }
        #endregion

        #region draw methods



        public override void Draw(GameTime gameTime)
        {
            // Nothing from this screen is drawn while the platform guide is showing, though
            // base.Draw still runs.
            if (!Guide.IsVisible)
            {
                Game.graphics.GraphicsDevice.Clear(Color.Black);

                sceneGraph.Draw();

                // Drawn over the scene graph at the fixed point (540, 300), with alpha from
                // purchaseAlpha.
                if (Guide.IsTrialMode && trialTimer > trialTimeLimit && Options.selectedTrack != 1)
                {
                    purchaseSpriteBatch.Begin();
                    Color color = new Color(1.0f, 1.0f, 1.0f, purchaseAlpha);
                    purchaseSpriteBatch.Draw(purchaseReminder, new Vector2(540, 300), color);
                    purchaseSpriteBatch.End();
                }
                // An area of a single cell is never drawn, whether finished or in progress.
                if (isAreaDefined)
                {
                    if (areaHeight > 1 || areaWidth > 1)
                    {
                        DrawArea();
                    }
                }

                if (areaDefinitionInProgress)
                {
                    if (areaHeightTemp > 1 || areaWidthTemp > 1)
                    {
                        DrawAreaInProgress();
                    }
                }
            }

            base.Draw(gameTime);

            if (drawDebug)
            {
                DrawDebugStuff();
            }
        }

        private void DrawArea()
        {
            SpriteBatch spriteBatch;
            spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // The overlay spans the cells minus the gap at the far edge, plus 8 pixels for each
            // row-group boundary inside the area. For example, areaY 2 with height 4 covers rows
            // 2–5 and crosses the boundary at row 4, so the height is 4 * 28 - 8 + 8 = 112.
            areaOverlayRectangle.Width = (int)(areaWidth * gridSpacing.X - 10);
            areaOverlayRectangle.Height = (int)(areaHeight * gridSpacing.Y - 8);

            if (areaY + areaHeight > 4 && areaY < 4) areaOverlayRectangle.Height += 8;
            if (areaY + areaHeight > 8 && areaY < 8) areaOverlayRectangle.Height += 8;
            if (areaY + areaHeight > 12 && areaY < 12) areaOverlayRectangle.Height += 8;

            // The top-left cell's note sprite sets the overlay's corner.
            areaOverlayRectangle.X = (int)activeNotes[areaX, areaY].pos.X;
            areaOverlayRectangle.Y = (int)activeNotes[areaX, areaY].pos.Y;

            spriteBatch.Draw(areaOverlay, areaOverlayRectangle, Color.White);

            spriteBatch.End();
        }

        private void DrawAreaInProgress()
        {
            SpriteBatch spriteBatch;
            spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // Same geometry as DrawArea, taken from the Temp rectangle and tinted dark gray so the
            // preview looks different from a finished area.
            areaOverlayRectangle.Width = (int)(areaWidthTemp * gridSpacing.X - 10);
            areaOverlayRectangle.Height = (int)(areaHeightTemp * gridSpacing.Y - 8);

            if (areaYTemp + areaHeightTemp > 4 && areaYTemp < 4) areaOverlayRectangle.Height += 8;
            if (areaYTemp + areaHeightTemp > 8 && areaYTemp < 8) areaOverlayRectangle.Height += 8;
            if (areaYTemp + areaHeightTemp > 12 && areaYTemp < 12) areaOverlayRectangle.Height += 8;

            areaOverlayRectangle.X = (int)activeNotes[areaXTemp, areaYTemp].pos.X;
            areaOverlayRectangle.Y = (int)activeNotes[areaXTemp, areaYTemp].pos.Y;

            spriteBatch.Draw(areaOverlay, areaOverlayRectangle, Color.DarkGray);

            spriteBatch.End();
        }

        private void DrawDebugStuff()
        {
            SpriteBatch spriteBatch;
            spriteBatch = new SpriteBatch(Game.graphics.GraphicsDevice);

            spriteBatch.Begin();


            spriteBatch.End();

        }

        #endregion
    }
}

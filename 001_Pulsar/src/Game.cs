/*
 * Sets up a 1280x720 multisampled back buffer, the screen manager and gamer-services components,
 * the three start-up screens, and static objects shared across screens. Other screens reach
 * storage, audio, note data and the player number through the static fields, and play the menu
 * click through PlayMenuSound1.
 */
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Pulsar {
	public class Game : Microsoft.Xna.Framework.Game {
		public static GraphicsDeviceManager graphics;

		ScreenManager screenManager;
		GamerServicesComponent gamerServicesComponent;
		public static StorageDevice storageDevice;
		public static StorageHandler storage = new StorageHandler();
		public static Renderer renderer;
		public static GameNoteData noteData = new GameNoteData();
		public static AudioManager audioManager = new AudioManager();
		/// <summary>
		/// One-based player number. It stays -1 until the press-start screen records which pad
		/// pressed Start or A.
		/// </summary>
		public static int playerID = -1;
		ContentManager content;
		static SoundEffect menuSound1;

		public Game() {
			Content.RootDirectory = "Content";

			graphics = new GraphicsDeviceManager(this);
            graphics.PreferMultiSampling = true;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

			screenManager = new ScreenManager(this);
			Components.Add(screenManager);

			gamerServicesComponent = new GamerServicesComponent(this);
			Components.Add(gamerServicesComponent);

			screenManager.AddScreen(new BackgroundScreen());
			screenManager.AddScreen(new PressStartScreen());
            screenManager.AddScreen(new LogoSplashScreen());
			content = new ContentManager(Services, "Content");
			menuSound1 = content.Load<SoundEffect>("Audio/menuSound1");
		}

		protected override void Initialize() {
			base.Initialize();
			renderer = new Renderer(graphics.GraphicsDevice);
            renderer.useOcclusion = false;
            // Fills note data for 8 scenes × 8 save slots × 4 grooves, 256 GrooveNoteData objects
            // in all. The loops rely on each array already holding at least that many entries.
            for (int scene = 0; scene < 8; scene++) {
				noteData.SceneNoteData[scene] = new SceneNoteData();
				for (int slot = 0; slot < 8; slot++) {
					noteData.SceneNoteData[scene].SaveSlotNoteData[slot] = new SceneSaveSlotData();
					for (int groove = 0; groove < 4; groove++) {
						noteData.SceneNoteData[scene].SaveSlotNoteData[slot].GrooveNoteData[groove] = new GrooveNoteData();
					}
				}
			}
		}

		public static void PlayMenuSound1() {
			// Skips playback when the sound was not loaded.
			if (menuSound1 != null)
			menuSound1.Play();
		}

		protected override void Draw(GameTime gameTime) {
			graphics.GraphicsDevice.Clear(Color.Black);
			base.Draw(gameTime);
		}
	}
}

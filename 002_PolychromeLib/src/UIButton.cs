/*
 * A textured control that tracks a KButtonState and draws itself in a grey level chosen by that
 * state. A press held past a time limit becomes a sticky press. Update must be called each frame
 * with the game time for the hold timer to advance, while the state itself is set by other code.
 * Subclasses override the empty press, release and sticky-press hooks. A button given a parent
 * window is positioned at the window's position plus an offset, both for its bounding rectangle
 * and when drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

// controls with a state and a texture

namespace PolychromeLib
{
    public class UIButton : UIControl
    {
        public KTexture textures = new KTexture();
        public Color tint = Color.White;

        public KButtonState state;

        // audio properties

        public SoundCategory audioCategory;

        // button long press logic

        public double stickyPressTimer = 0;
        /// <summary>
        /// If each frame takes 16.7 ms, the 18th consecutive Pressed frame brings the total to
        /// about 300.06, which exceeds 300 and triggers the sticky press.
        /// </summary>
        public double stickyPressTimerTimeLimit = 300; // time in milliseconds until hold to sticky press
        public bool stickyPressJustStarted = false;

        // constructors

        public UIButton(SceneGraph thisSceneGraph, int thisLayer, Texture2D tex) : base(thisSceneGraph, thisLayer)
        {
            textures.diffuse = tex;
            // The bounding rectangle takes the texture's size and starts at (0, 0).
            boundingRect = new Rectangle(0, 0, textures.diffuse.Width, textures.diffuse.Height);
        }

        public UIButton(SceneGraph thisSceneGraph, Texture2D tex) : base(thisSceneGraph)
        {
            textures.diffuse = tex;
            boundingRect = new Rectangle(0, 0, textures.diffuse.Width, textures.diffuse.Height);
            layer = 14;
        }

        public UIButton(SceneGraph thisSceneGraph, UIWindow thisParent, Vector2 thisOffSet, Texture2D tex) : base(thisSceneGraph)
        {
            parentUI = thisParent;
            textures.diffuse = tex;
            offsetPos = thisOffSet;
            var target = parentUI.pos + offsetPos;
            // Placed at the parent window's position plus the offset at construction. It is not
            // moved again when the window moves.
            boundingRect = new Rectangle((int)target.X, (int)target.Y, textures.diffuse.Width, textures.diffuse.Height);
            layer = 14;
        }

        public override void Update(GameTime gametime)
        {
            // start counting up for a sticky press while pressed
            if (state == KButtonState.Pressed)
            {
                // The timer advances only while the state is Pressed, so once the state becomes
                // StickyPressed it stops counting.
                stickyPressTimer += gametime.ElapsedGameTime.TotalMilliseconds;
            }

            // turn into a sticky press if held down too long
            if(stickyPressTimer > stickyPressTimerTimeLimit)
            {
                // Resetting the timer here makes the switch happen once. stickyPressJustStarted is
                // set at that moment.
                state = KButtonState.StickyPressed;
                stickyPressTimer = 0;
                stickyPressJustStarted = true;
            }

            // reset sticky press timer if highlighted
            if(state == KButtonState.Highlighted)
            {
                // Moving back to Highlighted discards any partial hold time.
                stickyPressTimer = 0;
            }
        }

        #region Triggered Events

        // used to trigger events on button presses

        public virtual void onAPress() { }
        public virtual void onBPress() { }
        public virtual void onXPress() { }
        public virtual void onYPress() { }

        /// <summary>
        /// The hooks are empty by default, so a subclass overrides only the buttons it reacts to.
        /// </summary>
        public virtual void onARelease() { }
        public virtual void onBRelease() { }
        public virtual void onXRelease() { }
        public virtual void onYRelease() { }

        public virtual void onAStickyPress() { }
        public virtual void onBStickyPress() { }
        public virtual void onXStickyPress() { }
        public virtual void onYStickyPress() { }

        #endregion

        #region Drawing

        public override void Draw(SpriteBatch spritebatch)
        {
            var target = pos;

            // Drawing at the parent's current position each frame lets the button follow its
            // window.
            if(parentUI != null)
            {
                target = offsetPos + parentUI.pos;
            }
            
            // DarkBlue remains only for a state that matches none of the cases below.
            Color showColor = Color.DarkBlue;

            // choose to show color
            switch (state)
            {
                case KButtonState.Normal:
                    // Grey levels rise from Normal at 100, to Highlighted at 180, to StickyPressed
                    // at 220, to Pressed at full white.
                    showColor = new Color((byte)100, (byte)100, (byte)100, (byte)255);
                    break;

                case KButtonState.Highlighted:
                    showColor = new Color((byte)180, (byte)180, (byte)180, (byte)255);
                    break;

                case KButtonState.Pressed:
                    showColor = new Color((byte)255, (byte)255, (byte)255, (byte)255);
                    break;

                case KButtonState.StickyPressed:
                    showColor = new Color((byte)220, (byte)220, (byte)220, (byte)255);
                    break;
            }

            spritebatch.Draw(textures.diffuse, target, null, showColor, 0, origin, scale, SpriteEffects.None, 0f);
        }

        #endregion
    }
}

/*
 * Abstract base for on-screen music controls driven by an MIAI. It keeps the control's bounds,
 * tint, background sprite and in-use flag. PosInBounds lets subclasses hit-test the cursor, and
 * input handling is left to UpdateInput overrides. While a fade-out is active, Update counts bar
 * starts and clears the fade flag after FadeOutBars bars.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PolychromeLib
{
    public abstract class MIInterface
    {
        protected String _name;
        protected MIAI ai;
        protected KSprite bkSprite;
        public Rectangle bounds;
        public Color tint;
        private bool isFadingOut = false;
        public int FadeOutBars
        {
            get { return fadeOutBars; }
            set { fadeOutBars = value; }
        }
        int fadeOutBars = 16;
        bool volumeFadingOut = false;
        bool bufferFadingOut = false;
        List<Vector2> fadeOutNotes;
        int fadeOutNoteCounter = 0;
        int fadeOutNumNotesPerBar;
        int fadeOutBarCounter = 0;
        bool mono;
        public bool Mono
        {
            get
            {
                return mono;
            }
            set
            {
                mono = value;
               
            }
        }
       
        public MIInterface(String thisName)
        {
            _name = thisName;
            
        }
        public bool inUse;
        public virtual void Update()
        {
            if (MusicTimer.startOfBar && isFadingOut)
            {
                UpdateFadeOut();
            }
        }
        /// <summary>
        /// Runs once per bar start. With FadeOutBars at 16, the counter reaches 16 on the sixteenth
        /// call and the fade flag clears. Lowering FadeOutBars below the current count mid-fade
        /// ends the fade on the next bar.
        /// </summary>
        protected virtual void UpdateFadeOut()
        {
            fadeOutBarCounter++;
            if (fadeOutBarCounter >= fadeOutBars)
            {
                isFadingOut = false;
            }
        }
        protected void fadeSomeNotesOut()
        {

        }
        public virtual void UpdateInput(GamePadState curState, GamePadState preState, Vector2 thisPos)
        {
        }
        /// <summary>
        /// This sets the AI to control this interface
        /// </summary>
        /// <param name="thisAi"></param>
        public void AssignAi(MIAI thisAi)
        {
            ai = thisAi;
        }
        /// <summary>
        /// This assigns a background sprite to the interface.  
        /// It should have the same dimensions as the interface, unless 
        /// the interface is insignificantly small
        /// </summary>
        /// <param name="thisSprite"></param>
        public virtual void AssignBkSprite(KSprite thisSprite)
        {
            bkSprite = thisSprite;
        }
        public virtual void AssignTint(Color c)
        {
            tint = c;
        }
        /// <summary>
        /// The offset is added to the sprite's current position, so passing the same sprite in
        /// twice shifts it twice.
        /// </summary>
        public virtual void AssignBkSprite(KSprite thisSprite, Vector2 offSet)
        {
            bkSprite = thisSprite;
            bkSprite.pos += offSet;
        }
        public virtual void StartFadeOut()
        {

        }
        public virtual void LockOn()
        {

        }
        public virtual void LockOnOff()
        {

        }
        /// <summary>
        /// Edges count as inside because every comparison is inclusive. For bounds at X 10 with
        /// width 20, any X from 10 through 30 hits, a span one pixel wider than the width.
        /// </summary>
        protected bool PosInBounds(Vector2 pos)
        {
            if (pos.X >= bounds.X && pos.X <= bounds.X + bounds.Width && pos.Y >= bounds.Y && pos.Y <= bounds.Y + bounds.Height)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Subclasses can override these to react to a player taking or leaving the control; the
        /// base only sets inUse.
        /// </summary>
        public virtual void PlayerStartedUsing()
        {
            inUse = true;
        }
        public virtual void PlayerStoppedUsing()
        {
            inUse = false;
        }
    }

}

/*
 * Provides an eight-slice radial menu drawn from three textures loaded from one asset path. These
 * are the background, a slice texture (suffix _slice) reused for all eight slices, and a pointer
 * (suffix _pointer). Each slice is rotated a further 45 degrees about its bottom-centre origin, so
 * the slices fan out around the menu's centre. SliceFromVector maps a stick direction to a slice
 * index, and SelectSlice makes that slice current and turns the pointer to it. An A press starts a
 * one-shot scale pulse on the current slice, which Update advances each frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace PolychromeLib
{
    public class UIPieMenu : UIWindow
    {
        public UIPieMenu(SceneGraph thisSceneGraph, ContentManager content, String texturesLoc): base(thisSceneGraph)
        {
            background.textures.diffuse = content.Load<Texture2D>(texturesLoc);
            for (int i = 0; i < 8; i++)
            {
                // Slices use layer 13 and the pointer layer 14, above the background's layer 12
                // set by the base constructor.
                slices[i] = new KSprite(sceneGraph, 13);
                slices[i].textures.diffuse = content.Load<Texture2D>(texturesLoc + "_slice");
            }
            pointer=new KSprite(sceneGraph, 14);
            pointer.textures.diffuse = content.Load<Texture2D>(texturesLoc+"_pointer");            
            background.CenterOrigin();
            foreach (KSprite slice in slices)
            {
                slice.origin = new Vector2(slice.textures.diffuse.Width / 2, slice.textures.diffuse.Height);
            }
            for (int i = 0; i < 8; i++)
            {
                // Slice i turns by -i times pi/4, so slice 2 sits at -90 degrees. AimPointer
                // copies these angles, and the pointer pivots on its bottom centre, set just
                // below, so it lines up with the slices.
                slices[i].rotation = -MathHelper.Pi / 4 * i;
            }
            pointer.origin = new Vector2(pointer.textures.diffuse.Width / 2, pointer.textures.diffuse.Height);

        }
        KSprite pointer;
        KSprite[] slices=new KSprite[8];
        Vector2 sliceScale=new Vector2(1, 1);
        public int curSlice;
        
        /// <summary>
        /// With a step of 0.01 from scale 1, the pulse grows for about 7 frames until X passes
        /// 1.06. It then shrinks back at the same rate and snaps to sliceScale.
        /// </summary>
        float scalePulseMax = 1.06f;
        float scalePulseChangeRate = 0.01f;
        bool scalePulseEnding;
        bool scalePulsing;
        public override void Update()
        {
            if (scalePulsing) UpdateScalePulse();
        }
        void UpdateScalePulse()
        {
            if(!scalePulseEnding)
            {
                slices[curSlice].scale.X += scalePulseChangeRate;
                slices[curSlice].scale.Y += scalePulseChangeRate;
                if (slices[curSlice].scale.X > scalePulseMax)
                {
                    scalePulseEnding = true;
                }
            }
            // This is a separate if rather than an else, so the frame that passes the maximum also
            // takes the first step back down.
            if(scalePulseEnding)
            {
                slices[curSlice].scale.X -= scalePulseChangeRate;
                slices[curSlice].scale.Y -= scalePulseChangeRate;
                if (slices[curSlice].scale.X <= sliceScale.X)
                {
                    // Assigns the shared sliceScale. Vector2 is a struct, so the slice gets its
                    // own copy.
                    slices[curSlice].scale = sliceScale;
                    scalePulsing = false;
                    scalePulseEnding = false;
                }
            }
        }
        /// <summary>
        /// Slices and pointer take the same point as the background, so their origins decide how
        /// they sit around it.
        /// </summary>
        public override void SetPos(Vector2 thisPos)
        {
            base.SetPos(thisPos);
            foreach (KSprite k in slices)
            {
                k.pos = thisPos;
            }
            pointer.pos = thisPos;
        }
        public override void SetVisibility(bool visible)
        {
            if (visible)
            {
                background.visible = true;
                pointer.visible = true;
                foreach (KSprite k in slices)
                {
                    k.visible = true;
                }
            }
            else
            {
                background.visible = false;
                pointer.visible = false;
                foreach (KSprite k in slices)
                {
                    k.visible = false;
                }
            }
        }
        public void HilightSlice(int thisSlice)
        {
        }
        public void UnHilightSlice(int thisSlice)
        {
        }
        public void AimPointer(int thisSlice)
        {
            pointer.rotation = slices[thisSlice].rotation;
        }
        /// <summary>
        /// A running pulse is not stopped here, so it carries on with the newly selected slice from
        /// that slice's own scale.
        /// </summary>
        public void SelectSlice(int thisSlice)
        {
            UnHilightSlice(curSlice);
            // A slice left mid-pulse goes back to the resting scale.
            if (thisSlice != curSlice) slices[curSlice].scale = sliceScale;
            curSlice = thisSlice;
            HilightSlice(thisSlice);
            AimPointer(thisSlice);
        }
        /// <summary>
        /// Uses a dead zone of 0.2 per axis: X picks the side and Y the row. For example, (0,1)
        /// gives 0, (-1,1) gives 1, (-1,0) gives 2, (1,-1) gives 5 and (1,0) gives 6. A vector
        /// inside the dead zone, such as (0.1,0.1), gives -1, as does the zero vector. Callers must
        /// check for -1 before passing the result to SelectSlice.
        /// </summary>
        public int SliceFromVector(Vector2 vec)
        {
            if (vec == Vector2.Zero) return -1;
            int r = -1;
            if (vec.X > 0.2f)
            {
                if (vec.Y > 0.2f)
                {
                    r = 7;
                }
                else if (vec.Y < -0.2f)
                {
                    r = 5;
                }
                else
                {
                    r = 6;
                }
            }
            else if (vec.X < -0.2f)
            {
                if (vec.Y > 0.2f)
                {
                    r = 1;
                }
                else if (vec.Y < -0.2f)
                {
                    r = 3;
                }
                else
                {
                    r = 2;
                }
            }
            else if (vec.Y > 0.2f)
            {
                r = 0;
            }
            else if (vec.Y < -0.2f)
            {
                r = 4;
            }
            return r;
        }
        public virtual void OnAPress()
        {
            scalePulsing = true;
        }
        public virtual void OnBPress()
        {

        }
        public virtual void OnXPress()
        {

        }
        public virtual void OnYPress()
        {

        }
    }
}

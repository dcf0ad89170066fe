/*
 * A vertical list of option entries, each a sprite whose texture shows whether it is active, with
 * an overlay sprite one layer above marking the current entry. SelectNext and SelectPrevious move
 * curEntryID one step, restore the old entry's texture and move the overlay. PulseHiLiteCurEntry
 * swaps in a highlight texture, which Update reverts after 250 ms of accumulated game time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PolychromeLib
{
    //UIOptionList:
    //Subclass of UIControl: Selectable list of options
    public class UIOptionList : UIControl
    {
        String[] entries;
        /// <summary>
        /// Hides the inherited layer, so inside this class layer means this field, which is set
        /// from the constructor argument.
        /// </summary>
        int layer;
        public int curEntryID;
        KSprite bkSprite;
        KSprite[] entrySprites;
        KSprite selectedEntryOverlay;
        public bool scrollingEnabled;

        Texture2D entrySelectedTexture;
        Texture2D entryTexture;
        Texture2D entryInactiveTexture;
        Texture2D entryHiLitedTexture;
        int numEntriesDisplayed;
        public bool[] activeEntry;

        KSprite scrollUpSprite;
        KSprite scrollDwnSprite;

        // Position where we want the first entry to be placed, on-screen
        Vector2 entry0Pos;
        Vector2 entrySpacing; // Spacing between entries as they're inserted in the UI
        Vector2 scrollUpPos;
        Vector2 scrollDwnPos;

        bool curEntryPulsing;
        double pulseTimer;
        double timePerPulse = 250;

        //constructors////////////////////////////////////////////
        public UIOptionList(
            SceneGraph thisSceneGraph, int thisLayer,
            Vector2 thisPos,
            Vector2 spacing,
            Vector2 thisEntry0Pos,
            int thisNumEntries,
            Texture2D thisEntryTex,
            Texture2D thisSelectedTex,
            Texture2D thisInactiveEntryTex,
            Texture2D thisEntryHiLitedTexture)
            : base(thisSceneGraph, thisLayer)
        {
            sceneGraph = thisSceneGraph;
            layer = thisLayer;
            pos = thisPos;

            entrySpacing = spacing;

            numEntriesDisplayed = thisNumEntries;
            // Number of entries does not have to be bound to number
            // of *visible* entries, as visible entries can scroll
            entries = new String[thisNumEntries];
            entry0Pos = thisEntry0Pos;

            // activeEntry array tells whether an entry is selectable
            activeEntry = new bool[thisNumEntries];

            for (int i = 0; i < thisNumEntries; i++)
            {
                activeEntry[i] = false;
            }

            entryTexture = thisEntryTex;
            entryInactiveTexture = thisInactiveEntryTex;
            entryHiLitedTexture = thisEntryHiLitedTexture;

            entrySprites = new KSprite[thisNumEntries];

            // Every entry starts inactive, so each sprite gets the inactive texture here until
            // GetActiveEntryData is called.
            for (int i = 0; i < thisNumEntries; i++)
            {
                entrySprites[i] = new KSprite(thisSceneGraph, thisLayer);
                if (activeEntry[i])
                {
                    entrySprites[i].textures.diffuse = thisEntryTex;
                }
                else
                {
                    entrySprites[i].textures.diffuse = thisInactiveEntryTex;
                }

                entrySprites[i].pos = pos + entry0Pos;
                // Entries stack downward by entrySpacing.Y, truncated to whole pixels, and
                // entrySpacing.X is not used. With pos (100, 50), entry0Pos (20, 30) and spacing.Y
                // 40.5, entry 2 lands at Y 80 + 81 = 161.
                entrySprites[i].pos.Y += (int)(entrySpacing.Y * i);
            }

            selectedEntryOverlay = new KSprite(sceneGraph, layer + 1);
            selectedEntryOverlay.textures.diffuse = thisSelectedTex;
            // Indexes entry 0, so the list needs at least one entry; curEntryID starts at 0 to
            // match.
            selectedEntryOverlay.pos = entrySprites[0].pos;
        }


        //methods////////////////////////////////////////////////

        public void AddBackgroundTexture(Texture2D thisTex)
        {
            bkSprite = new KSprite(sceneGraph, layer - 1); //behind!
            bkSprite.textures.diffuse = thisTex;
            bkSprite.pos = pos;
        }

        public void GetActiveEntryData(bool[] data)
        {
            // Keeps the caller's array itself, not a copy. The loop indexes entrySprites by its
            // length, so data must not be longer than the entry count. Any pulse highlight is
            // overwritten.
            activeEntry = data;

            for (int i = 0; i < activeEntry.Length; i++)
            {
                if (activeEntry[i])
                {
                    entrySprites[i].textures.diffuse = entryTexture;
                }
                else
                {
                    entrySprites[i].textures.diffuse = entryInactiveTexture;
                }
            }
        }

        public void SelectNext()
        {
            // Stops at the last entry without wrapping and also lands on inactive entries. Only
            // the overlay moves; the new entry's texture stays as it was.
            if (curEntryID < (entries.Length - 1))
            {
                if (activeEntry[curEntryID])
                {
                    SetCurEntryAsEntry();
                }
                else
                {
                    SetCurEntryAsInactiveEntry();
                }

                curEntryID += 1;
                SetCurEntryAsSelectedEntry();
            }
        }

        public void SelectPrevious()
        {
            // Stops at entry 0 without wrapping.
            if (curEntryID != 0)
            {
                if (activeEntry[curEntryID])
                {
                    SetCurEntryAsEntry();
                }
                else
                {
                    SetCurEntryAsInactiveEntry();
                }
                curEntryID -= 1;
                SetCurEntryAsSelectedEntry();
            }
        }

        void SetCurEntryAsEntry()
        {
            entrySprites[curEntryID].textures.diffuse = entryTexture;
        }

        void SetCurEntryAsSelectedEntry()
        {
            selectedEntryOverlay.pos = entrySprites[curEntryID].pos;
        }

        void SetCurEntryAsInactiveEntry()
        {
            entrySprites[curEntryID].textures.diffuse = entryInactiveTexture;
        }

        void SetCurEntryAsHiLitedEntry()
        {
            entrySprites[curEntryID].textures.diffuse = entryHiLitedTexture;
        }

        public void PulseHiLiteCurEntry()
        {
            SetCurEntryAsHiLitedEntry();
            // Calling again during a pulse does not reset pulseTimer, so the pulse still ends 250
            // ms after it first started.
            curEntryPulsing = true;
        }

        void EndHiLitePulse()
        {
            pulseTimer = 0;
            // Acts on whichever entry is current when the pulse ends, which may not be the
            // highlighted one if the selection moved in between.
            if (activeEntry[curEntryID]) SetCurEntryAsEntry(); else SetCurEntryAsInactiveEntry();
            SetCurEntryAsSelectedEntry();
            curEntryPulsing = false;
        }

        public void ClearCurrentEntry()
        {
            // Only the current entry changes, and the overlay stays on it.
            activeEntry[curEntryID] = false;
            SetCurEntryAsInactiveEntry();
        }

        public void Update(GameTime gameTime)
        {
            if (curEntryPulsing)
            {
                // Update must be called each frame for the pulse to end. With 16.7 ms frames, 15
                // frames reach 250.5 ms.
                pulseTimer += gameTime.ElapsedGameTime.TotalMilliseconds;
                if (pulseTimer >= timePerPulse)
                {
                    EndHiLitePulse();
                }
            }
        }
    }
}

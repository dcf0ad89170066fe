/*
 * Holds the list of scene items for a renderer. Update refreshes a widened screen rectangle and
 * updates every item. Draw hands each visible, on-screen item to the renderer, then asks it to
 * render the whole scene.
 */
using System.Collections.Generic;
using PolychromeLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;


namespace PolychromeLib
{
    public class SceneGraph
    {
        public Renderer renderer;
        public List<SceneItem> sceneItems = new List<SceneItem>();
        public Rectangle bounds, boundsPlus;
        public SceneGraph(Renderer thisRenderer)
        {
            renderer = thisRenderer;

        }
        public void Update(GameTime gametime)
        {
            // boundsPlus is the current screen bounds widened by 200 on every side; it is
            // refreshed only while the renderer uses occlusion.
            if (renderer.useOcclusion)
            {
                bounds = renderer.screenBoundsCurrent;
                boundsPlus.X = bounds.X - 200;
                boundsPlus.Y = bounds.Y - 200;
                boundsPlus.Width = bounds.Width + 400;
                boundsPlus.Height = bounds.Height + 400;
            }


            // Items are updated in list order.
            for (int i = 0; i < sceneItems.Count; i++)
            {
                sceneItems[i].Update(gametime);
            }
        }

        public void Draw()
        {
            // Items are passed to the renderer one at a time before DrawScene renders the scene;
            // hidden or off-screen items are skipped.
            for (int i = 0; i < sceneItems.Count; i++)
            {
                if (sceneItems[i].visible == true && sceneItems[i].onScreen == true)
                {
                    renderer.Draw(sceneItems[i]);
                }
            }

            if(renderer != null)
            renderer.DrawScene(this);
        }

        public void Draw(Matrix cameraProjectionMatrix, Matrix cameraViewMatrix)
        {
            for (int i = 0; i < sceneItems.Count; i++)
            {
                if (sceneItems[i].visible == true && sceneItems[i].onScreen == true)
                {
                    renderer.Draw(sceneItems[i]);
                }
            }

            // The camera matrices are set before DrawScene so it uses this frame's view.
            renderer.cameraProjectionMatrix = cameraProjectionMatrix;
            renderer.cameraViewMatrix = cameraViewMatrix;
            if (renderer != null)
                renderer.DrawScene(this);
        }
        public void ClearSceneItemList()
        {
            sceneItems.Clear();
        }




    }
}

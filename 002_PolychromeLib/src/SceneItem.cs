/*
 * Base for scene objects. Each constructor registers the new item in the scene graph's item list.
 * Update sets onScreen from whether boundsCurrent intersects the graph's bounds, but only when
 * both the renderer and this item use occlusion. NearScreen tests the same rectangle against the
 * graph's boundsPlus instead.
 */
using System;
using Microsoft.Xna.Framework;

namespace PolychromeLib
{
	/// <summary>
	/// This class is the base class for
	/// anything in the scene.
	/// </summary>
	public class SceneItem
	{
		public SceneGraph sceneGraph;
		public String _name;
		public bool visible=true;
        public int layer;
        public Rectangle boundsCurrent;
        public Rectangle boundingRect=new Rectangle(0,0,2,2);
        protected bool usesOcclusion = false;
        public bool onScreen = true;
        private GameTime gametime;
        /// <summary>
        /// Registration happens in the constructor, so an item is in sceneItems as soon as it
        /// exists. The one-argument form leaves layer at 0.
        /// </summary>
        public SceneItem(SceneGraph thisSceneGraph, int thisLayer)
		{
            sceneGraph = thisSceneGraph;
            sceneGraph.sceneItems.Add(this);
            layer = thisLayer;
		}
        public SceneItem(SceneGraph thisSceneGraph)
        {
            sceneGraph = thisSceneGraph;
            sceneGraph.sceneItems.Add(this);
        }
        public virtual void Update(GameTime thisGametime)
        {
            gametime = thisGametime;
            // Otherwise onScreen keeps its last value, which starts as true, so items that skip
            // occlusion stay marked on screen.
            if(sceneGraph.renderer.useOcclusion==true&&usesOcclusion==true)
            {
                if (OnScreen() == true)
                {
                    onScreen = true;
                }
                else
                {
                    onScreen = false;
                }
            }
        }
        private bool OnScreen()
        {
            if (boundsCurrent.Intersects(sceneGraph.bounds) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public bool NearScreen()
        {
           
            if (boundsCurrent.Intersects(sceneGraph.boundsPlus) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
	}
}

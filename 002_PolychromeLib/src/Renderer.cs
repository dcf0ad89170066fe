/*
 * Collects scene items into numbered layers each frame and draws them in layer order with
 * SpriteBatch, using BasicEffect or custom shaders for models. Per frame the calls go in this
 * order: Update, which empties every layer list and shifts the visible bounds by the 2D camera;
 * then Draw for each item; then DrawScene. With post-processing on, the screen starts from a
 * snapshot taken after layer 2 of the previous frame, drawn through the post effect or slightly
 * enlarged, so the lower layers feed back into the next frame. Camera2DInitialize, LoadShaders and
 * the camera matrices must be set before the paths that read them run.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PolychromeLib
{
    public class Renderer
    {
        SpriteBatch spriteBatch;
        /// <summary>
        /// Read when the constructor sizes layerLists and by every later layer loop, so it has to
        /// stay equal to the array length.
        /// </summary>
        public int numberOfLayers = 16;
        /// <summary>
        /// One list per layer, rebuilt empty in every Update and filled by Draw.
        /// </summary>
        List<SceneItem>[] layerLists;

        GraphicsDevice graphicsDevice;

        RenderTarget2D renderTargetPersists;
        /// <summary>
        /// Holds a copy of the back buffer taken mid-scene; it is drawn as the next frame's
        /// background when post-processing is on.
        /// </summary>
        ResolveTexture2D resolveTexturePostProcess;
        Effect currentPostEffect;

        public bool usePostProcessing;

        /// <summary>
        /// Kept from Update so particle systems drawn during DrawScene get the current frame's
        /// time.
        /// </summary>
        GameTime gametime;

        public Matrix cameraProjectionMatrix;
        public Matrix cameraViewMatrix;
        /// <summary>
        /// Overwritten with each model part's world transform by the custom shader paths.
        /// </summary>
        public Matrix worldMatrix;

        public bool useCamera2D;
        kCamera2d camera2d;
        public bool useOcclusion;



        /// <summary>
        /// Base visible area. screenBoundsCurrent is this rectangle offset by the 2D camera
        /// position.
        /// </summary>
        public Rectangle screenBounds = new Rectangle(0, 0, 1280, 720);
        public Rectangle screenBoundsCurrent;
        /// <summary>
        /// Selects the alternate model lighting in the non-camera layer path only.
        /// </summary>
        public bool isJammerGame;

        // shader stuff
        Effect effect;
        /// <summary>
        /// LoadShaders fills slots 0 to 2: test, Ambient and Diffuse.
        /// </summary>
        public Effect[] effects = new Effect[4];
        /// <summary>
        /// Passed as the "Ac" parameter to the ambient and diffuse shaders.
        /// </summary>
        public Vector4 Ac = new Vector4(0.2f, 0.2f, 0.2f, 1);

        public bool debugDrawBoundingRectangles;
        /// <summary>
        /// Stretched and tinted green over each sprite's bounding rectangle when debug drawing is
        /// on.
        /// </summary>
        public Texture2D boundsTexture;

        public Renderer(GraphicsDevice g)
        {
            graphicsDevice = g;
            // Both surfaces are a fixed 1280x720, matching the hard-coded rectangles used in
            // DrawScene.
            renderTargetPersists = new RenderTarget2D(graphicsDevice, 1280, 720, false, SurfaceFormat.Color, 0, 0, RenderTargetUsage.PreserveContents);
            resolveTexturePostProcess = new ResolveTexture2D(graphicsDevice, 1280, 720, 1, SurfaceFormat.Color);

            // Clearing to black and resolving it makes the snapshot texture start black, so the
            // first post-processed frame has a black background.
            graphicsDevice.Clear(Color.Black);
            graphicsDevice.ResolveBackBuffer(resolveTexturePostProcess);
            graphicsDevice.Clear(Color.Black);
            spriteBatch = new SpriteBatch(graphicsDevice);
            layerLists = new List<SceneItem>[numberOfLayers];

            // Every layer gets an empty list so Draw can add to any valid layer before the first
            // Update.
            for (int i = 0; i < numberOfLayers; i++)
            {
                layerLists[i] = new List<SceneItem>();
            }

            // Rectangle is a struct, so this is an independent copy that Update can shift.
            screenBoundsCurrent = screenBounds;
        }


        public void Update(GameTime thisGameTime)
        {
            // Items must be submitted through Draw again every frame; anything not resubmitted is
            // no longer drawn.
            for (int i = 0; i < numberOfLayers; i++)
            {
                layerLists[i] = new List<SceneItem>();
            }

            gametime = thisGameTime;

            if (useCamera2D == true)
            {
                // Only X and Y follow the camera, truncated to whole pixels. The size stays that
                // of screenBounds. Requires Camera2DInitialize to have run first.
                screenBoundsCurrent.X = screenBounds.X + (int)camera2d.position.X;
                screenBoundsCurrent.Y = screenBounds.Y + (int)camera2d.position.Y;
            }

        }

        public void Draw(SceneItem thisSceneItem)
        {
            // The item's layer must be from 0 to numberOfLayers - 1, or the index throws. Adding
            // the same item twice draws it twice.
            layerLists[thisSceneItem.layer].Add(thisSceneItem);
        }

        public void DrawScene(SceneGraph sceneGraph)
        {
            // The previous frame's snapshot is laid down first, so everything drawn this frame
            // goes on top of it.
            if (usePostProcessing == true)
            {
                // Immediate, so the backdrop is drawn while the post effect's pass is applied.
                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.None);
                // With a post effect set, its first pass processes the snapshot at exact screen
                // size.
                if (currentPostEffect != null)
                {
                    currentPostEffect.Begin();
                    currentPostEffect.CurrentTechnique.Passes[0].Begin();
                    spriteBatch.Draw(resolveTexturePostProcess, new Rectangle(0, 0, 1280, 720), Color.White);
                    currentPostEffect.CurrentTechnique.Passes[0].End();
                    currentPostEffect.End();
                }
                else
                {
                    // Without an effect, the snapshot is drawn 2 pixels past every edge (1284x724
                    // at -2,-2). Each frame's background is therefore a slightly enlarged copy of
                    // the last.
                    spriteBatch.Draw(resolveTexturePostProcess, new Rectangle(-2, -2, 1284, 724), Color.White);
                }
                spriteBatch.End();
            }


            // Layers are drawn in ascending order, each in its own SpriteBatch Begin/End, so
            // higher layers appear over lower ones.
            for (int i = 0; i < numberOfLayers; i++)
            {
                SpriteBlendMode blendMode = SpriteBlendMode.AlphaBlend;
                // Layers 2, 4 and 12 add their colours onto what is already drawn; every other
                // layer alpha-blends.
                if (i == 4 || i == 2 || i == 12)
                {
                    blendMode = SpriteBlendMode.Additive;
                }

                if (useCamera2D == false)
                {
                    DrawLayer(layerLists[i], blendMode);
                }
                else
                {
                    DrawLayer2DCam(layerLists[i], blendMode);
                }

                // After layer 2, the back buffer holds the background plus layers 0 to 2. That is
                // resolved into the snapshot used at the start of the next frame.
                if (i == 2 && usePostProcessing == true)
                {
                    spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Deferred, SaveStateMode.None);
                    graphicsDevice.ResolveBackBuffer(resolveTexturePostProcess);
                    // The copy is drawn back unblended over the full screen, so the back buffer
                    // holds exactly the resolved image before layer 3 onwards draws.
                    spriteBatch.Draw(resolveTexturePostProcess, new Rectangle(0, 0, 1280, 720), Color.White);
                    spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Draws one layer's items in submission order inside a single SpriteBatch Begin/End.
        /// Invisible items are skipped. Each type check is independent, and items of none of these
        /// types draw nothing.
        /// </summary>
        private void DrawLayer(List<SceneItem> list, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(blendMode);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].visible == true)
                {
                    if (list[i] is KSprite)
                    {
                        KSprite sprite = (KSprite)list[i];
                        // A sprite with no diffuse texture is skipped, here and in the camera path.
                        if (sprite.textures.diffuse != null)
                        {
                            // Drawn at the sprite's own position with no source rectangle and
                            // layer depth 0; no camera offset is applied here.
                            spriteBatch.Draw(sprite.textures.diffuse, sprite.pos, null, sprite.tint, sprite.rotation, sprite.origin, sprite.scale, SpriteEffects.None, 0f);
                        }
                    }

                    if (list[i] is ParticleSystem2D)
                    {
                        ParticleSystem2D particleSystem = (ParticleSystem2D)list[i];
                        particleSystem.Draw(gametime, spriteBatch);
                    }

                    if (list[i] is UIButton)
                    {
                        UIButton uiButton = (UIButton)list[i];
                        uiButton.Draw(spriteBatch);
                    }

                    if (list[i] is KModel)
                    {
                        KModel kModel = (KModel)list[i];
                        // isJammerGame chooses the alternate lighting set for models drawn in this
                        // path.
                        if (isJammerGame == false)
                        {
                            DrawKModel(kModel);
                        }
                        else
                        {
                            DrawJammerKModel(kModel);
                        }
                    }
                }
            }
            spriteBatch.End();
        }


        /// <summary>
        /// Same as DrawLayer, except sprites and particle systems are shifted by minus the camera
        /// position. It also draws optional debug bounds. Models always go through DrawKModel,
        /// whatever isJammerGame is set to.
        /// </summary>
        private void DrawLayer2DCam(List<SceneItem> list, SpriteBlendMode blendMode)
        {
            spriteBatch.Begin(blendMode);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].visible == true)
                {
                    if (list[i] is KSprite)
                    {
                        KSprite sprite = (KSprite)list[i];
                        if (sprite.textures.diffuse != null)
                            spriteBatch.Draw(sprite.textures.diffuse, sprite.pos - camera2d.position, null, sprite.tint, sprite.rotation, sprite.origin, sprite.scale, SpriteEffects.None, 0f);

                        // Both the renderer-wide switch and the sprite's own flag must be on.
                        if (debugDrawBoundingRectangles == true && sprite.debugDrawBoundingRectangle == true)
                        {
                            // The bounding rectangle's X and Y are offsets from the sprite
                            // position. For example, pos.X 100, camera X 20 and rect X -8 give a
                            // screen X of 72.
                            int boundsPosX = (int)(sprite.pos.X - camera2d.position.X + (sprite.boundingRect.X));
                            int boundsPosY = (int)(sprite.pos.Y - camera2d.position.Y + (sprite.boundingRect.Y));
                            Rectangle drawerBounds = new Rectangle(boundsPosX, boundsPosY, sprite.boundingRect.Width, sprite.boundingRect.Height);
                            spriteBatch.Draw(boundsTexture, drawerBounds, Color.Green);
                        }
                    }

                    if (list[i] is ParticleSystem2D)
                    {
                        ParticleSystem2D particleSystem = (ParticleSystem2D)list[i];
                        // The particle system receives the camera position so it can apply the
                        // same offset to its particles.
                        particleSystem.Draw(gametime, spriteBatch, camera2d.position);
                    }

                    if (list[i] is UIButton)
                    {
                        UIButton uiButton = (UIButton)list[i];
                        uiButton.Draw(spriteBatch);
                    }

                    if (list[i] is KModel)
                    {
                        KModel kModel = (KModel)list[i];
                        DrawKModel(kModel);
                    }
                }
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Sends ambient, diffuse and test models to their custom shader paths; anything else uses
        /// BasicEffect with three fixed grey lights.
        /// </summary>
        private void DrawKModel(KModel kModel)
        {
            if (kModel.shader == ShaderType.ambient)
            {
                DrawKModel_ambient(kModel);
                return;
            }

            if (kModel.shader == ShaderType.diffuse)
            {
                DrawKModel_diffuse(kModel);
                return;
            }

            if (kModel.shader == ShaderType.test)
            {
                DrawKModel_test(kModel);
                return;
            }

            // regular or default
            graphicsDevice.RenderState.DepthBufferEnable = true;
            // Depth testing is switched on before the loop so mesh faces sort correctly. The
            // foreach below casts each effect to BasicEffect, so the model's effects must be
            // BasicEffect instances.
            for (int i = 0; i < kModel.model.Meshes.Count; i++)
            {
                foreach (BasicEffect currentEffect in kModel.model.Meshes[i].Effects)
                {
                    // Default lighting is enabled, then its colours are replaced: ambient 0.35 and
                    // three directional lights at 0.6, 0.3 and 0.15 grey.
                    currentEffect.EnableDefaultLighting();
                    currentEffect.PreferPerPixelLighting = true;


                    currentEffect.AmbientLightColor = new Vector3(0.35f, 0.35f, 0.35f);

                    currentEffect.DirectionalLight0.DiffuseColor = new Vector3(0.6f, 0.6f, 0.6f);
                    currentEffect.DirectionalLight0.SpecularColor = new Vector3(0.6f, 0.6f, 0.6f);

                    currentEffect.DirectionalLight1.DiffuseColor = new Vector3(0.3f, 0.3f, 0.3f);
                    currentEffect.DirectionalLight1.SpecularColor = new Vector3(0.3f, 0.3f, 0.3f);

                    currentEffect.DirectionalLight2.DiffuseColor = new Vector3(0.15f, 0.15f, 0.15f);
                    currentEffect.DirectionalLight2.SpecularColor = new Vector3(0.15f, 0.15f, 0.15f);

                    // Nothing here resets these parameters. Turning a flag off later leaves the
                    // last value that was set on the model's effects.
                    if (kModel.customAlpha == true)
                    {
                        currentEffect.Parameters["Alpha"].SetValue(kModel.alpha);
                    }

                    if (kModel.customDiffuseColor == true)
                    {
                        currentEffect.Parameters["DiffuseColor"].SetValue(kModel.diffuseColor);
                    }

                    if (kModel.customEmissiveColor == true)
                    {
                        if (kModel.glowDiffuse == false)
                        {
                            currentEffect.Parameters["EmissiveColor"].SetValue(kModel.emissiveColor);
                        }
                        else
                        {
                            // The model glows in its diffuse colour. This reads diffuseColor even
                            // when customDiffuseColor is off.
                            currentEffect.Parameters["EmissiveColor"].SetValue(kModel.diffuseColor);
                        }
                    }


                    // XNA multiplies row vectors left to right: rotate, then scale, then
                    // translate. A non-uniform scale therefore stretches along world axes after
                    // rotation, not along the model's own axes.
                    currentEffect.World = Matrix.CreateFromYawPitchRoll(kModel.rotation.Y, kModel.rotation.X, kModel.rotation.Z)
                                          * Matrix.CreateScale(kModel.scale)
                                          * Matrix.CreateTranslation(kModel.position);
                    // The camera matrices are read as they are at draw time, so callers set them
                    // before DrawScene.
                    currentEffect.Projection = cameraProjectionMatrix;
                    currentEffect.View = cameraViewMatrix;
                }
                kModel.model.Meshes[i].Draw();
            }
        }

        /// <summary>
        /// Draws every part of the model with the AmbientLight technique of effects[1]. It sets
        /// only Ac and the combined world-view-projection matrix, so the KModel's alpha and colour
        /// overrides have no effect here. Each part's vertex and index buffers are bound directly
        /// and drawn as indexed triangles.
        /// </summary>
        private void DrawKModel_ambient(KModel model)
        {
            Model xnaModel = model.model;

            effect = effects[1];
            effect.CurrentTechnique = effect.Techniques["AmbientLight"];
            effect.Parameters["Ac"].SetValue(Ac);

            effect.Begin();

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                foreach (ModelMesh mesh in xnaModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        // The world matrix is the same for every part; it uses the same rotate,
                        // scale, translate order as the BasicEffect path.
                        worldMatrix = Matrix.CreateFromYawPitchRoll(model.rotation.Y, model.rotation.X, model.rotation.Z)
                                          * Matrix.CreateScale(model.scale)
                                          * Matrix.CreateTranslation(model.position);

                        // Combined in world, view, projection order for row vectors, giving a
                        // single matrix for the shader.
                        effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * cameraViewMatrix * cameraProjectionMatrix);

                        // StreamOffset and VertexStride select this part's slice of the mesh's
                        // shared vertex buffer.
                        graphicsDevice.Vertices[0].SetSource(mesh.VertexBuffer, part.StreamOffset, part.VertexStride);
                        graphicsDevice.Indices = mesh.IndexBuffer;

                        // BaseVertex, NumVertices, StartIndex and PrimitiveCount limit the draw to
                        // this part's triangles within the shared buffers.
                        graphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, part.BaseVertex, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);
                    }
                }

                pass.End();
            }

            effect.End();
        }

        /// <summary>
        /// Like the ambient path, but with effects[2] and its DiffuseLight technique. It also sends
        /// the inverse world matrix and a fixed light direction.
        /// </summary>
        private void DrawKModel_diffuse(KModel model)
        {
            Model xnaModel = model.model;

            effect = effects[2];
            effect.CurrentTechnique = effect.Techniques["DiffuseLight"];
            effect.Parameters["Ac"].SetValue(Ac);
            effect.Begin();

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                foreach (ModelMesh mesh in xnaModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        worldMatrix = Matrix.CreateFromYawPitchRoll(model.rotation.Y, model.rotation.X, model.rotation.Z)
                                          * Matrix.CreateScale(model.scale)
                                          * Matrix.CreateTranslation(model.position);

                        effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * cameraViewMatrix * cameraProjectionMatrix);
                        // Matrix.Invert of a scale containing a zero axis has no proper inverse,
                        // so scale components must be non-zero for this parameter to be
                        // meaningful.
                        Matrix worldMatrixInverse = Matrix.Invert(worldMatrix);
                        // The light direction is fixed at (0, 0, 1) with w set to 1 and does not
                        // change with the camera or the model.
                        Vector4 vLightDirection = new Vector4(0, 0, 1, 1);
                        effect.Parameters["matInverseWorld"].SetValue(worldMatrixInverse);
                        effect.Parameters["vLightDirection"].SetValue(vLightDirection);

                        graphicsDevice.Vertices[0].SetSource(mesh.VertexBuffer, part.StreamOffset, part.VertexStride);
                        graphicsDevice.Indices = mesh.IndexBuffer;

                        graphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, part.BaseVertex, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);
                    }
                }

                pass.End();
            }

            effect.End();
        }

        /// <summary>
        /// Uses the test shader, effects[0], with whatever technique is current.
        /// </summary>
        private void DrawKModel_test(KModel model)
        {
            // effects[0] is only filled by LoadShaders, so Begin below fails on null if this path
            // runs before shaders are loaded.
            Model xnaModel = model.model;

            effect = effects[0];
            effect.Begin();

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                foreach (ModelMesh mesh in xnaModel.Meshes)
                {
                    foreach (ModelMeshPart part in mesh.MeshParts)
                    {
                        worldMatrix = Matrix.CreateFromYawPitchRoll(model.rotation.Y, model.rotation.X, model.rotation.Z)
                                          * Matrix.CreateScale(model.scale)
                                          * Matrix.CreateTranslation(model.position);

                        // Only the combined matrix is supplied; Ac and the KModel's overrides are
                        // not passed.
                        effect.Parameters["matWorldViewProj"].SetValue(worldMatrix * cameraViewMatrix * cameraProjectionMatrix);

                        graphicsDevice.Vertices[0].SetSource(mesh.VertexBuffer, part.StreamOffset, part.VertexStride);
                        graphicsDevice.Indices = mesh.IndexBuffer;

                        graphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, part.BaseVertex, 0, part.NumVertices, part.StartIndex, part.PrimitiveCount);
                    }
                }
                pass.End();
            }

            effect.End();
        }

        /// <summary>
        /// Alternate model lighting used when isJammerGame is on. Only ambient is sent to a custom
        /// shader here; diffuse and test models fall through to BasicEffect like the default case.
        /// The key light is a warm (0.7, 0.6, 0.4), the second light a bluish (0.2, 0.2, 0.35) and
        /// the third a dim (0.15, 0.15, 0.2).
        /// </summary>
        private void DrawJammerKModel(KModel kModel)
        {
            if (kModel.shader == ShaderType.ambient)
            {
                DrawKModel_ambient(kModel);
                return;
            }

            graphicsDevice.RenderState.DepthBufferEnable = true;
            for (int i = 0; i < kModel.model.Meshes.Count; i++)
            {
                foreach (BasicEffect currentEffect in kModel.model.Meshes[i].Effects)
                {
                    currentEffect.EnableDefaultLighting();
                    currentEffect.PreferPerPixelLighting = true;
                    currentEffect.AmbientLightColor = new Vector3(0.35f, 0.35f, 0.35f);

                    currentEffect.DirectionalLight0.DiffuseColor = new Vector3(0.7f, 0.6f, 0.4f);
                    currentEffect.DirectionalLight0.SpecularColor = new Vector3(0.7f, 0.6f, 0.4f);

                    currentEffect.DirectionalLight1.DiffuseColor = new Vector3(0.2f, 0.2f, 0.35f);
                    currentEffect.DirectionalLight1.SpecularColor = new Vector3(0.2f, 0.2f, 0.35f);

                    currentEffect.DirectionalLight2.DiffuseColor = new Vector3(0.15f, 0.15f, 0.2f);
                    currentEffect.DirectionalLight2.SpecularColor = new Vector3(0.15f, 0.15f, 0.2f);

                    // Overrides are handled exactly as in DrawKModel, including values persisting
                    // after a flag is turned off.
                    if (kModel.customAlpha == true)
                    {
                        currentEffect.Parameters["Alpha"].SetValue(kModel.alpha);
                    }

                    if (kModel.customDiffuseColor == true)
                    {
                        currentEffect.Parameters["DiffuseColor"].SetValue(kModel.diffuseColor);
                    }

                    if (kModel.customEmissiveColor == true)
                    {
                        if (kModel.glowDiffuse == false)
                        {
                            currentEffect.Parameters["EmissiveColor"].SetValue(kModel.emissiveColor);
                        }
                        else
                        {
                            currentEffect.Parameters["EmissiveColor"].SetValue(kModel.diffuseColor);
                        }
                    }

                    currentEffect.World = Matrix.CreateFromYawPitchRoll(kModel.rotation.Y, kModel.rotation.X, kModel.rotation.Z)
                                          * Matrix.CreateScale(kModel.scale)
                                          * Matrix.CreateTranslation(kModel.position);
                    currentEffect.Projection = cameraProjectionMatrix;
                    currentEffect.View = cameraViewMatrix;
                }
                kModel.model.Meshes[i].Draw();
            }
        }

        /// <summary>
        /// Passing null makes DrawScene fall back to the slightly enlarged snapshot copy.
        /// </summary>
        public void AssignPostEffect(Effect thisEffect)
        {
            currentPostEffect = thisEffect;
        }

        /// <summary>
        /// Must be called before useCamera2D is turned on, because Update and DrawLayer2DCam read
        /// the camera's position.
        /// </summary>
        public void Camera2DInitialize(kCamera2d thisCamera)
        {
            camera2d = thisCamera;
        }

        /// <summary>
        /// Paths are relative to the content manager's root directory.
        /// </summary>
        public void LoadShaders(ContentManager content)
        {
            effects[0] = content.Load<Effect>(@"Content/Effects/test");
            effects[1] = content.Load<Effect>(@"Content/Effects/Ambient");
            effects[2] = content.Load<Effect>(@"Content/Effects/Diffuse");
        }
    }
}

/*
 * Runs the sleigh game in an 800×480 back buffer at 30 frames a second. LoadContent reads a
 * background and a sleigh from PNG files. Each frame, while the sleigh is active, Update passes it
 * the viewport size and the negated accelerometer X and Y, and tints it red on the frame it stops
 * being active. After that the sleigh is no longer updated but is still drawn. The accelerometer
 * data is created in Initialize and disposed in UnloadContent.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SantaLander
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        AccelerometerData accelerometer;
        Img background;
        Obj sleigh;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;

            // Frame rate is 30 fps by default for Windows Phone.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
        }

        protected override void Initialize()
        {
            // Created before base.Initialize, which runs LoadContent, so the sensor data exists
            // before any content or frame.
            accelerometer = new AccelerometerData();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            background = new Img(LoadTexture("background"), Vector2.Zero, 1f);
            // The sleigh starts at rest with its top-left corner at (368, 40); the game tests
            // expect its white pixels above row 100 on the first frame.
            sleigh = new Obj(LoadTexture("sleigh"), new Vector2(368, 40), Vector2.Zero, 1f);
        }

        private Texture2D LoadTexture(string name)
        {
            // Reads the PNG straight from the Content folder; the using block closes the stream
            // once FromStream has built the texture.
            using (Stream stream = TitleContainer.OpenStream("Content/" + name + ".png"))
                return Texture2D.FromStream(GraphicsDevice, stream);
        }

        protected override void UnloadContent()
        {
            accelerometer.Dispose();
        }

        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();

            if (sleigh.active)
            {
                Viewport viewport = GraphicsDevice.Viewport;
                // Height goes before width. The game tests expect the third argument to push the
                // sleigh down and the fourth to push it right: a reading of (-1, -0.1, 0) becomes
                // 1 and 0.1, so the sleigh falls and drifts right.
                sleigh.Update(viewport.Height, viewport.Width, -accelerometer.X, -accelerometer.Y);
                // Checked right after the update, so the tint is set only once, on the frame the
                // sleigh stops.
                if (!sleigh.active)
                    sleigh.tint = Color.Red;
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            // The background is drawn first so that the sleigh covers it.
            background.Draw(spriteBatch);
            sleigh.Draw(spriteBatch);

            base.Draw(gameTime);
        }
    }
}

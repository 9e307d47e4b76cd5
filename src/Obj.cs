/*
 * Moves a sprite by tilt input, bounces it off the screen edges and keeps a copy of its pixels.
 * Update turns the input into acceleration, adds it to velocity, reflects the velocity at the
 * edges and then moves topLeft. A fast top or bottom impact clears active.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SantaLander
{
    class Obj
    {
        /// <summary>
        /// One entry per texture pixel, in row order, copied once by the constructor.
        /// </summary>
        public Color[] colorData;
        public Vector2 orig = new Vector2(0);
        public Color tint;
        public Texture2D texture;
        public Vector2 topLeft;
        public float scale;
        public bool show = true;
        public bool active = true;
        public Vector2 velocity;
        private Vector2 acceleration = new Vector2(0, 0);
        public float rotation;

        public Obj(Texture2D texture, Vector2 topLeft, Vector2 velocity, float scale)
	    {
            colorData = new Color[texture.Width * texture.Height];
            texture.GetData(colorData);
            this.texture = texture;
            this.topLeft = new Vector2(topLeft.X, topLeft.Y);
            this.velocity = velocity;
            this.rotation = 0f;
            this.scale = scale;
            this.tint = Color.White;
	    }

	    public void Draw(SpriteBatch batch)
	    {
		    batch.Begin();
            if (show)
            {
                batch.Draw(texture, topLeft, null, tint, rotation, orig, scale, SpriteEffects.None, 0f);
            }
		    batch.End();
	    }

        public void Update(int h, int w, float ax, float ay)
        {
            // ax drives vertical motion and ay drives horizontal motion, with vertical
            // acceleration scaled twice as much.
            acceleration.Y = ax*0.8f;
            acceleration.X = ay*0.4f;
            velocity.Y += acceleration.Y;
            velocity.X += acceleration.X;
            // Edge tests use the unscaled texture size, and the velocity direction check keeps an
            // object that has already turned back from reflecting again.
            if ((topLeft.Y + texture.Height > h && velocity.Y >= 0) || (topLeft.Y < 0 && velocity.Y <= 0))
            {
                // For example, a downward speed of 4 at the bottom clears active and leaves
                // velocity.Y at -1.2.
                if (Math.Abs(velocity.Y) > 3.5)
                {
                    active = false;
                }
                velocity.Y *= -0.3f;
            }
            if ((topLeft.X + texture.Width > w && velocity.X >= 0) || (topLeft.X < 0 && velocity.X <= 0))
            {
                velocity.X *= -0.3f;
            }
            // When both velocity components are below 0.01 in size, the position stays unchanged.
            if (Math.Abs(velocity.X) > .01 || Math.Abs(velocity.Y) > .01)
            {
                topLeft += velocity; 
            }
        }
    }
}

/*
 * Holds one texture with its position, scale, rotation and tint, and draws it as a sprite. Draw
 * runs its own Begin and End, so it must not be called while the same batch is already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SantaLander
{
    class Img
    {
        /// <summary>
        /// Rotation pivot relative to the texture's top-left corner; at zero the sprite rotates
        /// about that corner.
        /// </summary>
        public Vector2 orig = new Vector2(0);
        public Color tint;
        public Texture2D texture;
        public Vector2 topLeft;
        public float scale;
        public float rotation;

        public Img(Texture2D texture, Vector2 topLeft, float scale)
        {
            this.texture = texture;
            this.topLeft = new Vector2(topLeft.X, topLeft.Y);
            this.rotation = 0f;
            this.scale = scale;
            this.tint = Color.White;
        }

        public void Draw(SpriteBatch batch)
        {
            batch.Begin();
            batch.Draw(texture, topLeft, null, tint, rotation, orig, scale, SpriteEffects.None, 0f);

            batch.End();
        }


    }
}

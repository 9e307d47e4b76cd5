/*
 * Drives Game1 frame by frame and reads the back buffer to find where colours are drawn. The tests
 * check the first frame's layout and a crash that turns red and then stays put. They also build
 * bare sleighs with a blank 64×32 texture and step each once to check bounces, crashes and drift.
 */
using System;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SantaLander;
using Xunit;

public class GameTests
{
    // Where the first pixel of this colour stands in the frame just drawn, if any.
    static Point? Find(Game1 game, Color color)
    {
        var pixels = new Color[800 * 480];
        game.GraphicsDevice.GetBackBufferData(pixels);
        int i = Array.IndexOf(pixels, color);
        // Pixel i of the 800-wide buffer lies at column i % 800 and row i / 800; for example, i =
        // 1601 gives (1, 2).
        return i < 0 ? null : new Point(i % 800, i / 800);
    }

    [Fact]
    public void StartsAndDrawsTheSleighOverTheBackground()
    {
        using (var game = new Game1())
        {
            game.RunOneFrame();
            Assert.True(Find(game, Color.White).Value.Y < 100);
            // The top-left pixel is expected to be this colour rather than the CornflowerBlue
            // clear colour, so the background covers the corner.
            Assert.Equal(new Point(0, 0), Find(game, new Color(16, 28, 72)));
        }
    }

    [Fact]
    public void UprightWithTheRightSideDownTheSleighFallsRightCrashesRedAndStaysPut()
    {
        Accelerometer.Reading = new Vector3(-1, -0.1f, 0);
        using (var game = new Game1())
        {
            Point? crash = null;
            // 300 frames is ten seconds at 30 fps. The loop stops on the first frame that shows a
            // red pixel.
            for (int i = 0; i < 300 && crash == null; i++)
            {
                game.RunOneFrame();
                crash = Find(game, Color.Red);
            }
            Assert.True(crash.Value.Y > 400 && crash.Value.X > 368);
            for (int i = 0; i < 10; i++)
                game.RunOneFrame();
            // Ten more frames leave the first red pixel in place, showing that the crashed sleigh
            // is no longer moved.
            Assert.Equal(crash, Find(game, Color.Red));
        }
    }

    [Fact]
    public void SleighBouncesOffEachEdgeCrashesAndDrifts()
    {
        using (var game = new Game1())
        {
            // One frame is run first so that the game has a graphics device on which to create the
            // texture.
            game.RunOneFrame();
            var texture = new Texture2D(game.GraphicsDevice, 64, 32);
            Func<float, float, float, float, float, Obj> step = (x, y, vx, vy, ay) =>
            {
                var obj = new Obj(texture, new Vector2(x, y), new Vector2(vx, vy), 1f);
                obj.Update(480, 800, 0, ay);
                return obj;
            };

            Obj slow = step(100, 449, 0, 3, 0);
            // Per the test, a downward speed of 3 against the bottom edge at 480 reverses to 0.9,
            // keeping 0.3 of the speed. A speed of 4 instead ends the sleigh.
            Assert.Equal(-0.9f, slow.velocity.Y, 4);
            Assert.True(slow.active);
            Assert.False(step(100, 449, 0, 4, 0).active);
            Assert.Equal(0.6f, step(100, -1, 0, -2, 0).velocity.Y, 4);
            // At x 737 the 64-wide texture reaches 801, past the right edge at 800, so a speed of
            // 2 reverses to -0.6.
            Assert.Equal(-0.6f, step(737, 100, 2, 0, 0).velocity.X, 4);
            Assert.Equal(0.6f, step(-1, 100, -2, 0, 0).velocity.X, 4);
            // With a fourth argument of 1, one step moves the sleigh 0.4 to the right.
            Assert.Equal(new Vector2(100.4f, 100), step(100, 100, 0, 0, 1).topLeft);
        }
    }
}

/*
 * Checks GameObject's clamping of scale and depth, and its Move and height-adjustment steps, by
 * setting values on one object and asserting the exact results.
 */
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ClassScroller.Tests
{
    public class GameObjectTests
    {
        /// <summary>
        /// A one-frame game with no keys is run only to load the palm texture through its content
        /// manager, and both tests share it.
        /// </summary>
        static readonly Texture2D Palm = TestGame.Play(1, new int[0]).Content.Load<Texture2D>("palm");

        [Fact]
        public void ScaleClampsAndResetsDepthAndDepthClamps()
        {
            GameObject go = new GameObject(Palm, 0, 0);
            go.Depth = 0.9f;
            go.Scale = 3;
            Assert.Equal(2, go.Scale);
            // Scale 3 clamps to 2 and replaces the depth of 0.9 with 0.2; the later scale of 1.5
            // gives a depth of 0.15.
            Assert.Equal(0.2f, go.Depth);
            go.Scale = 0.1f;
            Assert.Equal(0.2f, go.Scale);
            go.Scale = 1.5f;
            Assert.Equal(1.5f, go.Scale);
            Assert.Equal(0.15f, go.Depth, 0.0001);

            go.Depth = -1;
            Assert.Equal(0, go.Depth);
            go.Depth = 2;
            Assert.Equal(1, go.Depth);
        }

        [Fact]
        public void MoveAddsHalfTheScaleAndClearsAndAdjustHeightLowersByScale()
        {
            GameObject go = new GameObject(Palm, 100, 50);
            go.Scale = 1.5f;
            go.XToMove = 12;
            go.YToMove = 5;
            go.Move();
            // At scale 1.5, XToMove 12 adds 9 to X while YToMove 5 adds 5 to Y; the second Move
            // shows both amounts were cleared.
            Assert.Equal(109, go.X);
            Assert.Equal(55, go.Y);
            go.Move();
            Assert.Equal(109, go.X);
            Assert.Equal(55, go.Y);

            go.adjustHeightForDepth();
            // At scale 1.5 the height adjustment lowers Y by 30, and at scale 1 it leaves Y
            // unchanged.
            Assert.Equal(85, go.Y);
            go.Scale = 1;
            go.adjustHeightForDepth();
            Assert.Equal(85, go.Y);
        }
    }
}

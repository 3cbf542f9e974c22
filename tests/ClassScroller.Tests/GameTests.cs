/*
 * Runs the whole game for a few frames with keys or a virtual pad held, then checks the scene it
 * builds, how trees and clouds scroll with the input, how the player walks through depth bands,
 * and when the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace ClassScroller.Tests
{
    public class GameTests
    {
        [Fact]
        public void StartBuildsTheScene()
        {
            // Only the first drawn frame is copied, as 800 by 480 colours, for the row checks
            // below.
            Color[] frame = null;
            TestGame game = TestGame.Play(10, new int[0], g => g.AfterDraw = d =>
            {
                if (frame == null)
                    d.GraphicsDevice.GetBackBufferData(frame = new Color[800 * 480]);
            });

            Assert.Equal(160, game.Player.X);
            Assert.Equal(404, game.Player.Y);
            Assert.Equal(0.5f, game.Player.Scale);
            Assert.InRange(game.Background("trees").Count, 30, 69);
            Assert.InRange(game.Background("clouds").Count, 100, 199);
            Func<int, IEnumerable<Color>> row = y => frame.Skip(y * 800).Take(800);
            Color ground = new Color(34, 139, 34);
            // Clouds end above y 180 and trees start below y 236.
            Assert.All(row(230), c => Assert.Equal(Color.CornflowerBlue, c));
            // No pixel of row 383 may be the ground colour, while the bottom row must be ground
            // throughout.
            Assert.DoesNotContain(ground, row(383));
            Assert.All(row(479), c => Assert.Equal(ground, c));
        }

        [Fact]
        public void ArrowsScrollTheSceneryAgainstTheInputWithParallax()
        {
            // Three frames of Right move scale-2 scenery left by 12 a frame and scale-1 scenery by
            // 6, and Left gives the same steps with the signs reversed.
            AssertScrolled(TestGame.Play(3, new[] { TestGame.Right }), -12, -6);
            AssertScrolled(TestGame.Play(3, new[] { TestGame.Left }), 12, 6);
        }

        [Fact]
        public void HoldingABoostsTheScrollFiveTimes()
        {
            AssertScrolled(TestGame.Play(3, new[] { TestGame.Right, TestGame.A }), -60, -30);
        }

        [Fact]
        public void DownWalksThePlayerForwardThroughTheBandsAndUpStopsAtTheTop()
        {
            // A Y above k edges falls in band k. For example, frame 7 gives Y 425, which is above
            // 404 and 424, so band 2 expects scale 0.7 and depth 0.21. Y stops at 494 from frame
            // 30 on.
            float[] edges = { 404, 424, 444, 464, 484 };
            float[] scales = { 0.5f, 0.5f, 0.7f, 0.9f, 1.1f, 1.3f };
            float[] depths = { 0.05f, 0.11f, 0.21f, 0.31f, 0.41f, 0.51f };
            var seen = new List<(float Y, float Scale, float Depth)>();
            TestGame.Play(35, new[] { TestGame.Down }, g => g.AfterUpdate = u => seen.Add((u.Player.Y, u.Player.Scale, u.Player.Depth)));

            for (int frame = 0; frame < seen.Count; frame++)
            {
                float y = Math.Min(404 + 3 * frame, 494);
                int band = edges.Count(edge => y > edge);
                Assert.Equal((y, scales[band], depths[band]), seen[frame]);
            }
            Assert.Equal((494f, 1.3f, 0.51f), seen.Last());
            Assert.Equal(404, TestGame.Play(3, new[] { TestGame.Up }).Player.Y);
        }

        [Fact]
        public void EscapeEndsRunAfterTheFirstFrame()
        {
            Assert.Equal(1, TestGame.Play(60, new[] { TestGame.Escape }).Updates);
        }

        [Fact]
        public void PadStickAddsToTheArrowsAndItsButtonsBoostAndExit()
        {
            // SDL's +32767 on the stick's Y is pushed down, which walks the player down.
            TestGame game = TestGame.Play(3, new[] { TestGame.Right }, padX: 32767, padY: 32767, padA: true);
            // Full stick right with Right and A held gives -120 a frame, twice the keyboard boost,
            // and full stick down adds 2 a frame to Y, taking it from 404 to 410 in three frames.
            AssertScrolled(game, -120, -60);
            Assert.Equal(410, game.Player.Y, 0.01);
            // Even with 60 frames allowed, holding the pad's Back button ends the run after one
            // update.
            Assert.Equal(1, TestGame.Play(60, new int[0], padBack: true).Updates);
        }

        /// <summary>
        /// Each scale-2 object moved by nearStep a frame, and each scale-1 object by farStep.
        /// </summary>
        static void AssertScrolled(TestGame game, float nearStep, float farStep)
        {
            List<GameObject> scenery = game.Scenery();
            for (int i = 0; i < scenery.Count; i++)
            {
                // Scenery may hold only scale 1 and 2 objects, and index i lines up with StartXs
                // because both lists take trees and then clouds in the same order.
                Assert.Contains(scenery[i].Scale, new[] { 1f, 2f });
                float step = scenery[i].Scale == 2 ? nearStep : farStep;
                Assert.Equal(game.StartXs[i] + game.Updates * step, scenery[i].X, 0.01);
            }
        }
    }
}

/*
 * Builds and draws the scenery behind the player: a fixed grass strip across the bottom fifth of
 * the screen, plus randomly placed trees and clouds spread over twenty screen widths. Move shifts
 * only the trees and clouds, each by an amount scaled by its own size through GameObject.Move, so
 * the grass never scrolls. Draw issues grass, clouds and trees to a SpriteBatch the caller has
 * already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ClassScroller
{
    class ScreenBackground
    {
        ContentManager m_cm;
        Texture2D grass;
        Rectangle GrassRec = Rectangle.Empty;
        System.Collections.Generic.List<GameObject> clouds = new System.Collections.Generic.List<GameObject>();
        System.Collections.Generic.List<GameObject> trees = new System.Collections.Generic.List<GameObject>();

        public ScreenBackground(ContentManager cm, Viewport screen)
        {
            m_cm = cm;
             grass = cm.Load<Texture2D>("GreenBlock");
             
             GrassRec = new Rectangle(screen.X, (int)(screen.Height * 0.8), screen.Width, (int)(screen.Height * 0.2));

             // Seeded from the current millisecond, so the layout differs between runs.
             System.Random r = new System.Random(System.DateTime.Now.Millisecond);
             // The upper bound is exclusive: 30 to 69 trees.
             int treeCount = r.Next(30, 70);

             //add trees
              //background items
              for (int i = 0; i < treeCount; i++)
              {
                    // Repeated Load calls with the same name return the ContentManager's cached
                    // asset.
                    Texture2D texture = cm.Load<Texture2D>("palm");
                    int y = (int)(screen.Height * 0.81);
                    // X spans screen.X to twenty screen widths, so the scenery reaches far past
                    // the first screen.
                    int x = r.Next(screen.X, screen.Width * 20);

                    GameObject go = new GameObject(texture, x, y);
                    // r.Next(1, 5) gives 1 to 4 and the setter clamps 3 and 4 to 2, so scale is 1
                    // or 2 and depth 0.1 or 0.2.
                    go.Scale = r.Next(1, 5);
                    // Scale-2 trees move down 40 pixels.
                    go.adjustHeightForDepth();
                    trees.Add(go);
              }

              // 100 to 199 clouds.
              int cloudCount = r.Next(100, 200);
              //add clouds
              for (int i = 0; i < cloudCount; i++)
              {
                    Texture2D texture = cm.Load<Texture2D>("cloud");
                    // Y is 50 to 179 pixels, not scaled to screen height.
                    int y = r.Next(50, 180);
                    int x = r.Next(screen.X, screen.Width * 20);

                    GameObject go = new GameObject(texture, x, y);
                    go.Scale = r.Next(1, 5);
                    clouds.Add(go);
              }
             

        }

        public void Draw(SpriteBatch sb)
        {
            this.DrawGrass(sb);
            this.DrawClouds(sb);
            this.DrawTrees(sb);
        }

        void DrawGrass(SpriteBatch sb)
        {
            // This Draw overload uses layer depth 0, which puts the grass behind every other
            // sprite in the depth-sorted batch.
            sb.Draw(grass, GrassRec, Color.White);
        }

        void DrawClouds(SpriteBatch sb)
        {
            foreach (GameObject cloud in clouds)
            {
                cloud.Draw(sb);
            }
        }

        void DrawTrees(SpriteBatch sb)
        {
            foreach (GameObject tree in trees)
            {
                tree.Draw(sb);
            }
        }

        /// <summary>
        /// Each object moves by distance times half its scale. A scale-2 object moves the full
        /// amount and a scale-1 object moves half, which gives the parallax.
        /// </summary>
        public void Move(float distance)
        {
            // Trees and clouds are merged into a new list on each call so one loop moves both.
            System.Collections.Generic.List<GameObject> moving = new System.Collections.Generic.List<GameObject>();
            moving.AddRange(trees);
            moving.AddRange(clouds);
            foreach (GameObject go in moving)
            {
                // E.g. a distance of -12 moves a scale-1 cloud by -6.
                go.XToMove += distance;
                go.Move();
            }
        }
    }
}

/*
 * Holds a sprite's position, scale and layer depth and draws it with SpriteBatch. Scale and Depth
 * clamp their input, and setting Scale also resets depth to a tenth of the scale, so callers
 * wanting their own depth must set it after Scale. Movement is queued in XToMove and YToMove and
 * applied by Move, which then clears them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ClassScroller
{
    class GameObject
    {
        public float X = 0;
        public float Y = 0;

        /// <summary>
        /// Pending movement added by callers, applied and cleared by Move.
        /// </summary>
        public float XToMove = 0;
        public float YToMove = 0;

        float depth; 
        /// <summary>
        /// Clamped to 0..1, the range SpriteBatch layer depth takes.
        /// </summary>
        public float Depth 
        {
            get { return depth; }
            set
            {
                if (value < 0)
                {
                    depth = 0;
                }
                else if (value > 1)
                {
                    depth = 1;
                }
                else
                {
                    depth = value;
                }
            }
        }

        float scale;
        /// <summary>
        /// Clamped to 0.2..2; e.g. 4 becomes 2.
        /// </summary>
        public float Scale 
        {
            get { return scale; }
            set
            {
                if (value > 2)
                {
                    scale = 2;
                }
                else if (value < 0.2)
                {
                    scale = 0.2f;
                }
                else
                {
                    scale = value;
                }


                // Writes the field directly, skipping the Depth setter; the clamped scale keeps it
                // within 0.02..0.2, e.g. scale 2 gives 0.2.
                this.depth = scale * 0.1f;
            }
        }

        private Vector2 origin = Vector2.Zero;

        public SpriteEffects effects = SpriteEffects.None;

        private Texture2D m_texture;

        private Rectangle m_Rec = Rectangle.Empty;
        /// <summary>
        /// Rebuilt from the current X, Y and unscaled texture size on every read, so it ignores
        /// Scale and the origin offset.
        /// </summary>
        public Rectangle Rec 
        {
            get 
            {
                if (m_Rec == Rectangle.Empty)
                {
                    m_Rec = new Rectangle((int)X, (int)Y, texture.Width, texture.Height);
                }
                else 
                {
                    m_Rec.X = (int)X;
                    m_Rec.Y = (int)Y;
                    m_Rec.Height = texture.Height;
                    m_Rec.Width = texture.Width;
                }

                return m_Rec;
            }
        }

        public GameObject(Texture2D texture, float x, float y)
        {
            this.texture = texture;
            this.X = x;
            this.Y = y;
            // Fields are set directly, so neither setter runs here.
            this.scale = 1;
            this.depth = 0;
        }

        public void adjustHeightForDepth()
        {
            // Lowers scaled objects: scale 2 moves Y down by 40.
            if (scale != 1)
            {
                this.Y += 20 * this.scale;
            }
        }

        public Texture2D texture
        {
            get { return m_texture; }
            set
            {
                m_texture = value;
                // Origin is the texture's bottom-right corner, so X and Y name where that corner
                // is drawn.
                origin = new Vector2(texture.Width, texture.Height);
            }
        }

        public virtual void Move()
        {
            this.X += (float)(this.XToMove * this.Scale * 0.5);
            // Y moves unscaled, unlike X.
            this.Y += this.YToMove;
            // Reset so the next Move applies only what was added after this one.
            this.XToMove = 0; //reset
            this.YToMove = 0;
        }

        public void Draw(SpriteBatch sb)
        {
           
            Vector2 position = new Vector2(X, Y);

            sb.Draw(texture, position, null, Color.White, 0.0f, origin, scale, effects, depth);
        }
    }
}

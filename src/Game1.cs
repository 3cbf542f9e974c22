/*
 * Runs a side-scroller in which the player sprite keeps a fixed X while the scenery moves past it.
 * LoadContent builds the background and player and derives a ground band from the viewport height.
 * Update reads the gamepad and keyboard each frame, clamps the player's Y to that band, picks
 * scale and depth from Y, and moves the background against the horizontal input. Draw sends the
 * player and background through one depth-sorted SpriteBatch, so the depths set in Update decide
 * the layering.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ClassScroller
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Viewport screen;
        
        ScreenBackground screenBackground;
        GameObject player;

        /// <summary>
        /// Y of the top of the ground, 80% of screen height; dOne to dFive mark 20-pixel bands
        /// below it that choose the player's scale.
        /// </summary>
        float horizon;
        float dOne; //distances for depth
        float dTwo;
        float dThree;
        float dFour;
        float dFive;

        /// <summary>
        /// Multiplier on scroll speed: 1 normally, 5 while A is held.
        /// </summary>
        int boost = 1;

        KeyboardState previousKeyboardState = Keyboard.GetState();

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            screen = graphics.GraphicsDevice.Viewport;

            screenBackground = new ScreenBackground(this.Content, screen);

            // The player's X is not changed anywhere after this; Update changes only Y.
            player = new GameObject(this.Content.Load<Texture2D>("Cartman"), (float)(screen.Width * 0.2), (float)(screen.Height * 0.8));

            horizon = (float)(screen.Height * 0.8);

            dOne = horizon + 20; 
            dTwo = horizon + 40; 
            dThree = horizon + 60; 
            dFour = horizon + 80; 
            dFive = horizon + 100;

            // Through the Scale setter this also sets depth to 0.05.
            player.Scale = 0.5f;
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {

            float xMove = 0; // move horizontal

            GamePadState pad = GamePad.GetState(PlayerIndex.One);
            KeyboardState state = Keyboard.GetState();

            // Allows the game to exit
            if (pad.Buttons.Back == ButtonState.Pressed || state.IsKeyDown(Keys.Escape))
                this.Exit();

            if (pad.Buttons.A == ButtonState.Pressed || state.IsKeyDown(Keys.A))
            {
                boost = 5;
            }
            else
            {
                boost = 1;
            }

            //move player
            if (pad.ThumbSticks.Left.X != 0)
            {
                // Stick and arrow keys add together, so holding both can give a magnitude of up to
                // 2.
                xMove = pad.ThumbSticks.Left.X; // -1 for left 1 for right
            }

            if (pad.ThumbSticks.Left.Y != 0)
            {
                player.Y += pad.ThumbSticks.Left.Y * -1 * 3;
            }

            if (state.IsKeyDown(Keys.Left)) xMove -= 1;
            if (state.IsKeyDown(Keys.Right)) xMove += 1;
            if (state.IsKeyDown(Keys.Up)) player.Y -= 3;
            if (state.IsKeyDown(Keys.Down)) player.Y += 3;

            //keep on land
            if (player.Y < dOne)
            {
                player.Y = dOne;
            }


            if (player.Y > horizon + 110)
            {
                player.Y = horizon + 110;
            }

            // change size based on how high up the screen
            if (player.Y > dOne)
            {
                player.Scale = .5f;
                // Depth must be set after Scale, because the Scale setter overwrites depth with a
                // tenth of the scale.
                player.Depth = 0.11f;
            }
     

            if (player.Y > dTwo)
            {
                player.Scale = .7f;
                player.Depth = 0.21f;
            }

            if (player.Y > dThree)
            {
                player.Scale = .9f;
                player.Depth = 0.31f;
            }

            if (player.Y > dFour)
            {
                player.Scale = 1.1f;
                player.Depth = 0.41f;
            }

            if (player.Y > dFive)
            {
                player.Scale = 1.3f;
                player.Depth = 0.51f;
            }

            // Scenery moves against the input: right (xMove 1) gives -12 per frame, or -60 with
            // boost.
            screenBackground.Move(xMove * -1 * 12 * boost);

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {

            GraphicsDevice.Clear(Color.CornflowerBlue);

            

            // FrontToBack sorts by layer depth, so the order of the draw calls doesn't decide
            // layering: grass has depth 0, trees and clouds 0.1 or 0.2, and the player 0.11 to
            // 0.51.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

            player.Draw(spriteBatch);

            screenBackground.Draw(spriteBatch);

            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}

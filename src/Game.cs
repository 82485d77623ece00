/*
 * Sets up an 800 by 600 window with a visible mouse, creates the Boy and the Score in Initialize,
 * then loads the sprite batch, the font and the Boy's content. Each update stores the elapsed
 * milliseconds and the previous and current mouse states for the Boy to read, then updates the Boy
 * only while boyEnabled is set. Draw clears the screen and paints the Boy, the score screen or
 * both, as the two flags say.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RecycleFamily
{
    /// <summary>
    /// Makes the window, the Boy's round and the score screen, and hands the Boy the mouse states
    /// and the milliseconds of each update.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;
        public SpriteFont font;

        /// <summary>
        /// The constructor reads these for the back buffer, and the tests read them to size render
        /// targets. Field initializers run before the constructor body, so they already hold 800
        /// and 600 there.
        /// </summary>
        public int ScreenWidth = 800;
        public int ScreenHeight = 600;

        /// <summary>
        /// The round's length in milliseconds.
        /// </summary>
        public double totalTime = 80000;
        public double deltaTime;

        public MouseState newState;
        public MouseState oldState;

        public bool boyEnabled = true;
        public bool scoreEnabled = false;

        public Boy boy;
        public Score score;

        public Game()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = ScreenWidth;
            graphics.PreferredBackBufferHeight = ScreenHeight;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            boy = new Boy(this);
            score = new Score(this);
            boy.Initialize();

            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("font");
            boy.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            deltaTime = gameTime.ElapsedGameTime.TotalMilliseconds;
            // Shifting the old state before reading the new one keeps oldState as the previous
            // update's mouse. A click then shows as pressed in newState and released in oldState,
            // as Round.Click reproduces.
            oldState = newState;
            newState = Mouse.GetState();

            if (boyEnabled)
            {
                boy.Update(gameTime);
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            if (boyEnabled)
            {
                boy.Draw(gameTime);
            }
            if (scoreEnabled)
            {
                score.Draw(gameTime);
            }

            base.Draw(gameTime);
        }
    }
}

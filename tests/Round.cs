using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One GL context and one OpenAL device a process: the games run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RecycleFamily.Tests
{
    /// <summary>
    /// Starts the game as Program does and plays its round as a player's mouse would.
    /// </summary>
    static class Round
    {
        public static readonly Point[] Slots =
        {
            new Point(230, 185), new Point(280, 185), new Point(435, 185), new Point(480, 185),
            new Point(230, 395), new Point(280, 395), new Point(435, 395), new Point(480, 395)
        };

        public static Point Bin(Material material)
        {
            switch (material)
            {
                case Material.Paper: return new Point(222, 53);
                case Material.Glass: return new Point(292, 53);
                case Material.Plastic: return new Point(412, 53);
                default: return new Point(482, 53);
            }
        }

        public static readonly Point PhoneBooth = new Point(37, 123);

        // Held for the whole run: a game's finalizer would dispose it, and its sound with it.
        static readonly System.Collections.Generic.List<Game> games = new System.Collections.Generic.List<Game>();

        /// <summary>
        /// A Game run one frame: content loaded and the round started. Never disposed, since
        /// OpenAL does not start twice in one process.
        /// </summary>
        public static Game Start()
        {
            Game game = new Game();
            games.Add(game);
            game.RunOneFrame();
            return game;
        }

        static MouseState Mouse(int x, int y, ButtonState left)
        {
            return new MouseState(x, y, 0, left, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        /// <summary>
        /// A press at the point, as Game.Update passes it: pressed now, released the update before.
        /// </summary>
        public static void Click(Boy boy, Point at)
        {
            boy.BoyBehavior(Mouse(at.X, at.Y, ButtonState.Pressed), Mouse(at.X, at.Y, ButtonState.Released), 16);
        }

        /// <summary>
        /// Updates with the button up until every queued walk, pickup, deposit or call is done.
        /// </summary>
        public static void Walk(Boy boy)
        {
            MouseState up = Mouse(0, 0, ButtonState.Released);
            for (int i = 0; i < 5000; i++)
            {
                boy.BoyBehavior(up, up, 16);
            }
            Assert.Empty(boy.materialsToPick);
        }

        /// <summary>
        /// Lets MaterialGenerator spawn one item, clicks it and walks there; returns its slot.
        /// </summary>
        public static Point Bag(Game game)
        {
            game.deltaTime = 1201;
            game.boy.MaterialGenerator();
            foreach (Point slot in Slots)
            {
                Click(game.boy, slot);
                if (game.boy.materialsToPick.Count > 0)
                {
                    Walk(game.boy);
                    return slot;
                }
            }
            return Point.Zero;
        }

        /// <summary>
        /// The round as Boy.Draw paints it, read back pixel by pixel.
        /// </summary>
        public static Color[] Draw(Game game, System.Action<GameTime> draw)
        {
            RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, game.ScreenWidth, game.ScreenHeight);
            game.GraphicsDevice.SetRenderTarget(target);
            game.GraphicsDevice.Clear(Color.Black);
            draw(new GameTime());
            game.GraphicsDevice.SetRenderTarget(null);
            Color[] pixels = new Color[game.ScreenWidth * game.ScreenHeight];
            target.GetData(pixels);
            return pixels;
        }
    }
}

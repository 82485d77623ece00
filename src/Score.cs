/*
 * Holds only display state: a total, a rating message and one colour per material. Score never
 * sets any of these itself; they are public for others to fill. Draw reads the banked totals per
 * material straight from game.boy, so the Boy must exist and the content must be loaded first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace RecycleFamily
{
    /// <summary>
    /// The score screen after the round: each material's banked points, the favoured one in
    /// yellow, the total with its bonus, and the rating.
    /// </summary>
    public class Score
    {
        protected Game game;

        public int totalPoints = 0;
        public string scoreMessage = "";

        /// <summary>
        /// All four start black; ScoreTests expects the favoured material's colour to turn yellow
        /// when the round is scored.
        /// </summary>
        public Color paperColor = Color.Black;
        public Color plasticColor = Color.Black;
        public Color glassColor = Color.Black;
        public Color metalColor = Color.Black;

        public Score(Game game)
        {
            this.game = game;
        }

        public void Draw(GameTime gameTime)
        {
            // Uses the sprite batch and font made in Game.LoadContent, so drawing before content
            // is loaded finds them null.
            game.spriteBatch.Begin();
            game.spriteBatch.DrawString(game.font, "Paper: " + game.boy.totalPaperPoints, new Vector2(300, 180), paperColor);
            game.spriteBatch.DrawString(game.font, "Glass: " + game.boy.totalGlassPoints, new Vector2(300, 210), glassColor);
            game.spriteBatch.DrawString(game.font, "Plastic: " + game.boy.totalPlasticPoints, new Vector2(300, 240), plasticColor);
            game.spriteBatch.DrawString(game.font, "Metal: " + game.boy.totalMetalPoints, new Vector2(300, 270), metalColor);
            game.spriteBatch.DrawString(game.font, "Total: " + totalPoints, new Vector2(300, 320), Color.Black);
            game.spriteBatch.DrawString(game.font, scoreMessage, new Vector2(300, 350), Color.Black);
            game.spriteBatch.End();
        }
    }
}

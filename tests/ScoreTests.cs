/*
 * Ends the round by pushing the clock past Game.totalTime's 80000 ms in one update. The tests then
 * check the total with the favoured bonus, the yellow highlight and the rating bands, and that the
 * score screen takes over a few seconds later.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace RecycleFamily.Tests
{
    public class ScoreTests
    {
        static Color Favoured(Score score, Material material)
        {
            switch (material)
            {
                case Material.Paper: return score.paperColor;
                case Material.Glass: return score.glassColor;
                case Material.Plastic: return score.plasticColor;
                default: return score.metalColor;
            }
        }

        static void Whistle(Boy boy)
        {
            // 80 seconds elapsed in a single update, reaching the round's full length.
            boy.Update(new GameTime(TimeSpan.FromSeconds(81), TimeSpan.FromSeconds(80)));
        }

        [Fact]
        public void TheWhistleScoresTheRoundAndHandsOverToTheScoreScreen()
        {
            Game game = Round.Start();
            Boy boy = game.boy;
            // 3 banked in every material, so whichever material is favoured, its bonus is figured
            // on 3.
            boy.totalPaperPoints = boy.totalGlassPoints = boy.totalPlasticPoints = boy.totalMetalPoints = 3;

            Whistle(boy);

            // 12 banked, and 60 % of the favoured 3 is 1.8: truncated to 1.
            Assert.Equal(13, game.score.totalPoints);
            Assert.Equal(Color.Yellow, Favoured(game.score, boy.selectedMaterial));
            Assert.Equal("Boo...", game.score.scoreMessage);
            // The whistle scores the round but does not switch screens yet; the update below,
            // three seconds later, does.
            Assert.False(game.scoreEnabled);

            boy.Update(new GameTime(TimeSpan.FromSeconds(84), TimeSpan.FromSeconds(3)));
            Assert.True(game.scoreEnabled);
            Assert.False(game.boyEnabled);
            Color[] screen = Round.Draw(game, game.score.Draw);
            Assert.Contains(Color.Yellow, screen);
        }

        [Theory]
        [InlineData(22, "Excellent!")]
        [InlineData(18, "Great")]
        [InlineData(14, "Meh")]
        [InlineData(13, "Boo...")]
        public void TheRatingBandsCountBankedPointsOnly(int banked, string rating)
        {
            Game game = Round.Start();
            Boy boy = game.boy;
            boy.selectedMaterial = Material.Paper;
            // The points are banked under glass while paper is favoured, so paper's 0 gives no
            // bonus and the total equals banked.
            boy.totalGlassPoints = banked;
            // 9 pending in every material are not banked, so they must not count toward the total
            // or the rating.
            boy.paperPoints = boy.glassPoints = boy.plasticPoints = boy.metalPoints = 9;

            Whistle(boy);

            Assert.Equal(banked, game.score.totalPoints);
            Assert.Equal(rating, game.score.scoreMessage);
        }
    }
}

/*
 * Paints the round before and after an update that moves the clock into its last part with a
 * deposit waiting to be banked. It then counts changed pixels near the phone booth to show the
 * sparkles appear.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace RecycleFamily.Tests
{
    public class ParticleEngineTests
    {
        [Fact]
        public void SparklesShowAtThePhoneBoothWhenACallIsNeeded()
        {
            Game game = Round.Start();
            Boy boy = game.boy;
            Round.Bag(game);
            Round.Click(boy, Round.Bin(boy.boyBag[0]));
            Round.Walk(boy);
            Color[] before = Round.Draw(game, boy.Draw);

            // Into the red last quarter with a point pending.
            boy.Update(new GameTime(TimeSpan.FromSeconds(61), TimeSpan.FromSeconds(60)));
            Color[] after = Round.Draw(game, boy.Draw);

            int changed = 0;
            // The 40 by 40 square from (0, 80) contains Round.PhoneBooth's click point (37, 123).
            for (int y = 80; y < 120; y++)
            {
                for (int x = 0; x < 40; x++)
                {
                    // The pixels are read back row by row, so pixel (x, y) sits at y times the
                    // width plus x.
                    if (before[y * game.ScreenWidth + x] != after[y * game.ScreenWidth + x])
                    {
                        changed++;
                    }
                }
            }
            Assert.True(changed > 0);
        }
    }
}

/*
 * Starts a real game through Round.Start and checks three things: the Boy's opening messages, that
 * one spawn leaves exactly one item to pick up and carry, and the clock text after seven seconds.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace RecycleFamily.Tests
{
    public class GameTests
    {
        [Fact]
        public void TheGameStartsTheRound()
        {
            Game game = Round.Start();

            Assert.NotNull(game.boy);
            Assert.Contains(game.boy.collectMessage, new[] { "Collect a lot of glass!", "Get a lot of plastic!", "Recycle a lot of paper! ", "Let's collect a lot of metal!" });
            Assert.Equal("Time: 10:00", game.boy.timeMessage);
        }

        [Fact]
        public void LitterAppearsOncePerSpawn()
        {
            Game game = Round.Start();
            // The same elapsed time Round.Bag sets before asking for a spawn.
            game.deltaTime = 1201;
            game.boy.MaterialGenerator();

            foreach (Point slot in Round.Slots)
            {
                // Each slot is clicked twice, so the Single check below also shows that a repeated
                // click does not queue the same item again.
                Round.Click(game.boy, slot);
                Round.Click(game.boy, slot);
            }

            Assert.Single(game.boy.materialsToPick);
            Round.Walk(game.boy);
            Assert.Single(game.boy.boyBag);
        }

        [Fact]
        public void TheClockReadsFifteenAfterSevenSeconds()
        {
            Game game = Round.Start();

            // Seven seconds passed as both the total and the elapsed time of a single update.
            game.boy.Update(new GameTime(TimeSpan.FromSeconds(7), TimeSpan.FromSeconds(7)));

            Assert.Equal("Time: 15:00", game.boy.timeMessage);
        }
    }
}

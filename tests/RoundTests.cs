/*
 * Plays the round through Round's mouse helpers: litter is picked up, carried to its bin and
 * banked with a call from the phone booth; a wrong bin empties the bag without points. FindPath is
 * also checked on a bare Map for length, step shape and bounds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace RecycleFamily.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Reads the counter of points deposited but not yet banked for a material; None and the
        /// deposit values all fall through to metal.
        /// </summary>
        static int Pending(Boy boy, Material material)
        {
            switch (material)
            {
                case Material.Paper: return boy.paperPoints;
                case Material.Glass: return boy.glassPoints;
                case Material.Plastic: return boy.plasticPoints;
                default: return boy.metalPoints;
            }
        }

        [Fact]
        public void ClickedLitterIsBaggedDepositedAndBanked()
        {
            Game game = Round.Start();
            Boy boy = game.boy;

            Point slot = Round.Bag(game);
            Assert.Single(boy.boyBag);
            Material material = boy.boyBag[0];
            Round.Click(boy, slot);
            Assert.Empty(boy.materialsToPick);

            // Clicked while the walk to the slot, clicked just before, is under way: the bag is
            // emptied at the bin, not there.
            Round.Click(boy, Round.Bin(material));
            // One update with no button pressed moves the walk on a step; the item stays in the
            // bag until the bin is reached.
            boy.BoyBehavior(new MouseState(), new MouseState(), 16);
            Assert.Single(boy.boyBag);
            Round.Walk(boy);
            Assert.Equal(1, Pending(boy, material));
            Assert.Empty(boy.boyBag);

            // Calling from the booth moves the pending point into the bank, so the pending counter
            // drops back to 0.
            Round.Click(boy, Round.PhoneBooth);
            Round.Walk(boy);
            Assert.Equal(1, boy.totalPoints);
            Assert.Equal("1", boy.totalMessage);
            Assert.Equal(0, Pending(boy, material));
        }

        [Fact]
        public void TheWrongBinScoresNothingAndStillEmptiesTheBag()
        {
            Game game = Round.Start();
            Boy boy = game.boy;
            Round.Bag(game);
            Material material = boy.boyBag[0];
            // Glass unless the item is glass, then paper, so the bin never matches the item.
            Material wrong = material == Material.Glass ? Material.Paper : Material.Glass;

            Round.Click(boy, Round.Bin(wrong));
            Round.Walk(boy);

            Assert.Empty(boy.boyBag);
            Assert.Equal(0, boy.glassPoints + boy.paperPoints + boy.plasticPoints + boy.metalPoints);
        }

        [Fact]
        public void FindPathIsShortestFourConnectedAndEndsAtTheTarget()
        {
            Pathfinding pathfinder = new Pathfinding(new Map());
            Point start = new Point(5, 10);
            Point end = new Point(39, 0);

            List<Point> path = pathfinder.FindPath(start, end);

            // From (5, 10) to (39, 0) takes 34 steps along x and 10 along y; the start is left
            // out, so the path has 44 cells.
            Assert.Equal(34 + 10, path.Count);
            Assert.Equal(end, path[path.Count - 1]);
            Point previous = start;
            foreach (Point p in path)
            {
                // Starting from start, each cell must be one step from the one before it, which
                // rules out diagonal moves and jumps.
                Assert.Equal(1, Math.Abs(p.X - previous.X) + Math.Abs(p.Y - previous.Y));
                Assert.InRange(p.X, 0, 39);
                Assert.InRange(p.Y, 0, 29);
                previous = p;
            }
            // When start equals end, the search loop never runs and the walk back stops at once,
            // so the path is empty.
            Assert.Empty(pathfinder.FindPath(start, start));
        }
    }
}

using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace RecycleFamily
{
    /// <summary>
    /// Finds the shortest walk between two cells of the map, one left, right, up or down step at
    /// a time.
    /// </summary>
    public class Pathfinding
    {
        private Map map;

        public Pathfinding(Map map)
        {
            this.map = map;
        }

        /// <summary>
        /// The cells from the one after start up to end itself; empty when start is end or end
        /// can't be reached.
        /// </summary>
        public List<Point> FindPath(Point start, Point end)
        {
            Dictionary<Point, Point> cameFrom = new Dictionary<Point, Point>();
            Queue<Point> frontier = new Queue<Point>();
            cameFrom[start] = start;
            frontier.Enqueue(start);

            while (frontier.Count > 0 && !cameFrom.ContainsKey(end))
            {
                Point current = frontier.Dequeue();
                foreach (Point next in new Point[] { new Point(current.X + 1, current.Y), new Point(current.X - 1, current.Y),
                                                     new Point(current.X, current.Y + 1), new Point(current.X, current.Y - 1) })
                {
                    if (next.X >= 0 && next.X < map.Width && next.Y >= 0 && next.Y < map.Height && !cameFrom.ContainsKey(next))
                    {
                        cameFrom[next] = current;
                        frontier.Enqueue(next);
                    }
                }
            }

            List<Point> path = new List<Point>();
            if (cameFrom.ContainsKey(end))
            {
                for (Point p = end; p != start; p = cameFrom[p])
                {
                    path.Insert(0, p);
                }
            }
            return path;
        }
    }
}

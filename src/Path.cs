/*
 * Holds a growable, initially empty list of XNA points, public so any code can add, remove or read
 * them.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace RecycleFamily
{
    public class Path
    {
        public List<Point> pointList = new List<Point>();
    }
}

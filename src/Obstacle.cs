using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace RecycleFamily
{
    /// <summary>
    /// Holds the material, texture, position and bounds of an obstacle.
    /// </summary>
    public class Obstacle
    {
        public Material Material;
        public Texture2D texture;
        public int X;
        public int Y;
        /// <summary>
        /// Starts false, so a new obstacle counts as off screen until something sets the flag.
        /// </summary>
        public bool obstacleOnScreen = false;
        public Rectangle bounds;
    }
}

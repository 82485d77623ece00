/*
 * Lists the four directions of a step: up, down, left and right.
 */
namespace RecycleFamily
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}

namespace RecycleFamily
{
    /// <summary>
    /// The grid the boy walks on: 40 x 30 cells of 20 pixels over the 800 x 600 screen, every
    /// cell free.
    /// </summary>
    public class Map
    {
        public int Width = 40;
        public int Height = 30;
    }
}

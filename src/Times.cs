/*
 * Stores one public counter that the constructor sets from its argument and that other code can
 * change afterward.
 */
namespace RecycleFamily
{
    public class Times
    {
        public int untilPickUp = 0;

        public Times(int times)
        {
            this.untilPickUp = times;
        }
    }
}

/*
 * Finds the centre point of a rectangle.
 */
using System.Drawing;

namespace BoO
{
    namespace lib
    {
        class calc
        {
            public static Point get_middle(Rectangle rec)
            {
                int x = 0;
                int y = 0;
                // Shifting right by one halves the size, rounding down for positive sizes: a
                // rectangle at (10,20) sized 7 by 4 gives (13,22).
                x = rec.X + (rec.Width >> 1);
                y = rec.Y + (rec.Height >> 1);
                return new Point(x, y);
            }
        }
    }
}

/*
 * Describes objects that track two positions, coord and vcoord, each with a matching rectangle,
 * and that can move either position by an offset (update_*) or to an absolute point (sett_*).
 */
using System.Drawing;

namespace BoO
{
    namespace lib
    {
        namespace obj
        {
            namespace interfaces
            {
                interface ICoord
                {
                    Point coord { get; }
                    Point vcoord { get; }

                    Rectangle rec { get; }
                    Rectangle vrec { get; }

                    void update_coord(int x, int y);
                    void update_coord(Point p);

                    void update_vcoord(int x, int y);
                    void update_vcoord(Point p);

                    void sett_coord(int x, int y);
                    void sett_coord(Point f);

                    void sett_vcoord(int x, int y);
                    void sett_vcoord(Point p);
                }
            }
        }
    }
}

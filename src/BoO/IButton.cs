/*
 * Declares three button-press callbacks that an object can implement to react to separate buttons.
 */
namespace BoO
{
    namespace lib
    {
        namespace obj
        {
            namespace interfaces
            {
                interface IButton
                {
                    void on_button1_press();
                    void on_button2_press();
                    void on_button3_press();
                }
            }
        }
    }
}

/*
 * A Frame subclass whose only constructor calls the base constructor and adds nothing else.
 */
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Controllers
{
    public class CustomFacebookFrameButton : Frame
    {
        public CustomFacebookFrameButton() : base()
        {

        }
    }
}

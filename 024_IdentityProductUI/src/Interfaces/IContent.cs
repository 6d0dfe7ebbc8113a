/*
 * Headline, body text and image shown together as one piece of UI content.
 */
using System.Windows.Media;

namespace Identity.Product.UI.Interfaces
{
    public interface IContent
    {
        string Headline { get; set; }

        string BodyText { get; set; }

        ImageSource Image { get; set; }
    }
}

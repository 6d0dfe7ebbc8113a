using System.Drawing;

namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Makes the QR code a phone scans to pair with the server.
    /// </summary>
    public interface IQRCodeProvider
    {
        Image GetQRImage(Color qrColor);
    }
}

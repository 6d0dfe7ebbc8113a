using System.Drawing;
using System.Text.Json;
using ObsaDex.MobileConnect.HttpServer;
using QRCoder;

namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Each image carries, as JSON, the server's address and port ("Address"), a newly issued
    /// pairing identifier ("Id") and the key the phone signs its calls with ("Key"), drawn in the
    /// given color on white.
    /// </summary>
    public class ConnectionQRCodeProvider : IQRCodeProvider
    {
        private const int PixelsPerModule = 10;

        private readonly IConnectServer _connectServer;

        public ConnectionQRCodeProvider(IConnectServer connectServer)
        {
            _connectServer = connectServer;
        }

        public Image GetQRImage(Color qrColor)
        {
            var content = JsonSerializer.Serialize(new
            {
                Address = _connectServer.GetConnectionData(),
                Id = IdentifierRepository.Issue(),
                Key = CallSignature.SigningKey
            });

            using var generator = new QRCodeGenerator();
            using var data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.Q);
            using var code = new QRCode(data);
            return code.GetGraphic(PixelsPerModule, qrColor, Color.White, true);
        }
    }
}

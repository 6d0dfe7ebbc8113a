/*
 * Runs the paired-phone authorization filter against requests built by hand and reads the result
 * it leaves on the filter context. Each request carries an identifier header, a Unix-seconds
 * timestamp header and an Authorization header made of a scheme and a base64 HMAC-SHA256 of the
 * timestamp. A null result means the call was let through, and an UnauthorizedResult means it was
 * refused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using ObsaDex.MobileConnect.HttpServer;
using Xunit;

namespace UnitTests.MobileConnect
{
    public class HttpAuthFilterTests
    {
        /// <summary>
        /// Signs as a paired phone does, with the key and identifier its QR code gave it.
        /// </summary>
        private static IActionResult Authorize(string identifier, DateTimeOffset time, string signingKey = null, string scheme = "ConnectAuth ")
        {
            // The timestamp text is both the header value and the signed bytes, so the invariant
            // culture keeps the two identical.
            var timestamp = time.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture);
            // Without a key argument, the pairing key from CallSignature is used, decoded from
            // base64 into the raw HMAC key.
            var key = Convert.FromBase64String(signingKey ?? CallSignature.SigningKey);
            var signature = Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(timestamp)));
            var httpContext = new DefaultHttpContext();
            httpContext.Request.Headers["X-QRCode-Id"] = identifier;
            httpContext.Request.Headers["X-Request-Timestamp"] = timestamp;
            httpContext.Request.Headers.Authorization = scheme + signature;
            var context = new AuthorizationFilterContext(
                new ActionContext(httpContext, new RouteData(), new ActionDescriptor()), new List<IFilterMetadata>());

            // A fresh repository is built for each call, so the first test passes only if an
            // identifier from the static Issue is recognized by any instance.
            new HttpAuthFilter(new IdentifierRepository(), new CallSignature()).OnAuthorization(context);
            return context.Result;
        }

        [Fact]
        public void ACallSignedByAPairedPhoneIsLetThrough()
        {
            Assert.Null(Authorize(IdentifierRepository.Issue(), DateTimeOffset.UtcNow));
        }

        [Fact]
        public void BadSignaturesStaleCallsAndUnknownIdentifiersAreRefused()
        {
            var identifier = IdentifierRepository.Issue();
            var otherKey = Convert.ToBase64String(new byte[32]);

            Assert.IsType<UnauthorizedResult>(Authorize(identifier, DateTimeOffset.UtcNow, otherKey));
            // A correct signature under another scheme is still refused.
            Assert.IsType<UnauthorizedResult>(Authorize(identifier, DateTimeOffset.UtcNow, scheme: "Bearer "));
            // A timestamp ten minutes old counts as stale.
            Assert.IsType<UnauthorizedResult>(Authorize(identifier, DateTimeOffset.UtcNow.AddMinutes(-10)));
            // A new Guid was never issued, so the identifier is unknown.
            Assert.IsType<UnauthorizedResult>(Authorize(Guid.NewGuid().ToString("N"), DateTimeOffset.UtcNow));
        }
    }
}

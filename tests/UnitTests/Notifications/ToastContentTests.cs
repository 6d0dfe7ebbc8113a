/*
 * Builds a Windows toast through the content builder, parses the XML it returns, and checks the
 * launch string, the binding's texts and the bound progress bar.
 */
using System.Linq;
using System.Xml.Linq;
using Notifications.NotificationBuilders;
using Xunit;

namespace UnitTests.Notifications
{
    public class ToastContentTests
    {
        [Fact]
        public void BuiltToastHoldsItsTextAttributionLaunchAndBindings()
        {
            var builder = new WindowsToastContentBuilder();
            builder.AddLaunchParameter("action", "open");
            builder.AddLaunchParameter("id", "7");
            builder.AddText("Export finished");
            builder.AddBindableProgressBar("title", "value", "valueString", "status");
            builder.SetAttributionText("first");
            // The second attribution replaces the first, so the binding is expected to hold only
            // the body text and 'Recorder'.
            builder.SetAttributionText("Recorder");

            var toast = XDocument.Parse(builder.GetContent()).Root;

            // Launch parameters are joined as key=value pairs with '&', in the order they were
            // added.
            Assert.Equal("action=open&id=7", toast.Attribute("launch").Value);
            var binding = toast.Descendants("binding").Single();
            Assert.Equal(new[] { "Export finished", "Recorder" }, binding.Elements("text").Select(t => t.Value));
            Assert.Equal("attribution", binding.Elements("text").Last().Attribute("placement").Value);
            var progress = binding.Element("progress");
            // Each bound field holds its binding name in braces rather than a value.
            Assert.Equal("{title}", progress.Attribute("title").Value);
            Assert.Equal("{value}", progress.Attribute("value").Value);
            Assert.Equal("{status}", progress.Attribute("status").Value);
        }
    }
}

using System.IO;
using Editor;
using WPFCamtasia.Canvas;
using WPFCamtasia.Initialization;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class EditorCompositionTests
    {
        private static EditorEngine Engine() => new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

        [Fact]
        public void CanvasMediatorRelaysBetweenCallersResolvedApart()
        {
            var container = EditorComposition.CreateContainer(Engine().Gates);
            var detachRequests = 0;
            container.Resolve<CanvasMediator>().DetachCanvasRequested += (s, e) => detachRequests++;

            container.Resolve<ICanvasMediator>().RequestDetachCanvas();

            Assert.Equal(1, detachRequests);
        }
    }
}

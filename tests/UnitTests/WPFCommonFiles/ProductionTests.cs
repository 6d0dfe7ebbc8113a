/*
 * Drives ProjectProducer through recorded interfaces: the worker factory hands back a real
 * AsynchronousWorkerWithProgress over a recorded progress dialog, and that dialog runs the queued
 * work at once. Each dialog run is logged with its title and task descriptions, and _dialogOutcome
 * decides what the dialog then reports. The tests use this to check how dialog outcomes, and
 * failures raised while labeling, turn into production results or exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.Luma;
using UnitTests.Recorder;
using WPFCommonFiles.C2PA;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Production;
using WPFCommonFiles.Production.Exceptions;
using WPFCommonFiles.Workers;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    /// <summary>
    /// A project produced to a file through ProjectProducer on the progress worker, up to the encoder's
    /// stand-in (the engine's project is the host's and stays null here).
    /// </summary>
    public class ProductionTests
    {
        /// <summary>
        /// One entry per call to the dialog, so the count tells how many productions got as far as
        /// the dialog.
        /// </summary>
        private readonly List<(string Title, string[] Descriptions)> _dialogRuns = new List<(string, string[])>();
        /// <summary>
        /// Its Calls hold the arguments of every labeling call, and its Answers can be set to make
        /// a call throw.
        /// </summary>
        private readonly CallRecorder _labeling;
        private readonly ProjectProducer _producer;

        // What the progress dialog ends with once it has run the work; null runs it to its own end.
        private ProgressDialogResult? _dialogOutcome;

        public ProductionTests()
        {
            var (dialog, dialogCalls) = CallRecorder.Create<ICamtasiaProgressDialog>();
            dialogCalls.Answers[nameof(ICamtasiaProgressDialog.DoWorkWithProgressAsync)] = args =>
            {
                // args[0] is the title and args[2] the work items, as the dialog receives them.
                var work = ((IEnumerable<TaskAndDescription>)args[2]).ToList();
                _dialogRuns.Add(((string)args[0], work.Select(w => w.Description).ToArray()));
                // Runs each task synchronously and in order before any outcome is returned, so a
                // Canceled outcome still comes after work that has run in full.
                work.ForEach(w => w.TaskFunc().GetAwaiter().GetResult());
                return Task.FromResult(_dialogOutcome ?? ProgressDialogResult.Success);
            };
            var (workers, workerCalls) = CallRecorder.Create<IProgressAsynchronousWorkerFactory>();
            workerCalls.Answers[nameof(IProgressAsynchronousWorkerFactory.Create)] = _ => new AsynchronousWorkerWithProgress(dialog);
            var (labeling, labelingCalls) = CallRecorder.Create<IAIContentLabelingConfigurator>();
            _labeling = labelingCalls;
            // The render-options provider is a proxy with no answers set.
            _producer = new ProjectProducer(workers, CallRecorder.Create<IRenderOptionsProvider>().Proxy, labeling);
        }

        [Fact]
        public void AnM4AIsLabeledAndRenderedOnTheProgressWorker()
        {
            using var settings = new M4AExporterSettings();

            // A null project is passed; the options name the output file and a 0 to 30 range.
            var result = _producer.ProduceM4AWithWorker(null, new ProductionOptions("out.m4a", false, Tuple.Create(0L, 30L)), settings, "Exporting", "Rendering audio");

            Assert.Equal(ProductionResult.Success, result);
            // The very settings object given to the producer must reach the labeling configurator,
            // as the first argument of its only call.
            Assert.Same(settings, _labeling.Calls.Single().Args[0]);
            var run = _dialogRuns.Single();
            Assert.Equal("Exporting", run.Title);
            Assert.Equal(new[] { "Rendering audio" }, run.Descriptions);
        }

        [Fact]
        public void ACancelledRunIsCancelAndAFailureBeforeRenderingIsARendererFailureExceptForWav()
        {
            _dialogOutcome = ProgressDialogResult.Canceled;
            // The work runs, but the dialog answers Canceled, and that becomes
            // ProductionResult.Cancel.
            Assert.Equal(ProductionResult.Cancel, _producer.ProduceWavWithWorker(null, "out.wav", "Exporting", "Rendering"));

            _dialogOutcome = null;
            var refused = new InvalidOperationException("no labeling service");
            // From here on every labeling call throws this exception.
            _labeling.Answers[nameof(IAIContentLabelingConfigurator.ConfigureAIExporterSettings)] = _ => throw refused;

            var error = Assert.Throws<RendererCreationFailedException>(() =>
                _producer.ProduceM4AWithWorker(null, new ProductionOptions("out.m4a", false, null), new M4AExporterSettings(), "Exporting", "Rendering"));
            Assert.Same(refused, error.InnerException);
            // WAV output turns any failure into Fail instead of throwing.
            Assert.Equal(ProductionResult.Fail, _producer.ProduceWavWithWorker(null, "out.wav", "Exporting", "Rendering"));
            // Only the first WAV call opened the dialog: the M4A call and the second WAV call both
            // failed before reaching it.
            Assert.Single(_dialogRuns);
        }
    }
}

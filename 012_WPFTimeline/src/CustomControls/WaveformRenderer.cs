using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using InteropDependencies;
using SharedManagedTypes;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.Waveform;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// This class is responsible for rendering waveform held by the IMediaViewModel it is bound to
    /// It is also responsible for updating the geometry
    /// </summary>
    public class WaveformRenderer : FrameworkElement
    {
        #region Dependency Properties

        /// <summary>
        /// Gets or sets the brush to paint the waveform form with
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill",
                typeof(Brush), typeof(WaveformRenderer),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnFillChanged));

        private static void OnFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            WaveformRenderer renderer = d as WaveformRenderer;
            if (renderer == null) { return; }

            if (renderer.Fill == null) { return; }

            // Only a frozen copy is drawn. A null Fill keeps the previous copy.
            renderer._frozenFill = (Brush)renderer.Fill.GetAsFrozen();
            renderer.InvalidateVisual();
        }

        public Brush CenterLineFill
        {
            get { return (Brush)GetValue(CenterLineFillProperty); }
            set { SetValue(CenterLineFillProperty, value); }
        }

        public static readonly DependencyProperty CenterLineFillProperty =
            DependencyProperty.Register("CenterLineFill",
                typeof(Brush), typeof(WaveformRenderer),
                new PropertyMetadata(null, OnCenterLineFillChanged));

        private static void OnCenterLineFillChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((WaveformRenderer)sender).OnCenterLineFillChanged();
        }

        private void OnCenterLineFillChanged()
        {
            // The center line pen is only replaced here; it is read at the next render.
            _thePen = new Pen(this.CenterLineFill, 1);
        }

        public bool DrawDoubleSided
        {
            get { return (bool)GetValue(DrawDoubleSidedProperty); }
            set { SetValue(DrawDoubleSidedProperty, value); }
        }

        public static readonly DependencyProperty DrawDoubleSidedProperty =
            DependencyProperty.Register("DrawDoubleSided",
                typeof(bool), typeof(WaveformRenderer),
                new PropertyMetadata(false, OnDrawDoubleSidedChanged));

        private static void OnDrawDoubleSidedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((WaveformRenderer)sender).OnDrawDoubleSidedChanged();
        }

        private void OnDrawDoubleSidedChanged()
        {
            InvalidateVisual();
        }

        #endregion

        #region Private members

        /// <summary>
        /// Gets or sets the rendered height of control to use when rendering.
        /// </summary>
        private double _renderHeight;

        /// <summary>
        /// Gets or sets the rendered width of control to use when rendering.
        /// </summary>
        private double _renderWidth;

        /// <summary>
        /// Gets or sets the view model which contains that waveform info for rendering
        /// </summary>
        private IMediaViewModel _viewModel;

        /// <summary>
        /// Geometry used to draw the waveform
        /// </summary>
        private Geometry _geometry;

        /// <summary>
        /// Transformation used to scale the geometry to the rendered bounds
        /// </summary>
        private Transform _scaleToBoundsTransform;

        /// <summary>
        /// Waveform start frame (used to for the render method)
        /// </summary>
        private long _waveformStartFrame;

        /// <summary>
        /// Waveform length in frames (used to for the render method)
        /// </summary>
        private long _waveformRenderDurationInFrames;

        /// <summary>
        /// The Fill after it has been frozen
        /// </summary>
        private Brush _frozenFill;

        /// <summary>
        /// Center line pen
        /// </summary>
        private Pen _thePen;

        #endregion

        #region Constructors / Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public WaveformRenderer()
            : base()
        {
            this.DataContextChanged += this.WaveformRenderer_DataContextChanged;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~WaveformRenderer()
        {
            this.DataContextChanged -= this.WaveformRenderer_DataContextChanged;
            if (_viewModel != null)
            {
                WeakEventManager<IMediaViewModel, EventArgs>.RemoveHandler(_viewModel, nameof(_viewModel.WaveformDataChanged), this.MediaViewModel_WaveformChanged);
            }
        }

        #endregion

        private double PixelsPerFrame => _viewModel.PixelsPerFrameProvider.PixelsPerFrame;

        /// <summary>
        /// Compares the view model's current window, in whole frames, with the window the current
        /// geometry was built for. A change means the geometry is stale.
        /// </summary>
        private bool WaveformViewportChanged()
        {
            if (_viewModel == null) { return false; }

            long waveformStartFrame = TimeHelper.TimeUnitsToFrame(_viewModel.WaveformStartTime, _viewModel.ProjectRatesProvider.DurationPerFrame);
            long waveformRenderDurationInFrames = TimeHelper.TimeUnitsToFrame(checked(_viewModel.WaveformEndTime - _viewModel.WaveformStartTime), _viewModel.ProjectRatesProvider.DurationPerFrame);

            return (waveformStartFrame != _waveformStartFrame ||
                waveformRenderDurationInFrames != _waveformRenderDurationInFrames);
        }

        #region Event handlers

        /// <summary>
        /// Moves the subscription to the new DataContext; weak handlers keep the view model from
        /// holding this control alive.
        /// </summary>
        private void WaveformRenderer_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                WeakEventManager<IMediaViewModel, EventArgs>.RemoveHandler(_viewModel, nameof(_viewModel.WaveformDataChanged), this.MediaViewModel_WaveformChanged);
            }
            _viewModel = this.DataContext as IMediaViewModel;
            if (_viewModel != null)
            {
                WeakEventManager<IMediaViewModel, EventArgs>.AddHandler(_viewModel, nameof(_viewModel.WaveformDataChanged), this.MediaViewModel_WaveformChanged);
            }
        }

        private void MediaViewModel_WaveformChanged(object sender, EventArgs e)
        {
            // While clip speed is being changed, the geometry is rebuilt only when the frame
            // window really changed.
            if (!_viewModel.IsModifyingClipSpeed || (this.WaveformViewportChanged()))
            {
                this.UpdateImage();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// ArrangeOverride
        /// </summary>
        /// <param name="finalSize">finalSize as Size.</param>
        /// <returns>Size of Measure</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // This is checked before storing the new size, so the first arrange with a real size
            // always builds the geometry.
            bool renderSizeUpdated = _renderHeight <= 0 || _renderWidth <= 0 || this.WaveformViewportChanged();
            _renderHeight = finalSize.Height;
            _renderWidth = finalSize.Width;
            if (renderSizeUpdated)
            {
                this.UpdateImage();
            }

            // Runs on every arrange, since zoom or a resize changes the mapping even when the
            // geometry is unchanged.
            this.UpdateScaleToBoundsTransform();
            return finalSize;
        }

        protected void DrawWaveformDoubleSided(DrawingContext drawingContext)
        {
            // Rounding keeps the center line on a whole-pixel row.
            double halfHeight = Math.Round(_renderHeight / 2.0);

            // Draw the top half
            {
                TransformGroup topTransforms = new TransformGroup();
                topTransforms.Children.Add(_scaleToBoundsTransform);
                // Geometry is assumed to grow upward from y=0; the negative scale mirrors it above
                // the center at half height.
                topTransforms.Children.Add(new MatrixTransform(1.0, 0.0, 0.0, -0.5, 0.0, halfHeight)); //Scale vertically to half height, Flip vertically around center line
                drawingContext.PushTransform(topTransforms);
                drawingContext.DrawGeometry(_frozenFill, null, _geometry);
                drawingContext.Pop();
            }

            // Draw the bottom half
            {
                TransformGroup bottomTransforms = new TransformGroup();
                bottomTransforms.Children.Add(_scaleToBoundsTransform);
                // The positive scale draws the same shape downward from the center.
                bottomTransforms.Children.Add(new MatrixTransform(1.0, 0.0, 0.0, 0.5, 0.0, halfHeight)); //Scale vertically to half height, move to the center line
                drawingContext.PushTransform(bottomTransforms);
                drawingContext.DrawGeometry(_frozenFill, null, _geometry);
                drawingContext.Pop();
            }

            if (_thePen != null)
            {
                drawingContext.DrawLine(_thePen, new Point(0, halfHeight), new Point(_renderWidth, halfHeight));
            }
        }

        protected void DrawWaveformBottomAnchored(DrawingContext drawingContext)
        {
            // Not flipped
            TransformGroup transforms = new TransformGroup();
            transforms.Children.Add(_scaleToBoundsTransform);
            // Flips the geometry so its baseline sits on the bottom edge and amplitude grows
            // upward.
            transforms.Children.Add(new MatrixTransform(1.0, 0.0, 0.0, -1.0, 0.0, _renderHeight)); //Scale vertically to full height, move to bottom
            drawingContext.PushTransform(transforms);
            drawingContext.DrawGeometry(_frozenFill, null, _geometry);
            drawingContext.Pop();
        }

        /// <summary>
        /// OnRender
        /// </summary>
        /// <param name="drawingContext">drawing context as System.Windows.Media.DrawingContext.</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn until both the geometry and its transform have been built.
            if (_geometry == null || _scaleToBoundsTransform == null) { return; }

            if (DrawDoubleSided)
            {
                this.DrawWaveformDoubleSided(drawingContext);
            }
            else
            {
                this.DrawWaveformBottomAnchored(drawingContext);
            }
        }

        /// <summary>
        /// MeasureOverride
        /// </summary>
        /// <param name="availableSize">Size as Size</param>
        /// <returns>Size of measure</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Takes all finite space offered; under an infinite constraint it asks for zero size
            // rather than an infinite one.
            if (double.IsInfinity(availableSize.Width) || double.IsInfinity(availableSize.Height))
            {
                return new Size();
            }

            return availableSize;
        }

        /// <summary>
        /// Maps the geometry's own bounds onto the waveform's frame window in pixels. With a start
        /// frame of 10 at 2 px per frame, the waveform is shifted 20 px right.
        /// </summary>
        private void UpdateScaleToBoundsTransform()
        {
            if (_geometry == null || _viewModel == null) { return; }

            Rect geometryBounds = _geometry.Bounds;

            long startFrame = TimeHelper.TimeUnitsToFrame(_viewModel.WaveformStartTime, _viewModel.ProjectRatesProvider.DurationPerFrame);
            long lengthInFrames = TimeHelper.TimeUnitsToFrame(checked(_viewModel.WaveformEndTime - _viewModel.WaveformStartTime), _viewModel.ProjectRatesProvider.DurationPerFrame);

            Rect newBounds = new Rect((startFrame * this.PixelsPerFrame), 0.0, (lengthInFrames * this.PixelsPerFrame), _renderHeight);

            // A geometry with zero width or height gives an infinite or NaN scale here.
            double scaleX = newBounds.Width / geometryBounds.Width;
            double scaleY = newBounds.Height / geometryBounds.Height;

            _scaleToBoundsTransform = new MatrixTransform(scaleX, 0, 0, scaleY, newBounds.X, 0);
            _scaleToBoundsTransform.Freeze();
        }

        protected void UpdateImage()
        {
            if (_viewModel == null || _renderHeight <= 0 || _frozenFill == null)
            {
                return;
            }

            // The start time and end time change separately, so a reversed window is skipped until
            // both are set.
            if (_viewModel.WaveformStartTime > _viewModel.WaveformEndTime) { return; } // Cancels in the case when the waveform start time was updated before the end time

            if (!_viewModel.IsOnline) { return; }

            // The path is frozen so it can be handed to the dispatcher thread.
            var newPath = WaveformDataHelper.GenerateWaveformPathForMedia(_viewModel);

            newPath?.Freeze();

            // The frame window is recorded in the same dispatcher step as the geometry, so
            // WaveformViewportChanged compares against the window the geometry matches.
            WPFCommonFiles.Helpers.ThreadUtilities.BeginInvokeIfNecessary(this.Dispatcher, () =>
            {
                if (_viewModel != null)
                {
                    // These need to be set together due to events being fired, do not allow updating the viewmodel values while waiting for a waveform
                    _waveformStartFrame = TimeHelper.TimeUnitsToFrame(_viewModel.WaveformStartTime, _viewModel.ProjectRatesProvider.DurationPerFrame);
                    _waveformRenderDurationInFrames = TimeHelper.TimeUnitsToFrame(checked(_viewModel.WaveformEndTime - _viewModel.WaveformStartTime), _viewModel.ProjectRatesProvider.DurationPerFrame);
                    _geometry = newPath;
                    InvalidateVisual();
                }
            }, DispatcherPriority.Normal);
        }

        #endregion
    }
}

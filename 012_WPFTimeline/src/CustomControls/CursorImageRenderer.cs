/*
 * Draws a 14x14 diamond and places a cursor image on top of it. The diamond is filled with the
 * active or non-active brush, chosen by the CursorImageViewModel's CursorIndicatorDiamond. The
 * image on top is the view model's bitmap, or a gray arrow glyph when the cursor is blank. The
 * view model comes from DataContext and drives everything: its CursorIndicatorDiamond changes
 * trigger a redraw through the dispatcher, hovering shows a popup bound to it, and a double-click
 * sends its keyframe details to the playhead of the enclosing Timeline. Brush property changes
 * cache frozen copies that OnRender then uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.CursorImage;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.ViewModelBase;
using WPFTimeline.ViewModel.TimelineViewModel;
using InteropDependencies.CursorImage;
using InteropDependencies;
using InteropDependencies.Timeline;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// Renders the cursor image, with a version of ActualSize.
    /// For example, standard 32x32 cursors will go over the timeline, meaning we would otherwise have
    /// to clip the image so that it fits. Being able to get the intrinsic size makes clipping more performant.
    ///
    /// This is presented in its own control as it can (and likely will) be used outside of the timeline
    /// overview.
    /// </summary>
    public partial class CursorImageRenderer : FrameworkElement
    {
        /// <summary>
        /// Created on the first hover that has a view model, then reused and only opened or closed
        /// afterwards.
        /// </summary>
        private CursorImagePopup _popup;

        /// <summary>
        /// Fixed size shared by ArrangeOverride, the diamond geometry and the image rectangle.
        /// </summary>
        private const double _renderHeight = 14.0;
        private const double _renderWidth = 14.0;

        /// <summary>
        /// Walks the visual tree on every access, so it yields null when the control is not under a
        /// Timeline or when that Timeline's DataContext is not a TimelineViewModel.
        /// </summary>
        private TimelineViewModel TimelineVM
        {
            get
            {
                Timeline timeline = this.FindVisualAncestor<Timeline>();
                if (timeline != null)
                {
                    return timeline.DataContext as TimelineViewModel;
                }

                return null;
            }
        }

        /// <summary>
        /// The change callback caches a frozen copy in _frozenNonActiveFill, which is what
        /// rendering actually draws with.
        /// </summary>
        public static readonly DependencyProperty NonActiveFillProperty = DependencyProperty.Register("NonActiveFill", typeof(Brush), typeof(CursorImageRenderer),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnNonActiveFillChanged));

        public static readonly DependencyProperty ActiveFillProperty = DependencyProperty.Register("ActiveFill", typeof(Brush), typeof(CursorImageRenderer),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnActiveFillChanged));

        /// <summary>
        /// Set from DataContext; while null, rendering, hover popups and double-clicks all do
        /// nothing.
        /// </summary>
        private CursorImageViewModel _cursorImageViewModel = null;
        /// <summary>
        /// Starts as an empty group so the null check in OnRender passes, and is replaced by a
        /// fresh diamond on every render.
        /// </summary>
        private Geometry _geometry = new GeometryGroup();

        /// <summary>
        /// Lazy, so the arrow glyph is built once per instance, on the first blank-cursor draw.
        /// </summary>
        private Lazy<IEnumerable<(Geometry Geometry, Brush Brush)>> _blankCursorGlyphPathGeometry;

        public CursorImageRenderer()
        {
            DataContextChanged += CursorImageRendererDataContextChanged;
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
            MouseLeftButtonDown += OnMouseLeftButtonDown;
            _blankCursorGlyphPathGeometry = new Lazy<IEnumerable<(Geometry Geometry, Brush Brush)>>(GetBlankCursorGlyphPathGeometry);
        }

        ~CursorImageRenderer()
        {
            DataContextChanged -= CursorImageRendererDataContextChanged;
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            MouseLeftButtonDown -= OnMouseLeftButtonDown;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only an exact double-click moves the playhead; single clicks (ClickCount 1) and
            // triple clicks (ClickCount 3) fall through here.
            if (e.ClickCount != 2)
            {
                return;
            }

            if (TimelineVM != null)
            {
                if (_cursorImageViewModel != null)
                {
                    // Carries the keyframe id, media id and parameter time so the playhead view
                    // model can locate the cursor-change keyframe.
                    var movePlayheadContext = new MovePlayheadContext
                    {
                        ContextType = MovePlayheadContextType.CursorChange,
                        KeyframeId = _cursorImageViewModel.KeyframeId,
                        MediaId = _cursorImageViewModel.MediaId,
                        ParameterTime = _cursorImageViewModel.KeyframeParameterTime
                    };
                    TimelineVM.PlayheadViewModel.HandleMovePlayheadContext(movePlayheadContext);
                }
            }
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (_cursorImageViewModel == null)
            {
                return;
            }

            if (_popup == null)
            {
                _popup = new CursorImagePopup();
            }

            // Rebound on every hover because DataContext may have changed since the popup was last
            // shown.
            _popup.DataContext = _cursorImageViewModel;
            _popup.PlacementTarget = this;
            _popup.IsOpen = true;
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (_popup != null)
            {
                // The popup is only closed, not discarded, so the next hover reuses it.
                _popup.IsOpen = false;
            }
        }

        private void CursorImageRendererDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _cursorImageViewModel = DataContext as CursorImageViewModel;
            if (_cursorImageViewModel == null)
            {
                return;
            }

            // The weak event manager lets the view model raise PropertyChanged without holding a
            // strong reference to this control.
            WeakEventManager<CursorImageViewModel, PropertyChangedEventArgs>.AddHandler(_cursorImageViewModel, nameof(INotifyPropertyChanged.PropertyChanged), OnPropertyChanged);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_cursorImageViewModel == null)
            {
                return;
            }

            // Only CursorIndicatorDiamond changes trigger a redraw here; other view-model property
            // changes do not call InvalidateVisual from this handler.
            if (e.PropertyName == nameof(_cursorImageViewModel.CursorIndicatorDiamond))
            {
                //VM property may change on a different thread, so only dispatch when necessary
                //to give it a bit of performance.
                WPFCommonFiles.Helpers.ThreadUtilities.BeginInvokeIfNecessary(Dispatcher, () =>
                {
                    // Checked again because DataContext may have stopped being a
                    // CursorImageViewModel before the dispatched callback runs.
                    if(_cursorImageViewModel != null)
                    {
                        InvalidateVisual();
                    }
                }, DispatcherPriority.Normal);
            }
        }

        protected void RenderCursorImage(DrawingContext drawingContext)
        {
            if (_cursorImageViewModel == null)
            {
                return;
            }

            //Use the cursor source that we defer to the code behind.
            if (_cursorImageViewModel.CursorImageBitmap == null && !_cursorImageViewModel.IsBlankCursor)
            {
                // With neither a bitmap nor a blank cursor, nothing is drawn at all, not even the
                // diamond.
                return;
            }

            // Every indicator value other than NotBeingUsedByCurrentKeyframe gets the active fill.
            if (_cursorImageViewModel.CursorIndicatorDiamond == CursorIndicatorDiamondType.NotBeingUsedByCurrentKeyframe)
            {
                drawingContext.DrawGeometry(_frozenNonActiveFill, null, _geometry);
            }
            else
            {
                drawingContext.DrawGeometry(_frozenActiveFill, null, _geometry);
            }

            if (_cursorImageViewModel.IsBlankCursor)
            {
                DrawBlankCursorGeometry(drawingContext);
            }
            else
            {
                // Freezing makes the view model's bitmap read-only from here on.
                _cursorImageViewModel.CursorImageBitmap.Freeze();
                // The rectangle is x 2 to 14 and y 0 to 14, so the image covers the diamond except
                // for its two leftmost pixels.
                drawingContext.DrawImage(_cursorImageViewModel.CursorImageBitmap, new Rect(2.0, 0, _renderWidth - 2, _renderHeight));
            }
        }

        private void DrawBlankCursorGeometry(DrawingContext drawingContext)
        {
            // Glyphs are drawn in sequence order over the diamond, so later entries paint over
            // earlier ones.
            foreach ((Geometry Geometry, Brush Brush) cursorGlyph in _blankCursorGlyphPathGeometry.Value)
            {
                Geometry geometry = cursorGlyph.Geometry;
                Brush brush = cursorGlyph.Brush;

                drawingContext.DrawGeometry(brush, null, geometry);
            }
        }

        /// <summary>
        /// The blank cursor has no bitmap, so an arrow silhouette in the image area stands for it.
        /// </summary>
        private static IEnumerable<(Geometry Geometry, Brush Brush)> GetBlankCursorGlyphPathGeometry()
        {
            // Coordinates stay inside the 14x14 box, spanning x 2 to 11 and y 0 to 14, which
            // matches the bitmap's rectangle.
            Geometry arrow = Geometry.Parse("M 2,0 L 2,12 L 5,9 L 8,14 L 10,13 L 7,8 L 11,8 Z");
            arrow.Freeze();
            return new[] { (arrow, (Brush)Brushes.Gray) };
        }

        /// <inheritdoc/>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Always reports 14x14, whatever finalSize is offered.
            return new Size(_renderWidth, _renderHeight);
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Infinite space, for example inside a StackPanel, makes the control request 0x0
            // instead.
            if (double.IsInfinity(availableSize.Width) || double.IsInfinity(availableSize.Height)) //can happen, like in Stacks
            {
                return default;
            }

            // Otherwise the control claims all of the finite space it is offered.
            return availableSize;
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_geometry == null)
            {
                return;
            }

            // Rebuilt and frozen on every render, so the drawn shape always follows the current
            // size constants.
            _geometry = GenerateCursorImagePathForMedia();
            _geometry.Freeze();

            RenderCursorImage(drawingContext);
        }

        private static void OnNonActiveFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is CursorImageRenderer cursorImageRenderer))
            {
                return;
            }

            // A null new value leaves the previously cached frozen brush in place, so the old
            // colour keeps being drawn.
            if (cursorImageRenderer.NonActiveFill == null)
            {
                return;
            }

            // GetAsFrozen draws from an immutable copy, while the assigned brush itself stays
            // modifiable.
            cursorImageRenderer._frozenNonActiveFill = (Brush)cursorImageRenderer.NonActiveFill.GetAsFrozen();
            cursorImageRenderer.InvalidateVisual();
        }

        public Brush NonActiveFill
        {
            get => (Brush)GetValue(NonActiveFillProperty);
            set => SetValue(NonActiveFillProperty, value);
        }

        private static void OnActiveFillChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is CursorImageRenderer cursorImageRenderer))
            {
                return;
            }

            if (cursorImageRenderer.ActiveFill == null)
            {
                return;
            }

            cursorImageRenderer._frozenActiveFill = (Brush)cursorImageRenderer.ActiveFill.GetAsFrozen();
            cursorImageRenderer.InvalidateVisual();
        }

        public Brush ActiveFill
        {
            get => (Brush)GetValue(ActiveFillProperty);
            set => SetValue(ActiveFillProperty, value);
        }

        /// <summary>
        /// These stay null until the matching property is set; a null brush passed to DrawGeometry
        /// fills nothing.
        /// </summary>
        private Brush _frozenNonActiveFill;
        private Brush _frozenActiveFill;

        /// <summary>
        /// Create a diamond cache shape.
        /// </summary>
        /// <returns>
        /// A juicy pointy new Diamond.
        ///
        /// Should around about look something like this
        ///     _
        ///    / \
        ///   |   |
        ///    \ /
        ///     -
        /// </returns>
        public static Geometry GenerateCursorImagePathForMedia()
        {
            var geometry = new GeometryGroup();

            var pathFigureCollection = new PathFigureCollection();
            var pathFigure = new PathFigure();

            // The diamond's points are (7,0), (14,7), (7,14) and (0,7): the midpoints of the 14x14
            // box edges.
            pathFigure.StartPoint = new Point(_renderWidth / 2.0, 0);

            // isStroked is false and no pen is used, so the diamond is drawn as a fill only.
            pathFigure.Segments.Add(new LineSegment(new Point(_renderWidth, _renderHeight / 2.0), false));
            pathFigure.Segments.Add(new LineSegment(new Point(_renderWidth / 2.0, _renderHeight), false));
            pathFigure.Segments.Add(new LineSegment(new Point(0, _renderHeight / 2), false));

            pathFigure.IsClosed = true;
            pathFigureCollection.Add(pathFigure);

            var pathGeometry = new PathGeometry();
            pathGeometry.Figures = pathFigureCollection;
            geometry.Children.Add(pathGeometry);

            return geometry;
        }
    }
}

/*
 * Builds the tick marks and labels of a VU meter scale whenever the control is resized. Each
 * chosen decibel level is placed with the same decibel-to-fraction mapping the bars use, so ticks
 * line up with the fill. The resulting list is shared by the tick and label item controls.
 */
namespace WPFTimeline.VUMeter
{
    using System.Collections.Generic;
    using System.Windows;
    using WPFSharedFiles.DataTypes;
    using System;

    public partial class VUMeterTicks
    {
        private const int _minPixelsBetweenMajorTicks = 11;

        /// <summary>
        /// Used when there are at least 11 pixels per entry, meaning a height of 165 or more;
        /// otherwise the shorter list below is used.
        /// </summary>
        private readonly int[] _fullViewDecibels = new int[] { -60, -50, -45, -40, -35, -30, -24, -21, -18, -15, -12, -9, -6, -3, 0 };

        private readonly int[] _collapsedViewDecibels = new int[] { -60, -45, -35, -24, -18, -12, -6, 0 };

        private readonly DecibelToLinearScalePercentage _converter = new DecibelToLinearScalePercentage();

        private ObservableRangeCollection<VUMeterTickViewModel> _finalTicks = new ObservableRangeCollection<VUMeterTickViewModel>();

        private double _height = 0;

        public VUMeterTicks()
        {
            this.InitializeComponent();

            this.TickLabelsControl.ItemsSource = this._finalTicks;
            this.TicksControl.ItemsSource = this._finalTicks;

            this.SizeChanged += this.OnSizedChanged;
        }

        private void OnSizedChanged(object sender, SizeChangedEventArgs e)
        {
            this.UpdateTicks();
        }

        private void UpdateTicks()
        {
            this._height = Math.Max(0, this.ActualHeight);
            this._finalTicks.Clear();

            var relativeValuesInDecibels = this.ActualHeight / this._fullViewDecibels.Length < _minPixelsBetweenMajorTicks ? this._collapsedViewDecibels : this._fullViewDecibels;

            List<VUMeterTickViewModel> generatedTicks = new List<VUMeterTickViewModel>();
            foreach (int relativeValueInDecibels in relativeValuesInDecibels)
            {
                // Labels show the level without its minus sign, so -24 is labelled 24.
                int decibel = Math.Abs(relativeValueInDecibels);
                // The vertical offset is measured from the top, so 0 dB sits at 0; for example,
                // with a height of 200, -30 dB gives 200 - 73.38, floored to 126.
                var tick = new VUMeterTickViewModel
                {
                    VerticalOffset = (int)Math.Floor(this._height - (this._height * this._converter.Convert(relativeValueInDecibels))),
                    Decibel = decibel,
                    HorizontalTextOffset = this.CalculateHorizontalTextOffset(decibel.ToString())
                };

                generatedTicks.Add(tick);
            }

            this._finalTicks.ReplaceRange(generatedTicks);
        }

        private int CalculateHorizontalTextOffset(string decibelLabel)
        {
            var textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Text = decibelLabel;
            textBlock.FontFamily = this.FontFamily;
            textBlock.FontSize = this.FontSize;

            textBlock.Measure(new Size(this.LabelColumn.Width.Value, double.PositiveInfinity));
            textBlock.Arrange(new Rect(textBlock.DesiredSize));

            // The label column width minus the measured text width, so labels line up on their
            // right edge.
            return (int)(this.LabelColumn.Width.Value - textBlock.ActualWidth);
        }
    }
}

using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// Just a plain thumb, containing the ability to force a mouse over render prop.
    /// </summary>
    public class ForcibleMouseOverRenderThumb : Thumb
    {
        /// <summary>
        /// Stored only. This class does not read it, so any effect comes from templates or styles
        /// that bind to it.
        /// </summary>
        public static readonly DependencyProperty ForcerMouseOverRenderProperty = DependencyProperty.Register("ForcerMouseOverRender", typeof(bool), 
            typeof(ForcibleMouseOverRenderThumb), new PropertyMetadata(false));

        public bool ForcerMouseOverRender
        {
            get => (bool)GetValue(ForcerMouseOverRenderProperty);
            set => SetValue(ForcerMouseOverRenderProperty, value);
        }

        //The mouse hit width of this control.
        public static readonly DependencyProperty MouseHitWidthProperty = DependencyProperty.Register("MouseHitWidth",
            typeof(double), typeof(ForcibleMouseOverRenderThumb), new PropertyMetadata(2.0));

        /// <summary>
        /// Defaults to 2.0. Like ForcerMouseOverRender, it is not used in this class.
        /// </summary>
        public double MouseHitWidth
        {
            get => (double)GetValue(MouseHitWidthProperty);
            set => SetValue(MouseHitWidthProperty, value);
        }

    }
}

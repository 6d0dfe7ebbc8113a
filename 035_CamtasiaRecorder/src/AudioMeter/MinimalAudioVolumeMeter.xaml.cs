/*
 * A Border-based volume meter that loads its XAML on construction. It exposes an AudioTypeTemplate
 * dependency property of type ControlTemplate, which callers can set or bind from XAML.
 */
namespace CamtasiaRecorder.AudioMeter
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class MinimalAudioVolumeMeter : Border
    {
        public MinimalAudioVolumeMeter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the default value is null and changes run no callback.
        /// </summary>
        public static readonly DependencyProperty AudioTypeTemplateProperty = DependencyProperty.Register(
            "AudioTypeTemplate",
            typeof(ControlTemplate),
            typeof(MinimalAudioVolumeMeter));

        public ControlTemplate AudioTypeTemplate
        {
            get => (ControlTemplate)GetValue(AudioTypeTemplateProperty);

            set => SetValue(AudioTypeTemplateProperty, value);
        }
    }
}

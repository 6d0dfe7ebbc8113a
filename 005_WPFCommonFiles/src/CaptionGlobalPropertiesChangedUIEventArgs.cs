/*
 * Carries every caption-wide setting in one event: font family, text color, horizontal alignment,
 * font size, fill color and a compliance status, so one handler can apply them all.
 */
using System;
using System.Windows.Media;

using WPFCommonFiles.DataTypes;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;

namespace WPFCommonFiles
{
    public class CaptionGlobalPropertiesChangedUIEventArgs : EventArgs
    {
        public string FontFamily { get; set; }

        public Color TextColor { get; set; }

        public FontHorizontalAlignment HorizontalAlignment { get; set; }

        public int FontSize { get; set; }

        public Color FillColor { get; set; }
        
        public ADAComplianceStatus ComplianceStatus {get; set;}
    }
}

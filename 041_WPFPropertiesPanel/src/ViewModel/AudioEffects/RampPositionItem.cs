/*
 * Wraps a RampPosition for display, giving a localized label and an integer value, both recomputed
 * on every read from the stored position.
 */
using System;

using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    public class RampPositionItem
    {
        public RampPositionItem(RampPosition position)
        {
            Position = position;
        }

        public RampPosition Position { get; }

        public string DisplayName => ToDisplayName();
        public int RampValue => ToValue();

        private string ToDisplayName()
        {
            return Position switch
            {
                RampPosition.Outside => Resources.IDS_EmphasizeEffect_RampOutside,
                RampPosition.Span => Resources.IDS_EmphasizeEffect_RampSpan,
                RampPosition.Inside => Resources.IDS_EmphasizeEffect_RampInside,
                _ => string.Empty
            };
        }

        /// <summary>
        /// Outside, Span and Inside give 0, 1 and 2; any other value falls back to 1, the same as
        /// Span, while its label is empty.
        /// </summary>
        private int ToValue()
        {
            return Position switch
            {
                RampPosition.Outside => 0,
                RampPosition.Span => 1,
                RampPosition.Inside => 2,
                _ => 1
            };
        }
    }
}

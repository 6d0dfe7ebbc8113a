/*
 * Wraps an elevation number as a combo-box item whose ToString yields a localized label, so the
 * control shows text while the item keeps the number. The label comes from comparing the number
 * with two constants read from the gate on every call.
 */
using System;
using InteropDependencies.CursorElevation;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel
{
    public class CursorElevationComboBoxItem
    {
        private readonly ICursorElevationGate _cursorElevationGate;
        public CursorElevationComboBoxItem(double number, ICursorElevationGate cursorElevationGate)
        {
            ElevationNumber = number;
            // A null gate is rejected here so DisplayName can call it without checks.
            _cursorElevationGate = cursorElevationGate ?? throw new ArgumentNullException(nameof(cursorElevationGate));
        }

        public double ElevationNumber { get; set; }

        private String DisplayName()
        {
            // Exact double equality is used, so any value matching neither constant, even one off
            // by a tiny fraction, falls through to the always-on-top label.
            if (ElevationNumber == _cursorElevationGate.GetOriginalPositionInMediaConstant())
            {
                return Resources.IDS_Elevation_None;
            }
            if (ElevationNumber == _cursorElevationGate.GetOnTopOfMediaEffectsConstant())
            {
                return Resources.IDS_Elevation_One_Tracks;
            }
            return Resources.IDS_Elevation_Always_On_Top;
        }

        public override string ToString()
        {
            return DisplayName();
        }
    }
}

// Stand-in for the native engine's cursor elevation constants: three distinct values in the order the
// cursor rises (kept at its place in its media, above its media's effects, above everything).
using InteropDependencies.CursorElevation;

namespace Editor
{
    public class CursorElevationGate : ICursorElevationGate
    {
        public double GetOriginalPositionInMediaConstant() => 0;

        public double GetOnTopOfMediaEffectsConstant() => 1;

        public double GetAlwaysOnTopConstant() => 2;
    }
}

namespace MonitorAware.MonitorAware.Models
{
    /// <summary>
    /// The factor by which a monitor's DPI enlarges device-independent units; 1 at 96 DPI, which is
    /// also the default.
    /// </summary>
    public readonly record struct Scale(double X, double Y)
    {
        public Scale() : this(1, 1)
        {
        }
    }
}

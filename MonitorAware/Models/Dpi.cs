namespace MonitorAware.Models
{
    /// <summary>
    /// A monitor's dots per inch, across and down.
    /// </summary>
    public readonly record struct Dpi(double X, double Y);
}

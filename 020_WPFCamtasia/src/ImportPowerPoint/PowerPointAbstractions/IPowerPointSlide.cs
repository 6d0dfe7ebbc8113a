/*
 * Slide contract: title, number, and an Export taking file, filter and scale sizes.
 */
namespace WPFCamtasia.ImportPowerPoint.PowerPointAbstractions
{
    public interface IPowerPointSlide
    {
        string Title { get; }
        int Number { get; }
        void Export(string fileName, string filterName, int scaleWidth, int scaleHeight);
    }
}

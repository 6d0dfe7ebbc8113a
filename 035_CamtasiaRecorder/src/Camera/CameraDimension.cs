/*
 * Immutable width-and-height pair with value equality, so two instances with the same size compare
 * equal.
 */
using NeverTranslateNS;

namespace CamtasiaRecorder.Camera;

public class CameraDimension
{
    public CameraDimension(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public int Width { get; }

    public int Height { get; }

    public override string ToString()
    {
        return string.Format(NeverTranslateClass.NeverTranslate("{0} x {1}"), Width, Height);
    }

    public override bool Equals(object obj)
    {
        return obj is CameraDimension other && other.Width == Width && other.Height == Height;
    }

    public override int GetHashCode()
    {
        // Hashes the same pair that Equals compares, so equal dimensions hash alike and can serve
        // as dictionary or set keys.
        return (Width, Height).GetHashCode();
    }
}

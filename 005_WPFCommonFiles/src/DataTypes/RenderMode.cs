/*
 * Enumerates the two render modes: software or OpenGL.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum RenderMode
    {
        /// <summary>
        /// As the first member, Software is value 0 and default(RenderMode).
        /// </summary>
        Software,
        OpenGL,
    }
}

/*
 * Event data carrying an integer width and height, both assigned after construction and zero until
 * then.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class UpdateValidDimensionsEventArgs : EventArgs
    {
        public int ValidWidth { get; set; }
        public int ValidHeight { get; set; }

        public UpdateValidDimensionsEventArgs()
        {

        }
    }
}

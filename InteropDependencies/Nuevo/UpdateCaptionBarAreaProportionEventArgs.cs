/*
 * Event data carrying one double, the proportion for an embedded caption area, set after
 * construction.
 */
using System;

namespace InteropDependencies.Nuevo
{
    public class UpdateCaptionBarAreaProportionEventArgs : EventArgs
    {
        public double EmbedCaptionAreaProportion { get; set; }

        public UpdateCaptionBarAreaProportionEventArgs()
        {

        }

    }
}

/*
 * Carries the id of a mixer along with the event.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class MixerEventArgs : EventArgs
    {
        public ObjectId MixerId { get; set; }
    }
}

/*
 * App context that forwards Trackerbird event signals unchanged to an injected gate. The gate is
 * required at construction and the field is readonly, so signaling needs no null check afterwards.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    public class TrackerbirdAppContext : ITrackerbirdAppContext
    {
        public TrackerbirdAppContext(ITrackerbirdGate trackerbirdGate)
        {
            if (trackerbirdGate == null)
            {
                throw new ArgumentNullException("trackerbirdGate");
            }

            _trackerbirdGate = trackerbirdGate;
        }

        public void SignalTrackerbirdEvent(TrackerbirdEventTypes eventType)
        {
            _trackerbirdGate.SignalTrackerbirdEvent(eventType);
        }

        private readonly ITrackerbirdGate _trackerbirdGate;
    }
}

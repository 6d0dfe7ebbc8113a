using System;
using System.Collections.Generic;
using InteropDependencies;

namespace WPFCommonFiles;

/// <summary>
/// Event arguments sent when a keyframe is added, removed, or updated.
/// </summary>
public class KeyframeCollectionChangedEventArgs : EventArgs
{
    /// <summary>
    /// The id of the media containing the effect with the affected keyframes.
    /// </summary>
    public ObjectId MediaId { get; set; }

    /// <summary>
    /// The keyframes that were added, removed, or updated.
    /// </summary>
    public IEnumerable<ObjectId> AffectedKeyframes { get; set; }
}

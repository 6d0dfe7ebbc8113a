/*
 * Event arguments carrying a sub-behavior type, set by the constructor and still changeable
 * through its setter.
 */
using System;
using InteropDependencies.Effects;

namespace WPFCommonFiles;

public class RefreshBehaviorsTabEventArgs : EventArgs
{
    public RefreshBehaviorsTabEventArgs(SubBehaviorType subBehaviorType)
    {
        SubBehaviorType = subBehaviorType;
    }

    public SubBehaviorType SubBehaviorType { get; set; }
}

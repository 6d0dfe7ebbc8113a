/*
 * Event arguments holding behavior property arguments; the constructor stores the caller's list
 * reference, replacing the initial empty list, so passing null leaves the property null.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.Effects;

namespace WPFCommonFiles;

public class UpdateBehaviorPropertiesEventArgs : EventArgs
{
    public List<BehaviorPropertyArgs> BehaviorPropertyArgsList { get; } = new List<BehaviorPropertyArgs>();

    public UpdateBehaviorPropertiesEventArgs(List<BehaviorPropertyArgs> behaviorPropertyArgs)
    {
        BehaviorPropertyArgsList = behaviorPropertyArgs;
    }
}

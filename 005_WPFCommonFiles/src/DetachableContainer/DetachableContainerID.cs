/*
 * Container keys; Timeline is the only member, with value 0.
 */
using System.Windows;

namespace WPFCommonFiles.DetachableContainer;

public enum DetachableContainerID
{
    Timeline,
}

/*
 * An EventArgs subclass with no members; raising the event is its only information.
 */
using System;
namespace WPFCommonFiles
{
    public class MenuItemChangedEventArgs : EventArgs { }
}

/*
 * Wraps a cursor path interpolater type so it can be shown by its localized name, which is looked
 * up from resource strings each time DisplayName is read.
 */
using System;

namespace WPFPropertiesPanel.CursorPath
{
    public class CursorPathInterpolaterTypeItem
{
    public CursorPathInterpolaterTypeItem( InteropDependencies.CursorPath.CursorPathInterpolaterType type )
{
Type = type;
}

public InteropDependencies.CursorPath.CursorPathInterpolaterType Type { get; }

/// <summary>
/// Nothing is cached, so each read calls ToDisplayName again.
/// </summary>
public string DisplayName { get { return ToDisplayName(); } }

private string ToDisplayName()
{
switch ( Type )
{
case InteropDependencies.CursorPath.CursorPathInterpolaterType.EaseBoth:
return WPFElementsRes.Properties.Resources.IDS_Cursor_Path_Interpolater_Type_EaseBoth;

case InteropDependencies.CursorPath.CursorPathInterpolaterType.EaseIn:
return WPFElementsRes.Properties.Resources.IDS_Cursor_Path_Interpolater_Type_EaseIn;

case InteropDependencies.CursorPath.CursorPathInterpolaterType.EaseOut:
return WPFElementsRes.Properties.Resources.IDS_Cursor_Path_Interpolater_Type_EaseOut;

case InteropDependencies.CursorPath.CursorPathInterpolaterType.EaseNone:
return WPFElementsRes.Properties.Resources.IDS_Cursor_Path_Interpolater_Type_EaseNone;

// An enum value without a matching case yields an empty display name instead of throwing.
default:
return string.Empty;
}
}
}
}

/*
 * Maps dynamic caption property names to named property groups for a properties panel, and fixes
 * the order in which those groups are listed. Group keys are localized resource strings, except
 * one fixed constant key. The public lists split the groups into a base set and a style set, which
 * together give the full order. The private map backs two lookups: from a group to its properties,
 * and from a property back to its group.
 */
using System.Collections.Generic;
using System.Linq;
using WPFElementsRes.Properties;


namespace WPFPropertiesPanel.DynamicCaption
{
  public static class DynamicCaptionPropertyMapping
  {
    /// <summary>
    /// Unlike the other group keys, this name is not localized, so it stays the same in every
    /// language and can be matched directly, for example in UnlabeledGroups.
    /// </summary>
    public const string PrependedStyleProperties = "PrependedStyleProperties";

    public static readonly List<string> UnlabeledGroups =
    [
      // Groups where we do not want to display the 'expander' title.
      PrependedStyleProperties,
    ];

    // The names are language-dependent resource strings.
    public static readonly List<string> AllGroupNamesOrder =
    [
      Resources.IDS_PropertyGroup_WordColor,
      Resources.IDS_PropertyGroup_StrokeColor,
      Resources.IDS_PropertyGroup_WordOpacity,
      Resources.IDS_PropertyGroup_WordBackground,
      Resources.IDS_PropertyGroup_Advanced,
      PrependedStyleProperties,
      Resources.IDS_Bridge_Tool_Background,
      Resources.IDS_Transition,
    ];

    // The names are language-dependent resource strings.
    public static readonly List<string> BaseGroupNames =
    [
      Resources.IDS_PropertyGroup_WordColor,
      Resources.IDS_PropertyGroup_StrokeColor,
      Resources.IDS_PropertyGroup_WordOpacity,
      Resources.IDS_PropertyGroup_WordBackground,
      Resources.IDS_PropertyGroup_Advanced,
    ];

    // The names are language-dependent resource strings.
    public static readonly List<string> StyleGroupNames =
    [
      PrependedStyleProperties,
      Resources.IDS_Bridge_Tool_Background,
      Resources.IDS_Transition,
    ];

    /// <summary>
    /// Because the keys come from resources, two groups that resolve to the same text would make
    /// this initializer throw when the class is first used, since each entry goes through
    /// Dictionary.Add. Each property name appears in only one list here.
    /// </summary>
    private static readonly Dictionary<string, List<string>> _dynamicCaptionPropertyMap = new()
    {
      // For each property group, we list the property names (not patterns!) that belong to that group.
      {
        Resources.IDS_PropertyGroup_WordColor,
        [
          "dynamic-caption-current-word-color",
          "dynamic-caption-current-word-color-alpha",
        ]
      },
      {
        Resources.IDS_PropertyGroup_StrokeColor,
        [
          "dynamic-caption-current-word-stroke-color",
          "dynamic-caption-current-word-stroke-extra-width",
          "dynamic-caption-current-word-stroke-color-alpha",
        ]
      },
      {
        Resources.IDS_PropertyGroup_WordOpacity,
        [
          "dynamic-caption-future-word-opacity",
          "dynamic-caption-past-word-opacity",
        ]
      },
      {
        Resources.IDS_PropertyGroup_Advanced,
        [
          "dynamic-caption-word-easing-duration",
          "dynamic-caption-current-word-extra-scale",
          "dynamic-caption-current-word-glow-radius",
        ]
      },
      {
        Resources.IDS_PropertyGroup_WordBackground,
        [
          "dynamic-caption-word-rectangle-color",
          "dynamic-caption-word-rectangle-color-alpha",
          "dynamic-caption-word-rectangle-extra-size",
          "dynamic-caption-word-rectangle-corner-radius",
          "dynamic-caption-word-rectangle-transition-time",
        ]
      },
      {
        PrependedStyleProperties,
        [
          "dynamic-caption-new-paragraph-for-each-sentence",
        ]
      },
      {
        Resources.IDS_Bridge_Tool_Background,
        [
          "dynamic-caption-background-fill-color",
          "dynamic-caption-background-fill-color-alpha",
          "dynamic-caption-background-corner-radius",
        ]
      },
      {
        Resources.IDS_Transition,
        [
          "dynamic-caption-block-transition-name",
          "dynamic-caption-block-transition-reverse",
          "dynamic-caption-block-transition-duration",
        ]
      },
    };

    /// <summary>
    /// A null groupName throws from TryGetValue rather than returning the empty sequence. A found
    /// group yields the stored list itself, in its listed order.
    /// </summary>
    public static IEnumerable<string> GetPropertiesForGroup(string groupName)
    {
      // We return a safe empty enumerable if the group name is not found.
      return _dynamicCaptionPropertyMap.TryGetValue(groupName, out List<string> propertyNames)
             ? propertyNames
             : Enumerable.Empty<string>();
    }

    /// <summary>
    /// Scans every group's list in turn, so the cost grows with the total number of properties; for
    /// "dynamic-caption-block-transition-duration" it returns the IDS_Transition text.
    /// </summary>
    public static string ParentGroupForProperty(string propertyName)
    {
      foreach(KeyValuePair<string,List<string>> pair in _dynamicCaptionPropertyMap)
      {
        if(pair.Value.Contains(propertyName))
        {
          return pair.Key;

        }
      }

      // An unknown property yields an empty string, not null.
      return string.Empty;
    }

  }
}

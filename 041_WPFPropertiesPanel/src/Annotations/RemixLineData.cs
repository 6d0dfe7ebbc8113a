/*
 * Holds fixed option tables for remix line callouts: groups of property types that belong
 * together, and for each callout style the line ends and stroke styles it offers. LineEnds has
 * entries for Line, Urban, Bold and Abstract, while StrokeStyles also covers Comic.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using CalloutStyle = InteropDependencies.Annotations.CalloutStyle;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations;

[ExcludeFromCodeCoverage]
public static class RemixLineData
{
    /// <summary>
    /// Related property types grouped so one call can handle the whole set.
    /// </summary>
    public static IEnumerable<PropertyType> ColorPropertyTypes { get; } = new List<PropertyType>
    {
        PropertyType.RemixLineFillColor,
        PropertyType.RemixLineBorderColor,
        PropertyType.RemixLineEndColor
    };

    public static IEnumerable<PropertyType> StylePropertyTypes { get; } = new List<PropertyType>
    {
        PropertyType.CalloutLineBeginStyle,
        PropertyType.CalloutLineEndStyle,
        PropertyType.RemixCalloutStrokeStyle
    };

    /// <summary>
    /// Static initializers run in textual order, so these lists must stay above LineEnds. If one
    /// were moved below it, the dictionary would capture null for that style.
    /// </summary>
    private static IEnumerable<RemixLineEnds> _urbanLineEnds { get; } = new List<RemixLineEnds>
    {
        RemixLineEnds.Oval,
        RemixLineEnds.NoEnd,
        RemixLineEnds.VArrow,
        RemixLineEnds.LongArrow,
        RemixLineEnds.SolidArrow
    };

    /// <summary>
    /// Oval, NoEnd and VArrow appear in all four line-end lists, so any intersection of styles
    /// keeps at least these three.
    /// </summary>
    private static IEnumerable<RemixLineEnds> _basicLineEnds = new List<RemixLineEnds>
    {
        RemixLineEnds.Oval,
        RemixLineEnds.NoEnd,
        RemixLineEnds.VArrow,
        RemixLineEnds.LongArrow,
        RemixLineEnds.BasicArrow
    };

    private static IEnumerable<RemixLineEnds> _abstractLineEnds { get; } = new List<RemixLineEnds>
    {
        RemixLineEnds.Oval,
        RemixLineEnds.NoEnd,
        RemixLineEnds.VArrow,
        RemixLineEnds.BasicArrow,
        RemixLineEnds.Triangle
    };

    private static IEnumerable<RemixLineEnds> _boldLineEnds = new List<RemixLineEnds>
    {
        RemixLineEnds.Oval,
        RemixLineEnds.NoEnd,
        RemixLineEnds.VArrow,
        RemixLineEnds.SolidSlimArrow
    };

    /// <summary>
    /// Indexing a style that has no entry here, such as Comic, throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<CalloutStyle, IEnumerable<RemixLineEnds>> LineEnds { get; } = new Dictionary<CalloutStyle, IEnumerable<RemixLineEnds>>
    {
        { CalloutStyle.Line, _basicLineEnds },
        { CalloutStyle.Urban, _urbanLineEnds },
        { CalloutStyle.Bold, _boldLineEnds },
        { CalloutStyle.Abstract, _abstractLineEnds },
    };
    
    /// <summary>
    /// Shared by Line, Comic and Urban in StrokeStyles, and declared above it for the same
    /// initialization-order reason.
    /// </summary>
    public static IEnumerable<RemixCalloutStrokeStyle> RemixDefaultLineStyles { get; } = new List<RemixCalloutStrokeStyle>
    {
        RemixCalloutStrokeStyle.Solid,
        RemixCalloutStrokeStyle.Dotted,
        RemixCalloutStrokeStyle.Dashed
    };

    /// <summary>
    /// Solid and Dotted appear in all three stroke lists. For example, Bold with Abstract leaves
    /// only those two.
    /// </summary>
    private static IEnumerable<RemixCalloutStrokeStyle> _boldLineStyles = new List<RemixCalloutStrokeStyle>
    {
        RemixCalloutStrokeStyle.Solid,
        RemixCalloutStrokeStyle.Dotted,
        RemixCalloutStrokeStyle.SlimDash,
    };

    private static IEnumerable<RemixCalloutStrokeStyle> _abstractLineStyles = new List<RemixCalloutStrokeStyle>
    {
        RemixCalloutStrokeStyle.Solid,
        RemixCalloutStrokeStyle.Dotted,
        RemixCalloutStrokeStyle.Custom1,
    };

    public static Dictionary<CalloutStyle, IEnumerable<RemixCalloutStrokeStyle>> StrokeStyles { get; } = new Dictionary<CalloutStyle, IEnumerable<RemixCalloutStrokeStyle>>
    {
        { CalloutStyle.Line, RemixDefaultLineStyles },
        { CalloutStyle.Comic, RemixDefaultLineStyles },
        { CalloutStyle.Urban, RemixDefaultLineStyles },
        { CalloutStyle.Bold, _boldLineStyles },
        { CalloutStyle.Abstract, _abstractLineStyles },
    };
   
}

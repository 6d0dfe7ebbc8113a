// Stand-in for the native engine's properties gate (IPropertiesPanel, answered through GateProxy): it
// keeps, for each media on the timeline, the property values the panel sets while the media is selected
// (the engine's properties by type, the media's size, scale and clip speed, its audio, and the effects'
// properties, eases and bypass states by the effect's name) and reports each change, and each change of
// the media selected, through the gate's UpdateUI, after which the panel reads the selected media's
// values and effects (those added to the media, each by its model name, reported as the effect
// selection). A property never set reads as the engine's default (scale and opacity 1, the others 0). A
// callout the timeline gate placed is an annotation: the panel reads the section of its kind (by its type,
// and a remix one's file in the annotation collections) with the values set on it, a percent as the
// panel shows it; keystroke and highlight callouts have no section. The stand-in holds no hotspots,
// transitions, behaviors, rev media or paths, and shows none of the timeline's markers and quizzes in the
// panel, so their arguments carry nothing selected and their edits are refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Effects;
using WPFCommonFiles.Annotations;
using WPFCommonFiles.Effects;
using WPFCommonFiles.RenderLibInterfaces;
using CalloutPropertyType = InteropDependencies.Annotations.CalloutPropertyType;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using Color = System.Windows.Media.Color;
using EffectType = InteropDependencies.Effects.EffectType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace Editor
{
    public partial class PropertiesPanel
    {
        /// <summary>
        /// What the engine keeps of one media's properties.
        /// </summary>
        public class MediaProperties
        {
            public Dictionary<PropertyType, double> Doubles { get; } = new Dictionary<PropertyType, double>();
            public Dictionary<PropertyType, string> Strings { get; } = new Dictionary<PropertyType, string>();
            public Dictionary<PropertyType, int> Ints { get; } = new Dictionary<PropertyType, int>();

            /// <summary>
            /// The other values, by name: size, scale, clip speed, audio, and the effects' properties,
            /// eases and bypass states ("effect/property").
            /// </summary>
            public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

            /// <summary>
            /// The effects added to the media, in the order added.
            /// </summary>
            public List<EffectDef> Effects { get; } = new List<EffectDef>();
        }

        // Effect types whose name is not the effect's model name.
        private static readonly Dictionary<string, EffectType> EffectTypes = new Dictionary<string, EffectType>
        {
            [EffectCollections.OutlineEdgesDef.ModelName] = EffectType.OutlineEdges,
            [EffectCollections.CornerRoundingDef.ModelName] = EffectType.RoundedCorners,
            [EffectCollections.HotSpotDef.ModelName] = EffectType.Hotspot,
            [EffectCollections.ClipSpeedDef.ModelName] = EffectType.ClipSpeed,
            [EffectCollections.DeviceFrameDef.ModelName] = EffectType.DeviceFrame,
            [EffectCollections.ColorLUTDef.ModelName] = EffectType.LUT,
            [EffectCollections.BlendModeDef.ModelName] = EffectType.BlendMode,
            [EffectCollections.ColorTintDef.ModelName] = EffectType.ColorTint
        };

        private static readonly EffectDef[] KnownEffects = typeof(EffectCollections).GetProperties()
            .Where(p => p.PropertyType == typeof(EffectDef)).Select(p => (EffectDef)p.GetValue(null)).ToArray();

        private static readonly PropertyType[] BasicProperties = { PropertyType.ScaleX, PropertyType.ScaleY, PropertyType.Opacity, PropertyType.TranslationX, PropertyType.TranslationY, PropertyType.TranslationZ, PropertyType.RotationX, PropertyType.RotationY, PropertyType.RotationZ };

        private readonly Selection _selection;
        private readonly MediaBin _mediaBin;
        private int _delayedUpdates;
        private bool _updatePending;

        public PropertiesPanel(Selection selection, MediaBin mediaBin)
        {
            _selection = selection;
            _mediaBin = mediaBin;
        }

        /// <summary>
        /// Set by the engine: raises the gate's event of the given name.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        /// <summary>
        /// The values kept, by media id.
        /// </summary>
        public Dictionary<ObjectId, MediaProperties> Media { get; } = new Dictionary<ObjectId, MediaProperties>();

        /// <summary>
        /// The callouts the timeline gate placed: each one's type and file, by media id.
        /// </summary>
        public Dictionary<ObjectId, (string Type, string File)> Callouts { get; } = new Dictionary<ObjectId, (string Type, string File)>();

        public bool IsReady => true;

        /// <summary>
        /// The files whose thumbnails the editor asked for, with the request's tag; the stand-in
        /// renders no thumbnail, so none is delivered.
        /// </summary>
        public List<(string FilePath, string RequestSource)> ThumbnailRequests { get; } = new List<(string, string)>();

        public void LoadThumbnailForFile(string filePath, string requestSource, int thumbWidth, int thumbHeight) => ThumbnailRequests.Add((filePath, requestSource));

        private List<ObjectId> Selected => _selection.GetSelectedMedia().Where(m => _mediaBin.TimelineMedia.ContainsKey(m) || Callouts.ContainsKey(m)).ToList();

        private MediaProperties Of(ObjectId mediaId) => Media.TryGetValue(mediaId, out var properties) ? properties : Media[mediaId] = new MediaProperties();

        /// <summary>
        /// The first media selected, whose values the panel shows.
        /// </summary>
        private MediaProperties Shown => Selected.Select(Of).FirstOrDefault() ?? new MediaProperties();

        /// <summary>
        /// Applies a change to each media selected and reports it.
        /// </summary>
        private void Change(Action<MediaProperties> change)
        {
            Selected.ForEach(mediaId => change(Of(mediaId)));
            ForceUIUpdate();
        }

        private static string Key(object effect, string property) => effect + "/" + property;

        private T Value<T>(string name, T defaultValue) => Shown.Values.TryGetValue(name, out var value) ? (T)value : defaultValue;

        /// <summary>
        /// Reports the selected media's values, or holds the report while updates are delayed.
        /// </summary>
        public void ForceUIUpdate()
        {
            _updatePending = _delayedUpdates > 0;
            if (!_updatePending)
                Reported?.Invoke(nameof(IPropertiesPanel.UpdateUI), new UpdateUIEventArgs());
        }

        public void StartDelayUpdate() => _delayedUpdates++;

        public void EndDelayUpdate()
        {
            _delayedUpdates = Math.Max(0, _delayedUpdates - 1);
            if (_delayedUpdates == 0 && _updatePending)
                ForceUIUpdate();
        }

        /// <summary>
        /// The stand-in edits no text on the canvas, so focus stays where it is.
        /// </summary>
        public void GiveFocusBackIfInEditingMode()
        {
        }

        /// <summary>
        /// Adds the effect of the given file (the model its preset file names, PresetFiles.cs) to
        /// each media selected (the timeline gate's AddEffectToSelectedMedia hands on to it) and reports it; answers
        /// the media that took it.
        /// </summary>
        public List<ObjectId> AddEffectToSelectedMedia(string effectFilePath)
        {
            var modelName = PresetFile.Read(effectFilePath).EffectDef.ModelName;
            var effect = KnownEffects.FirstOrDefault(e => e.ModelName == modelName) ?? new EffectDef(modelName, "categoryVisualEffects");
            var media = Selected;
            Change(m => m.Effects.Add(effect));
            return media;
        }

        private static EffectType TypeOf(EffectDef effect) =>
            EffectTypes.TryGetValue(effect.ModelName, out var type) || Enum.TryParse(effect.ModelName, out type) ? type : EffectType.NotMapped;

        /// <summary>
        /// The effects on the media selected: the selection is the media, so they are also the effects in it.
        /// </summary>
        private EffectSelectionArgs EffectSelection()
        {
            var args = new EffectSelectionArgs();
            foreach (var effect in Selected.SelectMany(mediaId => Of(mediaId).Effects))
            {
                args.EffectsOnSelectedMedia[effect] = args.EffectsOnSelectedMedia.GetValueOrDefault(effect) + 1;
                args.ListEffectsOnSelectedMedia.Add(TypeOf(effect));
                if (!args.EffectsInSelection.Contains(effect))
                    args.EffectsInSelection.Add(effect);
            }
            return args;
        }

        public SelectionArgs GetSelectionArgs() => new SelectionArgs { MediaSelected = Selected.Count > 0 };

        public UpdateUIEventArgs GetUpdateUIArgs()
        {
            var selected = Selected;
            var shown = Shown;
            var files = selected.Where(_mediaBin.TimelineMedia.ContainsKey).Select(mediaId => _mediaBin.TimelineMedia[mediaId]).ToList();
            var annotation = selected.Any(Callouts.ContainsKey);
            var args = new UpdateUIEventArgs
            {
                MediaSelectionChanged = true,
                EffectSelectionArgs = EffectSelection(),
                DoubleProperties = BasicProperties.ToDictionary(type => type, GetDefaultDoublePropertyValue),
                StringProperties = new Dictionary<PropertyType, string>(shown.Strings),
                IntProperties = new Dictionary<PropertyType, int>(shown.Ints),
                RevertableProperties = shown.Doubles.Keys.Concat(shown.Strings.Keys).Concat(shown.Ints.Keys).Distinct().ToList()
            };
            foreach (var (type, value) in shown.Doubles)
                args.DoubleProperties[type] = value;
            if (selected.Count > 0)
            {
                args.BaseArgs = new BasicEventArgs
                {
                    HeaderTitle = Path.GetFileName(_mediaBin.TimelineMedia.GetValueOrDefault(selected[0]) ?? Callouts[selected[0]].File),
                    Multiselect = selected.Count > 1,
                    AnnotationSelected = annotation,
                    ShowAnnotationTab = annotation,
                    VisualMediaSelected = annotation || files.Any(f => _mediaBin.TypeOf(f) != InteropDependencies.Media.MediaTypes.Audio),
                    AudioMediaSelected = files.Any(f => _mediaBin.TypeOf(f) != InteropDependencies.Media.MediaTypes.Image),
                    Width = Value("Width", 0d),
                    Height = Value("Height", 0d),
                    MediaWidthRevertable = shown.Values.ContainsKey("Width"),
                    MediaHeightRevertable = shown.Values.ContainsKey("Height")
                };
            }
            return args;
        }

        public AudioEventArgs GetAudioArgs() => new AudioEventArgs
        {
            Gain = Value("Gain", 1d),
            CanMixToMono = Selected.Count > 0,
            MixToMonoApplied = Value<bool?>("MixToMono", false),
            IsLoudnessNormalizable = Selected.Count > 0,
            ShouldApplyLoudnessNormalization = Value<bool?>("LoudnessNormalization", false)
        };

        private static CalloutType KindOf((string Type, string File) callout) => callout.Type switch
        {
            CalloutDef.typeBlur => CalloutType.Blur,
            CalloutDef.typeSpotlight or CalloutDef.typePixelate => CalloutType.SpotlightOrPixelate,
            CalloutDef.typeSVG => CalloutType.SketchMotion,
            CalloutDef.typeRemix when AnnotationCollections.ArrowsAndLines.Any(d => d.FileName == Path.GetFileName(callout.File)) => CalloutType.RemixLineArrow,
            CalloutDef.typeRemix when AnnotationCollections.Shapes.Any(d => d.FileName == Path.GetFileName(callout.File)) => CalloutType.RemixShape,
            CalloutDef.typeRemix => CalloutType.RemixCallout,
            _ => CalloutType.None
        };

        // A callout's fill or border color, each kept under one name whichever property names it.
        private static string ColorKey(object type) => Key("Color", type.ToString().Contains("FillColor") ? "Fill" : type.ToString().Contains("BorderColor") || type.ToString().Contains("StrokeColor") ? "Border" : type.ToString());

        /// <summary>
        /// The section of the first callout selected, by its kind, with the values set on it.
        /// </summary>
        public AnnotationEventArgs GetAnnotationArgs()
        {
            var args = new AnnotationEventArgs();
            var callouts = Selected.Where(Callouts.ContainsKey).ToList();
            if (callouts.Count == 0)
                return args;
            var media = Of(callouts[0]);
            var file = Path.GetFileName(Callouts[callouts[0]].File);
            double D(PropertyType type, double scale = 1) => media.Doubles.GetValueOrDefault(type, GetDefaultDoublePropertyValue(type)) * scale;
            bool Set(params PropertyType[] types) => types.Any(t => media.Doubles.ContainsKey(t) || media.Strings.ContainsKey(t));
            Color C(string part) => media.Values.TryGetValue(Key("Color", part), out var color) ? (Color)color : default;
            bool ColorSet(string part) => media.Values.ContainsKey(Key("Color", part));
            var shape = media.Values.GetValueOrDefault("Shape") as string;
            switch (KindOf(Callouts[callouts[0]]))
            {
                case CalloutType.Blur:
                    args.BlurCalloutArgs = new() { Intensity = D(PropertyType.BlurIntensity, 100), IntensityRevertable = Set(PropertyType.BlurIntensity), InvertBlur = D(PropertyType.InvertBlur) == 1, InvertBlurRevertable = Set(PropertyType.InvertBlur) };
                    break;
                case CalloutType.SpotlightOrPixelate:
                    args.SpotlightOrPixelateCalloutArgs = new() { Intensity = D(PropertyType.PixelateIntensity, 100), IsIntensityRevertable = Set(PropertyType.PixelateIntensity) };
                    break;
                case CalloutType.SketchMotion:
                    args.SketchMotionCalloutArgs = new()
                    {
                        BorderColor = C("Border"), BorderRevertable = ColorSet("Border"),
                        SketchMotionThickness = (int)D(PropertyType.CalloutBorderThickness), SketchMotionThicknessRevertable = Set(PropertyType.CalloutBorderThickness),
                        FlipX = D(PropertyType.CalloutFlipHorizontally) == 1, FlipXRevertable = Set(PropertyType.CalloutFlipHorizontally),
                        FlipY = D(PropertyType.CalloutFlipVertically) == 1, FlipYRevertable = Set(PropertyType.CalloutFlipVertically),
                        // The draw time runs within the callout, which lasts as long as the stand-in's media (30 units a second).
                        DrawTime = D(PropertyType.CalloutDuration), DrawTimeRevertable = Set(PropertyType.CalloutDuration), DrawTimeSliderMax = MediaBin.MediaDuration / 30d
                    };
                    break;
                case CalloutType.RemixLineArrow:
                    args.RemixLineArgs = new()
                    {
                        BorderColor = C("Border"), BorderColorIsRevertable = ColorSet("Border"),
                        BorderOpacity = D(PropertyType.RemixLineBorderOpacity, 100), BorderOpacityIsRevertable = Set(PropertyType.RemixLineBorderOpacity),
                        BorderThickness = D(PropertyType.RemixLineBorderThickness), BorderThicknessIsRevertable = Set(PropertyType.RemixLineBorderThickness),
                        IsBezierCurve = D(PropertyType.RemixLineTension) != 0,
                        BorderStyle = media.Strings.GetValueOrDefault(PropertyType.RemixLineBorderStyle), AnchorStyle = media.Strings.GetValueOrDefault(PropertyType.RemixLineAnchorStyle),
                        TailStyle = media.Strings.GetValueOrDefault(PropertyType.RemixLineTailStyle),
                        LineStyleIsRevertable = Set(PropertyType.RemixLineBorderStyle, PropertyType.RemixLineAnchorStyle, PropertyType.RemixLineTailStyle)
                    };
                    args.RemixLineArgs.Style.Add(AnnotationCollections.ArrowsAndLines.First(d => d.FileName == file).Style);
                    break;
                case CalloutType.RemixShape:
                    args.RemixShapeArgs = new()
                    {
                        Shape = shape, IsShapeRevertable = shape != null,
                        FillColor = C("Fill"), FillRevertable = ColorSet("Fill"), FillStyle = media.Strings.GetValueOrDefault(PropertyType.Remix_FillStyle),
                        FillOpacity = D(PropertyType.Remix_FillOpacity, 100), IsFillOpacityRevertable = Set(PropertyType.Remix_FillOpacity),
                        BorderColor = C("Border"), IsBorderRevertable = ColorSet("Border"), BorderStyle = media.Strings.GetValueOrDefault(PropertyType.Remix_StrokeStyle),
                        BorderOpacity = D(PropertyType.Remix_StrokeOpacity, 100), IsBorderOpacityRevertable = Set(PropertyType.Remix_StrokeOpacity),
                        BorderThickness = D(PropertyType.Remix_StrokeThickness), IsBorderThicknessRevertable = Set(PropertyType.Remix_StrokeThickness),
                        CornerRadius = D(PropertyType.Remix_CornerRadius)
                    };
                    break;
                case CalloutType.RemixCallout:
                    args.RemixCalloutArgs = new()
                    {
                        Shape = shape, ShapeRevertable = shape != null,
                        FillColor = C("Fill"), FillRevertable = ColorSet("Fill"), FillStyle = media.Strings.GetValueOrDefault(PropertyType.RemixCalloutFillType),
                        FillOpacity = D(PropertyType.RemixCalloutFillOpacity, 100), FillOpacityRevertable = Set(PropertyType.RemixCalloutFillOpacity),
                        BorderColor = C("Border"), BorderRevertable = ColorSet("Border"), BorderStyle = media.Strings.GetValueOrDefault(PropertyType.RemixCalloutStrokeStyle),
                        BorderOpacity = D(PropertyType.RemixCalloutBorderOpacity, 100), BorderOpacityRevertable = Set(PropertyType.RemixCalloutBorderOpacity),
                        BorderThickness = D(PropertyType.RemixCalloutBorderThickness), BorderThicknessRevertable = Set(PropertyType.RemixCalloutBorderThickness),
                        CornerRadius = D(PropertyType.RemixCalloutCornerRadius)
                    };
                    break;
            }
            return args;
        }

        public HotspotEventArgs GetHotspotArgs() => new HotspotEventArgs();

        public TransitionSelectionArgs GetTransitionPropertyArgs() => new TransitionSelectionArgs();

        public MarkerSelectionArgs GetMarkerSelectionArgs() => new MarkerSelectionArgs();

        public QuizSelectionArgs GetQuizSelectionArgs() => new QuizSelectionArgs();

        public QuizEventArgs GetQuizEventArgs() => new QuizEventArgs();

        public QuickPropertiesEventArgs GetQuickPropertyArgs() => new QuickPropertiesEventArgs();

        public EditAllAnimationsEventArgs GetEditAllAnimationsArgs() => new EditAllAnimationsEventArgs();

        public RevMediaArgs GetRevMediaArgs() => new RevMediaArgs();

        public MediaPathArgs GetMediaPathArgs() => new MediaPathArgs();

        public CursorPathArgs GetCursorPathArgs() => new CursorPathArgs();

        public double GetDefaultDoublePropertyValue(PropertyType type) => type == PropertyType.ScaleX || type == PropertyType.ScaleY || type == PropertyType.Opacity ? 1 : 0;

        public void ChangeDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => Change(m => m.Doubles[type] = value);

        public void ChangeEffectDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => Change(m => m.Doubles[type] = value);

        public void ChangeEffectTimePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => Change(m => m.Doubles[type] = value);

        public void ChangeEffectIntPropertyValue(PropertyType type, int value, PropertySetter propertySetter) => Change(m => m.Ints[type] = value);

        public void ChangeEffectStringPropertyValue(PropertyType type, string value, PropertySetter propertySetter) => Change(m => m.Strings[type] = value);

        public void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter) => Change(m => values.ToList().ForEach(v => m.Doubles[v.Key] = v.Value));

        // The callouts' properties: doubles and strings by property type, the colors by fill or border, the shape by its file.
        public void ChangeAnnotationDoubleProperty(CalloutType section, PropertyType type, double value, PropertySetter propertySetter) => Change(m => m.Doubles[type] = value);

        public void ChangeCalloutStringPropertyValue(CalloutType section, PropertyType type, string value) => Change(m => m.Strings[type] = value);

        public void ChangeAnnotationColorProperty(CalloutType section, CalloutPropertyType type, Color color, PropertySetter propertySetter) => Change(m => m.Values[ColorKey(type)] = color);

        public void ChangeCalloutType(CalloutType section, string filename, string type) => Change(m => m.Values["Shape"] = filename);

        public void RevertCalloutShape(CalloutType section) => Change(m => m.Values.Remove("Shape"));

        public void RevertCalloutSectionPropertyValue(PropertyType type, CalloutType section, PropertySetter propertySetter) => RevertCallout(false, new[] { type }, propertySetter, section);

        public void RevertCalloutSectionPropertyValues(IEnumerable<PropertyType> types, CalloutType section, PropertySetter propertySetter) => RevertCallout(false, types, propertySetter, section);

        public void RevertCallout(bool revertShape, IEnumerable<PropertyType> types, PropertySetter propertySetter, CalloutType section) => Change(m =>
        {
            Revert(m, types);
            types.ToList().ForEach(type => m.Values.Remove(ColorKey(type)));
            if (revertShape)
                m.Values.Remove("Shape");
        });

        public void RevertPropertyValue(PropertyType type, PropertySetter propertySetter) => RevertPropertyValues(new[] { type }, propertySetter);

        public void RevertPropertyValues(IEnumerable<PropertyType> types, PropertySetter propertySetter) => Change(m => Revert(m, types));

        private static void Revert(MediaProperties media, IEnumerable<PropertyType> types)
        {
            foreach (var type in types)
            {
                media.Doubles.Remove(type);
                media.Strings.Remove(type);
                media.Ints.Remove(type);
            }
        }

        public void RevertEffect(EffectType effectType, IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter) => RevertPropertyValues(propertyTypes, propertySetter);

        public void RevertEffect(string effectModelName, IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter) => RevertPropertyValues(propertyTypes, propertySetter);

        /// <summary>
        /// The effect's properties go back to the values given (its defaults).
        /// </summary>
        public void RevertEffect(EffectType effectType, Dictionary<PropertyType, double> values, PropertySetter propertySetter) => RevertPropertyValues(values.Keys, propertySetter);

        /// <summary>
        /// The scale is a percent; a flipped side keeps its flip.
        /// </summary>
        public void ChangeScale(double newScale, PropertySetter propertySetter) => Change(m =>
        {
            m.Doubles[PropertyType.ScaleX] = Math.CopySign(newScale / 100, m.Doubles.GetValueOrDefault(PropertyType.ScaleX, 1));
            m.Doubles[PropertyType.ScaleY] = Math.CopySign(newScale / 100, m.Doubles.GetValueOrDefault(PropertyType.ScaleY, 1));
        });

        public void ChangeCropScale(double newScale, PropertySetter propertySetter) => Change(m => m.Values["CropScale"] = newScale);

        public void ChangeMediaSize(double newWidth, double newHeight) => Change(m =>
        {
            m.Values["Width"] = newWidth;
            m.Values["Height"] = newHeight;
        });

        public void RevertMediaSize() => Change(m =>
        {
            m.Values.Remove("Width");
            m.Values.Remove("Height");
        });

        public bool ChangeClipSpeedValue(double clipSpeedValue)
        {
            Change(m => m.Values["ClipSpeed"] = clipSpeedValue);
            return Selected.Count > 0;
        }

        public void ChangeGain(double value) => Change(m => m.Values["Gain"] = value);

        public void ChangeMixToMono(bool mixToMono) => Change(m => m.Values["MixToMono"] = (bool?)mixToMono);

        public bool CanSetShouldApplyLoudnessNormalization() => Selected.Count > 0;

        public void SetShouldApplyLoudnessNormalization(bool shouldApply) => Change(m => m.Values["LoudnessNormalization"] = (bool?)shouldApply);

        // The effects' properties, eases and bypass states, by the effect's type or model name.
        public void ChangeEffectPropertyValue(string effectModelName, string propertyName, double value, PropertySetter propertySetter) => Change(m => m.Values[Key(effectModelName, propertyName)] = value);

        public void ChangeEffectPropertyValue(string effectModelName, string propertyName, double value) => ChangeEffectPropertyValue(effectModelName, propertyName, value, default);

        public void ChangeEffectPropertyValues(string effectModelName, Dictionary<string, double> values, PropertySetter propertySetter) => Change(m => values.ToList().ForEach(v => m.Values[Key(effectModelName, v.Key)] = v.Value));

        public void RevertEffectPropertyValue(string effectModelName, string propertyName, string propertyType, PropertySetter propertySetter) => RevertEffectPropertyValues(effectModelName, new[] { propertyName }, propertyType, propertySetter);

        public void RevertEffectPropertyValues(string effectModelName, IEnumerable<string> propertyNames, string propertyType, PropertySetter propertySetter) => Change(m => propertyNames.ToList().ForEach(name => m.Values.Remove(Key(effectModelName, name))));

        public void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter) => Change(m => m.Values.Keys.Where(k => k.StartsWith(effectModelName + "/")).ToList().ForEach(k => m.Values.Remove(k)));

        public void ChangeEffectEaseIn(EffectType type, double value) => Change(m => m.Values[Key(type, "EaseIn")] = value);

        public void ChangeEffectEaseOut(EffectType type, double value) => Change(m => m.Values[Key(type, "EaseOut")] = value);

        public void RevertEffectEaseIn(EffectType type) => Change(m => m.Values.Remove(Key(type, "EaseIn")));

        public void RevertEffectEaseOut(EffectType type) => Change(m => m.Values.Remove(Key(type, "EaseOut")));

        public void ChangeEffectEaseIn(string effectModelName, double value) => Change(m => m.Values[Key(effectModelName, "EaseIn")] = value);

        public void ChangeEffectEaseOut(string effectModelName, double value) => Change(m => m.Values[Key(effectModelName, "EaseOut")] = value);

        public void RevertEffectEaseIn(string effectModelName) => Change(m => m.Values.Remove(Key(effectModelName, "EaseIn")));

        public void RevertEffectEaseOut(string effectModelName) => Change(m => m.Values.Remove(Key(effectModelName, "EaseOut")));

        public void SetEffectBypassAttributeValues(string effectModelName, bool isBypassed) => Change(m => m.Values[Key(effectModelName, "Bypassed")] = isBypassed);

        public bool IsAllEffectsOfTypeBypassed(string effectModelName) => Selected.Count > 0 && Selected.All(mediaId => Of(mediaId).Values.GetValueOrDefault(Key(effectModelName, "Bypassed")) is true);
    }
}

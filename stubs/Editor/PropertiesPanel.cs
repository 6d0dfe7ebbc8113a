// Stand-in for the native engine's properties gate (IPropertiesPanel, answered through GateProxy): it
// keeps, for each media on the timeline, the property values the panel sets while the media is selected
// (the engine's properties by type, the media's size, scale and clip speed, its audio, and the effects'
// properties, eases and bypass states by the effect's name) and reports each change, and each change of
// the media, markers, quizzes or transitions selected, through the gate's UpdateUI, after which the panel
// reads what is selected: the media's values and effects (those added to the media, each by its model
// name, reported as the effect selection; an effect of the behaviors category as a behavior, with the
// style and values the panel set on each of its In, During and Out parts; no behavior parameters), the
// markers (named as the timeline gate keeps them), the quizzes (named as added, with the results,
// grading and questions the panel set) or the transitions (named as the track reported them, no name
// where those selected differ, with the style, direction, bypass and attributes the panel set). A
// property never set on the media reads as the engine's default (scale and opacity, the cursor's too, 1,
// the others 0; its size the canvas's), reported for each property ever set on a media, and setting a
// property to the value it reads changes nothing. An effect added from a preset file takes the values the
// preset keeps; one removed takes those kept by its name or type with it. Edit-all-animations is offered
// for a selected media holding an animation added at the playhead (the timeline gate keeps them), for its
// effects and for a callout selected. A media's loudness can be set where the
// project does not normalize every media's (the loudness gate). A callout
// the timeline gate placed is an annotation: the panel reads the section of its kind (by its type, and
// a remix one's file in the annotation collections; keystroke and highlight callouts too) with the
// values set on it, a percent as the panel shows it; a text callout, and a remix callout, also report
// the text style and text options the panel set. Media recorded with cursor data (a .trec) or holding
// cursor or click effects show the cursor tab and take the cursor's values. A marker or quiz renamed is
// renamed, and a marker deleted removed, through the timeline gate; transitions removed leave their
// tracks through the media bin. The timeline gate's volume commands set the gain of the selected media
// with audio, and the visual properties (the basic ones set and the size) and the effects (with their
// values) of the one media selected are copied and pasted onto the media selected. The stand-in holds no hotspots, rev media or paths and draws no thumbnail.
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
using QuestionType = InteropDependencies.PropertiesPanel.QuestionType;
using FeedbackActionType = InteropDependencies.PropertiesPanel.FeedbackActionType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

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

        private static readonly PropertyType[] BasicProperties = { PropertyType.ScaleX, PropertyType.ScaleY, PropertyType.Opacity, PropertyType.TranslationX, PropertyType.TranslationY, PropertyType.TranslationZ, PropertyType.RotationX, PropertyType.RotationY, PropertyType.RotationZ };

        private readonly Selection _selection;

        /// <summary>
        /// The properties reported with each update: the basic ones and each one ever set on a media,
        /// so a media where it is not set shows its default.
        /// </summary>
        private readonly HashSet<PropertyType> _doublesReported = new HashSet<PropertyType>(BasicProperties);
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
        /// The callouts the timeline gate placed, which the media bin keeps: each one's type and file, by media id.
        /// </summary>
        private Dictionary<ObjectId, (string Type, string File)> Callouts => _mediaBin.Callouts;

        /// <summary>
        /// The timeline gate, whose markers the panel shows and renames; set by the engine.
        /// </summary>
        public TimelineGate Timeline { get; set; }

        /// <summary>
        /// The project's editing dimensions, which marker thumbnails are sized to and a media never
        /// resized reads as its size; set by the engine.
        /// </summary>
        public Func<(int Width, int Height)> Dimensions { get; set; }

        /// <summary>
        /// The project's loudness normalization; set by the engine.
        /// </summary>
        public LoudnessNormalizationGate Loudness { get; init; }

        /// <summary>
        /// The transitions on the tracks, which the media bin keeps, by id.
        /// </summary>
        private Dictionary<ObjectId, TransitionChangedArgs> Transitions => _mediaBin.Transitions;

        /// <summary>
        /// The quizzes added to the timeline or to media, by id, with what the panel set on them.
        /// </summary>
        public Dictionary<ObjectId, QuizEventArgs> Quizzes { get; } = new Dictionary<ObjectId, QuizEventArgs>();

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

        /// <summary>
        /// The same, unless each media selected already has what it would set (as the panel sends
        /// back what it was shown).
        /// </summary>
        private void Change(Func<MediaProperties, bool> unchanged, Action<MediaProperties> change)
        {
            if (!Selected.All(mediaId => unchanged(Of(mediaId))))
                Change(change);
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
        /// Adds the effect of the given preset file (PresetFiles.cs) to each media selected (the
        /// timeline gate's AddEffectToSelectedMedia hands on to it), with the values the preset
        /// keeps, and reports it; answers the media that took it.
        /// </summary>
        public List<ObjectId> AddEffectToSelectedMedia(string effectFilePath)
        {
            var effect = PresetFile.Read(effectFilePath).EffectDef;
            var values = PresetFile.ReadValues(effectFilePath);
            var media = Selected;
            Change(m =>
            {
                m.Effects.Add(effect);
                foreach (var (name, value) in values)
                    m.Values[Key(effect.ModelName, name)] = value;
            });
            return media;
        }

        private static EffectType TypeOf(EffectDef effect) =>
            EffectTypes.TryGetValue(effect.ModelName, out var type) || Enum.TryParse(effect.ModelName, out type) || Enum.TryParse(effect.ModelName, true, out type) ? type : EffectType.NotMapped;

        /// <summary>
        /// The effects on the media selected: the selection is the media, so they are also the effects in it.
        /// </summary>
        private EffectSelectionArgs EffectSelection()
        {
            var args = new EffectSelectionArgs();
            foreach (var effect in Selected.SelectMany(mediaId => Of(mediaId).Effects).Where(e => e.Category != EffectCategoryNames.Behaviors))
            {
                args.EffectsOnSelectedMedia[effect] = args.EffectsOnSelectedMedia.GetValueOrDefault(effect) + 1;
                args.ListEffectsOnSelectedMedia.Add(TypeOf(effect));
                if (!args.EffectsInSelection.Contains(effect))
                    args.EffectsInSelection.Add(effect);
            }
            foreach (var (behaviorId, (_, behavior)) in BehaviorsOf(Selected))
            {
                args.BehaviorsOnSelectedMedia[behavior] = args.BehaviorsOnSelectedMedia.GetValueOrDefault(behavior) + 1;
                args.ListBehaviorsOnSelectedMedia.Add(behaviorId);
                args.BehaviorListArgs.Add(BehaviorArgs(behaviorId, behavior));
            }
            return args;
        }

        public SelectionArgs GetSelectionArgs() => new SelectionArgs
        {
            MediaSelected = Selected.Count > 0,
            MarkerSelected = _selection.SelectedMarkers.Count > 0,
            QuizSelected = _selection.SelectedQuizzes.Count > 0,
            TransitionSelected = SelectedTransitions.Count > 0
        };

        public UpdateUIEventArgs GetUpdateUIArgs()
        {
            var selected = Selected;
            var shown = Shown;
            _doublesReported.UnionWith(Media.Values.SelectMany(m => m.Doubles.Keys));
            var files = selected.Where(_mediaBin.TimelineMedia.ContainsKey).Select(mediaId => _mediaBin.TimelineMedia[mediaId]).ToList();
            var annotation = selected.Any(Callouts.ContainsKey);
            // Cursor data comes with a recording; cursor and click effects act on it.
            var cursor = files.Any(f => Path.GetExtension(f) == ".trec") || selected.SelectMany(m => Of(m).Effects).Any(e => e.Category is EffectCategoryNames.CursorEffects or EffectCategoryNames.CursorClickEffects);
            var textOnly = selected.Count > 0 && selected.All(m => Callouts.TryGetValue(m, out var callout) && callout.Type == CalloutDef.typeText);
            var args = new UpdateUIEventArgs
            {
                MediaSelectionChanged = true,
                EffectSelectionArgs = EffectSelection(),
                DoubleProperties = _doublesReported.ToDictionary(type => type, GetDefaultDoublePropertyValue),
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
                    ShowAnnotationTab = annotation && !textOnly,
                    TextOnlyCalloutSelected = textOnly,
                    MediaWithBehaviorSelected = BehaviorsOf(selected).Any(),
                    ShowCursorTab = cursor,
                    ShouldSetCursorEffectProperties = cursor,
                    VisualMediaSelected = annotation || files.Any(f => _mediaBin.TypeOf(f) != InteropDependencies.Media.MediaTypes.Audio),
                    AudioMediaSelected = files.Any(f => _mediaBin.TypeOf(f) != InteropDependencies.Media.MediaTypes.Image),
                    Width = Value("Width", (double)Dimensions().Width),
                    Height = Value("Height", (double)Dimensions().Height),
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
            CalloutDef.typeText => CalloutType.Text,
            CalloutDef.typeKey => CalloutType.Keystroke,
            CalloutDef.typeHighlighter => CalloutType.Highlighter,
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
            T V<T>(string name, T defaultValue) => media.Values.TryGetValue(name, out var value) ? (T)value : defaultValue;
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
                        CornerRadius = D(PropertyType.RemixCalloutCornerRadius),
                        HasAutoRotateText = true,
                        AutoRotateText = V<bool?>("AutoRotateText", false), IsAutoRotateRevertable = media.Values.ContainsKey("AutoRotateText"),
                        AutoResizeText = V<bool?>("AutoResizeText", false), AutoResizeTextRevertable = media.Values.ContainsKey("AutoResizeText"),
                        EnableFontLigatures = V<bool?>("EnableFontLigatures", true), EnableFontLigaturesRevertable = media.Values.ContainsKey("EnableFontLigatures")
                    };
                    break;
                case CalloutType.Keystroke:
                    args.KeystrokeCalloutArgs = new()
                    {
                        KeyStyle = CalloutConverter.FilenametoKeystyleMap.GetValueOrDefault(shape ?? file, KeystrokeStyle.Block), IsShapeRevertable = shape != null,
                        Key = media.Strings.GetValueOrDefault(PropertyType.KeyText, string.Empty), IsKeyRevertable = Set(PropertyType.KeyText)
                    };
                    break;
                case CalloutType.Highlighter:
                    args.HighlightCalloutArgs = new()
                    {
                        Alpha = D(PropertyType.Alpha, 100), IsAlphaRevertable = Set(PropertyType.Alpha),
                        HighlightColor = C("Body"), IsColorRevertable = ColorSet("Body"),
                        InvertHighlight = D(PropertyType.InvertHighlight) == 1, IsInvertRevertable = Set(PropertyType.InvertHighlight)
                    };
                    break;
            }
            // A text callout's and a remix callout's text, styled as the panel set it.
            if (KindOf(Callouts[callouts[0]]) is CalloutType.Text or CalloutType.RemixCallout)
            {
                args.TextUpdateArgs = new()
                {
                    IsBold = V("Text/Bold", false), IsItalic = V("Text/Italic", false), IsUnderline = V("Text/Underline", false), IsStrikethrough = V("Text/Strikethrough", false),
                    FontColor = V("Text/Color", System.Windows.Media.Colors.Black), FontFamily = V("Text/FontName", "Arial"), FontSize = V("Text/FontSize", 64),
                    HAlign = V("Text/HAlign", default(InteropDependencies.Text.FontHorizontalAlignment)), VAlign = V("Text/VAlign", default(InteropDependencies.Text.FontVerticalAlignment)),
                    HorizontalSpace = V("Text/HorizontalSpace", 0d), VerticalSpace = V("Text/VerticalSpace", 0d), ShowHorizontalSpace = true, ShowVerticalSpace = true,
                    IsRevertable = media.Values.Keys.Any(k => k.StartsWith("Text/"))
                };
            }
            return args;
        }

        public HotspotEventArgs GetHotspotArgs() => new HotspotEventArgs();

        public QuickPropertiesEventArgs GetQuickPropertyArgs() => new QuickPropertiesEventArgs();

        /// <summary>
        /// Edit-all-animations is offered where a selected media holds an animation added at the
        /// playhead (the timeline gate keeps them), for its effects and for a callout selected.
        /// </summary>
        public EditAllAnimationsEventArgs GetEditAllAnimationsArgs() => new EditAllAnimationsEventArgs
        {
            HasAnimationOnSelectedMediaOrEffect = Timeline.Animations.Values.Any(Selected.Contains),
            HasAnimatableSelectedEffect = Selected.Any(m => Of(m).Effects.Any(e => e.Category != EffectCategoryNames.Behaviors)),
            HasAnimatableSelectedAnnotation = Selected.Any(Callouts.ContainsKey)
        };

        public RevMediaArgs GetRevMediaArgs() => new RevMediaArgs();

        public MediaPathArgs GetMediaPathArgs() => new MediaPathArgs();

        public CursorPathArgs GetCursorPathArgs() => new CursorPathArgs();

        public double GetDefaultDoublePropertyValue(PropertyType type) => type is PropertyType.ScaleX or PropertyType.ScaleY or PropertyType.Opacity or PropertyType.ScaleRatio or PropertyType.CursorScale or PropertyType.CursorOpacity ? 1 : 0;

        /// <summary>
        /// Sets a value on each media selected and reports it; a value that each already reads
        /// changes nothing.
        /// </summary>
        private void ChangeDouble(PropertyType type, double value) =>
            Change(m => Math.Abs(m.Doubles.GetValueOrDefault(type, GetDefaultDoublePropertyValue(type)) - value) < 1e-9, m => m.Doubles[type] = value);

        private void ChangeString(PropertyType type, string value) => Change(m => m.Strings.GetValueOrDefault(type, string.Empty) == (value ?? string.Empty), m => m.Strings[type] = value);

        private void ChangeValue(string name, object value, object defaultValue) => Change(m => Equals(m.Values.GetValueOrDefault(name, defaultValue), value), m => m.Values[name] = value);

        public void ChangeDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => ChangeDouble(type, value);

        public void ChangeEffectDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => ChangeDouble(type, value);

        public void ChangeEffectTimePropertyValue(PropertyType type, double value, PropertySetter propertySetter) => ChangeDouble(type, value);

        public void ChangeEffectIntPropertyValue(PropertyType type, int value, PropertySetter propertySetter) => Change(m => m.Ints.GetValueOrDefault(type) == value, m => m.Ints[type] = value);

        public void ChangeEffectStringPropertyValue(PropertyType type, string value, PropertySetter propertySetter) => ChangeString(type, value);

        public void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter) => Change(m => values.ToList().ForEach(v => m.Doubles[v.Key] = v.Value));

        // The callouts' properties: doubles and strings by property type, the colors by fill or border, the shape by its file.
        public void ChangeAnnotationDoubleProperty(CalloutType section, PropertyType type, double value, PropertySetter propertySetter) => ChangeDouble(type, value);

        public void ChangeCalloutStringPropertyValue(CalloutType section, PropertyType type, string value) => ChangeString(type, value);

        public void ChangeAnnotationColorProperty(CalloutType section, CalloutPropertyType type, Color color, PropertySetter propertySetter) => ChangeValue(ColorKey(type), color, default(Color));

        /// <summary>
        /// A callout reads as its own file's shape until another is set.
        /// </summary>
        public void ChangeCalloutType(CalloutType section, string filename, string type)
        {
            if (!Selected.All(m => (Of(m).Values.GetValueOrDefault("Shape") as string ?? Path.GetFileName(Callouts.GetValueOrDefault(m).File)) == filename))
                Change(m => m.Values["Shape"] = filename);
        }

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

        public void ChangeMediaSize(double newWidth, double newHeight) =>
            Change(m => (double)m.Values.GetValueOrDefault("Width", (double)Dimensions().Width) == newWidth && (double)m.Values.GetValueOrDefault("Height", (double)Dimensions().Height) == newHeight, m =>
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

        private bool HasAudio(ObjectId mediaId) => _mediaBin.TimelineMedia.TryGetValue(mediaId, out var file) && _mediaBin.TypeOf(file) != InteropDependencies.Media.MediaTypes.Image;

        private bool IsVisual(ObjectId mediaId) => Callouts.ContainsKey(mediaId) || _mediaBin.TypeOf(_mediaBin.TimelineMedia[mediaId]) != InteropDependencies.Media.MediaTypes.Audio;

        /// <summary>
        /// The timeline's volume commands set the gain of the selected media with audio.
        /// </summary>
        public bool CanAdjustVolume() => Selected.Any(HasAudio);

        public void SetVolume(double volume)
        {
            Selected.Where(HasAudio).ToList().ForEach(mediaId => Of(mediaId).Values["Gain"] = volume);
            ForceUIUpdate();
        }

        /// <summary>
        /// The visual properties copied from the one visual media selected (its basic properties set
        /// and its size), which a paste gives each visual media selected; none before a copy.
        /// </summary>
        private MediaProperties _copiedVisualProperties;

        public bool CanCopyVisualProperties() => Selected is { Count: 1 } selected && IsVisual(selected[0]);

        public void CopyVisualProperties()
        {
            var shown = Shown;
            _copiedVisualProperties = new MediaProperties();
            foreach (var type in BasicProperties.Where(shown.Doubles.ContainsKey))
                _copiedVisualProperties.Doubles[type] = shown.Doubles[type];
            foreach (var name in new[] { "Width", "Height" }.Where(shown.Values.ContainsKey))
                _copiedVisualProperties.Values[name] = shown.Values[name];
        }

        public bool CanPasteVisualProperties() => _copiedVisualProperties != null && Selected.Any(IsVisual);

        public void PasteVisualProperties()
        {
            foreach (var media in Selected.Where(IsVisual).Select(Of))
            {
                Revert(media, BasicProperties);
                media.Values.Remove("Width");
                media.Values.Remove("Height");
                foreach (var (type, value) in _copiedVisualProperties.Doubles)
                    media.Doubles[type] = value;
                foreach (var (name, value) in _copiedVisualProperties.Values)
                    media.Values[name] = value;
            }
            ForceUIUpdate();
        }

        /// <summary>
        /// The effects copied from the one media selected, each with the values kept by its name (its
        /// properties, eases and bypass state), which a paste adds to each media selected.
        /// </summary>
        private List<(EffectDef Effect, Dictionary<string, object> Values)> _copiedEffects = new List<(EffectDef, Dictionary<string, object>)>();

        public bool CanCopyEffects() => Selected.Count == 1 && Shown.Effects.Count > 0;

        public void CopyEffects()
        {
            var shown = Shown;
            _copiedEffects = shown.Effects.Select(effect => (effect, shown.Values.Where(v => v.Key.StartsWith(effect.ModelName + "/")).ToDictionary(v => v.Key, v => v.Value))).ToList();
        }

        public bool CanPasteEffects() => _copiedEffects.Count > 0 && Selected.Count > 0;

        /// <summary>
        /// Answers the media that took the effects, as an effect added does.
        /// </summary>
        public List<ObjectId> PasteEffects()
        {
            var media = Selected;
            Change(m => _copiedEffects.ForEach(copied =>
            {
                m.Effects.Add(copied.Effect);
                foreach (var (name, value) in copied.Values)
                    m.Values[name] = value;
            }));
            return media;
        }

        public void ChangeMixToMono(bool mixToMono) => Change(m => m.Values["MixToMono"] = (bool?)mixToMono);

        /// <summary>
        /// A media's loudness is normalized by its own choice where the project does not normalize
        /// every media's (the loudness gate's project setting).
        /// </summary>
        public bool CanSetShouldApplyLoudnessNormalization() => !Loudness.ShouldApplyNormalization();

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
    
        /// <summary>
        /// Removes the effects of the type from each media selected, with the values kept under the
        /// effect's model name or type (its properties, eases and bypass); the values set by property
        /// type name no effect, so they stay on the media.
        /// </summary>
        public void RemoveEffectsOfType(EffectType effectType) => Change(m =>
        {
            foreach (var effect in m.Effects.Where(e => TypeOf(e) == effectType).Distinct().ToList())
            {
                m.Effects.RemoveAll(e => e.Equals(effect));
                m.Values.Keys.Where(k => k.StartsWith(effect.ModelName + "/") || k.StartsWith(effectType + "/")).ToList().ForEach(k => m.Values.Remove(k));
            }
            // The behaviors left are numbered again.
            _behaviorIds.Keys.Where(k => Of(k.Media) == m).ToList().ForEach(k => _behaviorIds.Remove(k));
        });

        // The selected callout's text style, each kept by name ("Text/...").
        public void SetSelectionBold(bool bEnable) => ChangeValue("Text/Bold", bEnable, false);

        public void SetSelectionItalic(bool bEnable) => ChangeValue("Text/Italic", bEnable, false);

        public void SetSelectionUnderline(bool bEnable) => ChangeValue("Text/Underline", bEnable, false);

        public void SetSelectionStrikethrough(bool bEnable) => ChangeValue("Text/Strikethrough", bEnable, false);

        public void SetSelectionHAlign(InteropDependencies.Text.FontHorizontalAlignment hAlign) => ChangeValue("Text/HAlign", hAlign, default(InteropDependencies.Text.FontHorizontalAlignment));

        public void SetSelectionVAlign(InteropDependencies.Text.FontVerticalAlignment vAlign) => ChangeValue("Text/VAlign", vAlign, default(InteropDependencies.Text.FontVerticalAlignment));

        public void SetSelectionColor(Color c) => ChangeValue("Text/Color", c, System.Windows.Media.Colors.Black);

        public void SetSelectionFontName(string fontName) => ChangeValue("Text/FontName", fontName, "Arial");

        public void SetSelectionFontSize(int size) => ChangeValue("Text/FontSize", size, 64);

        public void SetSelectionHorizontalSpace(double kerning) => ChangeValue("Text/HorizontalSpace", kerning, 0d);

        public void SetSelectionVerticalSpace(double space) => ChangeValue("Text/VerticalSpace", space, 0d);

        public void ChangeAutoRotateText(bool autorotateText) => ChangeValue("AutoRotateText", autorotateText, false);

        public void ChangeAutoResizeText(bool autoResizeText) => ChangeValue("AutoResizeText", autoResizeText, false);

        public void ChangeEnableFontLigatures(bool enableFontLigatures) => ChangeValue("EnableFontLigatures", enableFontLigatures, true);

        /// <summary>
        /// The text style, the text options and the properties given go back to their defaults.
        /// </summary>
        public void RevertCalloutText(IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter) => Change(m =>
        {
            Revert(m, propertyTypes);
            m.Values.Keys.Where(k => k.StartsWith("Text/") || k is "AutoRotateText" or "AutoResizeText" or "EnableFontLigatures").ToList().ForEach(k => m.Values.Remove(k));
        });

        // The transitions selected: those the track reported.
        private List<ObjectId> SelectedTransitions => _selection.SelectedTransitions.Where(Transitions.ContainsKey).ToList();

        private readonly Dictionary<ObjectId, MediaProperties> _transitionValues = new Dictionary<ObjectId, MediaProperties>();

        private MediaProperties TransitionValuesOf(ObjectId transitionId) => _transitionValues.TryGetValue(transitionId, out var values) ? values : _transitionValues[transitionId] = new MediaProperties();

        private static bool? Same(List<bool> values) => values.Distinct().Count() == 1 ? values[0] : null;

        /// <summary>
        /// The first transition selected: its attributes; its name, whether it uses trimmed content
        /// and is reversed, none (mixed) when the transitions selected differ.
        /// </summary>
        public TransitionSelectionArgs GetTransitionPropertyArgs()
        {
            var transitions = SelectedTransitions;
            var args = new TransitionSelectionArgs { TransitionSelected = transitions.Count > 0, ShowUseTrimmedContentCheckBox = transitions.Count > 0 };
            if (transitions.Count == 0)
                return args;
            args.TransitionName = transitions.All(t => Transitions[t].Name == Transitions[transitions[0]].Name) ? Transitions[transitions[0]].Name : null;
            args.UseTrimmedContent = Same(transitions.Select(t => TransitionValuesOf(t).Values.GetValueOrDefault("UseTrimmedContent") is true).ToList());
            args.IsReversed = Same(transitions.Select(t => Transitions[t].IsReversed).ToList());
            args.IsBypassed = transitions.All(t => Transitions[t].IsBypassed);
            args.AttributeValues.AddRange(TransitionValuesOf(transitions[0]).Values.Values.OfType<InteropDependencies.Model.DynamicProperty>());
            return args;
        }

        /// <summary>
        /// Changes each transition selected that differs and reports it through the track, as the
        /// engine does.
        /// </summary>
        private void ChangeTransitions(Func<ObjectId, bool> unchanged, Action<ObjectId> change)
        {
            var transitions = SelectedTransitions.Where(t => !unchanged(t)).ToList();
            foreach (var transitionId in transitions)
            {
                change(transitionId);
                _mediaBin.Reported?.Invoke(nameof(ITrack.TransitionChanged), Transitions[transitionId]);
            }
            if (transitions.Count > 0)
                ForceUIUpdate();
        }

        /// <summary>
        /// No name (the panel's, while the transitions selected differ) renames none.
        /// </summary>
        public void ChangeTransitionName(string name) => ChangeTransitions(t => name == null || Transitions[t].Name == name, t => Transitions[t].Name = name);

        public void ChangeTransitionReverseFlag(bool isReversed) => ChangeTransitions(t => Transitions[t].IsReversed == isReversed, t => Transitions[t].IsReversed = isReversed);

        public void SetTransitionBypassAttributeValues(bool isBypassed) => ChangeTransitions(t => Transitions[t].IsBypassed == isBypassed, t => Transitions[t].IsBypassed = isBypassed);

        public void ChangeTransitionStyle(bool useTrimmedContent) =>
            ChangeTransitions(t => TransitionValuesOf(t).Values.GetValueOrDefault("UseTrimmedContent") is true == useTrimmedContent, t => TransitionValuesOf(t).Values["UseTrimmedContent"] = useTrimmedContent);

        /// <summary>
        /// An attribute is kept by its name.
        /// </summary>
        public void ChangeTransitionAttributeValue(InteropDependencies.Model.DynamicProperty transitionAttribute) =>
            ChangeTransitions(t => false, t => TransitionValuesOf(t).Values["Attribute/" + transitionAttribute.Name] = transitionAttribute);

        /// <summary>
        /// The transitions selected leave the selection and their tracks, as a media does, with the
        /// values set on them.
        /// </summary>
        public void RemoveTransitions()
        {
            var transitions = SelectedTransitions;
            TrackGate.Remove(_selection, _mediaBin, transitions, false);
            transitions.ForEach(t => _transitionValues.Remove(t));
        }

        /// <summary>
        /// The markers selected, named as the timeline gate keeps them (it keeps timeline markers only).
        /// </summary>
        public MarkerSelectionArgs GetMarkerSelectionArgs()
        {
            var args = new MarkerSelectionArgs();
            args.MarkersSelected.AddRange(_selection.SelectedMarkers.Select(m => new Marker { MarkerId = m.Id, MediaId = m.MediaId, MarkerName = Timeline.Markers.GetValueOrDefault(m.Id).Text, MarkerIdentifier = m.Id.ToString() }));
            return args;
        }

        /// <summary>
        /// The timeline's markers, as quiz feedback jumps to them.
        /// </summary>
        private IEnumerable<Marker> TimelineMarkers => Timeline.Markers.Select(m => new Marker { MarkerId = m.Key, MarkerName = m.Value.Text, MarkerIdentifier = m.Key.ToString() });

        /// <summary>
        /// A marker renamed is renamed on the timeline (the timeline gate's ChangeText).
        /// </summary>
        public void ChangeMarkerTextOnTimeline(ObjectId markerId, string newText) => Timeline.ChangeText(markerId, newText);

        public void ChangeMarkerTextOnMedia(ObjectId mediaId, ObjectId markerId, string newText) => ChangeMarkerTextOnTimeline(markerId, newText);

        /// <summary>
        /// A marker deleted leaves the timeline, and with it the selection.
        /// </summary>
        public void DeleteMarker(ObjectId markerId) => Timeline.RemoveMarkerFromTimeline(markerId);

        public void DeleteMarker(ObjectId mediaId, ObjectId markerId) => DeleteMarker(markerId);

        /// <summary>
        /// The stand-in draws no marker thumbnail, so none is delivered.
        /// </summary>
        public void LoadThumbnailForMarker(ObjectId markerId, string requestSource, int thumbWidth, int thumbHeight)
        {
        }

        public void LoadMediaThumbnailForMarker(ObjectId markerId, ObjectId mediaId, string requestSource, int thumbWidth, int thumbHeight)
        {
        }

        public bool GetCurrentDimensions(ref int width, ref int height)
        {
            (width, height) = Dimensions();
            return true;
        }

        /// <summary>
        /// The one quiz selected, whose values the panel shows and edits.
        /// </summary>
        private QuizEventArgs SelectedQuiz => _selection.SelectedQuizzes.Count == 1 ? Quizzes.GetValueOrDefault(_selection.SelectedQuizzes[0].Id) : null;

        public QuizSelectionArgs GetQuizSelectionArgs() => new QuizSelectionArgs { NumQuizzesSelected = _selection.SelectedQuizzes.Count };

        public QuizEventArgs GetQuizEventArgs()
        {
            var quiz = SelectedQuiz ?? new QuizEventArgs();
            var args = new QuizEventArgs { ID = quiz.ID, QuizName = quiz.QuizName, Results = quiz.Results, Graded = quiz.Graded, Collapsed = quiz.Collapsed };
            args.Questions.AddRange(quiz.Questions);
            args.Markers.AddRange(TimelineMarkers);
            return args;
        }

        /// <summary>
        /// Changes the quiz selected and reports it when something changed.
        /// </summary>
        private void ChangeQuiz(Action<QuizEventArgs> change)
        {
            var quiz = SelectedQuiz;
            if (quiz == null)
                return;
            var before = System.Text.Json.JsonSerializer.Serialize(quiz);
            change(quiz);
            if (System.Text.Json.JsonSerializer.Serialize(quiz) != before)
                ForceUIUpdate();
        }

        private void ChangeQuestion(int questionIndex, Action<Question> change) => ChangeQuiz(quiz => change(quiz.Questions[questionIndex]));

        private static void Move<T>(List<T> items, int oldIndex, int newIndex)
        {
            var item = items[oldIndex];
            items.RemoveAt(oldIndex);
            items.Insert(newIndex, item);
        }

        // The quiz limits the panel asks for.
        public int GetMaxQuizTextLength() => 200;

        public int GetMaxQuestionTextLength() => 500;

        public int GetMaxAnswers() => 10;

        public int GetMaxAnswersTextLength() => 200;

        public string GetDefaultQuizAnswerText() => "Answer";

        /// <summary>
        /// A quiz renamed keeps its name; one on the timeline is renamed there (the timeline gate's ChangeText).
        /// </summary>
        public void SetQuizName(string strQuizName) => ChangeQuiz(quiz =>
        {
            quiz.QuizName = strQuizName;
            Timeline.ChangeText(quiz.ID, strQuizName);
        });

        public void SetQuizResults(bool bResults) => ChangeQuiz(quiz => quiz.Results = bResults);

        public void SetQuizGraded(bool graded) => ChangeQuiz(quiz => quiz.Graded = graded);

        public bool IsQuizGraded() => SelectedQuiz?.Graded == true;

        public void AddQuizQuestion() => ChangeQuiz(quiz => quiz.Questions.Add(new Question
        {
            Type = QuestionType.MultipleChoice, QuestionText = string.Empty, Answers = new List<QuestionAnswer>(),
            CorrectAction = FeedbackActionType.ContinueContent, IncorrectAction = FeedbackActionType.ContinueContent
        }));

        public void DeleteQuizQuestion(int nQuestionIndex) => ChangeQuiz(quiz => quiz.Questions.RemoveAt(nQuestionIndex));

        public void SwapQuestionIndex(int nQuestionIndex, int nNewQuestionIndex) => ChangeQuiz(quiz => (quiz.Questions[nQuestionIndex], quiz.Questions[nNewQuestionIndex]) = (quiz.Questions[nNewQuestionIndex], quiz.Questions[nQuestionIndex]));

        public void MoveQuestionIndex(int nOldQuestionIndex, int nNewQuestionIndex) => ChangeQuiz(quiz => Move(quiz.Questions, nOldQuestionIndex, nNewQuestionIndex));

        public void ChangeQuestionType(int nQuestionIndex, QuestionType eSelectedQuestionType) => ChangeQuestion(nQuestionIndex, q => q.Type = eSelectedQuestionType);

        public void ChangeQuestionText(int nQuestionIndex, string strQuestionText) => ChangeQuestion(nQuestionIndex, q => q.QuestionText = strQuestionText);

        public void ChangeQuestionIsCollapsed(int nQuestionIndex, bool isQuestionCollapsed) => ChangeQuestion(nQuestionIndex, q => q.Collapsed = isQuestionCollapsed);

        public void ChangeQuestionDisplaysFeedback(int questionIndex, bool displayFeedback) => ChangeQuestion(questionIndex, q => q.DisplayFeedback = displayFeedback);

        /// <summary>
        /// Text given for the answer after the last adds an answer.
        /// </summary>
        public void ChangeQuizAnswerText(int nQuestionIndex, int nAnswerIndex, string strValue) => ChangeQuestion(nQuestionIndex, q =>
        {
            if (nAnswerIndex == q.Answers.Count)
                q.Answers.Add(new QuestionAnswer());
            q.Answers[nAnswerIndex].AnswerText = strValue;
        });

        public void RemoveQuizAnswer(int nQuestionIndex, int nAnswerIndex) => ChangeQuestion(nQuestionIndex, q => q.Answers.RemoveAt(nAnswerIndex));

        public void SwapQuizAnswerIndex(int nQuestionIndex, int nAnswerIndex, int nNewAnswerIndex) =>
            ChangeQuestion(nQuestionIndex, q => (q.Answers[nAnswerIndex], q.Answers[nNewAnswerIndex]) = (q.Answers[nNewAnswerIndex], q.Answers[nAnswerIndex]));

        public void MoveQuizAnswerIndex(int nQuestionIndex, int nAnswerIndex, int nNewAnswerIndex) => ChangeQuestion(nQuestionIndex, q => Move(q.Answers, nAnswerIndex, nNewAnswerIndex));

        public void SetQuizCorrectAnswer(int nQuestionIndex, int nAnswerIndex) => ChangeQuestion(nQuestionIndex, q => q.Answers.ForEach(a => a.IsCorrect = q.Answers.IndexOf(a) == nAnswerIndex));

        public void SetQuizCorrectAnswer(int nQuestionIndex, bool bTrue) => ChangeQuestion(nQuestionIndex, q => q.IsTrue = bTrue);

        // A question's feedback, for a correct or a wrong answer.
        public void ChangeQuestionFeedbackText(int questionIndex, bool feedbackCorrect, string feedbackText) =>
            ChangeQuestion(questionIndex, q => { if (feedbackCorrect) q.CorrectFeedback = feedbackText; else q.IncorrectFeedback = feedbackText; });

        public void ChangeQuestionFeedbackAction(int questionIndex, bool feedbackCorrect, FeedbackActionType feedbackActionType) =>
            ChangeQuestion(questionIndex, q => { if (feedbackCorrect) q.CorrectAction = feedbackActionType; else q.IncorrectAction = feedbackActionType; });

        public void ChangeQuestionFeedbackUrl(int questionIndex, bool feedbackCorrect, string feedbackUrl) =>
            ChangeQuestion(questionIndex, q => { if (feedbackCorrect) q.CorrectUrl = feedbackUrl; else q.IncorrectUrl = feedbackUrl; });

        public void ChangeQuestionFeedbackJumpTime(int questionIndex, bool feedbackCorrect, double jumpTime) =>
            ChangeQuestion(questionIndex, q => { if (feedbackCorrect) q.CorrectJumpTime = jumpTime; else q.IncorrectJumpTime = jumpTime; });

        /// <summary>
        /// The marker is named by its identifier.
        /// </summary>
        public void ChangeQuestionFeedbackMarkerId(int questionIndex, bool feedbackCorrect, string markerId) => ChangeQuestion(questionIndex, q =>
        {
            var marker = TimelineMarkers.FirstOrDefault(m => m.MarkerIdentifier == markerId);
            if (feedbackCorrect)
                q.CorrectMarker = marker;
            else
                q.IncorrectMarker = marker;
        });

        // The behaviors on media: each is an effect of the behaviors category, given an id when first
        // asked for (by its media and place among the media's effects), with the style and values the
        // panel set on each of its parts, kept by the behavior's id ("id/part/attribute").
        private readonly Dictionary<(ObjectId Media, int Index), ObjectId> _behaviorIds = new Dictionary<(ObjectId, int), ObjectId>();

        private readonly Dictionary<string, object> _behaviorValues = new Dictionary<string, object>();

        private List<(ObjectId Id, (ObjectId Media, EffectDef Def) Behavior)> BehaviorsOf(IEnumerable<ObjectId> media) => media.ToList()
            .SelectMany(m => Of(m).Effects.Select((effect, index) => (effect, index)).Where(e => e.effect.Category == EffectCategoryNames.Behaviors)
                .Select(e => (_behaviorIds.TryGetValue((m, e.index), out var id) ? id : _behaviorIds[(m, e.index)] = _mediaBin.NextId(), (m, e.effect)))).ToList();

        private (ObjectId Media, EffectDef Def) Behavior(ObjectId behaviorId) => BehaviorsOf(Media.Keys).First(b => b.Id == behaviorId).Behavior;

        private static string BehaviorKey(ObjectId behaviorId, SubBehaviorType subBehaviorType, object attributeOrParameter = null) =>
            Key(behaviorId, subBehaviorType + (attributeOrParameter == null ? string.Empty : "/" + attributeOrParameter));

        private void ChangeBehaviors(IEnumerable<ObjectId> behaviorIds, Func<ObjectId, string> key, object value)
        {
            behaviorIds.ToList().ForEach(id => _behaviorValues[key(id)] = value);
            ForceUIUpdate();
        }

        private void RevertBehaviors(IEnumerable<ObjectId> behaviorIds, params Func<ObjectId, string>[] keys)
        {
            behaviorIds.ToList().ForEach(id => keys.ToList().ForEach(key => _behaviorValues.Remove(key(id))));
            ForceUIUpdate();
        }

        private BehaviorPropertyArgs BehaviorArgs(ObjectId behaviorId, EffectDef behavior)
        {
            var args = new BehaviorPropertyArgs { BehaviorId = behaviorId, BehaviorDef = behavior };
            foreach (var subBehaviorType in Enum.GetValues<SubBehaviorType>())
            {
                var subBehavior = new SubBehaviorPropertyArgs
                {
                    SubBehaviorName = GetSubBehaviorName(behaviorId, subBehaviorType), SubBehaviorType = subBehaviorType,
                    IsRevertable = _behaviorValues.ContainsKey(BehaviorKey(behaviorId, subBehaviorType))
                };
                subBehavior.SubBehaviorAttributesList.AddRange(Enum.GetValues<BehaviorAttributeType>().Where(a => _behaviorValues.ContainsKey(BehaviorKey(behaviorId, subBehaviorType, a)))
                    .Select(a => new SubBehaviorAttributeArgs { BehaviorAttributeType = a, Value = GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, a), IsRevertable = true }));
                args.SubBehaviorPropertiesList.Add(subBehavior);
            }
            return args;
        }

        public string GetBehaviorName(ObjectId behaviorId) => Behavior(behaviorId).Def.ModelName;

        public string EffectModelNameFromId(ObjectId effectId) => GetBehaviorName(effectId);

        /// <summary>
        /// A callout holds text, which a behavior can move a character at a time.
        /// </summary>
        public bool ParentMediaAllowsPerCharacterBehavior(ObjectId behaviorId) => Callouts.ContainsKey(Behavior(behaviorId).Media);

        /// <summary>
        /// Every style the editor names is offered for each part of a behavior.
        /// </summary>
        public List<string> GetBehaviorLibrary(SubBehaviorType subBehaviorType) =>
            Enum.GetValues<BehaviorStyleType>().Where(style => style is not BehaviorStyleType.Unknown and not BehaviorStyleType.Mixed).Select(WPFCommonFiles.Helpers.EffectHelper.BehaviorStyleTypeToModelString).ToList();

        /// <summary>
        /// Each part of a behavior starts in the style of the behavior's name, where there is one.
        /// </summary>
        public string GetDefaultSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType) =>
            GetBehaviorLibrary(subBehaviorType).Contains(GetBehaviorName(behaviorId)) ? GetBehaviorName(behaviorId) : "none";

        public string GetSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType) =>
            _behaviorValues.GetValueOrDefault(BehaviorKey(behaviorId, subBehaviorType)) as string ?? GetDefaultSubBehaviorName(behaviorId, subBehaviorType);

        public void ChangeSubBehavior(ObjectId behaviorId, SubBehaviorType subBehaviorType, string subBehaviorName) => ChangeSubBehaviors(new[] { behaviorId }, subBehaviorType, subBehaviorName);

        public void ChangeSubBehaviors(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, string subBehaviorName) => ChangeBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType), subBehaviorName);

        public double GetBehaviorDoubleAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType) =>
            (double)_behaviorValues.GetValueOrDefault(BehaviorKey(behaviorId, subBehaviorType, behaviorAttributeType), GetDefaultBehaviorAttributeValue(behaviorId, behaviorAttributeType, subBehaviorType));

        public int GetBehaviorIntAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType) => (int)GetBehaviorDoubleAttributeValue(behaviorId, subBehaviorType, behaviorAttributeType);

        public double GetDefaultBehaviorAttributeValue(ObjectId behaviorId, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType) => 0;

        public void ChangeBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, double value) =>
            ChangeBehaviorAttributeValues(new[] { behaviorId }, subBehaviorType, behaviorAttributeType, value);

        public void ChangeBehaviorAttributeValues(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, double value) =>
            ChangeBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType, behaviorAttributeType), value);

        /// <summary>
        /// The stand-in knows no parameters of the behaviors' styles; those the panel sets are kept.
        /// </summary>
        public List<BehaviorParameterInfo> GetBehaviorParameterInfo(ObjectId behaviorId, SubBehaviorType subBehaviorType) => new List<BehaviorParameterInfo>();

        public double GetDefaultBehaviorParameterValue(ObjectId behaviorId, string parameterName, SubBehaviorType subBehaviorType) => 0;

        public void ChangeBehaviorDoublePropertyValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, double value, PropertySetter propertySetter) =>
            ChangeBehaviorDoublePropertyValues(new[] { behaviorId }, subBehaviorType, parameterName, value, propertySetter);

        public void ChangeBehaviorDoublePropertyValues(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, string parameterName, double value, PropertySetter propertySetter) =>
            ChangeBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType, "parameter/" + parameterName), value);

        public void RevertBehaviorValues(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType, string parameterName) =>
            RevertBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType, behaviorAttributeType), id => BehaviorKey(id, subBehaviorType, "parameter/" + parameterName));

        public void RevertBehaviorRenderType(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType) =>
            RevertBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType, behaviorAttributeType));

        public void RevertBehaviorMovement(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, string parameterName, SubBehaviorType subBehaviorType) =>
            RevertBehaviorValues(behaviorIds, behaviorAttributeType, subBehaviorType, parameterName);

        public void RevertBehaviorDirection(IEnumerable<ObjectId> behaviorIds, string parameterName, SubBehaviorType subBehaviorType) =>
            RevertBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType, "parameter/" + parameterName));

        public void RevertBehaviorStyle(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType) => RevertBehaviors(behaviorIds, id => BehaviorKey(id, subBehaviorType));
    }
}

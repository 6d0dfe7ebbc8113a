/*
 * Declares the members a properties panel is driven through, and extends IUncertain. Four events
 * report UI updates, loaded thumbnails, theme media property changes and a panel reset. A family
 * of Get…Args methods pulls snapshots of the current selection back out. Edits go the other way
 * through Change…, Set… and Revert… methods, many of which carry a PropertySetter next to the
 * value. Effects are addressed in two parallel ways, by the EffectType enum or by an effect model
 * name string, and EffectModelNameFromId and EffectTypeFromId turn an effect's ObjectId into
 * either key.
 */
using InteropDependencies;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.Thumbnail;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonFiles.DataTypes;
using CalloutPropertyType = InteropDependencies.Annotations.CalloutPropertyType;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using EffectType = InteropDependencies.Effects.EffectType;
using FeedbackActionType = InteropDependencies.PropertiesPanel.FeedbackActionType;
using NoiseTrainingType = InteropDependencies.Effects.NoiseTrainingType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;
using QuestionType = InteropDependencies.PropertiesPanel.QuestionType;
using SubBehaviorType = InteropDependencies.Effects.SubBehaviorType;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Inherits every member of IUncertain as well, so an implementation has to satisfy both
    /// contracts.
    /// </summary>
    public interface IPropertiesPanel : IUncertain
    {
        /// <summary>
        /// GetUpdateUIArgs returns the same UpdateUIEventArgs type, so this snapshot can either
        /// arrive with the event or be asked for at any time.
        /// </summary>
        event EventHandler<UpdateUIEventArgs> UpdateUI;
        /// <summary>
        /// The thumbnail load methods near the end return void, so no image can come back through
        /// their return value; this event is the thumbnail-typed member this interface declares.
        /// </summary>
        event EventHandler<ThumbnailLoadedEventArgs> ThumbnailLoaded;
        event EventHandler<ThemeChangedEventArgs> ThemeMediaPropertiesChanged;   
        /// <summary>
        /// A plain EventHandler carries no data, so a listener that needs the panel's state after a
        /// reset has to read it through the getters.
        /// </summary>
        event EventHandler PropertiesPanelReset;

        // The selection's state and values, read on each UpdateUI
        SelectionArgs GetSelectionArgs();
        UpdateUIEventArgs GetUpdateUIArgs();
        AudioEventArgs GetAudioArgs();
        AnnotationEventArgs GetAnnotationArgs();
        HotspotEventArgs GetHotspotArgs();
        TransitionSelectionArgs GetTransitionPropertyArgs();
        MarkerSelectionArgs GetMarkerSelectionArgs();
        QuizSelectionArgs GetQuizSelectionArgs();
        QuizEventArgs GetQuizEventArgs();
        QuickPropertiesEventArgs GetQuickPropertyArgs();
        EditAllAnimationsEventArgs GetEditAllAnimationsArgs();
        RevMediaArgs GetRevMediaArgs();
        MediaPathArgs GetMediaPathArgs();
        CursorPathArgs GetCursorPathArgs();
        /// <summary>
        /// The three RevMedia selectors take no arguments, so the part chosen is fixed by which
        /// method is called; GetRevMediaArgs is the matching read side.
        /// </summary>
        void SelectRevMediaScreen();
        void SelectRevMediaCamera();
        void SelectRevMediaBackground();
        /// <summary>
        /// The limit comes back as an int, so callers can bound marker name input before passing it
        /// to ChangeMarkerTextOnTimeline or ChangeMarkerTextOnMedia.
        /// </summary>
        int GetMaxMarkerNameLength();
        List<string> GetLUTFilesOnTimeline();
        /// <summary>
        /// Turns an effect ObjectId into the string key that the model-name overloads below take;
        /// EffectTypeFromId gives the enum key for the same id.
        /// </summary>
        string EffectModelNameFromId(ObjectId effectId);

        /// <summary>
        /// ForceUIUpdate, StartDelayUpdate, EndDelayUpdate and GiveFocusBackIfInEditingMode take no
        /// arguments and return nothing, so their effect can only be seen through IsUIUpdating, the
        /// events and the getters.
        /// </summary>
        bool IsUIUpdating ();
        void ForceUIUpdate();
        void StartDelayUpdate();
        void EndDelayUpdate();
        void GiveFocusBackIfInEditingMode();

        /// <summary>
        /// Defaults can be read one at a time or in a batch; the batched forms return a Dictionary
        /// keyed by the PropertyType values that were requested.
        /// </summary>
        double GetDefaultDoublePropertyValue(PropertyType type);
        Dictionary<PropertyType, double> GetDefaultDoublePropertyValues(IEnumerable<PropertyType> types);
        string GetDefaultStringPropertyValue(PropertyType type);
        Dictionary<PropertyType, string> GetDefaultStringPropertyValues(IEnumerable<PropertyType> types);
        /// <summary>
        /// A revert passes only the type and a PropertySetter, while the Change methods below pass
        /// the new value as well.
        /// </summary>
        void RevertPropertyValue(PropertyType type, PropertySetter propertySetter);
        void RevertPropertyValues(IEnumerable<PropertyType> types, PropertySetter propertySetter);

        /// <summary>
        /// The Change methods are split by value type. ChangeEffectTimePropertyValue takes a plain
        /// double just like the double variant, so the signature does not fix a time unit.
        /// </summary>
        void ChangeDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter);
        void ChangeEffectIntPropertyValue(PropertyType type, int value, PropertySetter propertySetter);
        void ChangeEffectStringPropertyValue(PropertyType type, string value, PropertySetter propertySetter);
        void ChangeEffectDoublePropertyValue(PropertyType type, double value, PropertySetter propertySetter);
        void ChangeEffectTimePropertyValue(PropertyType type, double value, PropertySetter propertySetter);
        /// <summary>
        /// Batch form keyed by PropertyType, with one PropertySetter for the whole map.
        /// </summary>
        void ChangeEffectDoublePropertyValues(Dictionary<PropertyType, double> values, PropertySetter propertySetter);

        // Effect easing functions
        void ChangeEffectEaseIn(EffectType type, double value);
        /// <summary>
        /// Each ease setter has a matching revert that takes only the same EffectType key and no
        /// value.
        /// </summary>
        void RevertEffectEaseIn(EffectType type);
        void ChangeEffectEaseOut(EffectType type, double value);
        void RevertEffectEaseOut(EffectType type);
        // The same by the effect's model name
        void ChangeEffectEaseIn(string effectModelName, double value);
        void RevertEffectEaseIn(string effectModelName);
        void ChangeEffectEaseOut(string effectModelName, double value);
        void RevertEffectEaseOut(string effectModelName);

        /// <summary>
        /// Behavior members take an ObjectId for one behavior, or an IEnumerable for several, plus
        /// a SubBehaviorType for the part; attributes are picked by BehaviorAttributeType and
        /// parameters by a name string.
        /// </summary>
        void ChangeBehaviorAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, double value);
        void ChangeBehaviorDoublePropertyValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, string parameterName, double value, PropertySetter propertySetter);
        void ChangeSubBehavior(ObjectId behaviorId, SubBehaviorType subBehaviorType, string subBehaviorName);
        /// <summary>
        /// Batch counterparts of the three single-id calls above, taking one value for a whole
        /// collection of ids.
        /// </summary>
        void ChangeBehaviorAttributeValues(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType, double value);
        void ChangeBehaviorDoublePropertyValues(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, string parameterName, double value, PropertySetter propertySetter);
        void ChangeSubBehaviors(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType, string subBehaviorName);
        /// <summary>
        /// Reverts come only in collection form, and their argument order varies:
        /// RevertBehaviorValues puts BehaviorAttributeType before SubBehaviorType and parameterName
        /// last, RevertBehaviorMovement puts parameterName between the two, and
        /// RevertBehaviorDirection has parameterName before SubBehaviorType. Check each signature
        /// when calling.
        /// </summary>
        void RevertBehaviorValues(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType, string parameterName);
        void RevertBehaviorRenderType(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType);
        void RevertBehaviorMovement(IEnumerable<ObjectId> behaviorIds, BehaviorAttributeType behaviorAttributeType, string parameterName, SubBehaviorType subBehaviorType);
        void RevertBehaviorDirection(IEnumerable<ObjectId> behaviorIds, string parameterName, SubBehaviorType subBehaviorType);
        void RevertBehaviorStyle(IEnumerable<ObjectId> behaviorIds, SubBehaviorType subBehaviorType);

        /// <summary>
        /// Read-only lookups that return names as strings, and parameter descriptions as a List of
        /// BehaviorParameterInfo, for one sub-behavior type or one behavior id.
        /// </summary>
        List<string> GetBehaviorLibrary(SubBehaviorType subBehaviorType);
        string GetBehaviorName(ObjectId behaviorId);
        string GetSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);
        string GetDefaultSubBehaviorName(ObjectId behaviorId, SubBehaviorType subBehaviorType);
        List<BehaviorParameterInfo> GetBehaviorParameterInfo(ObjectId behaviorId, SubBehaviorType subBehaviorType);

        /// <summary>
        /// Values are read as double or int. Unlike the getters, the two GetDefault… methods here
        /// put SubBehaviorType last.
        /// </summary>
        double GetBehaviorDoubleAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType);
        double GetDefaultBehaviorAttributeValue(ObjectId behaviorId, BehaviorAttributeType behaviorAttributeType, SubBehaviorType subBehaviorType);
        int GetBehaviorIntAttributeValue(ObjectId behaviorId, SubBehaviorType subBehaviorType, BehaviorAttributeType behaviorAttributeType);
        double GetDefaultBehaviorParameterValue(ObjectId behaviorId, string parameterName, SubBehaviorType subBehaviorType);

        /// <summary>
        /// The answer is derived from the behavior id alone; the parent media is never passed in.
        /// </summary>
        bool ParentMediaAllowsPerCharacterBehavior(ObjectId behaviorId);

        /// <summary>
        /// Transition edits take only the new value and no transition id, so the target is not
        /// chosen by the caller through these signatures.
        /// </summary>
        void ChangeTransitionName(string name);
        void ChangeTransitionStyle(bool useTrimmedContent);
        void ChangeTransitionReverseFlag(bool isReversed);
        void SetTransitionBypassAttributeValues(bool isBypassed);
        /// <summary>
        /// Takes a file name and a volume as a double; the signature sets no range on the volume.
        /// </summary>
        void PreviewClickSound(string fileName, double volume);

        //Resize
        void ChangeScale(double newScale, PropertySetter propertySetter);
        /// <summary>
        /// Width and height are changed together in one call, while HasWidthChanged and
        /// HasHeightChanged report each dimension on its own.
        /// </summary>
        void ChangeMediaSize(double newWidth, double newHeight);
        void ChangeCropScale(double newScale, PropertySetter propertySetter);
        void RevertMediaSize();
        bool HasWidthChanged();
        bool HasHeightChanged();

        // Callout Properties
        void ChangeAnnotationColorProperty(CalloutType section, CalloutPropertyType type, Color color, PropertySetter propertySetter);
        /// <summary>
        /// This method takes PropertyType, while the color method above takes CalloutPropertyType;
        /// both choose the section with CalloutType.
        /// </summary>
        void ChangeAnnotationDoubleProperty(CalloutType section, PropertyType type, double value, PropertySetter propertySetter);
        void ChangeCalloutStringPropertyValue(CalloutType section, PropertyType type, string value);
        /// <summary>
        /// The type is passed as a string here, not as the CalloutType enum used to choose the
        /// section.
        /// </summary>
        void ChangeCalloutType(CalloutType section, string filename, string type);

        // Clip Speed
        bool ChangeClipSpeedValue(double clipSpeedValue);

        // Hotspot Properties
        bool ChangeHotspotPauseAtEndValue(bool bEnabled);
        /// <summary>
        /// Hotspot setters return bool, unlike the void setters elsewhere in this interface, so
        /// callers get a result flag to check.
        /// </summary>
        bool ChangeHotspotType(HotspotJumpTypes eJump);
        bool ChangeHotspotURL(string strURL);
        bool ChangeHotspotOpenInNewTab(bool bOpenInNewTab);
        /// <summary>
        /// The jump target is split into minute, second and frame, so 1, 30, 12 means one minute
        /// thirty seconds plus twelve frames; the frame rate that turns frames into time is not
        /// part of the signature.
        /// </summary>
        bool ChangeHotspotGotoTime(int nMinute, int nSecond, int nFrame);
        bool ChangeHotspotGotoMarker(Marker marker);
        bool HotspotCurrentPosition();
        void TestHotspot();

        // Autofit property
        void ChangeAutoRotateText(bool autorotateText);

        void ChangeEnableFontLigatures(bool enableFontLigatures);

        //AutoResize property
        void ChangeAutoResizeText(bool autoResizeText);

        // Audio
        void ChangeMixToMono(bool mixToMono);
        /// <summary>
        /// Gain is a bare double with no PropertySetter, unlike the Change…PropertyValue methods.
        /// </summary>
        void ChangeGain(double value);
        /// <summary>
        /// The Can… check sits next to the action it belongs to. The actions return void and report
        /// nothing, so the check is the only way to find out beforehand.
        /// </summary>
        bool CanGenerateNoiseRemovalProfile();
        void GenerateNoiseRemovalProfile(NoiseTrainingType type);
        bool CanSetShouldApplyLoudnessNormalization();
        void SetShouldApplyLoudnessNormalization(bool shouldApply);

        // Effect properties by the effect's model name and the property's name
        void ChangeEffectPropertyValue(string effectModelName, string propertyName, double value, PropertySetter propertySetter);
        /// <summary>
        /// This overload has no PropertySetter; the other three change-and-revert overloads by
        /// property name here take one.
        /// </summary>
        void ChangeEffectPropertyValue(string effectModelName, string propertyName, double value);
        void ChangeEffectPropertyValues(string effectModelName, Dictionary<string, double> values, PropertySetter propertySetter);
        /// <summary>
        /// propertyType is a string here, not the PropertyType enum that the other revert methods
        /// use.
        /// </summary>
        void RevertEffectPropertyValue(string effectModelName, string propertyName, string propertyType, PropertySetter propertySetter);
        void RevertEffectPropertyValues(string effectModelName, IEnumerable<string> propertyNames, string propertyType, PropertySetter propertySetter);
        void RevertAllEffectProperties(string effectModelName, PropertySetter propertySetter);
        /// <summary>
        /// Source effect properties are found by model name plus a source file path, and the
        /// property travels as a DynamicProperty object, not as a name and a double.
        /// </summary>
        void ChangeSourceEffectPropertyValue(string effectModelName, string sourceFilePath, InteropDependencies.Model.DynamicProperty property, PropertySetter propertySetter);
        void RevertSourceEffectPropertyValue(string effectModelName, string sourceFilePath, InteropDependencies.Model.DynamicProperty property, PropertySetter propertySetter);
        void RevertAllSourceEffectProperties(string effectModelName, string sourceFilePath, PropertySetter propertySetter);

        // Effects
        void RemoveEffectsOfType(EffectType effectType);
        void RemoveTransitions();
        /// <summary>
        /// Bypass is set for every effect of one type in a single call, and
        /// IsAllEffectsOfTypeBypassed answers with one bool for the whole type.
        /// </summary>
        void SetEffectBypassAttributeValues(EffectType effectType, bool isBypassed);
        bool IsAllEffectsOfTypeBypassed(EffectType effectType);

        /// <summary>
        /// Six RevertEffect overloads: three keyed by EffectType and three keyed by model name,
        /// mirroring each other. Each takes either a list of types, a map of doubles, or maps of
        /// doubles and strings.
        /// </summary>
        void RevertEffect(EffectType effectType, IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter);
        void RevertEffect(EffectType effectType, Dictionary<PropertyType, double> values, PropertySetter propertySetter);
        void RevertEffect(EffectType effectType, Dictionary<PropertyType, double> doubleValues, Dictionary<PropertyType, string> stringValues, PropertySetter propertySetter);
        void RevertEffect(string effectModelName, IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter);
        void RevertEffect(string effectModelName, Dictionary<PropertyType, double> values, PropertySetter propertySetter);
        void RevertEffect(string effectModelName, Dictionary<PropertyType, double> doubleValues, Dictionary<PropertyType, string> stringValues, PropertySetter propertySetter);
        void SetEffectBypassAttributeValues(string effectModelName, bool isBypassed);
        bool IsAllEffectsOfTypeBypassed(string effectModelName);
        /// <summary>
        /// Two overloads: one takes a TransitionAttribute and the other a DynamicProperty.
        /// </summary>
        void ChangeTransitionAttributeValue(InteropDependencies.Transitions.TransitionAttribute transitionAttribute);
        void ChangeTransitionAttributeValue(InteropDependencies.Model.DynamicProperty transitionAttribute);
        /// <summary>
        /// The ONNX path check and display name both take a file path, while ChangeOnnxModel takes
        /// a name.
        /// </summary>
        bool IsOnnxModelFilePathValid(string onnxModelFilePath);
        string GetOnnxModelDisplayName(string onnxModelFilePath);
        void ChangeOnnxModel(string onnxModelName);
        bool IsDeviceFrameFilePathValid(string deviceFrameFilePath);
        EffectType EffectTypeFromId(ObjectId effectId);

        /// <summary>
        /// The bool check comes before the matching revert below.
        /// </summary>
        bool CanRevertHotspot();
        void RevertHotSpot();
        /// <summary>
        /// Callout reverts work on the shape of one section, on the text as a whole or by property
        /// types, or on all of these through RevertCallout, which takes a shape flag, types, a
        /// setter and a section.
        /// </summary>
        void RevertCalloutShape(CalloutType section);
        void RevertCalloutText();
        void RevertCalloutText(IEnumerable<PropertyType> propertyTypes, PropertySetter propertySetter);
        void RevertCallout(bool revertShape, IEnumerable<PropertyType> types, PropertySetter propertySetter, CalloutType section);

        void RevertKeystrokeCallout();

        // Callout Text Properties    
        void SetSelectionBold(bool bEnable);
        /// <summary>
        /// The text formatting setters take only the new value, with no media id. Font size is an
        /// int, while both spacing values are doubles.
        /// </summary>
        void SetSelectionItalic(bool bEnable);
        void SetSelectionUnderline(bool bEnable);
        void SetSelectionStrikethrough(bool bEnable);
        void SetSelectionHAlign(InteropDependencies.Text.FontHorizontalAlignment hAlign);
        void SetSelectionVAlign(InteropDependencies.Text.FontVerticalAlignment vAlign);
        void SetSelectionColor(Color c);
        void SetSelectionFontName(string fontName);
        void SetSelectionFontSize(int size);
        /// <summary>
        /// The horizontal spacing parameter is named kerning.
        /// </summary>
        void SetSelectionHorizontalSpace(double kerning);
        void SetSelectionVerticalSpace(double space);

        /// <summary>
        /// Takes CalloutPropretiesSection, a different type from the CalloutType that the callout
        /// revert methods take.
        /// </summary>
        bool IsCalloutShapeOfSelectionRevertable(CalloutPropretiesSection type);

        void RevertCalloutSectionPropertyValue(PropertyType type, CalloutType section, PropertySetter propertySetter);
        void RevertCalloutSectionPropertyValues(IEnumerable<PropertyType> types, CalloutType section, PropertySetter propertySetter);

        // Annotations Presets
        void MakeAnnotationPreset();
        /// <summary>
        /// Annotation presets can be made with or without a name; effect presets are keyed by
        /// EffectType or by model name, each with a display name.
        /// </summary>
        void MakeAnnotationPreset(string annotationPresetName);
        void MakeEffectPreset(EffectType effectType, string displayName);
        void MakeEffectPreset(string effectModelName, string displayName);

        // Quiz Properties        
        int GetMaxQuizTextLength();
        /// <summary>
        /// The limits come back as ints, so quiz, question and answer input can be bounded before
        /// the Set and Change calls below.
        /// </summary>
        int GetMaxQuestionTextLength();
        int GetMaxAnswers();
        int GetMaxAnswersTextLength();
        string GetDefaultQuizAnswerText();

        void SetQuizName(string strQuizName);
        void SetQuizResults(bool bResults);
        void SetQuizGraded(bool graded);
        /// <summary>
        /// Only the graded flag has a getter here; the quiz name and results can be written but not
        /// read back through this interface.
        /// </summary>
        bool IsQuizGraded();

        void AddQuizQuestion();
        /// <summary>
        /// Questions are addressed by an int index and answers by a question index plus an answer
        /// index, never by id.
        /// </summary>
        void ChangeQuestionType(int nQuestionIndex, QuestionType eSelectedQuestionType);
        void ChangeQuestionText(int nQuestionIndex, string strQuestionText);
        /// <summary>
        /// Questions and answers each have two reorder forms, Swap and Move, each taking a current
        /// and a new index.
        /// </summary>
        void SwapQuestionIndex(int nQuestionIndex, int nNewQuestionIndex);
        void MoveQuestionIndex(int nOldQuestionIndex, int nNewQuestionIndex);
        void ChangeQuizAnswerText(int nQuestionIndex, int nAnswerIndex, string strValue);
        void SetQuizCorrectAnswer(int nQuestionIndex, int nAnswerIndex);
        /// <summary>
        /// One overload picks the correct answer by index and the other takes a bool.
        /// </summary>
        void SetQuizCorrectAnswer(int nQuestionIndex, bool bTrue);
        void AddQuizAnswer(int nQuestionIndex, string strValue);
        void DeleteQuizQuestion(int nQuestionIndex);       
        void RemoveQuizAnswer(int nQuestionIndex, int nAnswerIndex);
        void SwapQuizAnswerIndex(int nQuestionIndex, int nAnswerIndex, int nNewAnswerIndex);
        void MoveQuizAnswerIndex(int nQuestionIndex, int nAnswerIndex, int nNewAnswerIndex);
        void ChangeQuestionIsCollapsed(int nQuestionIndex, bool isQuestionCollapsed);
        void ChangeQuestionDisplaysFeedback(int questionIndex, bool displayFeedback);
        /// <summary>
        /// Each feedback setter takes feedbackCorrect, a bool that picks one of two feedback
        /// branches for the question.
        /// </summary>
        void ChangeQuestionFeedbackText(int questionIndex, bool feedbackCorrect, string feedbackText);
        void ChangeQuestionFeedbackAction(int questionIndex, bool feedbackCorrect, FeedbackActionType feedbackActionType);
        void ChangeQuestionFeedbackUrl(int questionIndex, bool feedbackCorrect, string feedbackUrl);
        /// <summary>
        /// Jump time and marker time are doubles here, while ITimeline passes times as longs.
        /// </summary>
        void ChangeQuestionFeedbackJumpTime(int questionIndex, bool feedbackCorrect, double jumpTime);
        /// <summary>
        /// The marker id is a string here, whereas the marker operations below take ObjectId.
        /// </summary>
        void ChangeQuestionFeedbackMarkerId(int questionIndex, bool feedbackCorrect, string markerId);
        void ChangeQuestionFeedbackMarkerTime(int questionIndex, bool feedbackCorrect, double markerTime);

        // Marker Operations    
        void DeleteMarker(ObjectId mediaId, ObjectId markerId);
        /// <summary>
        /// This overload takes only the marker id; the one above takes a media id as well.
        /// </summary>
        void DeleteMarker(ObjectId markerId);
        void ChangeMarkerTextOnTimeline(ObjectId markerId, string newText);
        void ChangeMarkerTextOnMedia(ObjectId mediaId, ObjectId markerId, string newText);
        /// <summary>
        /// Thumbnail requests pass a requestSource string and the wanted size in ints, and return
        /// void.
        /// </summary>
        void LoadThumbnailForMarker(ObjectId markerId, string requestSource, int thumbWidth, int thumbHeight);
        void LoadMediaThumbnailForMarker(ObjectId markerId, ObjectId mediaId, string requestSource, int thumbWidth, int thumbHeight);

        // Load Thumbnail
        void LoadThumbnailForFile(string filePath, string requestSource, int thumbWidth, int thumbHeight);

        // Gets the current project media dimensions.  Returns true if the dimensions were set.
        bool GetCurrentDimensions(ref int width, ref int height);

        // Device Frames
        void ChangeDeviceFrame(string deviceFrameFile, string deviceFrameName);
        /// <summary>
        /// Caching reports a bool result for one frame name and file.
        /// </summary>
        bool CacheDeviceFrameMetaDataForFile(string deviceFrameName, string fileName);
        /// <summary>
        /// The display name depends on a metadata culture prefix as well as on the frame file path.
        /// </summary>
        string GetDeviceFrameDisplayName(string metadataCulturePrefix, string deviceFrameFilePath);
        List<string> GetDeviceFramesOnTimeline();
    }
}

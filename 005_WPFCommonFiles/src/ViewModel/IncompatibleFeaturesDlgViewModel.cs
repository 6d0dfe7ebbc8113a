/*
 * Builds the content of a dialog that lists project features that are only partly supported or not
 * supported at all. It works in one of two modes, opening a project or exporting it, chosen by
 * args.IsExporting. Each mode fills two MessageBlocks from the event args' flags and effect list,
 * then sets the title and the buttons. Effects are sorted by a fixed list of names and by checks
 * on the timeline, and the help button opens an online help topic through the URL launcher.
 */
using System;
using WPFSharedFiles.Dialogs;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Project;
using ITimeline = WPFCommonFiles.Interfaces.ITimeline;
using WPFCommonFiles.Effects;
using WPFElementsRes.Properties;
using InteropDependencies.Timeline;
using InteropDependencies.Effects;

namespace WPFCommonFiles.ViewModel;

public class IncompatibleFeaturesDlgViewModel : ReusableDialogViewModel
{
    private readonly IUrlLauncherGate _urlLauncherGate;
    private readonly ITimeline _timelineGate;

    /// <summary>
    /// Both gates are checked before buildMessage runs, because the not-supported builders query
    /// the timeline. buildMessage runs last, so its header and its choice of secondary button are
    /// the ones that take effect.
    /// </summary>
    public IncompatibleFeaturesDlgViewModel(IncompatibleFeaturesFoundEventArgs args, IUrlLauncherGate urlLauncherGate, ITimeline timelineGate)
    {
        _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        _timelineGate = timelineGate ?? throw new ArgumentNullException(nameof(timelineGate));

        this.ShowHelpButton = true;
        this.ShowPrimaryActionButton = true;
        this.PrimaryButtonText = Resources.IDS_OK;
        this.SecondaryButtonText = Resources.IDS_Cancel;
        buildMessage(args);
    }

    public MessageBlock PartiallySupportedMessageBlock { get; set; }
    public MessageBlock NotSupportedMessageBlock { get; set; }

    /// <summary>
    /// Names must match exactly, with case; any other name, including null, gives false.
    /// </summary>
    public static bool IsPartiallySupportedEffect(string effectModelName)
    {
        return effectModelName switch
        {
            "Keystroke"
                or "Mask"
                or "Sepia"
                or "FrontMostWindowHighlight"
                or "Pixelate"
                or "doubleTapGestureEffect"
                or "pinchGestureEffect"
                or "swipeGestureEffect"
                or "tapGestureEffect"
                or "tapAndHoldGestureEffect" => true,
            _ => false
        };
    }

    /// <summary>
    /// Only effects on the partial list are added, each as a visual-effect message with its display
    /// name. Without effects the block holds only its header.
    /// </summary>
    private static MessageBlock BuildPartiallySupportedMessageBlockOnOpening(IncompatibleFeaturesFoundEventArgs args)
    {
        MessageBlock block = new MessageBlock();
        block.Header = Resources.IDS_Partially_Supported;
        if (args.HasEffects)
        {
            foreach (EffectDef effect in args.effectsList)
            {
                if (IsPartiallySupportedEffect(effect.ModelName))
                {
                    string message = string.Format(Resources.IDS_Effect_Visual_Unsupported_Opening, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                    block.Messages.Add(message);
                }
            }
        }
        return block;
    }

    /// <summary>
    /// When exporting, this block carries a header and no messages.
    /// </summary>
    private static MessageBlock BuildPartiallySupportedMessageBlockOnExporting()
    {
        return new MessageBlock() { Header = Resources.IDS_Partially_Supported };
    }

    private MessageBlock BuildNotSupportedMessageBlockOnOpening(IncompatibleFeaturesFoundEventArgs args)
    {
        MessageBlock block = new MessageBlock();
        block.Header = Resources.IDS_Not_Supported_On_Windows;

        if (args.HasCallouts)
        {
            block.Messages.Add(Resources.IDS_Callout_Unsupported_Opening);
        }

        if (args.HasCaptions)
        {
            block.Messages.Add(Resources.IDS_Caption_Unsupported_Opening);
        }

        if (args.HasEffects)
        {
            foreach (EffectDef effect in args.effectsList)
            {
                // Partial effects are skipped here because the other block lists them. The rest
                // are labelled visual if the timeline knows them as unimplemented visual effects,
                // otherwise audio if it knows them as unimplemented audio effects, otherwise
                // unknown. For example, a name the timeline recognizes as neither gets the unknown
                // message.
                if (!IsPartiallySupportedEffect(effect.ModelName))
                {
                    string message;
                    if (_timelineGate.IsKnownUnimplementedVisualEffect(effect.ModelName))
                    {
                        message = string.Format(Resources.IDS_Effect_Visual_Unsupported_Opening, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                    }
                    else if (_timelineGate.IsKnownUnimplementedAudioEffect(effect.ModelName))
                    {
                        message = string.Format(Resources.IDS_Effect_Audio_Unsupported_Opening, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                    }
                    else
                    {
                        message = string.Format(Resources.IDS_Effect_Unknown_Unsupported, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                    }
                    block.Messages.Add(message);
                }
            }
        }

        return block;
    }

    private MessageBlock BuildNotSupportedMessageBlockOnExporting(IncompatibleFeaturesFoundEventArgs args)
    {
        MessageBlock block = new MessageBlock();
        block.Header = Resources.IDS_Not_Supported_On_Mac;

        (bool element, string message)[] items =
        [
            (args.HasCamrecs, Resources.IDS_Camrec_Unsupported_Exporting),
            (args.HasAVIs, Resources.IDS_AVI_Unsupported_Exporting),
            (args.HasWMVs, Resources.IDS_WMV_Unsupported_Exporting),
            (args.HasWMAs, Resources.IDS_WMA_Unsupported_Exporting),
            (args.HasCallouts, Resources.IDS_Callout_Unsupported_Exporting),
            (args.HasCaptions, Resources.IDS_Caption_Unsupported_Exporting)
        ];

        // Flags are checked in the array's order, so the messages appear in that same order, with
        // the effect messages after them.
        foreach (var item in items)
        {
            if (item.element)
            {
                block.Messages.Add(item.message);
            }
        }

        if (args.HasEffects)
        {
            // When exporting, every effect is listed, including partial ones. A timeline match or
            // the effect's category decides between visual and audio, and visual is tested first,
            // so an effect that matches both is labelled visual.
            foreach (EffectDef effect in args.effectsList)
            {
                string message;

                if (_timelineGate.IsKnownUnimplementedVisualEffect(effect.ModelName) || effect.Category == "categoryVisualEffects")
                {
                    message = string.Format(Resources.IDS_Effect_Visual_Unsupported_Exporting, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                }
                else if (_timelineGate.IsKnownUnimplementedAudioEffect(effect.ModelName) || effect.Category == "categoryAudioEffects")
                {
                    message = string.Format(Resources.IDS_Effect_Audio_Unsupported_Exporting, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                }
                else
                {
                    message = string.Format(Resources.IDS_Effect_Unknown_Unsupported, EffectDisplayNameFinder.FromModelName(effect.ModelName));
                }

                block.Messages.Add(message);
            }
        }

        return block;
    }

    private void buildMessage(IncompatibleFeaturesFoundEventArgs args)
    {
        if (args.IsExporting)
        {
            BuildMessagesOnExportForCollaboration(args);
        }
        else
        {
            BuildMessagesOnOpening(args);
        }
    }

    /// <summary>
    /// With the secondary button hidden, opening a project offers only OK and help.
    /// </summary>
    private void BuildMessagesOnOpening(IncompatibleFeaturesFoundEventArgs args)
    {
        PartiallySupportedMessageBlock = BuildPartiallySupportedMessageBlockOnOpening(args);
        NotSupportedMessageBlock = BuildNotSupportedMessageBlockOnOpening(args);

        this.HeaderText = Resources.IDS_Title_Opening_Project;
        this.ShowSecondaryActionButton = false;
    }

    /// <summary>
    /// Exporting shows Cancel beside OK, so the user can stop the export.
    /// </summary>
    private void BuildMessagesOnExportForCollaboration(IncompatibleFeaturesFoundEventArgs args)
    {
        PartiallySupportedMessageBlock = BuildPartiallySupportedMessageBlockOnExporting();
        NotSupportedMessageBlock = BuildNotSupportedMessageBlockOnExporting(args);

        this.HeaderText = Resources.IDS_Title_Export_For_Mac;
        this.ShowSecondaryActionButton = true;
        this.SecondaryButtonText = Resources.IDS_Cancel;
    }

    protected override void ShowHelp()
    {
        // Help always opens the same topic, whichever mode the dialog is in.
        _urlLauncherGate.LaunchOnlineHelp(HelpTopics.OpeningOrExportingCollaborationProject);
    }
}

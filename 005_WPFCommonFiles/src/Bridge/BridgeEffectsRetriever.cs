/*
 * Gathers effect (modelName, name) pairs from a set of injected rules for three editing contexts.
 * Each public method walks the rules in their given order, keeps a rule only if its concrete type
 * is on that method's list, and appends whatever the kept rule returns from the shared bridge
 * gate. Rules are asked again on every call, so each result reflects the gate's current state. The
 * same rule type can feed more than one list; for example, visual media rules appear in all three.
 */
using System;
using System.Collections.Generic;
using InteropDependencies.Bridge;
using FeatureSwitching;

namespace WPFCommonFiles.Bridge
{
    public class BridgeEffectsRetriever : IBridgeEffectsRetriever
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly ICamtasiaFeatureManager _featureManager;
        private IEnumerable<IBridgeEffectsRule> _rules;

        public BridgeEffectsRetriever(IBridgeGate bridgeGate, ICamtasiaFeatureManager featureManager, IEnumerable<IBridgeEffectsRule> rules)
        {
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _featureManager = featureManager ?? throw new ArgumentNullException(nameof(featureManager));
            _rules = rules ?? throw new ArgumentNullException(nameof(rules));
        }

        public IEnumerable<(string modelName, string name)> GetEffects()
        {
            var effects = new List<(string modelName, string name)>();

            foreach (IBridgeEffectsRule rule in _rules)
            {
                // Only the two visual media rule types feed the general effects list; any other
                // rule is skipped.
                if (rule is BridgeVisualMediaEffectsRule || rule is BridgeNonCameraRecordingVisualMediaEffectsRule)
                {
                    var rulesEffects = rule.GetEffects(_bridgeGate);
                    effects.AddRange(rulesEffects);
                }
            }

            return effects;
        }

        public IEnumerable<(string modelName, string name)> GetScreenEffects()
        {
            // Microphone effects go on the screen list only when there is microphone audio and no
            // camera recording.
            bool hasMicrophoneAudio = _bridgeGate.HasMicrophoneAudio() && !_bridgeGate.HasCameraRecording();

            List<(string modelName, string name)> effects = new List<(string modelName, string name)>();

            foreach (IBridgeEffectsRule rule in _rules)
            {
                // && binds tighter than ||, so hasMicrophoneAudio gates only the microphone rule
                // and not the other four types.
                if (rule is BridgeVisualMediaEffectsRule ||
                    rule is BridgeScreenRecordingEffectsRule ||
                    rule is BridgeNonCameraRecordingVisualMediaEffectsRule ||
                    rule is BridgeSmartFocusRule ||
                    rule is BridgeMicrophoneAudioEffectsRule && hasMicrophoneAudio)
                {
                    effects.AddRange(rule.GetEffects(_bridgeGate));
                }
            }

            return effects;
        }

        public IEnumerable<(string modelName, string name)> GetCameraEffects()
        {
            List<(string modelName, string name)> effects = new List<(string modelName, string name)>();

            foreach (IBridgeEffectsRule rule in _rules)
            {
                // Unlike the screen list, microphone rules are added here without checking for
                // microphone audio.
                if (rule is BridgeVisualMediaEffectsRule ||
                    rule is BridgeCameraRecordingEffectsRule ||
                    rule is BridgeMicrophoneAudioEffectsRule)
                {
                    effects.AddRange(rule.GetEffects(_bridgeGate));
                }
            }

            return effects;
        }
    }
}

/*
 * Exposes an EditableTextBlock to UI automation as a read-only edit control. Value pattern
 * requests get this peer, so clients read the owner's Text, with null reported as an empty string,
 * while any attempt to set the value throws.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using NeverTranslateNS;

namespace WPFCommonFiles.CustomControls;

public class EditableTextBlockAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
{
    /// <inheritdoc/>
    public EditableTextBlockAutomationPeer(EditableTextBlock owner) : base(owner) { }

    private EditableTextBlock EditableTextBlock => (EditableTextBlock)Owner;

    protected override string GetClassNameCore() => "EditableTextBlock";

    protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.Edit;

    /// <inheritdoc/>
    public override object? GetPattern(PatternInterface patternInterface)
    {
        // Every other pattern falls back to the base peer's handling.
        return patternInterface == PatternInterface.Value ? this : base.GetPattern(patternInterface);
    }

    /// <inheritdoc/>
    public bool IsReadOnly => true;

    /// <inheritdoc/>
    public string Value => EditableTextBlock.Text ?? "";

    /// <inheritdoc/>
    public void SetValue(string value)
    {
        throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("EditableTextBlock does not support setting its value through automation."));
    }
}

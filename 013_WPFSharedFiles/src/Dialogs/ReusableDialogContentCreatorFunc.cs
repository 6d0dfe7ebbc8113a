/*
 * Delegate that builds reusable dialog content for a given runtime Type.
 */
using System;

namespace WPFSharedFiles.Dialogs
{
    public delegate ReusableDialogContent ReusableDialogContentCreatorFunc(Type type);
}

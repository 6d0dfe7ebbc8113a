/*
 * Turns known production exceptions into modal error dialogs and reports whether it handled them.
 * Callers get true after a dialog has been shown, and false for any other exception, which they
 * must then handle themselves.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Production.Exceptions;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Production
{
    public class ProductionExceptionDisplayer : IProductionExceptionDisplayer
    {
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        public ProductionExceptionDisplayer(IReusableDialogWrapper reusableDialogWrapper)
        {
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }

        /// <summary>
        /// The checks run in order and the first matching type wins; a null argument matches none
        /// of them and returns false.
        /// </summary>
        public bool DisplayException(ProductionException e)
        {
            if (e is WatermarkFailedException)
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, Resources.IDS_Error_Produce_Cannot_Add_Watermark, Resources.IDS_OK, MessageBoxContentImage.Error);
                return true;
            }
            else if (e is ProjectCreationFailedException)
            {
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, Resources.IDS_Exporter_Project_Creation_Failed, Resources.IDS_OK, MessageBoxContentImage.Error);
                return true;
            }
            else if (e is RendererCreationFailedException)
            {
                // Only this case adds detail: the message of the innermost exception in the chain
                // is filled into the error format, so the user sees the underlying cause rather
                // than the wrapper's text.
                string errorString = string.Format(Resources.IDS_Exporter_Error_During_Export, ExceptionHelper.InnermostExceptionMsg(e));
                _reusableDialogWrapper.ShowModal(Resources.IDS_Exporter, errorString, Resources.IDS_OK, MessageBoxContentImage.Error);
                return true;
            }

            return false;
        }
    }
}

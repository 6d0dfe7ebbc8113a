/*
 * Converts numbers from the bootstrapper engine into what a message box needs: localized text for
 * an error code, a button set for a UI hint, and a WiX Result for the user's answer. Codes in the
 * lookup table map to resource ids, and their text gets placeholder substitution. Any other code
 * uses the supplied default message, or a generic unknown-error string when that is empty. The
 * three methods are independent and share only the static table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WixToolset.BootstrapperApplicationApi;
using MessageBoxButtons=System.Windows.Forms.MessageBoxButtons;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Helpers;

public class ErrorMessageRetriever
{
    /// <summary>
    /// The keys are the only codes with their own localized text, and each value names a resource.
    /// Adding a code needs both an entry here and a resource with that name, because the lookup
    /// result is used without a null check.
    /// </summary>
    private static readonly Dictionary<int, string> _mapErrorCodeToStringID = new()
    {
        { 1, "Error_1" },
        { 2, "Error_2" },
        { 4, "Error_4" },
        { 5, "Error_5" },
        { 7, "Error_7" },
        { 8, "Error_8" },
        { 9, "Error_9" },
        { 10, "Error_10" },
        { 11, "Error_11" },
        { 12, "Error_12" },
        { 13, "Error_13" },
        { 14, "Error_14" },
        { 15, "Error_15" },
        { 16, "Error_16" },
        { 17, "Error_17" },
        { 18, "Error_18" },
        { 19, "Error_19" },
        { 20, "Error_20" },
        { 21, "Error_21" },
        { 32, "Error_32" },
        { 33, "Error_33" },
        { 1101, "Error_1101" },
        { 1301, "Error_1301" },
        { 1302, "Error_1302" },
        { 1303, "Error_1303" },
        { 1304, "Error_1304" },
        { 1305, "Error_1305" },
        { 1306, "Error_1306" },
        { 1307, "Error_1307" },
        { 1308, "Error_1308" },
        { 1309, "Error_1309" },
        { 1310, "Error_1310" },
        { 1311, "Error_1311" },
        { 1312, "Error_1312" },
        { 1313, "Error_1313" },
        { 1314, "Error_1314" },
        { 1315, "Error_1315" },
        { 1316, "Error_1316" },
        { 1317, "Error_1317" },
        { 1318, "Error_1318" },
        { 1319, "Error_1319" },
        { 1320, "Error_1320" },
        { 1321, "Error_1321" },
        { 1322, "Error_1322" },
        { 1323, "Error_1323" },
        { 1324, "Error_1324" },
        { 1325, "Error_1325" },
        { 1326, "Error_1326" },
        { 1327, "Error_1327" },
        { 1401, "Error_1401" },
        { 1402, "Error_1402" },
        { 1403, "Error_1403" },
        { 1404, "Error_1404" },
        { 1405, "Error_1405" },
        { 1406, "Error_1406" },
        { 1407, "Error_1407" },
        { 1408, "Error_1408" },
        { 1409, "Error_1409" },
        { 1410, "Error_1410" },
        { 1500, "Error_1500" },
        { 1501, "Error_1501" },
        { 1502, "Error_1502" },
        { 1503, "Error_1503" },
        { 1601, "Error_1601" },
        { 1602, "Error_1602" },
        { 1603, "Error_1603" },
        { 1604, "Error_1604" },
        { 1605, "Error_1605" },
        { 1606, "Error_1606" },
        { 1607, "Error_1607" },
        { 1608, "Error_1608" },
        { 1701, "Error_1701" },
        { 1702, "Error_1702" },
        { 1703, "Error_1703" },
        { 1704, "Error_1704" },
        { 1705, "Error_1705" },
        { 1706, "Error_1706" },
        { 1707, "Error_1707" },
        { 1708, "Error_1708" },
        { 1709, "Error_1709" },
        { 1710, "Error_1710" },
        { 1711, "Error_1711" },
        { 1712, "Error_1712" },
        { 1801, "Error_1801" },
        { 1802, "Error_1802" },
        { 1803, "Error_1803" },
        { 1804, "Error_1804" },
        { 1805, "Error_1805" },
        { 1806, "Error_1806" },
        { 1807, "Error_1807" },
        { 1901, "Error_1901" },
        { 1902, "Error_1902" },
        { 1903, "Error_1903" },
        { 1904, "Error_1904" },
        { 1905, "Error_1905" },
        { 1906, "Error_1906" },
        { 1907, "Error_1907" },
        { 1908, "Error_1908" },
        { 1909, "Error_1909" },
        { 1910, "Error_1910" },
        { 1911, "Error_1911" },
        { 1912, "Error_1912" },
        { 1913, "Error_1913" },
        { 1914, "Error_1914" },
        { 1915, "Error_1915" },
        { 1916, "Error_1916" },
        { 1917, "Error_1917" },
        { 1918, "Error_1918" },
        { 1919, "Error_1919" },
        { 1920, "Error_1920" },
        { 1921, "Error_1921" },
        { 1922, "Error_1922" },
        { 1923, "Error_1923" },
        { 1924, "Error_1924" },
        { 1925, "Error_1925" },
        { 1926, "Error_1926" },
        { 25000, "Error_25000" },
    };

    public string GetErrorMessageForErrorCode(int errorCode, string defaultMessage, IList<string> args)
    {
        if (!_mapErrorCodeToStringID.ContainsKey(errorCode))
        {
            // Unlisted codes skip substitution entirely, so placeholders in defaultMessage stay as
            // they are.
            return string.IsNullOrEmpty(defaultMessage) ? Properties.Resources.Unknown_Error : defaultMessage;
        }

        // The text is read in Resources.Culture, so it follows the culture the application has
        // set.
        var message = Properties.Resources.ResourceManager.GetString(_mapErrorCodeToStringID[errorCode], Properties.Resources.Culture)!;
        // Date and time come from the local clock at call time, formatted with the current
        // culture's short patterns.
        message = message.Replace(NeverTranslateClass.NeverTranslate("[Date]"), DateTime.Now.ToShortDateString());
        message = message.Replace(NeverTranslateClass.NeverTranslate("[Time]"), DateTime.Now.ToShortTimeString());
        // The product placeholder is always replaced by the same fixed name, whatever the args
        // contain.
        message = message.Replace(NeverTranslateClass.NeverTranslate("[ProductName]"), "Camtasia Editor");

        // Numbered placeholders are 1-based: args[0] replaces [1], args[1] replaces [2], and so
        // on. Extra args with no placeholder change nothing, and placeholders beyond args.Count
        // remain in the text. Because of the brackets, [1] never matches inside [10].
        var index = 1;
        foreach (var arg in args)
        {
            message = message.Replace(NeverTranslateClass.NeverTranslate($"[{index}]"), arg);
            index++;
        }

        return message;
    }

    public MessageBoxButtons GetMessageBoxButtonsForUIHint(int uiHint)
    {
        // The low four bits carry the button set. A hint of 0x24 gives 4, which is YesNo. A result
        // with no named member, such as 15, falls back to OK.
        var buttons = (MessageBoxButtons)(uiHint & 15);
        return !Enum.IsDefined(typeof(MessageBoxButtons), buttons) ? MessageBoxButtons.OK : buttons;
    }

    public Result GetWixResultForDialogResult(DialogResult result)
    {
        // Relies on DialogResult and Result sharing numeric values: DialogResult.Yes, which is 6,
        // becomes the Result whose value is 6.
        return (Result)(int)result;
    }
}

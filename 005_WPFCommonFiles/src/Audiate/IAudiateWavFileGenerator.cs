/*
 * Declares one call that builds a WAV file from project JSON and a media path, returning the file
 * path and whether it was cancelled.
 */
using NeverTranslateNS;
using System;
using System.IO;
using ObsaDex.Luma;
using WPFCommonFiles.Audiate;
using WPFCommonFiles.Production;
using WPFCommonFiles.Storage;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateWavFileGenerator
    {
        (string WavFilePath, bool Cancelled) GenerateWavFileFromProjectJSON(string projectJSON, string mediaFilePath);
    }
}

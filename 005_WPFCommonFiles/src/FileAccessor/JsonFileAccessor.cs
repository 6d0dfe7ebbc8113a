/*
 * Reads and writes versioned objects as JSON text through injected file, directory and serializer
 * abstractions, always in UTF-8 without a byte-order mark. Read loads the text, deserializes it
 * and has the validator check the object's Version against the expected one. FileVersion reads
 * only the top-level Version field and returns null on any failure.
 */
using NeverTranslateNS;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using SystemInterface.IO;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.FileAccessor
{
    public class JsonFileAccessor<T> : IFileAccessor<T> where T: class, IVersioned
    {
        readonly IFile _file;
        readonly IDirectory _directory;
        readonly ISerializer<T> _serializer;
        readonly IVersionValidator<Version> _versionValidator;

        public JsonFileAccessor(IFile file, IDirectory directory, ISerializer<T> serializer, IVersionValidator<Version> versionValidator)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _versionValidator = versionValidator ?? throw new ArgumentNullException(nameof(versionValidator));
        }

        public T Read(string filePath, Version validVersion)
        {
            string json = JsonString(filePath);

            T themeTemplate = _serializer.Deserialize(json);

            // The validator throws when the versions are incompatible, so no object is returned
            // for an unsupported file.
            _versionValidator.Validate(validVersion, themeTemplate.Version);

            return themeTemplate;
        }
        
        public void Write(T data, string filePath)
        {
            string serialized = _serializer.Serialize(data);

            var utf8WithoutBom = new UTF8Encoding(false);
            // The target folder is created first, so writing into a new folder succeeds.
            _directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
            _file.WriteAllText(filePath, serialized, utf8WithoutBom);
        }

        public Version FileVersion(string filePath)
        {
            try
            {
                JToken version =  JObject.Parse(JsonString(filePath))[NeverTranslateClass.NeverTranslate("Version")];

                // A file without a Version field gives null. A missing or unreadable file, or
                // invalid JSON, also gives null through the catch.
                return version?.ToObject<Version>();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private string JsonString(string filePath)
        {
            // A missing file is reported as FileAccessorException. A SystemException during the
            // read is also wrapped in one.
            if (!_file.Exists(filePath))
            {
                throw new FileAccessorException(NeverTranslateClass.NeverTranslate($"Unable to read from {@filePath}."));
            }

            var utf8WithoutBom = new UTF8Encoding(false);
            try
            {
                return _file.ReadAllText(filePath, utf8WithoutBom);
            }
            catch (SystemException ex)
            {
                throw new FileAccessorException(NeverTranslateClass.NeverTranslate($"System exception when reading from {@filePath}."), ex);
            }
        }
    }
}

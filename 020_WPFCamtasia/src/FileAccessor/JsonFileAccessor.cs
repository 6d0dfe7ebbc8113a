/*
 * Reads and writes a versioned object as UTF-8 text without a byte-order mark, through injected
 * file, directory, serializer and validator abstractions. Reading checks the file exists, loads
 * the text, deserializes it, then validates its version. Writing serializes the object, creates
 * the folder, then writes the file.
 */
using System;
using System.Text;
using SystemInterface.IO;
using NeverTranslateNS;

namespace WPFCamtasia.FileAccessor
{
	public class JsonFileAccessor<T> : IFileAccessor<T>
		where T : class, IVersioned
	{
		public JsonFileAccessor(IFile file, IDirectory directory, ISerializer<T> serializer, IVersionValidator<Version> versionValidator)
		{
			_file = file ?? throw new ArgumentNullException(nameof(file));
			_directory = directory ?? throw new ArgumentNullException(nameof(directory));
			_serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
			_versionValidator = versionValidator ?? throw new ArgumentNullException(nameof(versionValidator));
		}

		public T Read(string filePath, Version validVersion)
		{
			if (!_file.Exists(filePath))
			{
				// A missing file becomes a FileAccessorException before any read is attempted.
				throw new FileAccessorException(NeverTranslateClass.NeverTranslate("Unable to read from " + filePath + "."));
			}

			var enc = new UTF8Encoding(/*BOM=*/false);

			string serializedData;
			try
			{
				serializedData = _file.ReadAllText(filePath, enc);
			}
			catch (SystemException e)
			{
				// Any SystemException from reading is wrapped with the path, keeping the cause as
				// the inner exception.
				throw new FileAccessorException(NeverTranslateClass.NeverTranslate("System exception when reading from " + filePath + "."), e);
			}

			var data = _serializer.Deserialize(serializedData);

			// Whatever the validator throws passes to the caller unwrapped.
			_versionValidator.Validate(validVersion, data.Version);

			return data;
		}

		public void Write(T data, string filePath)
		{
			var serializedData = _serializer.Serialize(data);

			var enc = new UTF8Encoding(/*BOM=*/false);
			// Creates the parent folder first so the write does not fail on a missing directory.
			_directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
			_file.WriteAllText(filePath, serializedData, enc);
		}

		private readonly IFile _file;
		private readonly IDirectory _directory;
		private readonly ISerializer<T> _serializer;
		private readonly IVersionValidator<Version> _versionValidator;
	}
}

/*
 * Contracts for reading and writing versioned data to files, serializing it to strings, and
 * checking one version against an expected one.
 */
using System;

namespace WPFCamtasia.FileAccessor
{
	public interface IFileAccessor<T>
	{
		T Read(string filePath, Version validVersion);
		void Write(T data, string filePath);
	}

	public interface IVersionValidator<in T>
	{
		void Validate(T validVersion, T versionToValidate);
	}

	public interface ISerializer<T>
	{
		string Serialize(T dataObject);
		T Deserialize(string jsonData);
	}

	public interface IVersioned
	{
		Version Version { get; }
	}
}

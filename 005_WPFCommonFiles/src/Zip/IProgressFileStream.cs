/*
 * Opens an IStream at a path with separate integer progress sinks for reads and writes.
 */
using System;
using SystemInterface.IO;

namespace SharedManagedTypes.Zip {
	public interface IProgressFileStream {
		IStream OpenProgressFileStream(string path, IProgress<int> readProgress,
			IProgress<int> writeProgress);
	}
}

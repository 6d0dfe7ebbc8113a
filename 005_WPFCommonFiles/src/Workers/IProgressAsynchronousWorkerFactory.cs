/*
 * Produces an IAsynchronousWorker through a parameterless Create call.
 */
namespace WPFCommonFiles.Workers;

public interface IProgressAsynchronousWorkerFactory
{

    IAsynchronousWorker Create();
}

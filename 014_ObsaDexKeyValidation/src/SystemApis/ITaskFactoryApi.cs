/*
 * Starts a function or action and returns a waitable task handle.
 */
using System;

namespace ObsaDex.KeyValidation.SystemApis
{
	public interface ITaskFactoryApi < T >
	{
		ITaskApi < T > StartNew(Func < T > methodToCall);

		ITaskApi StartNew(Action methodToCall);
	}
}

/*
 * Holds a settable ServerEnvironment and supplies the base URI that FirstRunApi joins resource
 * paths onto.
 */
using System;

namespace ObsaDex.KeyValidation.Validation {
	public interface IUrlProvider
	{
	    ServerEnvironment Server { get; set; }
		Uri GetServerUri();
	}
}

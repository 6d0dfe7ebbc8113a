using System;
using System.Collections.Generic;

namespace Identity.Product.Services.Impl.Activation;

/// <summary>
/// Tracks a running key poll and the actions to run when it finds no usable key. Denied runs and
/// clears them; Reset clears them without running.
/// </summary>
internal sealed class KeyPollingMonitor
{
	private readonly List<Action> _denialActions = new List<Action>();

	public bool Active { get; set; }

	public void RegisterDenialAction(Action denialAction)
	{
		if (denialAction != null && !_denialActions.Contains(denialAction))
		{
			_denialActions.Add(denialAction);
		}
	}

	public void Denied()
	{
		Active = false;
		var actions = _denialActions.ToArray();
		_denialActions.Clear();
		foreach (var action in actions)
		{
			action();
		}
	}

	public void Reset()
	{
		Active = false;
		_denialActions.Clear();
	}
}

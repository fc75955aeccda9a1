/*
 * Runs actions at once on the calling thread and returns only after they finish.
 */
using System;
using Common.Tools;

namespace Monetization.Packs
{
	public class SyncExecutor : IExecutor
	{
		public void Execute(Action action)
		{
			action();
		}

		public void Execute(Action<object> action, object parameter)
		{
			action(parameter);
		}
	}
}

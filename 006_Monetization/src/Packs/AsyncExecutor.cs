/*
 * Runs actions on the WPF UI thread without blocking the caller. A thread-pool delegate starts the
 * work and waits on Dispatcher.Invoke, so Execute returns at once.
 */
using System;
using System.Windows;
using Common.Tools;

namespace Monetization.Packs
{
	public class AsyncExecutor : IExecutor
	{
		public void Execute(Action action)
		{
			new Action(() =>
			{
				Application.Current.Dispatcher.Invoke(action);
			}).BeginInvoke(null, null);
		}

		public void Execute(Action<object> action, object parameter)
		{
			new Action<object>(p =>
			{
				Application.Current.Dispatcher.Invoke(action, p);
			}).BeginInvoke(parameter, null, null);
		}
	}
}
